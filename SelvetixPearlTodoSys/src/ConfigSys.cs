/*
 * Holds the program's settings in static fields and keeps them in step with the config table read
 * through ConfigDAL. Init must run first: it records the install folder, points DAHelper at the
 * SQLite file and loads every stored row, routing each key to its parser. The save methods write
 * to the table before changing memory, then raise TimeZoneChanged or WeekOneDayChanged with a null
 * sender and null args. The toolbar and desktop-window lists are each stored as one string, built
 * and parsed by the serialisation helpers, so a list written by a setter reads back the same at
 * start-up.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Selvetix.PearlTodo.DBAccess;
using Selvetix.PearlTodo.Entity;

namespace Selvetix.PearlTodo.Sys
{
    /// <summary>
    /// Pearl.Todo系统相关配置
    /// </summary>
    public sealed class ConfigSys
    {
        /// <summary>
        /// Relative to AppPath; Init joins the two with the system's folder separator.
        /// </summary>
        public const string DB_PATH = "data\\PearlTodo.db"; //与sqlite路径

        private static string _appPath;
        private static ToolBtnDeskWinConfig _deskTool;
        private static IList<ToolBtnDeskWinConfig> _toolBtnConfig;
        private static IList<ToolBtnDeskWinConfig> _deskWinConfig;
        private static int _weekOneDay = 0;

        #region 事件
        /// <summary>
        /// 时间区改变时触发
        /// </summary>
        public static event EventHandler TimeZoneChanged;

        /// <summary>
        /// 周的第一天改变时触发
        /// </summary>
        public static event EventHandler WeekOneDayChanged;
        #endregion

        #region 属性
        /// <summary>
        /// 程序安装文件夹
        /// </summary>
        public static string AppPath
        {
            get
            {
                return _appPath;
            }
        }

        /// <summary>
        /// 日志路径
        /// </summary>
        public static string LogPath
        {
            get
            {
                return _appPath + "\\log\\log.txt";
            }
        }

        /// <summary>
        /// 周的第一天配置
        /// </summary>
        public static int WeekOneDay
        {
            get
            {
                return _weekOneDay;
            }
        }        
        #endregion

        #region Init
        /// <summary>
        /// 初始化系统的基本地址
        /// </summary>
        /// <param name="appDir">应用程序地址</param>
        public bool Init(string appDir)
        {
            _appPath = appDir;
            // FailIfMissing=false lets the SQLite provider create the database file when it does
            // not exist.
            DAHelper.ConnStr = "Data Source=" + System.IO.Path.Combine(appDir, DB_PATH.Replace('\\', System.IO.Path.DirectorySeparatorChar)) + ";Pooling=true;FailIfMissing=false";
            return InitConfig();
        }

        /// <summary>
        /// 初始化设置
        /// </summary>
        private bool InitConfig()
        {
            DataView cfg;
            try
            {
                // Each row holds a key in column 0 and its value in column 1, and unknown keys are
                // skipped. Any exception stops the loop and makes the method return false, leaving
                // later rows unread.
                cfg = new ConfigDAL().GetConfig();
                foreach (DataRowView d in cfg)
                {
                    switch (d[0].ToString())
                    {
                        case  "TimeZone":
                            InitZone(d[1].ToString());
                            break ;
                        case "WeekOneDay":
                            // When the stored value is not a number, TryParse leaves _weekOneDay
                            // at 0.
                            if (!int.TryParse(d[1].ToString() , out _weekOneDay))
                                 {
                                    SaveWeekOneConfig(_weekOneDay);
                                 }
                            break;
                        case "DeskWin":
                            _deskWinConfig  = GetTbDwConfig(d[1].ToString().Trim());
                            break;
                        case "ToolBtn":
                            _toolBtnConfig = GetTbDwConfig(d[1].ToString().Trim());
                            break;
                        case "DeskTool":
                            // Stored as "x,y,flag" by the DeskTool setter, where "0" means hidden;
                            // only x, y and hide are read, so the other window fields keep their
                            // defaults.
                            string[] para = d[1].ToString().Split(',');
                            _deskTool = new ToolBtnDeskWinConfig();
                            _deskTool.DeskWinProp = new ToolBtnDeskWinConfig.DeskWinPara();
                            _deskTool.DeskWinProp.x = int.Parse(para[0]);
                            _deskTool.DeskWinProp.y = int.Parse(para[1]);
                            _deskTool.DeskWinProp.hide = para[2] == "0";
                            break;

                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Moves d back by its DayOfWeek value and forward by WeekOneDay, dropping the time of day.
        /// With Monday (1) as the first day, Wednesday the 10th gives Monday the 8th. A day that
        /// comes before WeekOneDay in Sunday-first order ends the week begun the week before, so
        /// Sunday the 14th goes back 6 days to Monday the 8th.
        /// </summary>
        public static DateTime GetWeekOne(DateTime d)
        {
            if ((int)d.DayOfWeek < WeekOneDay)
            {
                return d.AddDays(-(int)d.DayOfWeek + WeekOneDay - 7).Date;
            }
            return d.AddDays(-(int)d.DayOfWeek + WeekOneDay).Date;
        }

        #endregion

        #region 时区配置
        /// <summary>
        /// 初始化时区设置
        /// </summary>
        private void InitZone(string str)
        {
            try
            {
                // Expects the format SaveTimeZoneConfig writes, such as "name;+08:00:00": the part
                // after ';' is split on ':', and its first two pieces become hours and minutes,
                // with int.Parse accepting the leading sign, which the minutes take too, so
                // "-03:30:00" reads back as minus three and a half hours.
                string[] s = str.Split(';');
                DateTimeSys.TodoZoneName = s[0];
                string[] zone = s[1].Split(':');
                int minutes = int.Parse(zone[1]);
                DateTimeSys.TodoUtcOffset = new TimeSpan(int.Parse(zone[0]), zone[0].StartsWith("-") ? -minutes : minutes, 0);
            }
            catch
            {
                //假如出错则默认是本地时间
                TimeZoneInfo tz = TimeZoneInfo.Local;
                // A missing or malformed value falls back to the machine's zone and writes it
                // back, which also raises TimeZoneChanged unless the name already matches.
                SaveTimeZoneConfig(tz.DisplayName, tz.BaseUtcOffset);
            }
        }

        /// <summary>
        /// 保存时区配置
        /// </summary>
        /// <param name="name"></param>
        /// <param name="zone"></param>
        public bool SaveTimeZoneConfig(string name,  TimeSpan zone)
        {
            #region save在这里
            // Saving the current zone name again reports success without writing anything or
            // raising the event.
            if (name == DateTimeSys.TodoZoneName)
            {
                return true;
            }

            // TimeSpan.ToString gives "08:00:00" for eight hours, so the stored value becomes
            // "name;+08:00:00"; a negative offset already carries '-', and zero gets no sign.
            string s = name + ";" + (zone.Ticks > 0 ? "+" : "" ) + zone.ToString();
            // A failed write returns false before anything in memory changes, so the in-memory
            // zone stays as it was.
            if (!new ConfigDAL().SaveConfig("TimeZone", s))
            {
                return false;
            }
            //执行保存之后才改真实时间
            DateTimeSys.TodoUtcOffset = zone;
            DateTimeSys.TodoZoneName = name;
            if (TimeZoneChanged != null)
            {
                TimeZoneChanged(null, null);
            }
            #endregion
            return true;
        }

        /// <summary>
        /// 保存周第一天配置
        /// </summary>
        /// <param name="weekOne"></param>
        public bool SaveWeekOneConfig(int weekOne)
        {
            #region save在这里
            // Same early exit as SaveTimeZoneConfig: an unchanged value reports success without
            // writing or raising WeekOneDayChanged.
            if (weekOne == _weekOneDay)
            {
                return true;
            }
            if (!new ConfigDAL().SaveConfig("WeekOneDay", weekOne.ToString()))
            {
                return false;
            }
            //执行保存之后才改真实时间
            _weekOneDay = weekOne;
            if (WeekOneDayChanged != null)
            {
                WeekOneDayChanged(null, null);
            }
            #endregion
            return true;
        }

        #endregion

        #region Tool,DeskTool,Win
        public static ToolBtnDeskWinConfig DeskTool
        {
            get
            {
                return _deskTool;
            }
            set
            {
                // Every assignment writes through to the table as "x,y,flag", the format
                // InitConfig reads back; the result of the save is ignored.
                _deskTool = value;
                ToolBtnDeskWinConfig.DeskWinPara w = _deskTool.DeskWinProp;
                string s = w.x.ToString() + "," + w.y.ToString() + "," + (w.hide ? "0" : "1");
                new ConfigDAL().SaveConfig("DeskTool", s);
            }
        }
        public static IList <ToolBtnDeskWinConfig> ToolBtnConfig
        {
            get
            {
                return _toolBtnConfig;
            }
            set
            {
                _toolBtnConfig = value;
                // GetTbDwConfigStr is an instance method, so a temporary ConfigSys is created only
                // to serialise the list.
                string s=new ConfigSys().GetTbDwConfigStr (value);
                   new ConfigDAL().SaveConfig("ToolBtn",s);
            }
        }

        public static IList<ToolBtnDeskWinConfig> DeskWinConfig
        {
            get
            {
                return _deskWinConfig;
            }
            set
            {
                _deskWinConfig = value;
                   new ConfigDAL().SaveConfig("DeskWin",new ConfigSys().GetTbDwConfigStr (value));
            }
        }
        #endregion

        #region Tool,Win对象序列化
        /// <summary>
        /// 将字符串转化成Tool Win的ToolBtnDeskWinConfig
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private IList<ToolBtnDeskWinConfig> GetTbDwConfig(string s)
        {
            // An empty or null stored value gives an empty list; the method always returns a list.
            List<ToolBtnDeskWinConfig> ls = new List<ToolBtnDeskWinConfig> ();
            if (string.IsNullOrEmpty(s))
            {
                return ls;
            }
            // Entries are separated by '|'. Text values are escaped, so a '|' inside them cannot
            // split an entry.
            string[] ss = s.Split('|');
            foreach(string str in ss)
            {
                ls.Add(BuildTbDw(str));
            }
            return ls;
        }

        /// <summary>
        /// 把字符串转换成Tool,Win对象
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private ToolBtnDeskWinConfig BuildTbDw(string s)
        {
            // Each entry ends with ';' as GetTbDwConfigStr writes it, so the last character is
            // dropped before the entry is split into key=value pairs, as in
            // "text=a&semb;factor=f;diskWin=;".
            string[] syss = s.Remove(s.Length - 1).Split(';');
            ToolBtnDeskWinConfig tw = new ToolBtnDeskWinConfig();
            string[] ss;
            foreach (string str in syss)
            {
                ss = str.Split('=');
                switch (ss[0])
                {
                    case "type":
                        tw.Type = (emEventDisType)( Enum.Parse(typeof(emEventDisType), ss[1]));
                        break;
                    case "text":
                        tw.Text = RevertConfigStr (ss[1]);
                        break;
                    case "factor":
                        tw.Factor =ss[1];
                        break;
                    case "diskWin":
                        // An empty diskWin value means no window layout and gives null, matching
                        // what GetTbDwConfigStr writes for a null DeskWinProp.
                        tw.DeskWinProp = string.IsNullOrEmpty(ss[1]) ? null : new ToolBtnDeskWinConfig.DeskWinPara(ss[1]);
                        break;
                    default:
                        break;
                }
            }
            return tw ;
        }

        /// <summary>
        /// 将Tool DeskWin配置转换成字符串
        /// </summary>
        /// <returns></returns>
        private string GetTbDwConfigStr(IList<ToolBtnDeskWinConfig> ls)
        {
            // A null or empty list is stored as an empty string, which GetTbDwConfig reads back as
            // an empty list.
            if (ls == null || ls.Count < 1)
            {
                return "";
            }
            StringBuilder s = new StringBuilder();
            foreach (ToolBtnDeskWinConfig f in ls)
            {
                s.Append ( "type=" + f.Type.ToString() + ";");
                s.Append("text=" + FilterConfigStr(f.Text) + ";");
                s.Append("factor=" + f.Factor + ";");
                // Each entry ends with ";|" and only the final '|' is cut below, so every entry,
                // including the last, keeps the closing ';' that BuildTbDw strips.
                s.Append("diskWin=" + (f.DeskWinProp == null ? "" : f.DeskWinProp.ToString()) + ";|");
            }
            return s.Remove(s.Length - 1, 1).ToString();
        }

        /// <summary>
        /// 还原filter时对;=|这3个符合特殊处理
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private string RevertConfigStr(string s)
        {
            // Undoes FilterConfigStr, so a text "a;b" stored as "a&semb" reads back as "a;b".
            return s.Replace("&sem", ";").Replace("&equ", "=").Replace("&ver", "|");
        }

        /// <summary>
        /// src序列化时对;=|这3个符合特殊处理
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private string FilterConfigStr(string s)
        {
            // Escapes the three characters the format splits on; DeskWinPara strings use '*' and
            // '\'' instead, so they need no escaping.
            return s.Replace(";", "&sem").Replace("=", "&equ").Replace("|", "&ver");
        }
        #endregion

        #region 系统配置字段

        /// <summary>
        /// 是否重复
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public bool IsHaveToolBtnOrMinWin(ToolBtnDeskWinConfig t,bool isBtn)
        {
            // Matching uses ToolBtnDeskWinConfig.Equals, which compares only Type and Factor, so
            // an entry with a different Text or window layout still counts as present.
            IList<ToolBtnDeskWinConfig> ls=isBtn?ToolBtnConfig: DeskWinConfig;
            foreach(ToolBtnDeskWinConfig tw in ls)
            {
                if (t.Equals(tw ))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
