using System;
using System.Linq;
using System.Windows.Forms;
using Selvetix.PearlTodo.Entity;
using Selvetix.PearlTodo.Sys;
using Selvetix.PearlTodo.WinUI.Comm;
using Selvetix.PearlTodo.WinUI.Controls;
using Xunit;
using static Selvetix.PearlTodo.Tests.TestDb;

namespace Selvetix.PearlTodo.Tests
{
    /// <summary>
    /// The quick-entry line (UcEventTextBox): Enter adds the parsed line, and the suggestion
    /// popups put the chosen text in.
    /// </summary>
    public class EventTextBoxTests
    {
        static void Key(UcEventTextBox box, Keys key) { Call(box, "txtMain_KeyDown", box.txtMain, new KeyEventArgs(key)); }

        /// <summary>Types at the end one key at a time, as a user does, so each TextChanged sees the caret after it.</summary>
        static void Type(UcEventTextBox box, string text)
        {
            foreach (char c in text)
            {
                box.txtMain.SelectionStart = box.txtMain.TextLength;
                box.txtMain.SelectedText = c.ToString();
            }
        }

        static bool PopupOpen(UcEventTextBox box)
        {
            var host = Field<ToolStripDropDown>(box, "_host");
            return host != null && host.Visible;
        }

        static long Count(string summary)
        {
            return (long)TestDb.Scalar("select count(*) from tbEvent where Summary=@p0", summary);
        }

        [Fact]
        public void EnterStoresTheParsedLineFoundBySearchDateAndTag()
        {
            TestDb.Fresh();
            var box = new UcEventTextBox();
            box.Text = "Call mom ^2 &12-25 #home";

            Key(box, Keys.Return);

            Assert.Equal("", box.Text);
            Event stored = new EventSys().GetBySearch("Call mom", emEventStatus.all, false).Single();
            Assert.Equal(2, stored.Priority);
            DateTime day = new DateTime(DateTime.Now.Year, 12, 25);
            Assert.Equal(day, stored.DTStart);
            Assert.Contains(EventSys.GetByDate(day, day.AddDays(1), emEventStatus.todo), e => e.Summary == "Call mom");
            Assert.Equal("Call mom", EventSys.GetByTag(TagSys.GetByFullName("home", TagSys.TagAllCache), emEventStatus.todo).Single().Summary);
            Assert.Equal(1L, TestDb.Scalar("select EventSum from tbTag where Name=@p0", "home"));
            Assert.Equal(1L, TestDb.Scalar("select count(*) from tbEvent"));
        }

        [Fact]
        public void DeskWindowTagAndDateFillWhatTheLineLeavesOut()
        {
            TestDb.Fresh();
            Tag gtd = TagSys.GetFromCache("GTD");
            DateTime day = DateTime.Now.Date.AddDays(3);
            var box = new UcEventTextBox { DefTag = gtd, DefDTStart = day };
            box.Text = "Read book";

            Key(box, Keys.Return);

            Event stored = EventSys.GetByTag(gtd, emEventStatus.todo).Single();
            Assert.Equal("Read book", stored.Summary);
            Assert.Equal(day, stored.DTStart);
            Assert.Equal(1L, TestDb.Scalar("select count(*) from tbEvent_Tag where TagId=@p0", gtd.UId));

            // A typed start earlier than the window's date takes the hour-long end along.
            DateTime at = day.AddDays(-1).AddHours(9);
            box.Text = "Swim &" + at.ToString("yyyy-MM-ddTHH:mm");
            Key(box, Keys.Return);
            Event swim = new EventSys().GetBySearch("Swim", emEventStatus.all, false).Single();
            Assert.Equal(at, swim.DTStart);
            Assert.Equal(at.AddHours(1), swim.DTEnd);
        }

        [Fact]
        public void LinesWithoutATitleAndTheAddFormsTitleBoxStoreNothing()
        {
            TestDb.Fresh();
            var box = new UcEventTextBox();
            box.Text = "   ";
            Key(box, Keys.Return);
            box.Text = "#home ^3";
            Key(box, Keys.Return);
            Assert.Equal(0L, TestDb.Scalar("select count(*) from tbEvent"));
            Assert.Equal("#home ^3", box.Text);

            // The add form's title box (EnterAdd off) leaves the line for the form to add.
            var title = new UcEventTextBox { EnterAdd = false };
            title.Text = "Buy milk";
            Key(title, Keys.Return);
            Assert.Equal(0L, Count("Buy milk"));
            Assert.Equal("Buy milk", title.Text);
        }

        [Fact]
        public void PopupChoiceReplacesWhatWasTypedAfterTheMarker()
        {
            TestDb.Fresh();
            using (var form = new Form())
            {
                var box = new UcEventTextBox();
                form.Controls.Add(box);
                form.Show();

                // Esc closes the time popup, and the date typed after it opens nothing.
                Type(box, "Call &");
                Assert.True(PopupOpen(box));
                Key(box, Keys.Escape);
                Assert.False(PopupOpen(box));
                Type(box, "12-25");
                Assert.False(PopupOpen(box));

                // Tag: the typed part "In" becomes the chosen full name.
                Type(box, " #");
                Type(box, "In");
                Key(box, Keys.Return);
                Assert.Equal("Call &12-25 #Inbox", box.Text);

                // Level, after a time marker: the arrow key moves from level 1 to level 2.
                Type(box, " ^");
                Key(box, Keys.Down);
                Key(box, Keys.Return);
                Assert.Equal("Call &12-25 #Inbox ^2", box.Text);

                // Reminder: the count stays and the unit from the reminder list follows it.
                Type(box, " !10");
                Key(box, Keys.Return);
                Assert.Equal("Call &12-25 #Inbox ^2 !10minute", box.Text);

                // A second tag: only what follows the last # filters the list.
                Type(box, " #");
                Type(box, "G");
                Key(box, Keys.Return);
                Assert.Equal("Call &12-25 #Inbox ^2 !10minute #GTD", box.Text);

                Key(box, Keys.Return);
                Assert.Equal("", box.Text);
                Event stored = EventSys.GetByTag(TagSys.GetFromCache("GTD"), emEventStatus.todo).Single();
                Assert.Equal("Call", stored.Summary);
                Assert.Equal(2, stored.Priority);
                Assert.Equal(new DateTime(DateTime.Now.Year, 12, 25), stored.DTStart);
                Assert.Equal("TRIGGER:-PT10M", TestDb.Scalar("select ATrigger from tbAlarm where EventUId=@p0", stored.UId));
                Assert.Equal(2L, TestDb.Scalar("select count(*) from tbEvent_Tag"));
            }
        }
    }
}
