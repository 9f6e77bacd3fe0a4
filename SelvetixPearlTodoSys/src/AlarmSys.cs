/*
 * Decides which stored reminders are due and turns typed reminder text into TRIGGER strings.
 * GetDueAlarm fetches unfinished alarms from AlarmDAL using the UTC form of the current time.
 * GetLastAlarm then works out each alarm's fire time in program-local time and keeps the alarm
 * only if that time lies after its last firing and not after now. SetLastAlarmTime records a
 * firing so the same alarm is not returned again. ToTodoTimeStr and ToUtcTimeStr move absolute
 * trigger times between the stored UTC form and local display.
 */
using System;
using System.Collections.Generic;
using Selvetix.PearlTodo.Entity;
using Selvetix.PearlTodo.DBAccess;
using System.Text.RegularExpressions;

namespace Selvetix.PearlTodo.Sys
{
    /// <summary>
    /// 提醒逻辑
    /// </summary>
    public sealed class AlarmSys
    {
        #region 提醒

        /// <summary>
        /// 修改最后一次提醒时间
        /// </summary>
        /// <param name="d">最后提醒时间UTC</param>
        public bool SetLastAlarmTime(string uid, DateTime d)
        { 
            // d is converted with ToUtcTime before it is stored, so it is passed in program-local
            // time, like GetDueAlarm's argument.
            return new AlarmDAL().SetLastAlarmTime(uid, d.ToUtcTime());
        }

        /// <summary>
        /// 获取符合当前的提醒
        /// </summary>
        /// <param name="d">当前本地时间</param>
        public IList<Alarm> GetDueAlarm(DateTime d)
        {
            List<Alarm> res = new List<Alarm>();
            IList<Alarm> ls = new AlarmDAL().GetNoFinish(d.ToUtcTime());
            Alarm a;
            foreach (Alarm alarm in ls)
            {
                a = GetLastAlarm(alarm, d);
                if (a != null)
                {
                    res.Add(a);
                }
            }
            return res;
        }

        /// <summary>
        /// 获取目前的提醒
        /// </summary>
        /// <param name="a"></param>
        /// <param name="d">TODO时间</param>
        /// <returns></returns>
        private Alarm GetLastAlarm(Alarm a, DateTime d)
        {
            DateTime thisAlarm;

            DateTime lastAlarm= a.LastAlarm.UtcToTodoTime();
            if (a.Trigger.Contains("VALUE=DATE-TIME:"))
            {
                // 24 is the length of the "TRIGGER;VALUE=DATE-TIME:" prefix, so the rest is the
                // absolute UTC date, converted to local time for the comparison.
                thisAlarm = DateTimeSys.ParseCaleDateStr(a.Trigger.Substring(24)).UtcToTodoTime();
            }
            else
            {
                DateTime eventStartTime= (a.EventDtStart!=null?a.EventDtStart.Value.UtcToTodoTime():lastAlarm);
                // A relative trigger needs the event start; without one the alarm is never due.
                if (a.EventDtStart == null)
                {
                    return null;
                }
                // Skips the 10 characters of "TRIGGER:-P", leaving for example "T100M" or "2D".
                string  tri = a.Trigger.Substring(10);
                if (tri.StartsWith("T"))
                {
                    // For "T100M" the digits between the leading T and the unit give 100, and an M
                    // unit subtracts minutes, so the alarm fires 100 minutes before the start; any
                    // other unit is taken as hours, so "T3H" fires three hours before.
                    int h = int.Parse(tri.Substring(1, tri.Length - 2));
                    if (tri.EndsWith("M"))
                    {
                        thisAlarm = eventStartTime.AddMinutes(-h);
                    }
                    else
                    {
                        thisAlarm = eventStartTime.AddHours(-h);
                    }
                }
                else
                {
                    int x = int.Parse(tri.Substring(0, tri.Length - 1));
                    // Day, week and month triggers count back from midnight of the start date, so
                    // "2D" on an event at 14:00 on the 10th fires at 00:00 on the 8th.
                    eventStartTime = eventStartTime.Date;
                    switch (tri.Substring(tri.Length - 1))
                    {
                        case "D":
                            thisAlarm = eventStartTime.AddDays(-x);
                            break;
                        case "W":
                            thisAlarm = eventStartTime.AddDays(-x * 7);
                            break;
                        case "M":
                            thisAlarm = eventStartTime.AddMonths (-x);
                            break;
                        default:
                            return null ;
                    }
                }
            }
            
            // The window is open at lastAlarm and closed at d, so an alarm that already fired for
            // this time is not returned again, and one whose time has not yet come is held back.
            if ( thisAlarm >lastAlarm && thisAlarm <= d)
            {
                return a;
            }
            return null;
        }

