/*
 * Drives the event screens of the shown main window against a fresh database seeded with
 * quick-entry lines, then checks the results in the tbEvent, tbEvent_Tag and tbAlarm tables. Open
 * builds the database, shows the main window and switches to the all-events list. List, Grid and
 * Rows reach the event list control, its grid and the events it shows in display order. Most tests
 * edit through a handler or dialog, then compare Rows by title with Shows or read a column with
 * Of. Each test opens its own main window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Selvetix.PearlTodo.Entity;
using Selvetix.PearlTodo.Sys;
using Selvetix.PearlTodo.WinUI;
using Selvetix.PearlTodo.WinUI.Comm;
using Selvetix.PearlTodo.WinUI.Controls;
using Selvetix.PearlTodo.WinUI.EventList;
using Selvetix.PearlTodo.WinUI.Events;
using Xunit;
using static Selvetix.PearlTodo.Tests.TestDb;

namespace Selvetix.PearlTodo.Tests
{
    /// <summary>
    /// The event jobs, run through the shown main window: its strip buttons and search box, the
    /// list's handlers and the dialogs they open.
    /// </summary>
    public class EventJobsTests
    {
        /// <summary>
        /// Db runs one scalar query, and Of reads one column of the event with the given Summary.
        /// Some tests pass "count(*)" as the column to count the events that have that title.
        /// </summary>
        static object Db(string sql, params object[] args) { return TestDb.Scalar(sql, args); }
        static object Of(string title, string column) { return Db("select " + column + " from tbEvent where Summary=@p0", title); }
        /// <summary>
        /// Builds a quick-entry time relative to today: Day(1, "09:00") gives tomorrow's date as
        /// yyyy-MM-dd, then "T09:00".
        /// </summary>
        static string Day(int days, string time) { return DateTime.Now.Date.AddDays(days).ToString("yyyy-MM-dd") + "T" + time; }

        /// <summary>
        /// The folder of the current fresh database; the export test also uses it as the output
        /// folder.
        /// </summary>
        static string dir;

        /// <summary>A fresh database holding the quick-entry lines, and the main window shown on it.</summary>
        static FrmMain Open(params string[] lines)
        {
            dir = TestDb.Fresh();
            foreach (string line in lines)
                AddLine(line);
            TestDb.ShowMain();
            // Starts every test on the all-events list, so Rows holds every event that is not
            // done.
            Click(WinUIConfig.MainForm, "tsbtnEventAll_Click");
            return WinUIConfig.MainForm;
        }

        static UcEvList List { get { return (UcEvList)Field<object>(WinUIConfig.InnerForm, "ucEvList"); } }
        static DataGridViewMy Grid { get { return (DataGridViewMy)Field<object>(List, "dvUser"); } }
        static IList<Event> Rows { get { return (IList<Event>)Field<object>(List, "_eventLs"); } }
        static Event Row(string title) { return Rows.First(e => e.Summary == title); }
        /// <summary>
        /// Compares the titles in display order, so it checks the sort as well as the content.
        /// </summary>
        static void Shows(params string[] titles) { Assert.Equal(titles, Rows.Select(e => e.Summary)); }

        [Fact]
        public void ListsByTagAndDateBoldsEventDaysAndSorts()
        {
            // Alpha runs from 09:00 to 18:00 today, is tagged work and has level 2. Beta runs on
            // day 3 with level 4. Gamma runs from day 1 to day 5 with level 3.
            using (Open("Alpha ^2 &" + Day(0, "09:00~") + Day(0, "18:00") + " #work",
                "Beta ^4 &" + Day(3, "08:00~") + Day(3, "09:00"), "Gamma ^3 &" + Day(1, "10:00~") + Day(5, "10:00")))
            {
                var screen = (FrmEventMain)WinUIConfig.InnerForm;
                // Listing by the work tag leaves only Alpha.
                screen.SetList(TagSys.GetByFullName("work", TagSys.TagAllCache).UId, emEventDisType.Tag);
                Shows("Alpha");
                var mth = (EventMonthCalendar)Field<object>(screen, "mth");
                // The earliest bolded day is today, the day of Alpha.
                Assert.Equal(DateTime.Today, mth.BoldedDates.Min());
                // The refresh an edit queues finds the calendar gone when its form closed meanwhile.
                var gone = new EventMonthCalendar();
                using (var f = new Form()) { f.Controls.Add(gone); f.Show(); }
                Exception err = null;
                // DoEventAfter runs on a second thread, and any exception it throws is kept in err
                // for the assert.
                var pool = new System.Threading.Thread(() => { try { typeof(EventMonthCalendar).GetMethod("DoEventAfter", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new[] { typeof(object) }, null).Invoke(gone, new object[] { null }); } catch (Exception ex) { err = ex; } });
                pool.Start();
                pool.Join();
                Assert.Null(err);
                // Day 3 falls inside Gamma's span and is Beta's day, so both are listed. Gamma,
                // which starts on day 1, comes before Beta, which starts on day 3.
                mth.SetSelectionRange(DateTime.Today.AddDays(3), DateTime.Today.AddDays(3));
                Shows("Gamma", "Beta");

                Click(WinUIConfig.MainForm, "tsbtnEventAll_Click");
                object script = Field<object>(List, "ucListScript");
                // Chooses a sort, checks the ascending order and checks that the order button
                // reverses it. A second press of the button restores ascending order for the next
                // sort.
                Action<string, string[]> sort = (item, asc) =>
                {
                    Click(script, "按" + item + "排序ToolStripMenuItem_Click");
                    Shows(asc);
                    Click(script, "tsbtnOrderDesc_Click");
                    Shows(asc.Reverse().ToArray());
                    Click(script, "tsbtnOrderDesc_Click");
                };
                // By start the order is day 0, day 1, day 3; by end it is day 0 18:00, day 3
                // 09:00, day 5.
                sort("起始时间", new[] { "Alpha", "Gamma", "Beta" });
                sort("截止时间", new[] { "Alpha", "Beta", "Gamma" });
                // Levels 2, 3 and 4 give Alpha, Gamma, Beta.
                sort("级别", new[] { "Alpha", "Gamma", "Beta" });
                sort("标题", new[] { "Alpha", "Beta", "Gamma" });
                // Status 201 marks an event done. Beta's completion time is a day earlier than
                // Alpha's.
                Db("update tbEvent set Status=201, Completed=@p0 where Summary='Alpha'", "2026-01-02T00:00:00");
                Db("update tbEvent set Status=201, Completed=@p0 where Summary='Beta'", "2026-01-01T00:00:00");
                Click(script, "tsbtnStatus_Click");
                // The status button lists the done events, so Gamma is missing and Beta comes
                // first.
                sort("完成时间", new[] { "Beta", "Alpha" });
            }
        }

        [Fact]
        public void AllAndOverdueListsAndTheOverdueCountFollowChanges()
        {
            using (var main = Open("Late &" + Day(-2, "09:00~") + Day(-2, "10:00"), "Soon &" + Day(2, "09:00~") + Day(2, "10:00"), "Undated"))
            {
                // The undated event comes before the dated ones.
                Shows("Undated", "Late", "Soon");
                var todo = (ToolStripButton)Field<object>(main, "tsbtnTodo");
                // Only Late, which ended two days ago, counts as overdue.
                Assert.Equal("超期待办 1", todo.Text);
                Click(main, "tsbtnTodo_Click");
                Shows("Late");

                var sys = new EventSys();
                // The counter follows the change without a click: moving Late's start to tomorrow
                // leaves nothing overdue.
                Assert.True(sys.SetTime(Row("Late"), DateTime.Now.AddDays(1), null));
                Assert.Equal("超期待办 0", todo.Text);
                Click(main, "tsbtnEventAll_Click");
                // A start of yesterday and an end 20 hours ago make Soon overdue.
                Assert.True(sys.SetTime(Row("Soon"), DateTime.Now.AddDays(-1), DateTime.Now.AddHours(-20)));
                Assert.Equal("超期待办 1", todo.Text);
                // Completing Soon takes it off the count again.
                Assert.True(sys.SetCompleted(Row("Soon"), true));
                Assert.Equal("超期待办 0", todo.Text);
            }
        }

        [Fact]
        public void SearchFindsTitleOrNotes()
        {
            using (var main = Open("Call bank", "Buy milk"))
            {
                // The notes are stored as HTML, yet a search for a word inside them still finds
                // the event.
                Db("update tbEvent set Description=@p0 where Summary='Buy milk'", "<p>ask about fees</p>");
                var box = ((BtnTextbox)Field<object>(main, "txtSearch")).txtMain;
                // Each pair is a query and the one title expected. " fees " still matches, so the
                // query is trimmed, and a blank query leaves the list from the "bank" search in
                // place.
                foreach (var find in new[] { new[] { " fees ", "Buy milk" }, new[] { "bank", "Call bank" }, new[] { "  ", "Call bank" } })
                {
                    box.Text = find[0];
                    Click(main, "txtSearch_BtnClick");
                    Shows(find[1]);
                }
            }
        }

        [Fact]
        public void AddFormStoresItsFieldsAndRefusesAMarkerOnlyTitle()
        {
            using (var main = Open())
            {
                Click(main, "tsbtnAdd_Click");
                // The add dialog is found among the main window's owned forms.
                FrmAdd add = main.OwnedForms.OfType<FrmAdd>().Single(f => !f.IsDisposed);
                object edit = Field<object>(add, "ucEvent");
                var title = (UcEventTextBox)Field<object>(edit, "txtTitle");
                title.Text = "Checkup";
                // Adding with btnMoreAdd keeps the form open and clears the title for the next
                // event.
                Click(add, "btnMoreAdd_Click");
                Assert.False(add.IsDisposed);
                Assert.Equal("", title.Text);
                // A title holding only a tag marker is refused, and the form stays open.
                title.Text = "#home";
                Click(add, "btnAdd_Click");
                Assert.False(add.IsDisposed);

                DateTime start = DateTime.Today.AddDays(2).AddHours(9);
                title.Text = "Dentist";
                ((UcLevelTextBox)Field<object>(edit, "levEdit")).Level = 3;
                ((UcTagsTextBox)Field<object>(edit, "tagEdit")).TagsName = new List<string> { "health" };
                // The start is picked in its calendar popup (its button, as F4 does): the day, then
                // the time. F12 leaves the popup open; only Esc closes it.
                var dtpStart = (MyDateTimePicker)Field<object>(edit, "dtpStart");
                Click(dtpStart, "btnSelect_Click");
                var host = Field<AutoPopupControlHost>(dtpStart, "_host");
                Call(host, "ProcessDialogKey", Keys.F12);
                Assert.True(host.Visible);
                var popup = Field<UcDateTimePopup>(dtpStart, "_popup");
                Field<MonthCalendar>(popup, "monthCal").SetDate(start);
                Field<DateTimePicker>(popup, "datePick").Value = start;
                Assert.Equal(start, dtpStart.Value);
                ((MyDateTimePicker)Field<object>(edit, "dtpEnd")).Value = start.AddHours(2);
                // What the notes page hands back through window.external as the user types.
                ((UcHtmlEdit)Field<object>(edit, "htmDesc")).RequestContent("<b>bring card</b>");
                Click(add, "btnAdd_Click");
                // The form closes only after a successful add.
                Assert.True(add.IsDisposed);

                // Two events exist: Checkup and Dentist.
                Assert.Equal(2L, Db("select count(*) from tbEvent"));
                Event ev = new EventSys().GetBySearch("Dentist", emEventStatus.all, false).Single();
                Assert.Equal(new object[] { 3, start, start.AddHours(2) }, new object[] { ev.Priority, ev.DTStart, ev.DTEnd });
                Assert.Equal("<b>bring card</b>", Of("Dentist", "Description"));
                // The tag typed in the tags box is stored through tbEvent_Tag.
                Assert.Equal("health", Db("select t.Name from tbEvent_Tag et join tbTag t on t.UId=et.TagId where et.EventId=@p0", ev.UId));
            }
        }

        static void Edit(int row, int column)
        {
            // Selects the cell and opens its editor, as a user click would.
            Grid.CurrentCell = Grid.Rows[row].Cells[column];
            Grid.BeginEdit(true);
        }

        static void Check(int row, bool done)
        {
            // Column 2 holds the completion check box.
            Edit(row, 2);
            ((IDataGridViewEditingCell)Grid.CurrentCell).EditingCellFormattedValue = done;
            // Setting the editor's value alone changes nothing; the content-click handler stores
            // it.
            Call(List, "dvUser_CellContentClick", Grid, new DataGridViewCellEventArgs(2, row));
        }

        static void Retitle(int row, string text)
        {
            // Column 3 holds the title.
            Edit(row, 3);
            Grid.EditingControl.Text = text;
            Call(Grid, "ProcessDialogKey", Keys.Enter);
            // Lets pending window messages run before the caller asserts.
            Application.DoEvents();
        }

        [Fact]
        public void CheckBoxCompletesAndTitleCellRenames()
        {
            using (Open("Water plants &" + Day(1, "09:00"), "Feed cat &" + Day(2, "09:00")))
            {
                // Checking the box sets status 201, and the done event leaves the to-do list.
                Check(0, true);
                Assert.Equal(201L, Of("Water plants", "Status"));
                Shows("Feed cat");
                Click(Field<object>(List, "ucListScript"), "tsbtnStatus_Click");
                Shows("Water plants");
                // Unchecking on the done list puts the status back to 0.
                Check(0, false);
                Assert.Equal(0L, Of("Water plants", "Status"));

                Click(List, "显示待办ToolStripMenuItem_Click");
                Retitle(0, "Water the plants");
                Shows("Water the plants", "Feed cat");
                // A blank title is refused, so the event keeps its name.
                Retitle(0, "   ");
                Assert.Equal(1L, Of("Water the plants", "count(*)"));

                // A right click leaves the title cell in edit; recycling that row must not rename
                // the row that moves up into its place.
                Edit(0, 3);
                Click(List, "删除ToolStripMenuItem_Click");
                Application.DoEvents();
                // IsDel set to 1 marks the event as recycled.
                Assert.Equal(1L, Of("Water the plants", "IsDel"));
                Shows("Feed cat");
                Assert.Equal(1L, Of("Feed cat", "count(*)"));
            }
        }

        [Fact]
        public void DeleteKeyAsksTheRangeOfARepeatingEvent()
        {
            using (Open("Standup &" + Day(1, "09:00~") + Day(1, "09:30") + " *day"))
            {
                string[] words = null;
                string rid = Rows[0].Rid;
                // Answers the range dialog that opens next: it reads its three button texts, then
                // chooses only this event.
                Answer(f =>
                {
                    words = new[] { "btnOne", "btnNext", "btnAll" }.Select(b => ((Button)Field<object>(f, b)).Text).ToArray();
                    Click(f, "btnOne_Click");
                });
                // Column 5 is current when the Delete key arrives.
                Grid.CurrentCell = Grid.Rows[0].Cells[5];
                Call(List, "dvUser_KeyDown", Grid, new KeyEventArgs(Keys.Delete));
                Assert.Equal(new[] { "仅删除此事务 &O", "删除此事务及未来事务 &N", "删除全部 &A" }, words);
                // Only the one occurrence with this Rid is recycled.
                Assert.Equal(rid, Db("select group_concat(RId) from tbEvent where IsDel=1"));
            }
        }

        [Fact]
        public void SetTimeMovesInboxAndSetAlarmStoresReminders()
        {
            using (Open("Pay rent"))
            {
                // Sets Pay rent's start and end in FrmSetTime and presses OK. It returns the form,
                // which has closed only if the time was accepted.
                Func<DateTime?, DateTime?, FrmSetTime> setTime = (start, end) =>
                {
                    var f = new FrmSetTime(Row("Pay rent"));
                    f.Show();
                    ((MyDateTimePicker)Field<object>(f, "dtpStart")).Value = start;
                    ((MyDateTimePicker)Field<object>(f, "dtpEnd")).Value = end;
                    Click(f, "btnOk_Click");
                    return f;
                };
                string inbox = "select count(*) from tbEvent_Tag where TagId='Inbox'";
                DateTime at = DateTime.Today.AddDays(4).AddHours(8);
                Assert.True(setTime(at, at.AddHours(1)).IsDisposed);
                Assert.Equal(at, Row("Pay rent").DTStart);
                // A dated event leaves the Inbox tag.
                Assert.Equal(0L, Db(inbox));
                // A start equal to its end is refused, and the stored start is unchanged.
                using (FrmSetTime refused = setTime(at.AddHours(3), at.AddHours(3)))
                    Assert.False(refused.IsDisposed);
                Assert.Equal(at, Row("Pay rent").DTStart);

                var alarm = new FrmSetAlarm(Row("Pay rent"));
                alarm.Show();
                Click(alarm, "btnAdd_Click");
                Click(alarm, "btnOk_Click");
                // The default reminder is stored as an iCalendar trigger five minutes before the
                // start.
                Assert.Equal("TRIGGER:-PT5M", Db("select ATrigger from tbAlarm"));
                // The time cannot be cleared while a reminder remains.
                using (FrmSetTime refused = setTime(null, null))
                    Assert.False(refused.IsDisposed);

                Db("delete from tbAlarm");
                // Once the reminders are removed, clearing the time works and the event goes back
                // into Inbox.
                setTime(null, null);
                Assert.Null(Row("Pay rent").DTStart);
                Assert.Equal(1L, Db(inbox));
            }
        }

        [Fact]
        public void HoverPopupShowsAndActsOnTheRestedRow()
        {
            using (Open("First &" + Day(-1, "09:00~") + Day(-1, "10:00"), "Second &" + Day(2, "09:00")))
            {
                // Makes row 1 current but rests the pointer on row 0, column 5. Two timer ticks
                // bring up the popup, which follows the rested row and not the current one.
                Action rest = () =>
                {
                    Grid.CurrentCell = Grid.Rows[1].Cells[5];
                    SetField(List, "rowIdx", 0);
                    SetField(List, "colIdx", 5);
                    Click(List, "timer1_Tick");
                    Click(List, "timer1_Tick");
                };
                rest();
                var popup = (ucEventDoPopup)Field<object>(List, "_doPopup");
                DateTime start = DateTime.Today.AddDays(-1).AddHours(9);
                Assert.Equal(start.ToString("yyyy-MM-dd HH:mm") + " 至 " + start.AddHours(1).ToString("yyyy-MM-dd HH:mm"), ((Label)Field<object>(popup, "lblTime")).Text);
                // First lies in the past, so it shows as in progress with its overdue label
                // visible.
                Assert.Equal("办理中", ((Label)Field<object>(popup, "lblStatus")).Text);
                Assert.True(((Label)Field<object>(popup, "lblTimeOut")).Visible);

                // The level buttons share btnLev1_Click, which reads the level from the button
                // passed as sender.
                Call(popup, "btnLev1_Click", Field<object>(popup, "btnLev4"), EventArgs.Empty);
                Assert.Equal(4L, Of("First", "Priority"));
                rest();
                Click(popup, "tsbtnDel_Click");
                Assert.Equal(1L, Of("First", "IsDel"));
                // Delete in the popup recycles the rested row, not the current row.
                Assert.Equal(0L, Of("Second", "IsDel"));
            }
        }

        [Fact]
        public void ExportWritesTheListedEventsIntoTheChosenFolder()
        {
            using (Open("Alpha &" + Day(1, "09:00"), "Beta"))
            {
                ((FolderBrowserDialog)Field<object>(List, "fbdOut")).SelectedPath = dir;
                Answer(f => f.DialogResult = DialogResult.OK);
                // The menu item's Tag "htm" selects the HTML export.
                Call(List, "打印ToolStripMenuItem_Click", new ToolStripMenuItem { Tag = "htm" }, EventArgs.Empty);
                // Exactly one HTML file is written, and it holds a row for each listed event.
                string page = File.ReadAllText(Directory.GetFiles(dir, "*.html").Single());
                Assert.Contains("<td>Alpha</td>", page);
                Assert.Contains("<td>Beta</td>", page);
            }
        }
    }
}
