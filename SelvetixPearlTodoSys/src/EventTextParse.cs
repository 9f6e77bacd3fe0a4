/*
 * Cuts marker tokens out of a one-line entry in a fixed order: priority, tags, alarms, time, then
 * repeat. Each regex match is removed from the working string, and whatever is left becomes the
 * summary. A marker is either a symbol (^ # ! & *) or a slash form such as /l., and a slash
 * directly before a symbol keeps it from counting. Repeat parsing runs after ParseTime, so its
 * UNTIL is counted from the start time already parsed. The static ParseMarkType and GetKeyStr work
 * separately from Parse, on the text up to the cursor, to drive suggestions.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Selvetix.PearlTodo.Entity;
using System.Text.RegularExpressions;

namespace Selvetix.PearlTodo.Sys
{
    public sealed class EventTextParse
    {
        /// <summary>
        /// Marker kind at the cursor; end means empty text or a separator was just typed, none
        /// means no marker applies.
        /// </summary>
        public enum emEventMarkType
        {
            tag,
            time,
            priority,
            alarm,
            repeat,
            end,
            none
        }


        /// <summary>
        /// Returns null for blank input or when nothing is left for the title; e.g. "Call mom ^2
        /// #home" gives priority 2, tag "home" and summary "Call mom".
        /// </summary>
        public Event Parse(string str, Tag defTag, DateTime? defDTStart)
        {
            string s = str.Trim();
            if (s == String.Empty)
                return null;

            Event ev = new Event();

            #region priority
            // Only the first priority marker is taken, and its digits become the priority.
            string reg = @"(?<!/)(\^|/l\.)\d+\s?";
            string t = GetParsedStr(ref s, reg);
            if (t != String.Empty)
                ev.Priority = int.Parse(t.ToLower().Replace("^", "").Replace("/l.", ""));
            #endregion

            #region tag
            // Every tag marker is collected, and a tag runs to the next marker symbol or slash,
            // spaces included, so "#home Call mom" makes the whole "home Call mom" a tag.
            reg = @"(?<!/)(#|/t\.)[^/!#&\$\^\*]*\s?";
            t = GetParsedStrMore(ref s, reg);
            ParseStrSetTag(ref ev, t, defTag);
            #endregion

            #region alarm
            // Alarm text stops at whitespace, and an empty string is passed on when there is no
            // alarm marker.
            reg = @"(?<!/)(\!|/a\.)[^/!$#&\^\*\s]*\s?";
            t = GetParsedStr(ref s, reg);
            ev.AlarmList = new AlarmSys().ParseAlarmStr(t.ToLower().Replace("!", "").Replace("/a.", ""));
            #endregion

            #region time
            // Time text allows digits, '-', t/T, '~' and ASCII or full-width colons, e.g.
            // "&12-25~12-26".
            reg = @"(?<!/)(&|/d\.)([\d-tT\~:：]*)\s?";
            t = GetParsedStr(ref s, reg);
            ParseTime(ref ev, t, defDTStart);
            #endregion

            #region repeat
            // \w+ keeps count and word together, e.g. "*2week" yields "2week".
            reg = @"(?<!/)(\*|/r\.)\w+\s?";
            t = GetParsedStr(ref s, reg);
            ev.RRule = GetParseRecuStr(t.ToLower().Replace("*", "").Replace("/r.", ""), ev);
            #endregion

            s = s.Trim();
            if (s == String.Empty)
                return null;

            // A single leading '/' left over after the markers are removed is dropped from the
            // title.
            if (s.Substring(0, 1) == "/")
                s = s.Remove(0, 1);

            ev.Summary = s.Trim();
            return ev;
        }

        private void ParseTime(ref Event ev, string v, DateTime? defDTStart)
        {
            // The default start is applied first so that typed times override it, and the default
            // end is one hour later.
            if (defDTStart != null && ev.DTStart == null)
            {
                ev.DTStart = defDTStart;
                ev.DTEnd = defDTStart.Value.AddHours(1);
            }

            if (string.IsNullOrWhiteSpace(v))
                return;

            // '~' splits the text into start and end, and either side may be empty, as in
            // "&~12-26".
            string[] temp = v.ToLower().Replace("&", "").Replace("/d.", "").Split(new char[] { '~' });

            DateTime dt;
            if (temp[0].Length > 0 && (TryParseTime(temp[0], out dt)))
            {
                // A typed start takes the default end along, so it stays one hour later.
                if (ev.DTEnd != null)
                    ev.DTEnd = dt.AddHours(1);
                ev.DTStart = dt;
            }

            if (temp.Length > 1 && temp[1].Length > 0 && TryParseTime(temp[1], out dt))
                ev.DTEnd = dt;

            // When only an end is known, the start is set one hour before it.
            if (ev.DTEnd != null && ev.DTStart == null)
                ev.DTStart = ev.DTEnd.Value.AddHours(-1);
            else if (ev.DTEnd != null && ev.DTStart != null)
            {

                DateTime start = ev.DTStart.Value;
                DateTime end = ev.DTEnd.Value;
                if (start >= end)
                {

                    // Times read as this year make "&12-30~1-2" end before it starts, so a
                    // December-to-January span moves the end one year ahead; any other backwards
                    // span ends one hour after the start.
                    if (start.Month == 12 && end.Month == 1 && start.Year == end.Year)
                        ev.DTEnd = end.AddYears(1);

                    else
                        ev.DTEnd = ev.DTStart.Value.AddHours(1);
                }


            }

            if (ev.RRule != String.Empty)
            {
                if (ev.DTStart == null)
                    ev.DTStart = System.DateTime.Now.AddDays(1);
                if (ev.DTEnd == null)
                    ev.DTEnd = ev.DTStart.Value.AddHours(1);
            }

            // An alarm whose trigger contains "-P" (a negative iCalendar duration, before the
            // start) needs a start time to anchor it, so the start becomes this time tomorrow.
            if (ev.DTStart == null && ev.AlarmList != null)
            {
                foreach (var item in ev.AlarmList)
                {
                    if (item.Trigger.Contains("-P"))
                    {
                        ev.DTStart = System.DateTime.Now.AddDays(1);
                        break;
                    }
                }
            }
        }

        private bool TryParseTime(string s, out DateTime d)
        {
            if (DateTime.TryParse(s, out d))
                return true;

            // If the first parse fails, the current year and a hyphen are put in front, so a
            // month-day such as "12-25" can be read as a date in this year.
            return DateTime.TryParse(System.DateTime.Now.ToString("yyyy-") + s, out d);
        }

        /// <summary>
        /// Typed tags are split on ASCII or full-width commas, and the default tag's full name is
        /// added after them.
        /// </summary>
        private void ParseStrSetTag(ref Event ev, string s, Tag defTag)
        {
            if (string.IsNullOrEmpty(s) && defTag == null)
                return;

            string[] temp = s.Replace("#", "").Replace("/t.", "").Replace("/T.", "").Replace("，", ",").Split(new char[] { ',' });

            IList<Tag> list = new List<Tag>();

            foreach (string str in temp)
            {
                string name = str.Trim();
                TagSys.ParseFullName(name, ref list);
            }

            if (defTag != null)
                TagSys.ParseFullName(defTag.FullName, ref list);

            ev.TagList = list;
        }

        /// <summary>
        /// Builds an iCalendar RRULE, where a number in the text gives INTERVAL (default 1) and the
        /// word picks the frequency. For example, "2week" gives FREQ=WEEKLY;BYDAY=&lt;the start's
        /// two letters&gt;;INTERVAL=2;UNTIL=start+2 years. BYDAY, BYMONTH and BYMONTHDAY come from
        /// DTStart, or from today's date when there is no start; "work" ignores the number, and an
        /// unknown word gives an empty rule.
        /// </summary>
        private string GetParseRecuStr(string s, Event ev)
        {
            if (string.IsNullOrEmpty(s))
                return "";

            string reStr = "FREQ=";

            Match m = Regex.Match(s, @"\d+", RegexOptions.IgnoreCase);
            string d = m.Value == string.Empty ? "1" : m.Value;

            // The word must follow the number: "week2" has no word boundary after "week", so
            // nothing matches and the default case returns "".
            m = Regex.Match(s, @"\D+\b", RegexOptions.IgnoreCase);
            DateTime start = ev.DTStart ?? System.DateTime.Now;
            DateTime until = start;

            switch (m.Value)
            {
                case "work":
                    reStr += "WEEKLY;BYDAY=MO,TU,WE,TH,FR";
                    until = until.AddYears(2);
                    break;

                case "day":
                    reStr += "DAILY;INTERVAL=" + d;
                    until = until.AddYears(1);
                    break;

                case "week":
                    reStr += "WEEKLY;BYDAY=" + start.DayOfWeek.ToString().Substring(0, 2).ToUpper() + ";INTERVAL=" + d;
                    until = until.AddYears(2);
                    break;

                case "month":
                    reStr += "MONTHLY;BYMONTHDAY=" + start.Day + ";INTERVAL=" + d;
                    until = until.AddYears(3);
                    break;

                case "year":
                    reStr += "YEARLY;BYMONTH=" + start.Month + ";BYMONTHDAY=" + start.Day + ";INTERVAL=" + d;
                    until = until.AddYears(100);
                    break;

                default:
                    reStr = "";
                    break;
            }

            if (reStr != string.Empty)
                reStr += ";UNTIL=" + DateTimeExt.ToICalString(DateTimeExt.ToUtcTime(until), true);

            return reStr;
        }


        /// <summary>
        /// Takes the first match only, but Replace removes every copy of that exact text. It
        /// returns the trimmed match, or empty when nothing matches.
        /// </summary>
        private string GetParsedStr(ref string s, string reg)
        {

            Match m;
            m = Regex.Match(s, reg, RegexOptions.IgnoreCase);
            if (m.Value != string.Empty)
                s = s.Replace(m.Value, "");
            return m.Value.Trim();
        }

        /// <summary>
        /// Removes each match and joins the trimmed matches with commas, e.g. "#a #b" gives "a,b".
        /// </summary>
        private string GetParsedStrMore(ref string s, string reg)
        {
            StringBuilder sb = new StringBuilder();

            MatchCollection mc;
            mc = Regex.Matches(s, reg, RegexOptions.IgnoreCase);
            foreach (Match m in mc)
            {
                s = s.Replace(m.Value, "");
                sb.Append(m.Value.Trim() + ",");
            }

            if (sb.Length <= 0)
                return "";

            return sb.Remove(sb.Length - 1, 1).ToString();
        }

        private static bool RegexIsMatch(string s, string reg)
        {
            return Regex.IsMatch(s, reg, RegexOptions.IgnoreCase);
        }


        /// <summary>
        /// Reads only the text before the cursor, or the whole string when the index is out of
        /// range. Tag and time are tested before end because their lists can end in separators,
        /// e.g. "#home," is tag and "&amp;12-25~" is time. Text ending in a space, a slash or a
        /// half-typed "/t" is end.
        /// </summary>
        public static emEventMarkType ParseMarkType(string str, int index)
        {
            if (str == string.Empty)
                return emEventMarkType.end;
            string s = index < 0 || index > str.Length ? str : str.Substring(0, index);

            if (RegexIsMatch(s, @"(?<!/)(#|/t\.)(([^/]*[,，])*)$"))
            {
                return emEventMarkType.tag;
            }

            if (RegexIsMatch(s, @"(?<!/)(&|/d\.)(([\d-tT:：]*\~)?)$"))
            {
                return emEventMarkType.time;
            }

            if (RegexIsMatch(s, @"([/\s]|(/[tadr]))$"))
            {
                return emEventMarkType.end;
            }

            if (RegexIsMatch(s, @"(?<!/)(\^|/l\.)$"))
            {
                return emEventMarkType.priority;
            }

            if (RegexIsMatch(s, @"(?<!/)(\!|/a\.)(([^/\s]*[,，])*)$"))
            {
                return emEventMarkType.alarm;
            }

            if (RegexIsMatch(s, @"(?<!/)(\*|/r\.)$"))
            {
                return emEventMarkType.repeat;
            }

            return emEventMarkType.none;
        }

        /// <summary>
        /// Returns the fragment typed after the last marker or separator, for use as a suggestion
        /// prefix. For alarm and repeat the digits after the marker are skipped, so "!10m" gives
        /// "m"; text shorter than two characters gives "".
        /// </summary>
        public static string GetKeyStr(string s, emEventMarkType markType)
        {
            if (s.Length < 2)
                return "";
            string reg;
            switch (markType)
            {
                case emEventMarkType.alarm:
                case emEventMarkType.repeat:
                    reg = @"(?<=((，|,|\!|\*|/[ar]\.)\d*))[^,，\s\d]+$";
                    break;
                case emEventMarkType.time:
                    reg = @"(?<=((\~|&|/d\.)\d*))[^\s]+$";
                    break;
                case emEventMarkType.tag:
                    reg = @"(?<=(，|,|#|\$|/[t]\.))[^/,，#]+$";
                    break;
                default:
                    reg = @"(?<=([\^\&\.]))[^/,，\s]+$";
                    break;
            }
            Match m = Regex.Match(s, reg, RegexOptions.IgnoreCase);

            return m.Value;
        }
    }
}
