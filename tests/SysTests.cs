using System;
using System.Collections.Generic;
using System.Linq;
using Selvetix.PearlTodo.Entity;
using Selvetix.PearlTodo.Sys;
using Xunit;

namespace Selvetix.PearlTodo.Tests
{
    public class SysTests
    {
        [Fact]
        public void SettingsRoundTripThroughTbConfig()
        {
            string dir = TestDb.Fresh();
            var cs = new ConfigSys();
            Assert.True(cs.SaveTimeZoneConfig("Tokyo", new TimeSpan(9, 0, 0)));
            Assert.True(cs.SaveWeekOneConfig(1));
            // Text holds '=' and '|', so the round trip shows such characters come back intact.
            ConfigSys.ToolBtnConfig = new List<ToolBtnDeskWinConfig> { new ToolBtnDeskWinConfig { Type = emEventDisType.Search, Factor = "a;b", Text = "x=y|z" } };
            ConfigSys.DeskWinConfig = new List<ToolBtnDeskWinConfig> { new ToolBtnDeskWinConfig { Type = emEventDisType.Tag, Factor = "Inbox", Text = "Inbox", DeskWinProp = new ToolBtnDeskWinConfig.DeskWinPara { x = 7, y = 8, hide = true } } };

            // Cleared first, so the nine hours asserted after Init can only come from the saved
            // setting.
            DateTimeSys.TodoUtcOffset = TimeSpan.Zero;
            Assert.True(new ConfigSys().Init(dir));
            Assert.Equal(new TimeSpan(9, 0, 0), DateTimeSys.TodoUtcOffset);
            Assert.Equal("Tokyo", DateTimeSys.TodoZoneName);
            Assert.Equal(1, ConfigSys.WeekOneDay);
            var btn = ConfigSys.ToolBtnConfig.Single();
            Assert.Equal(emEventDisType.Search, btn.Type);
            Assert.Equal("x=y|z", btn.Text);
            var win = ConfigSys.DeskWinConfig.Single();
            Assert.Equal("Inbox", win.Factor);
            Assert.Equal(7, win.DeskWinProp.x);
            Assert.True(win.DeskWinProp.hide);

            // A negative offset keeps the sign on its minutes too.
            Assert.True(cs.SaveTimeZoneConfig("Newfoundland", new TimeSpan(-3, -30, 0)));
            Assert.True(new ConfigSys().Init(dir));
            Assert.Equal(new TimeSpan(-3, -30, 0), DateTimeSys.TodoUtcOffset);
        }

        [Fact]
        public void RepeatingLineWithAStartAndNoEndExpandsIntoHourLongOccurrences()
        {
            TestDb.Fresh();
            // A daily line starting tomorrow at 18:00 with no end time.
            TestDb.AddLine("Gym &" + DateTime.Now.AddDays(1).ToString("yyyy-MM-dd") + "T18:00 *day");

            DateTime from = DateTime.Now.Date;
            var days = EventSys.GetByDate(from, from.AddDays(10), emEventStatus.todo).Where(e => e.Summary == "Gym").ToList();
            // The first occurrence is tomorrow, so the ten days from today's midnight hold at
            // least days 1 to 9.
            Assert.True(days.Count >= 9, "occurrences: " + days.Count);
            Assert.All(days, e => Assert.Equal(emEventRecuType.evRecu, e.RecuType));
            // Distinct dates equal to the count means one occurrence per day.
            Assert.Equal(days.Count, days.Select(e => e.DTStart.Value.Date).Distinct().Count());
            Assert.All(days, e => Assert.Equal(TimeSpan.FromHours(1), e.DTEnd - e.DTStart));

            // Weekly, monthly and yearly lines repeat on the typed start's weekday, day and month.
            DateTime start = from.AddDays(3).AddHours(7);
            foreach (string line in new[] { "Swim *week", "Rent *month", "Tax *year" })
                TestDb.AddLine(line.Replace(" ", " &" + start.ToString("yyyy-MM-ddTHH:mm") + " "));
            var swims = EventSys.GetByDate(from, from.AddDays(30), emEventStatus.todo).Where(e => e.Summary == "Swim").Select(e => e.DTStart.Value).ToList();
            // The typed start is itself the first occurrence.
            Assert.Equal(start, swims.Min());
            Assert.All(swims, d => Assert.Equal(start.DayOfWeek, d.DayOfWeek));
            // Reads the rule from the row with an empty RId for the given summary.
            Func<string, string> rule = name => (string)TestDb.Scalar("select RRule from tbEvent where Summary=@p0 and RId=''", name);
            // The trailing ';' keeps BYMONTHDAY=1 from also matching 10 or 11.
            Assert.Contains("BYMONTHDAY=" + start.Day + ";", rule("Rent"));
            Assert.Contains("BYMONTH=" + start.Month + ";BYMONTHDAY=" + start.Day + ";", rule("Tax"));
        }

        [Fact]
        public void YearlyRuleWithWeekdaysAndNoMonthsCountsFromJanuary()
        {
            TestDb.Fresh();
            // January 1 of next year, so every occurrence lies ahead of now.
            DateTime start = new DateTime(DateTime.Now.Year + 1, 1, 1, 9, 0, 0);
            Event setEv = new Event { DTStart = start, DTEnd = start.AddHours(1) };
            // Six occurrences, every second year, on the first Monday and the second Tuesday, with
            // no BYMONTH given.
            Assert.True(new EventSys().Add(setEv, new EventTextParse().Parse("Board", null, null), new RRule("FREQ=YEARLY;COUNT=6;INTERVAL=2;BYDAY=1MO,2TU")));

            var days = EventSys.GetByDate(start, start.AddYears(6), emEventStatus.todo).Where(e => e.Summary == "Board").Select(e => e.DTStart.Value).OrderBy(d => d).ToList();
            // Two dates per counted year and INTERVAL=2 give year offsets 0,0,2,2,4,4.
            Assert.Equal(new[] { 0, 0, 2, 2, 4, 4 }, days.Select(d => d.Year - start.Year));
            Assert.All(days, d => Assert.Equal(1, d.Month));
            // (Day+6)/7 is the weekday's ordinal in the month: day 9 gives 15/7 = 2, day 7 gives
            // 13/7 = 1.
            Assert.All(days, d => Assert.Equal(d.DayOfWeek == DayOfWeek.Monday ? 1 : 2, (d.Day + 6) / 7));
            Assert.Equal(new[] { DayOfWeek.Monday, DayOfWeek.Tuesday }, days.Select(d => d.DayOfWeek).Distinct().OrderBy(d => d).ToArray());
        }
    }
}
