/*
 * Fills the add form's repeat and reminder fields through their popups or setters, then saves with
 * FrmAdd's Add. It checks the rows that EventSys wrote to tbEvent and tbAlarm. It then loads the
 * event into a new editor to see that the same values are shown again. A rule is stored on the
 * series row, where RId is empty, and expanded into occurrence rows with a non-empty RId; the
 * count checks rely on this.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Selvetix.PearlTodo.Entity;
using Selvetix.PearlTodo.Sys;
using Selvetix.PearlTodo.WinUI.Comm;
using Selvetix.PearlTodo.WinUI.Controls;
using Selvetix.PearlTodo.WinUI.Events;
using Xunit;
using static Selvetix.PearlTodo.Tests.TestDb;

namespace Selvetix.PearlTodo.Tests
{
    /// <summary>
    /// The repeat and reminder fields of the add form: what their popups hand on is stored through
    /// EventSys.Add and read back from the database.
    /// </summary>
    public class RepeatAlarmTests
    {
        static UcEventEdit NewEdit(Event ev)
        {
            UcEventEdit edit = new UcEventEdit();
            // Range all loads the event as a whole series. Unlike range one further down, this
            // leaves the repeat field open to change.
            edit.EditInit(ev, emEventDoRange.all);
            return edit;
        }

        /// <summary>A new add form with its title typed, and its editor.</summary>
        static UcEventEdit NewAdd(string title, out FrmAdd frm)
        {
            // The form is never shown. The test reaches its editor through the private ucEvent
            // field and types the title straight into txtTitle.
            frm = new FrmAdd((Form)null);
            UcEventEdit edit = Field<UcEventEdit>(frm, "ucEvent");
            Field<UcEventTextBox>(edit, "txtTitle").Text = title;
            return edit;
        }

        [Fact]
        public void WeeklyRuleFromPopupIsStoredExpandedAndShownAgainForEdit()
        {
            TestDb.Fresh();
            FrmAdd frm;
            UcRepeatSelect repeat = Field<UcRepeatSelect>(NewAdd("Sync", out frm), "repeatEdit");
            Call(repeat, "ShowDropDown");
            // The popup field is read only after ShowDropDown has run.
            UcRepeatPopup popup = Field<UcRepeatPopup>(repeat, "_ucPopup");
            // Index 2 is the weekly rule with chosen days; index 1 gives work days, as the theory
            // below shows.
            Field<ComboBox>(popup, "cbxFreq").SelectedIndex = 2;
            Field<NumericUpDown>(popup, "numInterval").Value = 2;
            CheckBox[] days = Field<CheckBox[]>(popup, "chkWeek");
            Array.ForEach(days, c => c.Checked = false);
            // OK stays disabled while no weekday is checked.
            Assert.False(Field<Button>(popup, "btnOk").Enabled);
            // chkWeek starts at Sunday, so boxes 1 and 3 are Monday and Wednesday, which gives
            // BYDAY=MO,WE.
            days[1].Checked = days[3].Checked = true;
            DateTime until = DateTime.Today.AddDays(60);
            Field<RadioButton>(popup, "rdoUntil").Checked = true;
            Field<DateTimePicker>(popup, "dtpUntil").Value = until;
            Call(popup, "btnOk_Click", null, EventArgs.Empty);
            // The field shows the rule as text built from the interval, the two days and the until
            // date.
            Assert.Equal("每2周周一三," + until.ToString("yyyy-MM-dd") + "结束", repeat.txtMain.Text);
            Call(frm, "Add", false);

            string rule = (string)TestDb.Scalar("select RRule from tbEvent where Summary='Sync' and RId=''");
            Assert.StartsWith("FREQ=WEEKLY;INTERVAL=2;UNTIL=", rule);
            Assert.EndsWith(";BYDAY=MO,WE", rule);
            // UNTIL covers the whole last day. An until date of the 10th reads back as the 10th at
            // 23:59:59.
            Assert.Equal(until.AddDays(1).AddSeconds(-1), new RRule(rule).UntilDate);

            // Searching a week past the until date shows that no occurrence is made after it.
            var occurrences = EventSys.GetByDate(DateTime.Today, until.AddDays(7), emEventStatus.all)
                .Where(e => e.Summary == "Sync" && e.RecuType == emEventRecuType.evRecu).Select(e => e.DTStart.Value).ToList();
            Assert.NotEmpty(occurrences);
            Assert.All(occurrences, d => Assert.Contains(d.DayOfWeek, new[] { DayOfWeek.Monday, DayOfWeek.Wednesday }));
            Assert.All(occurrences, d => Assert.True(d.Date <= until));
            // Every other week: the whole weeks counted from the Sunday before the first
            // occurrence must be even. If the first is a Wednesday, that Sunday is 3 days back.
            // The Monday twelve days after that Wednesday is then 15 days on, which is week 2, an
            // even week.
            DateTime firstSunday = occurrences.Min().Date.AddDays(-(int)occurrences.Min().DayOfWeek);
            Assert.All(occurrences, d => Assert.Equal(0, (d.Date - firstSunday).Days / 7 % 2));

            // Opening an occurrence for editing fills the field and the popup with the same rule.
            Event ev = new EventSys().Get(EventSys.GetByDate(DateTime.Today, until, emEventStatus.all).First(e => e.Summary == "Sync" && e.RecuType == emEventRecuType.evRecu));
            repeat = Field<UcRepeatSelect>(NewEdit(ev), "repeatEdit");
            Assert.Equal("每2周周一三," + until.ToString("yyyy-MM-dd") + "结束", repeat.txtMain.Text);
            Call(repeat, "ShowDropDown");
            // The popup rebuilds the same iCal string that was stored, so a reopened rule saves
            // unchanged.
            Assert.Equal(rule, Field<UcRepeatPopup>(repeat, "_ucPopup").RecuRule.ToICalString());

            // Opened for this occurrence alone, the rule is read-only: Delete keeps it.
            UcEventEdit one = new UcEventEdit();
            // Range one edits a single occurrence. Delete on the repeat field then leaves the rule
            // as it was.
            one.EditInit(ev, emEventDoRange.one);
            repeat = Field<UcRepeatSelect>(one, "repeatEdit");
            Call(repeat, "txtMain_KeyDown", null, new KeyEventArgs(Keys.Delete));
            Assert.Equal(rule, repeat.RecuRule.ToICalString());
        }

        [Theory]
        [InlineData(0, false, "FREQ=DAILY;INTERVAL=3")]
        [InlineData(1, true, "FREQ=WEEKLY;COUNT=4;BYDAY=MO,TU,WE,TH,FR")]
        [InlineData(3, true, "FREQ=MONTHLY;INTERVAL=3;COUNT=4;BYMONTHDAY=28")]
        [InlineData(4, true, "FREQ=YEARLY;INTERVAL=3;COUNT=4;BYMONTH=2;BYMONTHDAY=28")]
        public void EachFrequencyGivesARuleEventSysExpandsAndThePopupReadsBack(int freq, bool byCount, string expected)
        {
            TestDb.Fresh();
            UcRepeatPopup popup = new UcRepeatPopup();
            // Setting null resets the popup before the frequency and the numbers are set.
            popup.RecuRule = null;
            // Every number is set in each case, but each frequency uses only its own. Monthly
            // ignores numMonth, and work days (index 1) write no INTERVAL although numInterval is
            // 3.
            Field<ComboBox>(popup, "cbxFreq").SelectedIndex = freq;
            Field<NumericUpDown>(popup, "numInterval").Value = 3;
            Field<NumericUpDown>(popup, "numMonth").Value = 2;
            Field<NumericUpDown>(popup, "numMonthDay").Value = 28;
            Field<NumericUpDown>(popup, "numCount").Value = 4;
            Field<RadioButton>(popup, byCount ? "rdoCount" : "rdoNever").Checked = true;
            RRule rule = popup.RecuRule;
            Assert.Equal(expected, rule.ToICalString());

            // The rule is added with a start of tomorrow at 09:00, lasting an hour, and the
            // expansion counts from that start.
            DateTime start = DateTime.Today.AddDays(1).AddHours(9);
            Event setEv = new Event { DTStart = start, DTEnd = start.AddHours(1) };
            Assert.True(new EventSys().Add(setEv, new EventTextParse().Parse("Rep", null, null), rule));
            Assert.Equal(expected, TestDb.Scalar("select RRule from tbEvent where Summary='Rep' and RId=''"));
            long count = (long)TestDb.Scalar("select count(*) from tbEvent where Summary='Rep' and RId<>''");
            // COUNT=4 makes exactly four occurrence rows. A rule with no end expands to more than
            // 100, which is all this case checks.
            Assert.True(byCount ? count == 4 : count > 100, "occurrences: " + count);

            // The popup shows the stored rule as it was chosen (work days by IsWorkDay).
            popup.RecuRule = new RRule(expected);
            Assert.Equal(freq, Field<ComboBox>(popup, "cbxFreq").SelectedIndex);
            Assert.Equal(expected, popup.RecuRule.ToICalString());
        }

        [Fact]
        public void TwoRemindersFromAlarmSelectAreStoredAndShownAgainForEdit()
        {
            TestDb.Fresh();
            FrmAdd frm;
            UcEventEdit edit = NewAdd("Call", out frm);
            UcAlarmSelect alarm = Field<UcAlarmSelect>(edit, "alarmEdit");
            Call(alarm, "ShowDropDown");
            UcAlarmPopup popup = Field<UcAlarmPopup>(alarm, "_ucPopup");
            // Each click adds one reminder row to flowPlan.
            Call(popup, "btnAdd_Click", null, EventArgs.Empty);
            Call(popup, "btnAdd_Click", null, EventArgs.Empty);
            Control.ControlCollection rows = Field<FlowLayoutPanel>(popup, "flowPlan").Controls;
            // The first row keeps its default unit, stored as minutes (-PT15M). Unit index 2 on
            // the second row gives days (-P1D).
            Field<NumericUpDown>(rows[0], "numMain").Value = 15;
            Field<NumericUpDown>(rows[1], "numMain").Value = 1;
            Field<ComboBox>(rows[1], "cbxType").SelectedIndex = 2;
            Call(popup, "btnOk_Click", null, EventArgs.Empty);
            Assert.Equal("15分钟前窗口,1天前窗口", alarm.txtMain.Text);
            // SelectedChange let the editor give the event the start these reminders need.
            Assert.NotNull(Field<MyDateTimePicker>(edit, "dtpStart").Value);
            Call(frm, "Add", false);

            string uid = (string)TestDb.Scalar("select UId from tbEvent where Summary='Call'");
            // Triggers are joined in descending order. After TRIGGER:-P, the letter T sorts above
            // the digit 1, so the 15-minute trigger comes first and the string is fixed.
            Assert.Equal("TRIGGER:-PT15M,TRIGGER:-P1D", TestDb.Scalar("select group_concat(ATrigger) from (select ATrigger from tbAlarm where EventUId=@p0 order by ATrigger desc)", uid));

            // An empty Rid makes Get load the series' own row. The new editor shows the same
            // reminder text.
            UcEventEdit editAgain = NewEdit(new EventSys().Get(new Event { UId = uid, Rid = "" }));
            Assert.Equal("15分钟前窗口,1天前窗口", Field<UcAlarmSelect>(editAgain, "alarmEdit").txtMain.Text);
        }

        [Fact]
        public void DeleteClearsBothFieldsSoThePlainEventHasNoRuleNorReminder()
        {
            TestDb.Fresh();
            FrmAdd frm;
            UcEventEdit edit = NewAdd("Plain", out frm);
            UcRepeatSelect repeat = Field<UcRepeatSelect>(edit, "repeatEdit");
            UcAlarmSelect alarm = Field<UcAlarmSelect>(edit, "alarmEdit");
            // Both fields get values first, so the Delete keys below are what clears them.
            repeat.RecuRule = new RRule();
            alarm.Alarms = new[] { new Alarm { Trigger = "TRIGGER:-PT15M", Description = "15分钟前窗口" } };
            Call(repeat, "txtMain_KeyDown", null, new KeyEventArgs(Keys.Delete));
            Call(alarm, "txtMain_KeyDown", null, new KeyEventArgs(Keys.Delete));
            Assert.Equal("", alarm.txtMain.Text);
            Call(frm, "Add", false);

            // The plain event stores an empty RRule string and only one row, with no occurrences.
            Assert.Equal("", TestDb.Scalar("select RRule from tbEvent where Summary='Plain'"));
            Assert.Equal(1L, TestDb.Scalar("select count(*) from tbEvent where Summary='Plain'"));
            Assert.Equal(0L, TestDb.Scalar("select count(*) from tbAlarm"));
        }
    }
}
