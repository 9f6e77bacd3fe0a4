using System;
using System.Collections.Generic;

namespace Selvetix.PearlTodo.Entity {
    /// <summary>
    /// 上下午时分秒时区 DateTimeZoneInfoEx
    /// </summary>
    public static class DateTimeSys {
        /// <summary>
        /// Equals DateTime.MinValue written in the sortable "s" form; ToISOString returns it for a
        /// null date.
        /// </summary>
        public const string NullDateStr = "0001-01-01T00:00:00";

        private static string _todoZoneName = "";
        private static TimeSpan _todoUtcOffset = TimeSpan.Zero;

        public static string TodoZoneName {
            get { return _todoZoneName; }
            set { _todoZoneName = value; }
        }

        public static TimeSpan TodoUtcOffset {
            get { return _todoUtcOffset; }
            set { _todoUtcOffset = value; }
        }

        /// <summary>
        /// 解析 iCale 的时间字符串，没有值不解析。可能存在的格式
        ///20050208; 20050208T115030; 20050208T115030Z
        /// </summary>
        /// <returns></returns>
        public static DateTime ParseCaleDateStr(this string s) {
            // Null, empty or whitespace input throws instead of yielding a default date.
            if (string.IsNullOrWhiteSpace(s)) {
                throw new Exception("date string not is null");
            }

            // Rebuilds the compact form into one DateTime.Parse accepts. Example:
            // "20050208T115030Z" becomes "2005-02-08 115030Z", then "2005-02-08 11:5030Z", then
            // "2005-02-08 11:50:30Z". A date-only "20050208" stops at "2005-02-08" because both
            // length checks fail.
            s = s.Replace('T', ' ');
            s = s.Insert(4, "-").Insert(7, "-");
            if (s.Length > 13) {
                s = s.Insert(13, ":");
            }
            if (s.Length > 17) {
                s = s.Insert(16, ":");
            }

            // The UTC marker is stripped, so the parsed value keeps the written clock digits and
            // is not marked as UTC.
            if (s.EndsWith("Z", StringComparison.CurrentCultureIgnoreCase)) {
                s = s.Remove(s.Length - 1);
            }

            return DateTime.Parse(s);
        }

        /// <summary>
        /// 函数：根据week和day得到一个月中第n个周几的具体日期。
        /// </summary>
        /// <param name="d">月份</param>
        /// <param name="week">第n周</param>
        /// <param name="day">week day</param>
        /// <returns></returns>
        public static DateTime GetMonthWeekDay(DateTime d, int week, DayOfWeek day) {
            DateTime dt;
            // A non-negative week counts from the Sunday on or before d. Example: d = 2016-02-01,
            // a Monday, gives Sunday 2016-01-31; week 2 and Wednesday add 7 + 3 days, giving
            // 2016-02-10, which is still in February and is returned.
            if (week >= 0) {
                //本月第一天
                dt = d.DayOfWeek == DayOfWeek.Sunday ? d : d.AddDays(-(int)d.DayOfWeek);
                dt = dt.AddDays((week - 1) * 7 + Convert.ToInt32(day));
                // When the weekday of the first week lands before d's month, every week is moved
                // forward one week: 2027-01-01 is a Friday, so week 2 and Tuesday give 2027-01-12.
                return (dt.AddDays(-(week - 1) * 7).Month == d.Month) ? dt : dt.AddDays(7);
            } else {
                // A negative week counts back from the next month: it takes the Sunday strictly
                // before that month's date, then adds (week + 1) weeks and the weekday. Example: d
                // = 2016-02-01, week -1, Friday: 2016-03-01 leads to Sunday 2016-02-28, and adding
                // 5 days gives 2016-03-04. The last week's weekday is outside February, so every
                // week is taken back one week, giving 2016-02-26.
                d = d.AddMonths(1);
                //本月最后一天
                DateTime dt1 = d.DayOfWeek == DayOfWeek.Sunday ? d.AddDays(-7) : d.AddDays(-Convert.ToInt32(d.DayOfWeek));
                dt = dt1.AddDays((week + 1) * 7 + Convert.ToInt32(day));
                return (dt.AddDays(-(week + 1) * 7).Month == d.AddMonths(-1).Month) ? dt : dt.AddDays(-7);
            }
        }


    }

