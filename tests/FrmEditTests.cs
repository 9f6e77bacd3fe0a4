using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Selvetix.PearlTodo.Entity;
using Selvetix.PearlTodo.Sys;
using Selvetix.PearlTodo.WinUI.Controls;
using Selvetix.PearlTodo.WinUI.Events;
using Xunit;
using static Selvetix.PearlTodo.Tests.TestDb;

namespace Selvetix.PearlTodo.Tests
{
    /// <summary>
    /// The edit window as the list opens it: FrmEdit loads the stored event into its editor and
    /// saves through EventSys.Edit with the range the user chose.
    /// </summary>
    public class FrmEditTests
    {

        /// <summary>Opens the edit window on ev, lets change fill the editor, and saves.</summary>
        static FrmEdit Edit(Event ev, emEventDoRange range, Action<UcEventEdit> change)
        {
            var owner = new Form();
            var frm = new FrmEdit(ev, range, owner);
            frm.Show();
            UcEventEdit uc = Field<UcEventEdit>(frm, "ucEvent");
            change(uc);
            Click(frm, "btnEdit_Click");
            return frm;
        }

        static void Title(UcEventEdit uc, string title)
        {
            Field<UcEventTextBox>(uc, "txtTitle").Text = title;
        }

        [Fact]
        public void PlainEventSavesTitleLevelTagsAndTimes()
        {
            TestDb.Fresh();
            AddLine("Buy milk #home");
            Event ev = new EventSys().GetBySearch("Buy milk", emEventStatus.all, false).Single();
            DateTime start = DateTime.Today.AddDays(2).AddHours(9);

            FrmEdit frm = Edit(ev, emEventDoRange.all, uc =>
            {
                Assert.Equal("Buy milk", Field<UcEventTextBox>(uc, "txtTitle").Text);
                Assert.Contains("home", Field<UcTagsTextBox>(uc, "tagEdit").TagsName);
                Title(uc, "Buy oat milk");
                Field<UcLevelTextBox>(uc, "levEdit").Level = 4;
                Field<UcTagsTextBox>(uc, "tagEdit").TagsName = new List<string> { "shop" };
                Field<MyDateTimePicker>(uc, "dtpStart").Value = start;
                Field<MyDateTimePicker>(uc, "dtpEnd").Value = start.AddHours(2);
            });

            Assert.True(frm.IsDisposed);
            Event saved = new EventSys().Get(ev);
            Assert.Equal("Buy oat milk", saved.Summary);
            Assert.Equal(4, saved.Priority);
            Assert.Equal(start, saved.DTStart);
            Assert.Equal(start.AddHours(2), saved.DTEnd);
            Assert.Equal(new[] { "shop" }, saved.TagList.Select(t => t.Name));
            Assert.Equal(0L, TestDb.Scalar("select EventSum from tbTag where Name=@p0", "home"));
            Assert.Equal(1L, TestDb.Scalar("select EventSum from tbTag where Name=@p0", "shop"));
        }

        [Fact]
        public void StartTypedAndSteppedByKeysIsSavedAsShown()
        {
            TestDb.Fresh();
            AddLine("Buy milk");
            Event ev = new EventSys().GetBySearch("Buy milk", emEventStatus.all, false).Single();
            Action<TextDateTime, int, object> key = (box, at, k) =>
            {
                box.SelectionStart = at;
                if (k is char) Call(box, "OnKeyPress", new KeyPressEventArgs((char)k)); else Call(box, "OnKeyDown", new KeyEventArgs((Keys)k));
            };

            Edit(ev, emEventDoRange.all, uc =>
            {
                TextDateTime box = Field<MyDateTimePicker>(uc, "dtpStart").txtDate;
                box.Focus();
                // A month half typed outlives a read of the value; a year half typed is completed
                // from this decade on leaving.
                box.Value = new DateTime(2027, 3, 5, 9, 0, 0);
                key(box, 5, '0');
                Assert.Null(box.Value);
                key(box, 5, '4');
                key(box, 0, '7');
                Call(box, "OnLeave", EventArgs.Empty);
                Assert.Equal(new DateTime(DateTime.Now.Year / 10 * 10 + 7, 4, 5, 9, 0, 0), box.Value);
                // A month stepped from March 31 ends on April 30.
                box.Value = new DateTime(2027, 3, 31, 9, 0, 0);
                key(box, 5, Keys.Up);
            });

            Assert.Equal(new DateTime(2027, 4, 30, 9, 0, 0), new EventSys().Get(ev).DTStart);
        }

