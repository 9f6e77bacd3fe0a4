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
        public void RepeatingLineWithAStartAndNoEndExpandsIntoHourLongOccurrences()
        {
            TestDb.Fresh();
            TestDb.AddLine("Gym &" + DateTime.Now.AddDays(1).ToString("yyyy-MM-dd") + "T18:00 *day");

            DateTime from = DateTime.Now.Date;
            var days = EventSys.GetByDate(from, from.AddDays(10), emEventStatus.todo).Where(e => e.Summary == "Gym").ToList();
            Assert.True(days.Count >= 9, "occurrences: " + days.Count);
            Assert.All(days, e => Assert.Equal(emEventRecuType.evRecu, e.RecuType));
            Assert.Equal(days.Count, days.Select(e => e.DTStart.Value.Date).Distinct().Count());
            Assert.All(days, e => Assert.Equal(TimeSpan.FromHours(1), e.DTEnd - e.DTStart));
        }
    }
}