    /// <summary>
    /// 时间扩展
    /// </summary>
    public static class DateTimeExt {

        /// <summary>
        /// 客户端的时间换算成 UTC 时间
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static DateTime ToUtcTime(this DateTime d) {
            return d.Add(-DateTimeSys.TodoUtcOffset);
        }

        /// <summary>
        /// 客户端的时间换算成 UTC 时间
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static DateTime? ToUtcTime(this DateTime? d) {
            if (d == null) {
                return null;
            } else {
                return d.Value.Add(-DateTimeSys.TodoUtcOffset);
            }
        }

        /// <summary>
        /// UTC 时间换成客户端时区时间
        /// </summary>
        /// <param name="utcTime"></param>
        /// <returns></returns>
        public static DateTime UtcToTodoTime(this DateTime utcTime) {
            // Inverse of ToUtcTime: adds the offset, so 06:00 becomes 14:00 at +8 hours.
            return utcTime.Add(DateTimeSys.TodoUtcOffset);
        }

        /// <summary>
        /// UTC 时间换成客户端时区时间
        /// </summary>
        /// <param name="utcTime"></param>
        /// <returns></returns>
        public static DateTime? UtcToTodoTime(this DateTime? utcTime) {
            if (utcTime == null) {
                return null;
            } else {
                return utcTime.Value.Add(DateTimeSys.TodoUtcOffset);
            }
        }

        public static string ToICalString(this DateTime d, bool isUTC) {
            // isUTC only appends the Z marker and does not convert the value; the output has the
            // same shape that ParseCaleDateStr reads.
            return d.ToString("yyyyMMddTHHmmss" + (isUTC ? "Z" : ""));
        }

        public static string ToICalString(this DateTime? d, bool isUTC) {
            if (d == null) {
                return "";
            } else {
                return d.Value.ToICalString(isUTC);
            }
        }

        public static string ToISOString(this DateTime d) {
            return d.ToString("s");
        }

        public static string ToISOString(this DateTime? d) {
            if (d == null) {
                return DateTimeSys.NullDateStr;
            } else {
                return d.Value.ToString("s");
            }
        }

        /// <summary>
        /// 短日期字符串 2016-01-23
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static string ToShortDateStr(this DateTime d) {
            return d.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// 完整日期时间 2016-01-23 14:00
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static string ToShortDateTimeStr(this DateTime d) {
            return d.ToString("yyyy-MM-dd HH:mm");
        }

        /// <summary>
        /// 完整日期时间 2016-01-23 14:00
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static string ToShortDateTimeStr(this DateTime? d) {
            if (d == null) {
                return "";
            } else {
                return d.Value.ToString("yyyy-MM-dd HH:mm");
            }
        }

    }

    /// <summary>
    /// 事项范围
    /// </summary>
    public enum emEventDoRange {
        one,
        next,
        all
    }

    public enum emEventRecuType:byte {
        /// <summary>
        /// 非重复
        /// </summary>
        noRecu,
        /// <summary>
        /// 元重复
        /// </summary>
        metaRecu,
        /// <summary>
        /// 实例重复
        /// </summary>
        evRecu
    }

    public enum emEventSelectTimeRange {
        /// <summary>
        /// 开始和结束机制，满足条件：start >= startTime && end <= endTime
        /// </summary>
        startEnd,
        /// <summary>
        /// 开始机制，满足条件：start >= startTime && start < endTime
        /// </summary>
        start,
        /// <summary>
        /// 结束机制，满足条件：end > startTime && end <= endTime
        /// </summary>
        end,
        /// <summary>
        /// 完成机制，满足条件：completed >= startTime && completed < endTime
        /// </summary>
        complete
    }
    public enum emEventStatus:byte {
        todo,
        finish = 201,
        all = 250
    }
}