        [Fact]
        public void InvalidInputKeepsWindowOpenAndSavesNothing()
        {
            TestDb.Fresh();
            AddLine("Buy milk");
            Event ev = new EventSys().GetBySearch("Buy milk", emEventStatus.all, false).Single();

            FrmEdit frm = Edit(ev, emEventDoRange.all, uc =>
            {
                Title(uc, "Buy bread");
                Field<MyDateTimePicker>(uc, "dtpStart").Value = DateTime.Today.AddHours(10);
                Field<MyDateTimePicker>(uc, "dtpEnd").Value = DateTime.Today.AddHours(9);
            });

            Assert.False(frm.IsDisposed);
            Assert.Equal("Buy milk", TestDb.Scalar("select Summary from tbEvent where UId=@p0", ev.UId));
            frm.Close();
        }

        /// <summary>
        /// A daily series from tomorrow at 09:00 in a +08:00 program zone; prepare may act on its
        /// occurrences, then the third one is retitled "Sync" with the given range. The series'
        /// occurrences of the next ten days are returned in date order.
        /// </summary>
        static List<Event> EditThirdStandup(emEventDoRange range, Action<List<Event>> prepare)
        {
            string dir = TestDb.Fresh();
            Assert.True(new ConfigSys().SaveTimeZoneConfig("Beijing", new TimeSpan(8, 0, 0)));
            Assert.True(new ConfigSys().Init(dir));
            string day = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");
            AddLine("Standup &" + day + "T09:00~" + day + "T09:30 *day");
            prepare(Standups());

            FrmEdit frm = Edit(Standups()[2], range, uc => Title(uc, "Sync"));
            Assert.True(frm.IsDisposed);
            return Standups();
        }

        static List<Event> Standups()
        {
            DateTime from = DateTime.Today;
            return EventSys.GetByDate(from, from.AddDays(10), emEventStatus.all).OrderBy(e => e.DTStart).ToList();
        }

        [Fact]
        public void RepeatingEventRangeOneChangesOnlyThatOccurrence()
        {
            List<Event> after = EditThirdStandup(emEventDoRange.one, ls => { });
            Assert.Equal(9, after.Count);
            Assert.Equal("Sync", after[2].Summary);
            Assert.All(after.Where((e, i) => i != 2), e => Assert.Equal("Standup", e.Summary));
        }

        /// <summary>
        /// The old series ends the day before the edited occurrence, and the later occurrences
        /// leave with their own reminders.
        /// </summary>
        [Fact]
        public void RepeatingEventRangeNextSplitsTheSeriesAtThatOccurrence()
        {
            List<Event> before = null;
            List<Event> after = EditThirdStandup(emEventDoRange.next, ls =>
            {
                before = ls;
                Edit(ls[3], emEventDoRange.one, uc => Field<UcAlarmSelect>(uc, "alarmEdit").Alarms = new AlarmSys().ParseAlarmStr("15"));
                Assert.Equal(1L, TestDb.Scalar("select count(*) from tbAlarm"));
            });

            Assert.Equal(before.Select(e => e.DTStart), after.Select(e => e.DTStart));
            Assert.Equal(new[] { "Standup", "Standup" }, after.Take(2).Select(e => e.Summary));
            Assert.All(after.Skip(2), e => Assert.Equal("Sync", e.Summary));
            string until = before[2].DTStart.Value.AddDays(-1).ToUtcTime().ToString("yyyyMMdd'T'HHmmss'Z'");
            Assert.Contains("UNTIL=" + until, (string)TestDb.Scalar("select RRule from tbEvent where UId=@p0 and RId=''", before[0].UId));
            Assert.Equal(0L, TestDb.Scalar("select count(*) from tbAlarm where EventUId=@p0", before[0].UId));
        }

        /// <summary>
        /// The series' source row is edited and keeps its first start (09:00 at +08:00 is 01:00
        /// UTC). Only the title changes, so the series is not rebuilt: a recycled occurrence
        /// stays in the recycle bin.
        /// </summary>
        [Fact]
        public void RepeatingEventRangeAllChangesEveryOccurrence()
        {
            List<Event> after = EditThirdStandup(emEventDoRange.all, ls => Assert.True(new EventSys().ToRecycle(ls[4], emEventDoRange.one)));
            Assert.Equal(8, after.Count);
            Assert.All(after, e => Assert.Equal("Sync", e.Summary));
            Assert.Equal(DateTime.Today.AddDays(1).AddHours(1), TestDb.Scalar("select DTStart from tbEvent where RId=''"));
        }
    }
}