        #endregion

        #region 解析Alarm


        /// <summary>
        /// 解析用户输入的Alarm字符串
        /// 输入字符串格式：1，5，1day，2month，1month，email
        ///  email				      ==>:    TRIGGER:-PT100M   EMAIL
        ///  邮件,分钟,logIt		  ==>:    TRIGGER:-PT5M     DISPLAY,EMAIL
        ///  2,分鐘,1.小時,1.日,1.月   ==>:    -PT2M-PT1H-P1D-P1M; DISPLAY
        ///  日期	                  ==>:    TRIGGER;VALUE=DATE-TIME:20090810T083000Z  notLegal Date 为跳过
        ///  此方法没有将time trigger转成uct类型
        /// </summary>
        public IList<Alarm> ParseAlarmStr(string alarmStr)
        {
            #region 逗号分割
            if (string.IsNullOrEmpty(alarmStr))
            {
                return null;
            }
            List<Alarm> ls = new List<Alarm>();
            // Lowercases the input and treats the full-width comma like ',', so each
            // comma-separated item becomes one Alarm.
            string[] alarmInfos = alarmStr.ToLower().Replace("，", ",").Split(',');
            Alarm alarmCls;
            string numStr;
            Match m;
            int num;
            string action;
            foreach (string alarmInfo in alarmInfos)
            {
                alarmCls = new Alarm();
                // Any item containing "email" sends mail; all others display.
                alarmCls.Action = alarmInfo.Contains("email") ? emAlarmAction.Email : emAlarmAction.Display;
                alarmCls.Description = alarmInfo;

                // Only the text before the first '.' is read for the number and the unit.
                numStr = alarmInfo.Contains(".") ? alarmInfo.Remove(alarmInfo.IndexOf('.')) : alarmInfo;
                m = Regex.Match(numStr, @"\d+", RegexOptions.IgnoreCase);
                // The first run of digits is the count; an item with no digits counts as 1.
                num = m.Value == string.Empty ? 1 : int.Parse(m.Value);

                m = Regex.Match(numStr, @"\D+", RegexOptions.IgnoreCase);
                // The first run of non-digits, trimmed, picks the unit: "2day" becomes "-P2D" and
                // "5 month" is capped to "-P3M", while minutes, hours and days are capped at 100.
                switch (m.Value.Trim())
                {
                    case "hour":
                        action = "-PT" + (num > 100 ? "100" : num.ToString()) + "H";
                        break;
                    case "day":
                        action = "-P" + (num > 100 ? "100" : num.ToString()) + "D";
                        break;
                    case "month":
                        action = "-P" + (num > 3 ? "3" : num.ToString()) + "M";
                        break;
                    default:
                        action = "-PT" + (num > 100 ? "100" : num.ToString()) + "M";
                        break;
                }

                alarmCls.Trigger = ("TRIGGER:" + action);
                ls.Add(alarmCls);
            }
            return ls;
            #endregion
        }

        /// <summary>
        /// alarm的trigger里的时间需要转换成本地时间
        /// </summary>
        /// <param name="a"></param>
        public static void ToTodoTimeStr(Alarm a)
        {
            // Only absolute triggers change; relative ones such as "TRIGGER:-PT5M" are left as
            // they are.
            if (a.Trigger.Contains("VALUE=DATE-TIME:"))
            {
                a.Trigger = "TRIGGER;VALUE=DATE-TIME:" + DateTimeSys.ParseCaleDateStr(a.Trigger.Substring(24)).UtcToTodoTime().ToICalString(false);
            }
        }

        /// <summary>
        /// alarm的trigger里的时间需要转换成Utc时间
        /// </summary>
        /// <param name="a"></param>
        public static void ToUtcTimeStr(Alarm a)
        {
            if (a.Trigger.Contains("VALUE=DATE-TIME:"))
            {
                a.Trigger = "TRIGGER;VALUE=DATE-TIME:" + DateTimeSys.ParseCaleDateStr(a.Trigger.Substring(24)).ToUtcTime().ToICalString(true);
            }
        }

        #endregion
    }
}
