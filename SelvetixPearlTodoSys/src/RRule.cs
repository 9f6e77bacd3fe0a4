/*
 * Reads and writes the RRULE value of a repeating event in iCalendar form. A string such as
 * "FREQ=WEEKLY;INTERVAL=2;BYDAY=MO,-1FR" is split on ';' and then on '=', and each known key fills
 * a field. ToICalString rebuilds the string from the same fields. An UNTIL date is held in
 * program-local time: it is converted from UTC when parsed and back to UTC when written. The
 * parameterless constructor starts from a Monday-to-Friday weekly rule, while SetDef clears
 * everything to a plain daily rule.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Selvetix.PearlTodo.Entity;

namespace Selvetix.PearlTodo.Sys
{
    /// <summary>
    /// 对Event的RRULE的识别和建立
    /// </summary>
    public sealed class RRule
    {
        /// <summary>
        /// 频率类型
        /// </summary>
        public enum emFreqType
        { 
            /// <summary>
            /// Names match the iCalendar FREQ values exactly, because Init parses them with
            /// Enum.Parse and ToICalString writes them with ToString.
            /// </summary>
            MINUTELY,
            HOURLY,
            DAILY ,
            WEEKLY, 
            MONTHLY,
            /// <summary>
            /// 年
            /// </summary>
            YEARLY
        }

        /// <summary>
        /// 中止时间
        /// </summary>
        private Nullable<DateTime> _until= null;

        /// <summary>
        /// 频率次数
        /// </summary>
        private int _count=0;

        /// <summary>
        /// 重复间隔
        /// </summary>
        private int _interval = 1;

        /// <summary>
        /// 星期匹配
        /// </summary>
        public IList<ByDayData> ByDay;

        /// <summary>
        /// 月天匹配
        /// </summary>
        public IList<int> ByMonthDay;

        /// <summary>
        /// 年天匹配
        /// </summary>
        public IList<int> ByYearDay;

        /// <summary>
        /// 月匹配
        /// </summary>
        public IList<int> ByMonth;

        /// <summary>
        /// 工作周
        /// </summary>
        public IList<int> ByWeekNo;
        
        /// <summary>
        /// 频率类型
        /// </summary>
        public emFreqType FreqType= emFreqType.DAILY;

        /// <summary>
        /// Starts as a weekly rule on Monday through Friday with no offsets, which is exactly what
        /// IsWorkDay recognises; the DAILY field initialiser is overwritten here.
        /// </summary>
        public RRule()
        {
            FreqType = emFreqType.WEEKLY;
            ByDay = new List<ByDayData>();
            ByDay.Add(new ByDayData(DayOfWeek.Monday));
            ByDay.Add(new ByDayData(DayOfWeek.Tuesday));
            ByDay.Add(new ByDayData(DayOfWeek.Wednesday));
            ByDay.Add(new ByDayData(DayOfWeek.Thursday));
            ByDay.Add(new ByDayData(DayOfWeek.Friday));
        }

        #region Init
        public RRule(string freqStr)
        {
            Init(freqStr);
        }

        /// <summary>
        /// An empty part or an unknown key falls through the switch untouched. A key that appears
        /// twice overrides the earlier one, since each case replaces its field.
        /// </summary>
        private void Init(string freqStr)
        {
            string[] ss = freqStr.Split(';');
            foreach (string s in ss)
            {
                Init(s.Split('='));
            }
        }

        private void Init(string[] s)
        {
            switch (s[0])
            {
                case "FREQ":
                    // Enum.Parse is case-sensitive here, so "weekly" or an unknown frequency
                    // throws.
                    FreqType = (emFreqType)Enum.Parse(typeof(emFreqType), s[1]);
                    break;
                case "INTERVAL":
                    // Parses straight into the field, so the Interval setter's minimum of 1 is not
                    // applied on this path.
                    int.TryParse(s[1], out _interval);
                    break;
                case "UNTIL":
                    // The value is read as a UTC iCalendar date and stored in program-local time;
                    // ToICalString turns it back with ToUtcTime.
                    UntilDate = DateTimeSys.ParseCaleDateStr(s[1]).UtcToTodoTime();
                    break;
                case "COUNT":
                    int.TryParse(s[1], out _count);
                    break;
                case "BYDAY":
                    // A new list replaces whatever the parameterless constructor put in ByDay, so
                    // a parsed rule keeps only the listed days.
                    ByDay = new List<ByDayData>();
                    string[] ds = s[1].Split(',');
                    foreach (string d in ds)
                    {
                        // The last two characters are the weekday code and anything before them is
                        // a signed offset: "MO" gives offset 0, "-1FR" gives -1 and Friday, "2TU"
                        // gives 2 and Tuesday; a malformed offset makes int.Parse throw.
                        ByDay.Add(new ByDayData (
                            d.Length < 3? 0: int.Parse(d.Substring(0, d.Length - 2)),
                            GetDayOfWeek(d.Substring(d.Length - 2)) )
                            );
                    }
                    break;
                case "BYMONTH":
                    InitBySome(ref ByMonth, s[1]);
                    break;
                case "BYMONTHDAY":
                    InitBySome(ref ByMonthDay, s[1]);
                    break;
                case "BYWEEKNO":
                    InitBySome(ref ByWeekNo, s[1]);
                    break;
                case "BYYEARDAY":
                    InitBySome(ref ByYearDay, s[1]);
                    break;
            }
        }

        /// <summary>
        /// Replaces the target list with the comma-separated integers, so "1,15,-1" gives 1, 15 and
        /// -1; a non-number throws through int.Parse.
        /// </summary>
        private void InitBySome(ref IList<int> ls, string s)
        {
            ls = new List<int>();
            string[] strs = s.Split(',');
            foreach (string str in strs)
            {
                ls.Add(int.Parse(str));
            }
        }

        /// <summary>
        /// Inverse of GetByDayICalStr: the two-letter codes are the first two letters of the
        /// English DayOfWeek names, upper-cased, and anything else throws.
        /// </summary>
        private DayOfWeek GetDayOfWeek(string s)
        { 
            switch(s)
            {
                case "FR":
                    return DayOfWeek.Friday ;
                case "MO":
                    return DayOfWeek.Monday  ;
                case "SA":
                    return DayOfWeek.Saturday  ;
                case "SU":
                    return DayOfWeek.Sunday  ;
                case "TH":
                    return DayOfWeek.Thursday  ;
                case "TU":
                     return DayOfWeek.Tuesday  ;
                case "WE":
                    return DayOfWeek.Wednesday ;
                default :
                    throw(new Exception  ("not exist ByDay code:"  + s));
            }
        }

        #endregion

        #region 属性
        /// <summary>
        /// 中止日期
        /// </summary>
        public DateTime? UntilDate
        {
            get { return _until; }
            set { _until = value; }
        }

        /// <summary>
        /// 频率时间间隔
        /// </summary>
        public int Interval
        {
            get
            { 
                return _interval ; 
            }
            set
            {
                // Values below 1 are raised to 1, so setting 0 or -3 stores 1.
                if (value < 1)
                {
                    value = 1;
                }
                _interval = value;
            }
        }

        /// <summary>
        /// 频率次数
        /// </summary>
        public int Count
        {
            get
            {
                return _count ;
            }
            set
            {
                // A negative count is stored as 0, which ToICalString treats as having no COUNT.
                if (value < 0)
                {
                    value = 0;
                }
                _count = value;
            }
        }

        #endregion

        /// <summary>
        /// 判断是否是工作日设置（是否每周周一到周五）
        /// </summary>
        public bool IsWorkDay
        {
            get {
                // Only a weekly rule with exactly five ByDay entries can qualify.
                if (FreqType != emFreqType.WEEKLY || ByDay == null || ByDay.Count != 5 )
                {
                    return false;
                }
                int weekDayNum = 0;
                int dayOfWeekValue;
                foreach (ByDayData d in ByDay)
                { 
                    // An offset such as "1MO" means one particular Monday, not every Monday, so it
                    // disqualifies the rule.
                    if (d.Offset != 0)
                    {
                        return false;
                    }
                    dayOfWeekValue = (int)d.TheDayOfWeek ;
                    // DayOfWeek values 1 to 5 are Monday to Friday; Sunday is 0 and Saturday is 6.
                    if ( dayOfWeekValue > 0 && dayOfWeekValue < 6 )
                    {
                        weekDayNum++ ;
                    }
                }
                return weekDayNum == 5;
            }
        }

        #region GetRrule
        /// <summary>
        /// 重复事件的  rrule
        /// </summary>
        /// <returns></returns>
        public string ToICalString()
        {
            // Every part is written as "KEY=value;" and the final ';' is cut at the end, so the
            // default rule gives "FREQ=WEEKLY;BYDAY=MO,TU,WE,TH,FR".
            StringBuilder freq = new StringBuilder();
            freq.Append("FREQ=" + FreqType.ToString() + ";");
            if (Interval > 1)
            {
                freq.Append("INTERVAL=" + Interval.ToString() + ";");
            }
            // COUNT takes priority: when both COUNT and UNTIL are set, only COUNT is written.
            if (Count > 0)
            {
                freq.Append("COUNT=" + Count.ToString() + ";");
            }
            else if(UntilDate!=null )
            {
                // UntilDate is held in program-local time, so it is turned back into UTC before
                // formatting.
                freq.Append( "UNTIL=" + UntilDate.Value.ToUtcTime().ToICalString(true) + ";" );
            }
            SetBySomeICalStr("BYYEARDAY", ByYearDay, ref freq);
            SetBySomeICalStr("BYMONTH", ByMonth, ref freq);
            SetBySomeICalStr("BYMONTHDAY", ByMonthDay, ref freq);
            SetBySomeICalStr("BYWEEKNO", ByWeekNo, ref freq);
            if (ByDay != null && ByDay.Count > 0)
            {
                freq.Append("BYDAY=");
                foreach (ByDayData b in ByDay)
                {
                    freq.Append(GetByDayICalStr(b));
                }
                // Drops the trailing comma left by GetByDayICalStr and closes the BYDAY part with
                // ';'.
                freq = freq.Remove(freq.Length - 1, 1).Append(";");
            }
            // Removes the last ';'; FREQ is always written, so there is always at least one to
            // remove.
            return freq.Remove(freq.Length - 1, 1).ToString();
        }

        /// <summary>
        /// Writes "NAME=a,b,c;" for a non-empty list, trimming the last comma; a null or empty list
        /// adds nothing.
        /// </summary>
        private void SetBySomeICalStr(string name,IList<int> ls, ref StringBuilder s)
        {
            if (ls != null && ls.Count > 0)
            {
                s.Append(name + "=");
                foreach (int i in ls)
                {
                    s.Append(i.ToString() + ",");
                }
                s = s.Remove(s.Length - 1, 1).Append(";");
            }
        }

        private string GetByDayICalStr(ByDayData b)
        {
            // Offset 0 writes only the day code, while -1 with Friday gives "-1FR,"; the trailing
            // comma is removed by ToICalString.
            return (b.Offset == 0 ? "" : b.Offset.ToString()) + b.TheDayOfWeek.ToString().Substring(0, 2).ToUpper() + ",";
        }
        #endregion

        #region 要素频率
        /// <summary>
        /// 星期匹配数据
        /// </summary>
        public sealed class ByDayData
        {
            /// <summary>
            /// -53 .. 53 月的第几个星期几
            /// </summary>
            public int Offset;

            /// <summary>
            /// 星期几
            /// </summary>
            public System.DayOfWeek TheDayOfWeek;

            public ByDayData(System.DayOfWeek w)
            {
                TheDayOfWeek = w;
            }

            public ByDayData(int offset, System.DayOfWeek w)
            {
                this.Offset = offset;
                this.TheDayOfWeek = w;
            }
        }
        #endregion

        #region 设为默认

        /// <summary>
        /// Resets to a daily rule with no limits and no BY lists, unlike the parameterless
        /// constructor's weekday default; the backing fields are written directly, bypassing the
        /// setters.
        /// </summary>
        public void SetDef()
        {
            ByDay = null;
            ByWeekNo = null;
            ByYearDay = null;
            ByMonth = null;
            ByMonthDay = null;
            _count = 0;
            _interval = 1;
            _until = null;
            FreqType = emFreqType.DAILY;
        }

        #endregion

    }
}
