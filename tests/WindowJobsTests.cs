/*
 * These tests drive the WinForms program's desk windows, shortcut buttons, settings, backup,
 * reminders and exit by invoking its private handlers through the Click, Call, Field and SetField
 * helpers. They then check the form state and the stored config that results. Each test starts
 * from the new data folder returned by TestDb.Fresh(). Several tests first empty the static
 * WinUIConfig.DeskFrmLs list, because desk windows stay in that shared list from one test to the
 * next. Confirm dialogs are answered with Answer before the handler that asks runs.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Selvetix.PearlTodo.Entity;
using Selvetix.PearlTodo.Sys;
using Selvetix.PearlTodo.WinUI;
using Selvetix.PearlTodo.WinUI.Admin;
using Selvetix.PearlTodo.WinUI.Alarms;
using Selvetix.PearlTodo.WinUI.Comm;
using Selvetix.PearlTodo.WinUI.Controls;
using Selvetix.PearlTodo.WinUI.EventList;
using Xunit;
using static Selvetix.PearlTodo.Tests.TestDb;

namespace Selvetix.PearlTodo.Tests
{
    /// <summary>
    /// Desk windows, shortcut buttons, settings, backup, reminders and exit through the program's
    /// handlers. The user32 stand-in shows and moves no desk window, so their state is checked.
    /// </summary>
    public class WindowJobsTests
    {
        /// <summary>
        /// Desk windows and shortcut buttons are stored as serialized strings in tbConfig rows,
        /// which Row reads back by key.
        /// </summary>
        static string Row(string key) { return (string)TestDb.Scalar("select Value from tbConfig where Key=@p0", key); }
        /// <summary>
        /// The exe config is reopened from disk on each call, so values the program writes on exit
        /// are read back from the file. A missing key would throw here rather than return null.
        /// </summary>
        static string AppSetting(string key) { return ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings[key].Value; }
        /// <summary>
        /// Returns the events a list control currently shows, read from its private field.
        /// </summary>
        static IList<Event> Listed(UcEvList list) { return Field<IList<Event>>(list, "_eventLs"); }
        static ToolBtnDeskWinConfig Btn(string factor, string text, emEventDisType type = emEventDisType.Search) { return new ToolBtnDeskWinConfig { Type = type, Factor = factor, Text = text }; }
        /// <summary>
        /// Shortcut buttons start at the third tsTool item, so the first two are skipped; Items[4]
        /// below is therefore the third button, "call".
        /// </summary>
        static IList<string> Strip(FrmMain main) { return Field<ToolStrip>(main, "tsTool").Items.Cast<ToolStripItem>().Skip(2).Select(i => i.Text).ToList(); }

        /// <summary>
        /// Disposes every desk window, iterating over a copy so the loop does not depend on whether
        /// disposal changes the shared list. It then empties the list.
        /// </summary>
        static void CloseDeskWindows()
        {
            foreach (FrmDesk f in WinUIConfig.DeskFrmLs.ToList()) f.Dispose();
            WinUIConfig.DeskFrmLs.Clear();
        }

        [Fact]
        public void DeskWindowsFromTheListAreSavedRebuiltSkinnedPlacedHiddenAndDeleted()
        {
            string dir = TestDb.Fresh();
            CloseDeskWindows();
            AddLine("buy milk");
            var host = new Form();
            var list = new UcEvList();
            host.Controls.Add(list);
            host.Show();
            const string days = "2026-12-22T00:00:00&2026-12-23T00:00:00";
            // Sets the list's display term, then runs the handler behind its add-to-desk menu
            // item, the path a user takes.
            Action<emEventDisType, object> add = (type, term) =>
            {
                list.DisTerm = new EventListDisTerm { DisType = type, Term = term };
                Click(list, "tsItmAddDesk_Click");
            };
            add(emEventDisType.Search, "buy");
            add(emEventDisType.Date, days);
            add(emEventDisType.Tag, TagSys.GetFromCache("Inbox"));
            add(emEventDisType.OutTime, "");
            add(emEventDisType.AllEvent, "");
            // A repeat of the first search term opens no sixth window: only five titles are
            // expected below.
            add(emEventDisType.Search, "buy");

            // Each window's title is built from its display type and term, and a date term shows
            // both ends of its range.
            Assert.Equal(new[] { "搜索:buy", "日期：2026-12-22 至 2026-12-23", "标签:Inbox", "超期待办", "所有事务" }, WinUIConfig.DeskFrmLs.Select(f => f.Text));
            Assert.Equal("buy milk", Listed(Field<UcEvList>(WinUIConfig.DeskFrmLs[0], "ucEventLs")).Single().Summary);
            Assert.All(WinUIConfig.DeskFrmLs, f => Assert.True(f.Visible));

            // Saved as at exit, rebuilt as at start: the hidden date window comes back hidden with
            // no list, and asking for it again shows it with its list; the others show.
            Click(WinUIConfig.DeskFrmLs[1], "btnHide_Click");
            // Saving and reinitializing ConfigSys from the same folder, then rebuilding, repeats
            // what exit and start do with the stored DeskWin row.
            new WinUIConfig().SaveDeskConfig();
            Assert.True(new ConfigSys().Init(dir));
            new WinUIConfig().ReDeskWin();
            Assert.Equal(new[] { "buy", days, "Inbox", "", "" }, WinUIConfig.DeskFrmLs.Select(f => f.ThisConfig.Factor));
            Assert.Equal(new[] { true, false, true, true, true }, WinUIConfig.DeskFrmLs.Select(f => f.Visible));
            FrmDesk date = WinUIConfig.DeskFrmLs[1];
            // The window that was hidden comes back without a display term, so it holds no list
            // until asked for again.
            Assert.Null(Field<UcEvList>(date, "ucEventLs").DisTerm);
            // Adding the same date term reuses the hidden window instead of making a new one, and
            // shows it.
            add(emEventDisType.Date, days);
            Assert.True(date.Visible);
            Assert.Equal(days, Field<UcEvList>(date, "ucEventLs").DisTerm.Term);

            FrmDesk desk = WinUIConfig.DeskFrmLs[0];
            Click(desk, "btnSkin_Click");
            // The seventh skin menu item sets the window's back color to entry 6 of SkinColor.
            Field<CmsDeskWinSkin>(desk, "_cmsSkin").Items[6].PerformClick();
            Assert.Equal(CmsDeskWinSkin.SkinColor[6], desk.BackColor);
            // Moved above the screen, the title stays reachable.
            desk.Location = new Point(100, -40);
            desk.Size = new Size(300, 350);
            // A y of -40 is clamped to 0, while x stays at 100.
            Assert.Equal(new Point(100, 0), desk.Location);
            Click(desk, "btnHide_Click");
            Assert.False(desk.Visible);
            new WinUIConfig().SaveDeskConfig();
            // The stored entry holds the clamped location 100*0 and the size 300*350 set above,
            // followed by the remaining fields as written.
            Assert.StartsWith("type=Search;text=搜索;factor=buy;diskWin=100*0*300*350*0*248'247'182;", Row("DeskWin"));
            // OK is queued so that the delete handler's confirmation goes ahead.
            Answer(DialogResult.OK);
            Click(desk, "btnDel_Click");
            Assert.Equal(4, WinUIConfig.DeskFrmLs.Count);
            // Deleting rewrites the DeskWin row at once, without a separate save.
            Assert.DoesNotContain("factor=buy", Row("DeskWin"));
            CloseDeskWindows();
            host.Dispose();
        }

        [Fact]
        public void ShortcutButtonsAreRebuiltListTheirEventsAndFollowDrags()
        {
            TestDb.Fresh();
            AddLine("call bob");
            // The buttons are configured before the main form is shown, so it builds them on load.
            ConfigSys.ToolBtnConfig = new List<ToolBtnDeskWinConfig> { Btn("buy", "buy"), Btn("Inbox", "收集箱", emEventDisType.Tag), Btn("call", "call") };
            FrmMain main = TestDb.ShowMain();
            Assert.Equal(new[] { "buy", "收集箱", "call" }, Strip(main));
            ToolStrip strip = Field<ToolStrip>(main, "tsTool");
            ToolStripItem call = strip.Items[4];
            // Clicking a Search button opens that search in the inner form's list.
            Call(main, "toolBtn_Click", call, EventArgs.Empty);
            Assert.Equal("call bob", Listed(Field<UcEvList>(WinUIConfig.InnerForm, "ucEvList")).Single().Summary);

            // "call" dragged over "buy" (DoDragDrop itself would wait for a real mouse).
            SetField(main, "_dragToolBtn", call);
            // Drag events carry screen coordinates, so a point five pixels inside the first button
            // is converted from strip to screen space.
            Point p = strip.PointToScreen(strip.Items[2].Bounds.Location + new Size(5, 5));
            // The argument is the key state; 1 means the left mouse button is still down, and 0
            // means nothing is pressed.
            Func<int, DragEventArgs> at = keys => new DragEventArgs(null, keys, p.X, p.Y, DragDropEffects.Move, DragDropEffects.Move);
            // Dragging over the first button moves "call" into its place on the strip.
            Call(main, "tsTool_DragOver", strip, at(0));
            // Saved only when the drop reports no key or button down.
            Call(main, "tsTool_DragDrop", strip, at(1));
            // With the button still reported down, the row keeps its old order with "buy" first.
            Assert.StartsWith("type=Search;text=buy;", Row("ToolBtn"));
            Call(main, "tsTool_DragDrop", strip, at(0));
            Assert.StartsWith("type=Search;text=call;", Row("ToolBtn"));

            // Text from another program dragged across the strip moves and removes nothing.
            Call(main, "tsTool_DragEnter", strip, new DragEventArgs(new DataObject("text"), 0, p.X, p.Y, DragDropEffects.Copy, DragDropEffects.None));
            Call(main, "tsTool_DragOver", strip, at(0));
            Call(main, "tsTool_DragLeave", strip, EventArgs.Empty);
            // Dragging foreign text leaves the order from the earlier drop unchanged.
            Assert.Equal(new[] { "call", "buy", "收集箱" }, Strip(main));

            // "call" dragged again, off the strip.
            SetField(main, "_dragToolBtn", call);
            // Leaving the strip while a button drag is pending removes that button and saves the
            // two that remain, separated by '|'.
            Call(main, "tsTool_DragLeave", strip, EventArgs.Empty);
            Assert.Equal(new[] { "buy", "收集箱" }, Strip(main));
            Assert.Equal(2, Row("ToolBtn").Split('|').Length);
            main.Dispose();
        }

        [Fact]
        public void SettingsAreFollowedByTitleTimesCalendarBackupFolderAutorunCloseAndClear()
        {
            string dir = TestDb.Fresh();
            CloseDeskWindows();
            AddLine("meeting &2026-12-18T15:00");
            FrmMain main = TestDb.ShowMain();
            // The calendar is added to the main form so that it picks up the week-start setting.
            var cal = new EventMonthCalendar();
            main.Controls.Add(cal);
            // Mono has no Startup folder: the autorun entry goes to the user's autostart folder.
            string xdg = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
            var set = new FrmSet();
            set.Show();
            // The variable is restored right after Show, yet the autorun entry below still goes
            // under dir, so the folder is fixed when the form loads.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", xdg);

            ComboBox zones = Field<ComboBox>(set, "cbxZone");
            // The test picks the first listed zone whose base offset is eight hours.
            TimeZoneInfo eight = zones.Items.Cast<TimeZoneInfo>().First(z => z.BaseUtcOffset == TimeSpan.FromHours(8));
            zones.SelectedItem = eight;
            // The stored value is the zone's display name, then its offset.
            Assert.Equal(eight.DisplayName + ";+08:00:00", Row("TimeZone"));
            Assert.EndsWith(" " + eight.DisplayName, main.Text);
            Assert.Equal(23, new EventSys().GetBySearch("meeting", emEventStatus.all, false).Single().DTStart.Value.Hour);

            // Index 1 is stored as "1" and makes the calendar start its weeks on Monday.
            Field<ComboBox>(set, "cbxWeekOneDay").SelectedIndex = 1;
            Assert.Equal("1", Row("WeekOneDay"));
            Assert.Equal(Day.Monday, cal.FirstDayOfWeek);

            Field<TextBox>(set, "txtBakPath").Text = dir;
            Click(set, "btnDataBak_Click");
            Assert.Equal(dir, new WinUIConfig().BakPath);

            string entry = Path.Combine(dir, "autostart", "PearlTodo.desktop");
            Field<CheckBox>(set, "chkAutoRun").Checked = true;
            // The desktop entry's Exec line ends with the autorun argument, so a login start can
            // be told apart from a normal one.
            Assert.Contains(File.ReadAllLines(entry), l => l.StartsWith("Exec=") && l.EndsWith(" autorun"));
            Field<CheckBox>(set, "chkAutoRun").Checked = false;
            Assert.False(File.Exists(entry));

            // Each radio button updates IsExit as soon as it is checked, with no save step.
            Field<RadioButton>(set, "rbtnExit").Checked = true;
            Assert.True(new WinUIConfig().IsExit);
            Field<RadioButton>(set, "rbtnExitNo").Checked = true;
            Assert.False(new WinUIConfig().IsExit);

            // A button and a desk window are created first, so the test can show that clearing
            // events also removes them.
            ConfigSys.ToolBtnConfig = new List<ToolBtnDeskWinConfig> { Btn("m", "m") };
            main.InitToolBtn();
            new WinUIConfig().AddDeskWin(set, "m", "搜索", emEventDisType.Search);
            // Cancelling the confirmation leaves the single event in place.
            Answer(DialogResult.Cancel);
            Click(set, "btnClearEvent_Click");
            Assert.Equal(1L, TestDb.Scalar("select count(*) from tbEvent"));
            Answer(DialogResult.OK);
            Click(set, "btnClearEvent_Click");
            Assert.Equal(0L, TestDb.Scalar("select count(*) from tbEvent"));
            Assert.Equal("", Row("DeskWin") + Row("ToolBtn"));
            Assert.Empty(WinUIConfig.DeskFrmLs);
            Assert.Empty(Strip(main));

            // With exit-on-close turned off above, closing only hides the main form and does not
            // dispose it.
            main.Close();
            Assert.False(main.Visible);
            Assert.False(main.IsDisposed);
            set.Dispose();
            main.Dispose();
        }

        [Fact]
        public void BackupAndRestoreBringBackTheDataAndTheScreensFollow()
        {
            string dir = TestDb.Fresh();
            AddLine("before");
            ConfigSys.ToolBtnConfig = new List<ToolBtnDeskWinConfig> { Btn("before", "before") };
            FrmMain main = TestDb.ShowMain();
            var bak = new FrmBak();
            bak.Show();
            // The restore dialog's filter lists backups by the names the program writes.
            Assert.EndsWith(Field<OpenFileDialog>(bak, "openDg").Filter.Split('|')[1].TrimStart('*'), Field<TextBox>(bak, "txtBakPath").Text);
            string file = Path.Combine(dir, "mine.todoBak");
            Field<TextBox>(bak, "txtBakPath").Text = file;
            Click(bak, "btnBak_Click");
            Assert.True(File.Exists(file));

            // Both the data and the buttons are changed after the backup, so the restore can be
            // seen to bring back each.
            AddLine("after");
            ConfigSys.ToolBtnConfig = new List<ToolBtnDeskWinConfig>();
            main.InitToolBtn();
            ((FrmEventMain)WinUIConfig.InnerForm).SetList("after", emEventDisType.Search);
            UcEvList list = Field<UcEvList>(WinUIConfig.InnerForm, "ucEvList");
            Assert.Single(Listed(list));

            // The restore keeps a safety copy in StartupPath\temp, here the test host's folder,
            // so what the test makes there is removed again.
            string temp = Path.Combine(Application.StartupPath, "temp");
            // Records whether the test created the folder, so it is deleted only in that case.
            bool made = !Directory.Exists(temp);
            // Files already present are noted, so that only files the restore adds get deleted.
            string[] there = Directory.CreateDirectory(temp).GetFiles().Select(f => f.FullName).ToArray();
            // A file that is no backup is refused, and the data stays as it was.
            string bad = Path.Combine(dir, "bad.todoBak");
            File.WriteAllText(bad, "no backup");
            Field<TextBox>(bak, "txtRePath").Text = bad;
            Click(bak, "btnRe_Click");
            Assert.Equal(1L, TestDb.Scalar("select count(*) from tbEvent where Summary=@p0", "after"));
            Field<TextBox>(bak, "txtRePath").Text = file;
            Click(bak, "btnRe_Click");
            // Cleanup runs before the assertions, so a failing check still leaves the host folder
            // as it was.
            foreach (string f in Directory.GetFiles(temp).Except(there)) File.Delete(f);
            if (made) Directory.Delete(temp);
            Assert.Equal(0L, TestDb.Scalar("select count(*) from tbEvent where Summary=@p0", "after"));
            // The open list is refreshed by the restore, and "after" no longer appears in it.
            Assert.Empty(Listed(list));
            Assert.Equal(new[] { "before" }, Strip(main));
            bak.Dispose();
            main.Dispose();
        }

        [Fact]
        public void DueReminderShowsItsEventOnceAndRecordsLastAlarm()
        {
            TestDb.Fresh();
            AddLine("wake up &" + DateTime.Now.AddMinutes(2).ToString("yyyy-MM-ddTHH:mm") + " !5");
            AddLine("later &" + DateTime.Now.AddMinutes(30).ToString("yyyy-MM-ddTHH:mm") + " !5");
            // wake up is due three minutes ago, later in 25 minutes; both last fired yesterday.
            TestDb.Scalar("update tbAlarm set LastAlarm=@p0", DateTime.UtcNow.AddDays(-1).ToString("yyyy-MM-ddTHH:mm:ss"));
            var host = new Form();
            host.Show();
            var helper = new AlarmHelper();
            // The check runs on a worker and shows its windows when done; the second check finds
            // the alarm already fired.
            for (int i = 0; i < 2; i++)
            {
                Click(helper, "_alarmTimer_Tick");
                // Messages are pumped for up to three seconds so the worker's completion can run
                // on the UI thread and open its windows.
                for (DateTime until = DateTime.Now.AddSeconds(3); DateTime.Now < until; ) Application.DoEvents();
            }
            // Single shows that two checks produced exactly one reminder window, for the event
            // already due.
            FrmAlarm shown = Application.OpenForms.OfType<FrmAlarm>().Single();
            Assert.Equal("wake up", Field<LinkLabel>(shown, "lnkEvent").Text);
            Assert.StartsWith("开始:", Field<Label>(shown, "lblStart").Text);
            Assert.NotNull(Field<PictureBox>(shown, "picLev").Image);
            // The fired reminder's LastAlarm has moved to within the last minute.
            Assert.True((DateTime)TestDb.Scalar("select LastAlarm from tbAlarm") > DateTime.UtcNow.AddMinutes(-1));
            // A failed check, and a reminder whose event is gone, show nothing more.
            Call(helper, "DoAlarm", null, new System.ComponentModel.RunWorkerCompletedEventArgs(null, new IOException(), false));
            // A reminder that points to an event UId that does not exist.
            var gone = new List<Alarm> { new Alarm { UId = "a", EventUId = "gone", EventRId = "" } };
            Call(helper, "DoAlarm", null, new System.ComponentModel.RunWorkerCompletedEventArgs(gone, null, false));
            Assert.Same(shown, Application.OpenForms.OfType<FrmAlarm>().Single());
            shown.Dispose();
            host.Dispose();
        }

        [Fact]
        public void TrayShowsTheWindowAndExitSavesPlaceDeskWindowsAndThreeNewestBackups()
        {
            string dir = TestDb.Fresh();
            CloseDeskWindows();
            string bakDir = Directory.CreateDirectory(Path.Combine(dir, "bak")).FullName;
            // The backup folder is set so that exit writes its backup there.
            new WinUIConfig().SaveBakConfig(bakDir);
            for (int i = 1; i <= 3; i++)
            {
                // Three old backups are dated the first, second and third of January 2020 by both
                // name and file time.
                string old = Path.Combine(bakDir, "PearlTodo2020010" + i + "-0000.todoBak");
                File.WriteAllText(old, "");
                File.SetLastWriteTime(old, new DateTime(2020, 1, i)); // Mono's creation time
            }
            FrmMain main = TestDb.ShowMain();
            main.Hide();
            // A left click on the tray icon shows the hidden main form.
            Call(main, "nfiMain_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.True(main.Visible);
            main.Location = new Point(120, 80);
            main.Size = new Size(900, 500);
            new WinUIConfig().AddDeskWin(main, "buy", "搜索", emEventDisType.Search);
            WinUIConfig.DeskFrmLs[0].Location = new Point(33, 44);

            // Exit saves the window size and place to app settings and the desk windows to
            // tbConfig, and writes a new backup.
            Click(main, "tsbtnExit_Click");
            Assert.Equal("900,500", AppSetting("WinSize"));
            Assert.Equal("120,80", AppSetting("WinLocation"));
            Assert.Contains("diskWin=33*44*", Row("DeskWin"));
            // Four backups exist after exit. Sorted by name, the oldest (20200101) is dropped,
            // leaving 20200102, 20200103 and the new one, which sorts last.
            string[] kept = Directory.GetFiles(bakDir).Select(Path.GetFileName).OrderBy(n => n).ToArray();
            Assert.Equal(3, kept.Length);
            Assert.Equal("PearlTodo20200102-0000.todoBak", kept[0]);
            Assert.Matches(@"^PearlTodo\d{8}-\d{4}\.todoBak$", kept[2]);
            CloseDeskWindows();

            // Started with autorun the window was never shown, so exit keeps the stored place.
            SetField(typeof(WinUIConfig), "_innerForm", null);
            WinUIConfig.MainForm = new FrmMain();
            Click(WinUIConfig.MainForm, "tsbtnExit_Click");
            // Exit keeps the place stored earlier instead of the new form's default location.
            Assert.Equal("120,80", AppSetting("WinLocation"));
            WinUIConfig.MainForm.Dispose();
            main.Dispose();
        }
    }
}
