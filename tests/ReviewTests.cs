/*
 * Checks the review window, FrmReview, against events made from quick-entry lines, some of them
 * marked completed at chosen times. Each test starts from TestDb.Fresh, adds its events and opens
 * the window. It then changes the time, range and tag combo boxes, reading the grid titles and the
 * count label through reflection after each change. WeekStart repeats the week-start rule from
 * ConfigSys.WeekOneDay, so expected ranges follow whichever first weekday is saved. One test walks
 * all seven first weekdays and compares every period TagHelper.GetReviewTime offers.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Selvetix.PearlTodo.Entity;
using Selvetix.PearlTodo.Sys;
using Selvetix.PearlTodo.WinUI.Comm;
using Selvetix.PearlTodo.WinUI.EventList;
using Xunit;
using static Selvetix.PearlTodo.Tests.TestDb;

namespace Selvetix.PearlTodo.Tests
{
    public class ReviewTests
    {
        /// <summary>Adds an event by a quick-entry line; a non-null completed time marks it done then.</summary>
        static void Add(string line, DateTime? completed)
        {
            AddLine(line);
            // The event is found by the line's first word, because quick-entry marks such as #work
            // are parsed off the stored summary; the completed time is written as a UTC ISO
            // string.
            if (completed != null)
                TestDb.Scalar("update tbEvent set Status=201, Completed=@p0 where Summary=@p1", completed.Value.ToUtcTime().ToISOString(), line.Split(' ')[0]);
        }

        static string[] Titles(FrmReview f)
        {
            // Column 2 holds the title; sorting makes the assertions independent of the grid's row
            // order.
            return Field<DataGridView>(f, "dvEvent").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[2].Value).OrderBy(s => s).ToArray();
        }

        static DateTime WeekStart(DateTime day)
        {
            // Steps back to the configured first weekday: with WeekOneDay 1 on a Wednesday (3),
            // (7+3-1)%7 = 2 days back; on a Sunday (0) it is (7+0-1)%7 = 6. Adding 7 keeps the
            // left operand non-negative, and the time of day is kept.
            return day.AddDays(-((7 + (int)day.DayOfWeek - ConfigSys.WeekOneDay) % 7));
        }

        [Fact]
        public void ReviewListsThePeriodsEventsNarrowedByRangeAndTag()
        {
            TestDb.Fresh();
            DateTime noon = DateTime.Today.AddHours(12);
            Add("TodayWork #work", noon);
            Add("TodayHome", noon);
            // Four days before this week's start always lands inside last week.
            Add("LastWeek #work", WeekStart(DateTime.Today).AddDays(-4).AddHours(12));
            // Only started today at 08:00 and never completed, so it stays out of the default list
            // and shows only under the started range.
            Add("Reading &" + DateTime.Today.ToString("yyyy-MM-dd") + "T08:00", null);

            using (FrmReview f = new FrmReview())
            {
                f.Show();
                ComboBox time = Field<ComboBox>(f, "cbxTime"), range = Field<ComboBox>(f, "cbxRange"), tag = Field<ComboBox>(f, "cbxTag");
                // The default period is today, and only the two events completed today are listed.
                Assert.Equal(new[] { "TodayHome", "TodayWork" }, Titles(f));
                Assert.Equal("共 2 项", Field<Label>(f, "lblCount").Text);

                // Changing a combo box relists at once; 上周 is last week.
                time.SelectedItem = "上周";
                Assert.Equal(new[] { "LastWeek" }, Titles(f));

                time.SelectedItem = "今天";
                tag.SelectedItem = "work";
                Assert.Equal(new[] { "TodayWork" }, Titles(f));

                // Last year holds none of these events, so the list is empty and the count reads
                // zero.
                time.SelectedItem = "去年";
                Assert.Empty(Titles(f));
                Assert.Equal("共 0 项", Field<Label>(f, "lblCount").Text);

                time.SelectedItem = "今天";
                // The first tag entry lets the untagged Reading through, so the tag no longer
                // narrows the list.
                tag.SelectedIndex = 0;
                range.SelectedItem = "已开始的";
                Assert.Equal(new[] { "Reading" }, Titles(f));
            }
        }

        [Fact]
        public void EachReviewPeriodGivesItsRangeForEveryFirstWeekday()
        {
            TestDb.Fresh();
            DateTime today = DateTime.Today, month = new DateTime(today.Year, today.Month, 1), year = new DateTime(today.Year, 1, 1);
            for (int weekOne = 0; weekOne < 7; weekOne++)
            {
                Assert.True(new ConfigSys().SaveWeekOneConfig(weekOne));
                DateTime week = WeekStart(today);
                // Expected periods in the order GetReviewTime gives them: today, yesterday, the
                // day before, the three days ending today, this and last week, month and year;
                // each end is exclusive.
                var expected = new (DateTime, DateTime)[] {
                    (today, today.AddDays(1)), (today.AddDays(-1), today), (today.AddDays(-2), today.AddDays(-1)), (today.AddDays(-2), today.AddDays(1)),
                    (week, week.AddDays(7)), (week.AddDays(-7), week),
                    (month, month.AddMonths(1)), (month.AddMonths(-1), month),
                    (year, year.AddYears(1)), (year.AddYears(-1), year) };
                var periods = new TagHelper().GetReviewTime();
                Assert.Equal(expected.Length, periods.Count);
                for (int i = 0; i < periods.Count; i++)
                {
                    DateTime[] d;
                    Assert.True(TagSys.ParseTagDateValue(periods[i][1], out d));
                    // Parsed ranges end on their last second, hence the expected end minus one
                    // second; the period name sits in both tuples so a failure shows which period
                    // broke.
                    Assert.Equal((periods[i][0], expected[i].Item1, expected[i].Item2.AddSeconds(-1)), (periods[i][0], d[0], d[1]));
                }
            }
        }

        [Fact]
        public void DateAndCombinedTagsNarrowThePeriodLikeTheirOwnLists()
        {
            TestDb.Fresh();
            DateTime noon = DateTime.Today.AddHours(12);
            Add("Both #a #b", noon);
            Add("OnlyA #a", noon);
            Add("OldBoth #a #b", noon.AddDays(-1));
            string ab = TestDb.Scalar("select UId from tbTag where Name='a'") + "&" + TestDb.Scalar("select UId from tbTag where Name='b'");
            // The combination tag holds both UIds joined by '&', and the yesterday tag holds a
            // relative date value.
            TestDb.Scalar("insert into tbTag values ('ab','0','a and b','','',@p0,0,0,21,0,@p1,@p1), ('yd','0','yesterday','','','R:-1d+-1d',0,0,11,0,@p1,@p1)", ab, "2020-01-01T00:00:00");
            // Drops the cached tag tree so the rows inserted above are read when the window loads
            // its tags.
            TagSys.TagAllCache = null;

            using (FrmReview f = new FrmReview())
            {
                f.Show();
                ComboBox tag = Field<ComboBox>(f, "cbxTag");
                // 前昨今 spans the day before yesterday through today, so OldBoth, completed
                // yesterday, falls inside.
                Field<ComboBox>(f, "cbxTime").SelectedItem = "前昨今";
                tag.SelectedItem = "a and b";
                // The combination tag needs both a and b, so OnlyA is left out.
                Assert.Equal(new[] { "Both", "OldBoth" }, Titles(f));
                tag.SelectedItem = "yesterday";
                Assert.Equal(new[] { "OldBoth" }, Titles(f));
            }
        }
    }
}
