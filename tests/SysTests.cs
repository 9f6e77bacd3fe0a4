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
        static Event AddLine(string line)
        {
            Event ev = new EventTextParse().Parse(line, null, null);
            Assert.True(new EventSys().Add(null, ev, null));
            return ev;
        }

        [Fact]
        public void QuickLineIsFoundBySearchDateAndTag()
        {
            TestDb.Fresh();
            AddLine("Call mom ^2 &12-25 #home");

            Event found = new EventSys().GetBySearch("Call mom", emEventStatus.all, false).Single();
            Assert.Equal(2, found.Priority);
            Assert.Equal(new DateTime(DateTime.Now.Year, 12, 25), found.DTStart.Value.Date);

            DateTime day = found.DTStart.Value.Date;
            Assert.Contains(EventSys.GetByDate(day, day.AddDays(1), emEventStatus.todo), e => e.Summary == "Call mom");

            Tag home = TagSys.GetByFullName("home", TagSys.TagAllCache);
            Assert.NotNull(home);
            Assert.Equal("Call mom", EventSys.GetByTag(home, emEventStatus.todo).Single().Summary);
            Assert.Equal(1L, TestDb.Scalar("select EventSum from tbTag where Name=@p0", "home"));
        }

        [Fact]
        public void SettingsRoundTripThroughTbConfig()
        {
            string dir = TestDb.Fresh();
            var cs = new ConfigSys();
            Assert.True(cs.SaveTimeZoneConfig("Tokyo", new TimeSpan(9, 0, 0)));
            Assert.True(cs.SaveWeekOneConfig(1));
            ConfigSys.ToolBtnConfig = new List<ToolBtnDeskWinConfig> { new ToolBtnDeskWinConfig { Type = emEventDisType.Search, Factor = "a;b", Text = "x=y|z" } };
            ConfigSys.DeskWinConfig = new List<ToolBtnDeskWinConfig> { new ToolBtnDeskWinConfig { Type = emEventDisType.Tag, Factor = "Inbox", Text = "Inbox", DeskWinProp = new ToolBtnDeskWinConfig.DeskWinPara { x = 7, y = 8, hide = true } } };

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
        }

        [Fact]
        public void WeekStartsOnTheChosenDayAtOrBeforeTheDate()
        {
            TestDb.Fresh();
            Assert.True(new ConfigSys().SaveWeekOneConfig(2));
            // Monday 2026-12-14 belongs to the week that began on Tuesday the 8th.
            Assert.Equal(new DateTime(2026, 12, 8), ConfigSys.GetWeekOne(new DateTime(2026, 12, 14, 9, 0, 0)));
        }

        [Fact]
        public void RepeatingEventExpandsIntoOccurrences()
        {
            TestDb.Fresh();
            string day = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");
            AddLine("Standup &" + day + "T09:00~" + day + "T09:30 *day");

            DateTime from = DateTime.Now.Date;
            var days = EventSys.GetByDate(from, from.AddDays(10), emEventStatus.todo).Where(e => e.Summary == "Standup").ToList();
            Assert.True(days.Count >= 9, "occurrences: " + days.Count);
            Assert.All(days, e => Assert.Equal(emEventRecuType.evRecu, e.RecuType));
            Assert.Equal(days.Count, days.Select(e => e.DTStart.Value.Date).Distinct().Count());
        }

        [Fact]
        public void AlarmComesDueBeforeStartAndOnlyOnce()
        {
            TestDb.Fresh();
            DateTime start = DateTime.Now.AddMinutes(20);
            Event ev = AddLine("Dentist &" + start.ToString("yyyy-MM-ddTHH:mm") + " !15");
            Assert.Equal("TRIGGER:-PT15M", ev.AlarmList.Single().Trigger);

            var alarms = new AlarmSys();
            Assert.Empty(alarms.GetDueAlarm(DateTime.Now));
            Alarm due = alarms.GetDueAlarm(DateTime.Now.AddMinutes(6)).Single();
            Assert.True(alarms.SetLastAlarmTime(due.UId, DateTime.Now.AddMinutes(6)));
            Assert.Empty(alarms.GetDueAlarm(DateTime.Now.AddMinutes(7)));
        }
    }
}
