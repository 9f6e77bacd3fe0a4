/*
 * Reads and writes key/value settings in tbConfig. GetConfig returns the whole table as a
 * disconnected DataView, and SaveConfig changes the value of one existing key. The KEY_ constants
 * name the keys used.
 */
using System;
using System.Linq;
using System.Data;


namespace Selvetix.PearlTodo.DBAccess
{
    public sealed class ConfigDAL
    {
        const string CONFIG_TB = "tbConfig";
        const string CFG_KEY_FD = "Key";
        const string CFG_VALUE_FD = "Value";

        public const string KEY_DESK_WIN = "DeskWin";
        public const string KEY_TOOL_BTN = "ToolBtn";
        public const string KEY_DESK_TOOL = "DeskTool";
        public const string KEY_WEEK_ONE = "WeekOneDay";
        public const string KEY_TIME_ZONE = "TimeZone";

        public DataView GetConfig()
        {
            string sql = "select * from tbConfig";
            // Returns every row. Callers find the row they need by key.
            return DAHelper.GetDvBySql(sql);
        }

        public bool SaveConfig(string key, string value)
        {
            // Updates only and never inserts. A missing key changes 0 rows and returns false.
            string sql = "update tbConfig set Value='" + DAHelper.FilterStr(value) + "' where Key='" + DAHelper.FilterStr(key) + "';";
            return DAHelper.ExecNonQuery(sql) == 1;
        }
    }
}
