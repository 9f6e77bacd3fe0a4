/*
 * Reads and writes alarm rows, each tied to an event by its UId and RId. Queries go through
 * DAHelper.GetDataReader, which hands back an open reader that each method must close and dispose
 * after reading. GetAlarm turns each row into an Alarm. GetNoFinish builds its list in two
 * passes. The first pass takes alarms bound to one exact pending event row. The second pass copies
 * each alarm with an empty EventRId onto every instance row of its event, skipping any triple the
 * first pass already holds. Insert statements are either run at once by Add or returned as a list
 * for the caller to run, for example in a transaction.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Selvetix.PearlTodo.Entity;
using System.Data.SQLite;
using System.Linq;

namespace Selvetix.PearlTodo.DBAccess
{
    public sealed class AlarmDAL
    {
        /// <summary>
        /// Table and column names. The raw queries below spell these names out as literals too, so
        /// renaming a column means editing both places.
        /// </summary>
        internal const string ALARM_TB = "tbAlarm";
        const string UID_FD = "UId";
        internal const string EV_UID_FD = "EventUId";
        internal const string EV_RID_FD = "EventRId";
        const string ACTION_FD = "Action";
        const string TRIGGER_FD = "ATrigger";
        const string DESC_FD = "Description";
        const string LAST_ALARM_FD = "LastAlarm";


        public bool SetLastAlarmTime(string uid, DateTime d)
        {
            // Only the uid is escaped. Returns true only when exactly one row changed, so an
            // unknown uid gives false.
            string sql = "update tbAlarm set LastAlarm='" + d.ToISOString() + "' where UId='" + DAHelper.FilterStr(uid) + "';";
            return DAHelper.ExecNonQuery(sql) == 1;
        }

        //获取非重复性，未完成事件的NoDelete的提醒
        public IList<Alarm> GetNoFinish(DateTime d)
        {
            // d is used only by the second query, as the upper bound on instance start times.
            List<Alarm> alarmLs = new List<Alarm>();

            //非重复性的
            string sql = "select a.*,e.dtStart from tbAlarm as a inner join tbEvent as e on a.EventUId=e.UId and a.EventRId=e.RId where e.IsDel=0 and e.Status=" +
                ((int)emEventStatus.todo).ToString("D") + " and e.RRule='';";
            // This query joins on both EventUId and EventRId. It keeps events that are not
            // deleted, still todo, and have an empty RRule.
            SQLiteDataReader r = DAHelper.GetDataReader(sql);
            while (r.Read())
            {
                Alarm a = GetAlarm(r);
                // The cast requires DTStart to hold a date and not NULL. A stored minimum date
                // becomes a null EventDtStart.
                a.EventDtStart = DAHelper.SetSQLiteDateTimeNULL((DateTime)r["DTStart"]);
                alarmLs.Add(a);
            }
            // The reader was opened with CloseConnection, so closing it also closes the connection
            // it holds.
            r.Close();
            r.Dispose();

            //重复性的
            sql = "select a.*,e.dtStart,e.RId from tbAlarm as a inner join tbEvent as e on a.EventUId=e.UId where e.IsDel=0 and e.Status=" +
                ((int)emEventStatus.todo).ToString("D") + " and e.RRule='' and a.EventRId='' and e.RId!='' and e.DTStart<='" +
                d.AddDays(100).ToISOString() + "';";
            // This join uses only EventUId, so an alarm with an empty EventRId pairs with every
            // row of its event whose RId is not empty. With d taken as day 0, an instance starting
            // on day 100 is still included and one starting on day 101 is not.
            r = DAHelper.GetDataReader(sql);
            while (r.Read())
            {
                Alarm a = GetAlarm(r);
                // The alarm takes the instance's RId, so one stored alarm yields one Alarm object
                // per instance.
                a.EventRId = r["RId"].ToString();
                // Linear search over everything collected so far. An alarm already found for the
                // same instance in the first pass is not added again.
                if (alarmLs.FirstOrDefault(p => p.UId == a.UId && p.EventUId == a.EventUId && p.EventRId == a.EventRId) == null)
                {
                    a.EventDtStart = DAHelper.SetSQLiteDateTimeNULL((DateTime)r["DTStart"]);
                    alarmLs.Add(a);
                }
            }
            r.Close();
            r.Dispose();

            // Exact matches come first, followed by the alarms copied per instance.
            return alarmLs;
        }


        public bool Add(Alarm a)
        {
            string sql = GetAddSql(a);
            // True only when exactly one row was inserted.
            return DAHelper.ExecNonQuery(sql) == 1;
        }

        internal IList<string> GetAddSql(IList<Alarm> alarmLs)
        {
            List<string> sqlLs = new List<string>();
            // A null list yields an empty list, not null. None of the statements are executed
            // here.
            if (alarmLs == null)
            {
                return sqlLs;
            }

            foreach (Alarm a in alarmLs)
            {
                sqlLs.Add(GetAddSql(a));
            }
            return sqlLs;
        }
        string GetAddSql(Alarm a)
        {
            // Column order in the statement follows the order of these Add calls. A null text
            // field passes through FilterStr and Q as two quotes, so it is stored as an empty
            // string.
            NameValueCollection map = new NameValueCollection();
            map.Add(UID_FD, DAHelper.FilterStr(a.UId).Q());
            map.Add(EV_UID_FD, DAHelper.FilterStr(a.EventUId).Q());
            map.Add(EV_RID_FD, DAHelper.FilterStr(a.EventRId).Q());
            // Action is stored as its integer value. GetAlarm parses it back with int.Parse.
            map.Add(ACTION_FD, ((int)a.Action).ToString("D"));
            map.Add(TRIGGER_FD, DAHelper.FilterStr(a.Trigger).Q());
            map.Add(DESC_FD, DAHelper.FilterStr(a.Description).Q());
            // The date text is quoted but not passed through FilterStr.
            map.Add(LAST_ALARM_FD, a.LastAlarm.ToISOString().Q());
            string sql = DAHelper.GetInsertSql(ALARM_TB, map);

            return sql;
        }

        internal string GetDelSql(string alarmId)
        {
            // Only builds the statement. The caller decides when to run it.
            return "delete from " + ALARM_TB + " where " + UID_FD + "='" + DAHelper.FilterStr(alarmId) + "';";
        }

        public IList<Alarm> GetByEvent(string eventUId, string eventRId)
        {
            // Both ids must match exactly. An empty eventRId returns only the alarms stored with
            // an empty EventRId.
            string sql = "select * from tbAlarm where EventUId='" + DAHelper.FilterStr(eventUId) + "' and EventRId='" + DAHelper.FilterStr(eventRId) + "';";
            SQLiteDataReader r = DAHelper.GetDataReader(sql);
            List<Alarm> alarms = new List<Alarm>();
            while (r.Read())
            {
                alarms.Add(GetAlarm(r));
            }
            r.Close();
            r.Dispose();
            return alarms;
        }

        /// <summary>
        /// Columns are read by name, so this works for plain selects and for joined rows carrying
        /// extra columns. A non-numeric Action throws FormatException. A NULL LastAlarm makes the
        /// cast fail.
        /// </summary>
        Alarm GetAlarm(SQLiteDataReader r)
        {
            Alarm a = new Alarm();
            a.UId = r[UID_FD].ToString();
            a.EventUId = r[EV_UID_FD].ToString();
            a.EventRId = r[EV_RID_FD].ToString();
            a.Action = (emAlarmAction)int.Parse(r[ACTION_FD].ToString());
            a.Description = r[DESC_FD].ToString();
            a.LastAlarm = (DateTime)r[LAST_ALARM_FD];
            a.Trigger = r[TRIGGER_FD].ToString();

            return a;
        }

    }
}
