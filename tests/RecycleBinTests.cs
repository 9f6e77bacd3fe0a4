/*
 * Drives the recycle-bin window FrmRecy against a fresh test database. FillBin puts three things
 * in the bin: a plain task, a whole three-day series, and one occurrence of a second series. Each
 * test then opens the window with every row selected or none, and clicks restore, delete or empty.
 * Results are read back from tbEvent, from tbEvent_Tag, and from the EventSum column of tbTag.
 * Each test starts with FillBin, which calls TestDb.Fresh.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Selvetix.PearlTodo.Entity;
using Selvetix.PearlTodo.Sys;
using Selvetix.PearlTodo.WinUI;
using Xunit;
using static Selvetix.PearlTodo.Tests.TestDb;

namespace Selvetix.PearlTodo.Tests
{
    public class RecycleBinTests
    {
        /// <summary>A plain task tagged home, and two three-day series tagged work.</summary>
        static void AddTasks()
        {
            // Both series start tomorrow at 09:00 and run three days. The counts below rely on
            // each series being four rows: the series row and its three occurrences.
            string day = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");
            AddLine("Milk #home");
            foreach (string name in new[] { "Standup", "Review" })
                Assert.True(new EventSys().Add(null, new EventTextParse().Parse(name + " &" + day + "T09:00~" + day + "T09:30 #work", null, null), new RRule("FREQ=DAILY;COUNT=3")));
        }

        static void Recycle(string summary, emEventDoRange range)
        {
            // Ordering by start picks the first occurrence, or Milk itself, so range one recycles
            // only the first day of Review.
            Event ev = new EventSys().GetBySearch(summary, emEventStatus.all, false).OrderBy(e => e.DTStart).First();
            Assert.True(new EventSys().ToRecycle(ev, range));
        }

        /// <summary>Milk and the whole Standup series in the bin, one Review occurrence too.</summary>
        static void FillBin()
        {
            TestDb.Fresh();
            AddTasks();
            Recycle("Milk", emEventDoRange.all);
            Recycle("Standup", emEventDoRange.all);
            Recycle("Review", emEventDoRange.one);
        }

        /// <summary>
        /// With selectAll true every listed row is selected; with false each row's selection is
        /// cleared, whatever the window set on showing.
        /// </summary>
        static FrmRecy OpenBin(bool selectAll)
        {
            FrmRecy frm = new FrmRecy();
            frm.Show();
            foreach (ListViewItem item in Items(frm))
                item.Selected = selectAll;
            return frm;
        }

        static ListView.ListViewItemCollection Items(FrmRecy frm)
        {
            return ((ListView)frm.Controls["lvRecy"]).Items;
        }

        static long Count(string sql, params object[] args)
        {
            return (long)TestDb.Scalar(sql, args);
        }

        static long Links(string summary)
        {
            return Count("select count(*) from tbEvent_Tag where EventId in (select UId from tbEvent where Summary=@p0)", summary);
        }

        static long EventSum(string tag)
        {
            return (long)TestDb.Scalar("select EventSum from tbTag where Name=@p0", tag);
        }

        [Fact]
        public void BinListsEachTaskOnceAndRestoreBringsBackRowsAndTagCounts()
        {
            FillBin();
            // Only Review still has live rows, so work counts one task while Standup sits in the
            // bin.
            Assert.Equal(1L, EventSum("work"));
            using (FrmRecy frm = OpenBin(true))
            {
                // The bin lists one item per task, not one per recycled row. Sorting makes the
                // check ignore list order.
                Assert.Equal(new[] { "Milk", "Review", "Standup" }, Items(frm).Cast<ListViewItem>().Select(i => i.Text).OrderBy(s => s));
                Click(frm, "btnReDel_Click");
                Assert.Empty(Items(frm));
            }
            // Restoring everything leaves no recycled row and puts home back to one task and work
            // to two.
            Assert.Equal(0L, Count("select count(*) from tbEvent where IsDel=1"));
            Assert.Equal(1L, EventSum("home"));
            Assert.Equal(2L, EventSum("work"));
            Assert.Equal(2L, Links("Milk"));
        }

        [Fact]
        public void RestoreAndDeleteWithNothingSelectedChangeNothing()
        {
            FillBin();
            using (FrmRecy frm = OpenBin(false))
            {
                Click(frm, "btnReDel_Click");
                Click(frm, "btnDel_Click");
                Assert.Equal(3, Items(frm).Count);
            }
            // Six recycled rows: Milk, the four Standup rows, and the one Review occurrence.
            Assert.Equal(6L, Count("select count(*) from tbEvent where IsDel=1"));
            Assert.Equal(1L, EventSum("work"));
        }

        [Fact]
        public void DeleteRemovesRowsAndLinksButKeepsTheLiveRestOfASeries()
        {
            FillBin();
            using (FrmRecy frm = OpenBin(true))
            {
                // OK is handed to Answer before the click. The checks below show the delete went
                // through.
                Answer(DialogResult.OK);
                Click(frm, "btnDel_Click");
            }
            Assert.Empty(new EventSys().GetRecy());
            // Milk and the whole Standup series are gone with their links. Review keeps its series
            // row, its two live occurrences and its one link.
            Assert.Equal(0L, Count("select count(*) from tbEvent where Summary in ('Milk','Standup')"));
            Assert.Equal(0L, Links("Milk") + Links("Standup"));
            Assert.Equal(3L, Count("select count(*) from tbEvent where Summary='Review'"));
            Assert.Equal(1L, Links("Review"));
        }

        [Fact]
        public void EmptyingLeavesNoRecycledRowsAndRecountsTags()
        {
            FillBin();
            using (FrmRecy frm = OpenBin(false))
            {
                Answer(DialogResult.OK);
                // Empty works with nothing selected: every recycled row goes and the tag sums are
                // recounted. Home drops to zero and work stays at one, for Review.
                Click(frm, "btnClear_Click");
                Assert.Empty(Items(frm));
            }
            Assert.Equal(0L, Count("select count(*) from tbEvent where IsDel=1"));
            Assert.Equal(0L, Links("Milk") + Links("Standup"));
            Assert.Equal(0L, EventSum("home"));
            Assert.Equal(1L, EventSum("work"));
        }
    }
}
