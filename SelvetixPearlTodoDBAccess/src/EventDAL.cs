/*
 * Reads and writes rows of the tbEvent table, and builds the SQL that keeps tag links
 * (tbEvent_Tag), tag counts (tbTag.EventSum) and alarms (tbAlarm) in step with those rows. A
 * recurring task is a group of rows that share one UId. The row with an empty RId is the base
 * record, and rows with a non-empty RId are its instances. Write methods collect SQL strings,
 * often adding statements built by AlarmDAL and TagDAL, and pass the whole list to
 * DAHelper.ExecTranBySql in one call. They report success only when that call returns 1. Deletion
 * is soft: IsDel=1 hides rows from the lists until ClearRecy removes them or ReDel clears the
 * flag. List queries fill only summary columns through GetEventBase, while Get and GetMetaBase
 * load full rows through GetEvent.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SQLite;
using Selvetix.PearlTodo.Entity;


namespace Selvetix.PearlTodo.DBAccess
{
    /// <summary>
    /// 事件数据访问类
    /// </summary>
    public sealed class EventDAL
    {
        #region fields

        /// <summary>
        /// Table name; the internal constants here are visible to other classes in the same
        /// assembly, while the private ones are used only here.
        /// </summary>
        internal const string EVENT_TB = "tbEvent";

        internal const string UID_FD = "UId";
        private const string SUMMARY_FD = "Summary";
        private const string DESC_FD = "Description";
        internal const string DTSTART_FD = "DTStart";
        private const string DTEND_FD = "DTEnd";
        internal const string STATUS_FD = "Status";
        private const string PRIORITY_FD = "Priority";
        private const string COMPLETED_FD = "Completed";
        private const string CREATE_FD = "Created";
        private const string LASTMOD_FD = "LastMod";
        internal const string RRULE_FD = "RRule"; 
        private const string EXDATE_FD = "ExDate";
        /// <summary>
        /// Column that tells rows apart within one UId: empty text marks the base row (see
        /// GetMetaBase) and any other value marks an instance.
        /// </summary>
        internal const string RID_FD = "RId";
        /// <summary>
        /// Stored as 1 or 0: SetParameter writes "1"/"0" and GetEvent treats only the text "1" as
        /// deleted.
        /// </summary>
        internal const string IS_DEL_FD = "IsDel";

        #endregion

        #region public

        /// <summary>
        /// 在day视图中设置给定的周期事件x和以后x-1结束再重新添加
        /// </summary>
        /// <param name="evLs">更改的规则对应的第一个周期事件，既原件的第一个事件</param>
        /// <returns></returns>
        public bool ReBuildRecuEvent(IList<Event> evLs)
        {
            // Rebuilds a recurring task in one transaction. First it deletes every instance row
            // (non-empty RId) of the first event's UId and leaves the base row in place. Then it
            // inserts one row per list item through GetAddEvSql, without alarms or tags. An empty
            // list throws ArgumentOutOfRangeException at evLs[0] before any SQL is built.
            List<string> sqlLs = new List<string>();
            //删除原来的周期事件以外的子事件，1周期事件非子事件，1子事件可能为删除实例
            sqlLs.Add("delete from tbEvent where UId=" + DAHelper.Q(evLs[0].UId) + " and RId!='';");
            //添加周期事件和子事件
            foreach (Event ev in evLs)
                sqlLs.Add(GetAddEvSql(ev));

            // Receives the helper's message; this method discards it and judges success only by
            // the returned value being 1.
            string msg;
            return DAHelper.ExecTranBySql(sqlLs, out msg) == 1;
        }

        /// <summary>
        /// 获取给定uid的周期事件的Rid集合
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public string GetRIdStr(string uid)
        {
            // Lists every RId stored under the UId, including the base row's empty RId, each
            // followed by a comma. For example, a base row plus instances "a" and "b" gives
            // ",a,b," in row order, and an unknown UId gives an empty string.
            SQLiteDataReader reader = DAHelper.GetDataReader("select RId from tbEvent where UId='" + Esc(uid) + "';");
            StringBuilder sb = new StringBuilder();
            while (reader.Read())
            {
                sb.Append(reader[0].ToString() + ",");
            }

            reader.Close();
            reader.Dispose();

            return sb.ToString();
        }

        /// <summary>
        /// 添加事件
        /// </summary>
        /// <param name="ev"></param>
        /// <returns></returns>
        public bool Add(Event ev)
        {
            string msg;
            // Inserts the event row, its alarms and its tag links together, so a failure in any of
            // them leaves none of them written.
            return DAHelper.ExecTranBySql(GetAddSql(ev), out msg) == 1;
        }

         /// <summary>
        /// 添加事件获取sql
        /// </summary>
        /// <param name="ev"></param>
        /// <returns></returns>
        private IList<string> GetAddSql(Event ev)
        {
            // The event row is inserted first, then alarms (only when AlarmList is not null), then
            // the tag links for the UId.
            List<string> sqlLs = new List<string>();
            //添加事件
            sqlLs.Add(GetAddEvSql(ev));

            //添加提醒
            if (ev.AlarmList != null)
                sqlLs.AddRange(new AlarmDAL().GetAddSql(ev.AlarmList) );

            //添加标签
            sqlLs.AddRange(new TagDAL().GetAddEventTagsSql(ev.TagList, ev.UId));

            return sqlLs;
        }
        /// <summary>
        ///添加事件获取sql
        /// </summary>
        /// <param name="ev"></param>
        /// <returns></returns>
        private string GetAddEvSql(Event ev)
        {
            // UId and Created are written only here. Updates built from SetParameter leave both
            // columns unchanged, so an edit never alters identity or creation time.
            NameValueCollection v = new NameValueCollection();
            v.Add(UID_FD, DAHelper.Q( ev.UId));
            v.Add(CREATE_FD, DAHelper.Q( ev.Created.ToISOString()));


            // Adds the remaining twelve columns, so inserts and full updates write the same column
            // set.
            SetParameter(ev, ref v);

            return DAHelper.GetInsertSql(EVENT_TB, v);
        }

        /// <summary>
        /// 清空回收站
        /// </summary>
        /// <returns></returns>
        public bool ClearRecy()
        {
            string msg;
            // The tag links are deleted first, and only for recycled rows with an empty RId,
            // because links hang on the UId rather than on each instance. Then every recycled row
            // is removed. Both statements run in one transaction.
            bool b = DAHelper.ExecTranBySql(new List<string>{ "delete from tbEvent_Tag where EventId in(select UId from tbEvent where IsDel=1 and RId='');", "delete from tbEvent where IsDel=1;"}, out msg)==1;

            //执行数据库压缩 压缩db文件
            if (b)
                DAHelper.ExecNonQuery("vacuum");
                        
            // VACUUM (a SQLite command) runs only after a successful purge and outside the
            // transaction; it rebuilds the database file to reclaim the freed space.
            return b;
        }

        /// <summary>
        /// 返回删除事件时的语句
        /// a)非周期事件,周期事件和周期事件实例(不包含子实例不同) 从事件表中删除事件
        /// b)周期事件包含子实例 从事件表中删除所有子事件
        /// </summary>
        /// <param name="e"></param>
        /// <param name="isAll"></param>
        /// <returns></returns>
        private string DelEventTabEvSql(Event e, bool isAll)
        { 
            // With isAll the statement removes every row sharing the UId, base and instances
            // alike; otherwise it narrows to one RId. For UId 'u', Rid 'r1' and isAll false the
            // result is: delete from tbEvent where UId='u' and RId='r1';
            return "delete from tbEvent where UId='"+Esc(e.UId)+"'" + (isAll ? "" : " and RId='" + Esc(e.Rid) + "'") + ";";
        }
        private string DelEvent_TagSql(string uid)
        {
            // Tag links are keyed by UId alone, so this drops the links for the whole task, not
            // for a single instance.
            return "delete from tbEvent_Tag where EventId='"+Esc(uid)+"';"; 
        }

        /// <summary>
        /// 删除事件
        /// </summary>
        /// <param name="ev"></param>
        /// <returns></returns>
        public bool Del(Event ev)
        {
            // Statements depend on RecuType. evRecu removes only that instance row and keeps the
            // tag links, because the other rows of the UId still use them. metaRecu removes every row
            // of the UId plus its links. noRecu removes its own row plus the links. Any other
            // RecuType adds no statement.
            List<string> sqlLs = new List<string>();
            switch (ev.RecuType)
            {
                case emEventRecuType.evRecu:
                    sqlLs.Add(DelEventTabEvSql(ev, false));
                    break;
                case emEventRecuType.metaRecu:
                    sqlLs.Add(DelEventTabEvSql(ev, true));
                    sqlLs.Add(DelEvent_TagSql(ev.UId));                    
                    break;
                case emEventRecuType.noRecu:
                    sqlLs.Add(DelEventTabEvSql(ev, false));
                    sqlLs.Add(DelEvent_TagSql(ev.UId));                    
                    break;                
            }
            string msg;
            return DAHelper.ExecTranBySql(sqlLs, out msg) == 1;
        }

        /// <summary>
        /// 将事件放入回收站
        /// </summary>
        /// <param name="ev"></param>
        /// <param name="range"></param>
        /// <returns></returns>
        public bool ToRecycle(Event ev, emEventDoRange range)
        {
            // Only sets IsDel=1; rows stay in the table until ClearRecy. one flags the exact
            // UId+RId row. next flags every row of the UId whose DTStart is not earlier
            // than this event's start. all flags every row of the UId. An unset range throws
            // before any SQL runs.
            List<string> sqlLs = new List<string>();
            string msg;
            switch (range)
            {
                case emEventDoRange.one:
                    sqlLs.Add("update tbEvent set IsDel=1 where UId='" + Esc(ev.UId) + "' and RId='" + Esc(ev.Rid)+"';");
                    break;
                case emEventDoRange.next:
                    sqlLs.Add("update tbEvent set IsDel=1 where UId='" + Esc(ev.UId) + "'  and DTStart>='"+ev.DTStart.ToISOString()+"';");
                    break;
                case emEventDoRange.all:
                    sqlLs.Add("update tbEvent set IsDel=1 where UId='" + Esc(ev.UId) + "';");
                    break;
                default:
                    throw new Exception("not set the range!");
                    
            }
            // 当删除所有子事件或者删除非周期事件以及周期事件原件
            if (range == emEventDoRange.all|| ev.RecuType == emEventRecuType.noRecu||ev.RecuType == emEventRecuType.metaRecu)
                sqlLs.Add("update tbTag set EventSum=EventSum-1  where uid in (select TagId from tbEvent_Tag where EventId='" + Esc(ev.UId) + "');");



            // The tag counts drop by one for each tag linked to the UId only when the whole task
            // leaves (range all) or when the event is a base or non-recurring one. Recycling a
            // single instance leaves the counts unchanged. The flag update and the count update
            // commit together.
            return DAHelper.ExecTranBySql(sqlLs, out msg) == 1;
        }

        /// <summary>
        /// 对于周期事件判断是否包含实例
        /// 用于对于伪回收周期事件的清除
        /// 程序错误以及意外导致周期事件没有子事件的情况
        /// </summary>
        /// <param name="ev"></param>
        /// <returns></returns>
        public bool IsAllIsDelNoMetaForRecuEv(Event ev)
        {
            // A non-recurring event always gives false.
            if (ev.RecuType == emEventRecuType.noRecu)
                return false;            

            // Counts live instance rows (IsDel=0, non-empty RId) of the UId. The result is true
            // when none remain, for example when every instance has been recycled or none were
            // ever stored.
            return int.Parse(DAHelper.ExecScalar("select count(*) from tbEvent where UId='" + Esc(ev.UId) + "' and IsDel=0 and RId!='';").ToString()) < 1;
        }

        /// <summary>
        /// 从回收站中还原事件
        /// </summary>
        /// <param name="ev"></param>
        /// <returns></returns>
        public bool ReDel(Event ev)
        {
            List<string> sqlLs = new List<string>();
            // Clears the flag on exactly one UId+RId row, so rows recycled with next or
            // all need one call per row. Tag counts go back up by one only for noRecu and metaRecu
            // events.
            sqlLs.Add("update tbEvent set IsDel=0 where UId='" + Esc(ev.UId) + "' and RId='" + Esc(ev.Rid) + "';");
            if (ev.RecuType == emEventRecuType.noRecu || ev.RecuType == emEventRecuType.metaRecu)
                sqlLs.Add("update tbTag set EventSum=EventSum+1  where uid in (select TagId from tbEvent_Tag where EventId='" + Esc(ev.UId) + "');");
            string msg;
            return DAHelper.ExecTranBySql(sqlLs, out msg) == 1;
        }
        /// <summary>
        /// 清除事件表中的所有数据，用于导入
        /// </summary>
        /// <returns></returns>
        public bool ClearAll()
        {
            string msg;
            // Empties the event rows and tag links and resets every tag count to zero, all in one
            // transaction.
            return DAHelper.ExecTranBySql(new List<string> { "delete from tbEvent;", "delete from tbEvent_Tag;", "update tbTag set EventSum=0;" }, out msg)==1;
        }

        /// <summary>
        /// 获取事件
        /// 根据UId和RId
        /// UId唯一  RId若是周期事件中的周期事件则为'root'
        /// 根据情况对周期事件进行特殊查询
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="rid"></param>
        /// <returns></returns>
        public Event Get(string uid, string rid)
        {
            // Returns null when no row has this UId and RId, because GetEvent maps a null row to
            // null.
            string sql = "select * from tbEvent where UId='" + Esc(uid) + "' and RId='" + Esc(rid) + "';";
            return GetEvent(DAHelper.GetRowBySql(sql));
        }
        /// <summary>
        /// 获取事件
        /// 根据UId和RId 还有周期需求补全RRule
        /// UId唯一  RId若是周期事件中的周期事件则为'root'
        /// 根据情况对周期事件进行特殊查询
        /// </summary>
        /// <param name="ev"></param>
        /// <returns></returns>
        public Event Get(Event ev)
        {
            // Loads the exact UId+RId row with every column; null when it is absent.
            string sql = "select * from tbEvent where UId='" + Esc(ev.UId) + "' and RId='" + Esc(ev.Rid) + "';";
            Event e = GetEvent(DAHelper.GetRowBySql(sql));
            if (e == null)
                return null;

            // An instance does not keep the task's rule, so the base row (empty RId) is read to
            // supply it. If the base row is missing, null is returned even though the instance
            // exists.
            if (e.RecuType == emEventRecuType.evRecu)
            {
                sql = "select * from tbEvent where UId='" + Esc(ev.UId) + "' and RId='';";
                DataRowView r = DAHelper.GetRowBySql(sql);
                if (r == null)
                    return null;

                e.RRule = r[RRULE_FD].ToString();
                // The base description is used only when the instance's own description is empty
                // text; a non-empty instance description is kept.
                if (e.Description == string.Empty)
                    e.Description = r[DESC_FD].ToString();
            }
            return e;
        }


        /// <summary>
        /// 根据提供的日期范围void用数据库特点过滤事件
        /// 但是由于对某些状态说不定如结束时间未过但已忘记 没有设置为已完成那么该状态难道就的不到统计么
        /// 所以该方法配合逻辑过滤进行使用
        /// 
        /// 注意该方法只能用于日期视图的 刷新
        /// </summary>
        /// <param name="st"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public IList<Event> GetEventListDate(DateTime st, DateTime end)
        {            

            // Range overlap test. DTStart must be set (later than the '0001-01-01T00:00:00' text)
            // and not after end. DTEnd must be no earlier than st, or equal that text, which
            // stands for "no end". Example: for st at the start of day 10 and end at its last
            // minute, an event from day 9 to day 11 passes both tests. Only live, todo-status
            // rows with no rule are read.
            SQLiteDataReader reader = DAHelper.GetDataReader("select DTEnd,DTStart from tbEvent where (DTStart>'0001-01-01T00:00:00' and DTStart<='" + end.ToISOString() + "') and (DTEnd>='"+st.ToISOString()
                +"' or DTEnd='0001-01-01T00:00:00') and RRule=''  and IsDel=0 and Status="+((byte)emEventStatus.todo).ToString("D"));

            List<Event> ls = new List<Event>();            
            while (reader.Read())
            {
                //仅从数据中读取时间 其它默认为空
                Event ev = new Event();                
                // Only the two dates are filled on each Event; every other property keeps its
                // Event default.
                ev.DTEnd = DAHelper.SetSQLiteDateTimeNULL((DateTime)reader[DTEND_FD]);
                ev.DTStart = DAHelper.SetSQLiteDateTimeNULL((DateTime)reader[DTSTART_FD]);                

                ls.Add(ev);
            }

            reader.Close();
            reader.Dispose();

            return ls;
        }

        /// <summary>
        /// 获取给定uid的周期事件的存在实例数
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public int GetRecuEventExistCount(string uid)
        {
            // Counts every row of the UId, including the base row and recycled rows, so a base row
            // with two instances gives 3.
            string sql = "select count(*) from tbEvent where UId='" + Esc(uid) + "';";
            return int.Parse(DAHelper.ExecScalar(sql).ToString());
        }

        /// <summary>
        ///获取原件
        /// </summary>
        /// <param name="uId"></param>
        /// <returns></returns>
        public Event GetMetaBase(string uId)
        {
            // The base record is the single row of the UId with an empty RId; null when absent.
            string sql = "select * from tbEvent where UId='" + Esc(uId) + "' and RId='';";
            return GetEvent(DAHelper.GetRowBySql(sql));
        }

        /// <summary>
        /// Maps a full row to an Event and returns null for a null row. IsDel is true only for the
        /// text "1". Status is parsed as int and narrowed to byte before the enum cast. Non-numeric
        /// Priority or Status text throws FormatException. Created and LastMod are cast directly,
        /// without SetSQLiteDateTimeNULL. Alarm and tag lists are not loaded.
        /// </summary>
        private Event GetEvent(DataRowView r)
        {
            if (r == null)
                return null;

            Event ev = new Event
            {
                              UId = r[UID_FD].ToString(),
                              Description = r[DESC_FD].ToString(),
                              DTEnd = DAHelper.SetSQLiteDateTimeNULL((DateTime)r[DTEND_FD]),
                              DTStart = DAHelper.SetSQLiteDateTimeNULL((DateTime)r[DTSTART_FD]),
                              Completed = DAHelper.SetSQLiteDateTimeNULL((DateTime)r[COMPLETED_FD]),
                              ExDate =r[EXDATE_FD].ToString(),
                              IsDel= r[IS_DEL_FD].ToString() == "1",
                              Priority = int.Parse(r[PRIORITY_FD].ToString()),
                              Rid = r[RID_FD].ToString(),
                              RRule = r[RRULE_FD].ToString(),
                              Status = (emEventStatus)int.Parse(r[STATUS_FD].ToString()),
                              Summary = r[SUMMARY_FD].ToString(),
                              Created = (DateTime)r[CREATE_FD],
                              LastMod = (DateTime)r[LASTMOD_FD]
                          };
            return ev;
        }

        /// <summary>
        /// 从事件表中获取回收站数据
        /// 过滤周期事件
        /// </summary>
        /// <returns></returns>
        public IList<Event> GetRecy()
        {
            // Lists recycled rows that carry no rule, so a base row that still holds a recurrence
            // rule is left out of the bin listing.
            var reader = DAHelper.GetDataReader("select UId,Completed,DTEnd,DTStart,Priority,RId,RRule,Status,Summary from tbEvent where IsDel=1  and RRule='';");

            List<Event> ls = new List<Event>();         
            while (reader.Read())
            {
                ls.Add(GetEventBase(reader));
            }

            reader.Close();
            reader.Dispose();

            return ls;
        }

        
        /// <summary>
        /// 属性筛选查询
        /// 日期属性查询
        /// 不用判断事件类型因为根据时间检索出来的会很少
        /// </summary>
        /// <param name="dtStart"></param>
        /// <param name="dtEnd"></param>
        /// <param name="timeRange"></param>
        /// <returns></returns>
        public static IList<Event> GetBySpecificDate(DateTime dtStart, DateTime dtEnd, emEventSelectTimeRange timeRange)
        {
            // startEnd uses the overlap test of GetByDate across all statuses instead of a
            // single-column range.
            if (timeRange == emEventSelectTimeRange.startEnd)
                return GetByDate(dtStart, dtEnd, emEventStatus.all);

            // Starts as DTStart, so a timeRange not matched by the switch filters on the start
            // date. The column name spliced into the query always comes from one of these
            // constants.
            string fdName = DTSTART_FD;
            #region ini fdName
            switch (timeRange)
            {
                case emEventSelectTimeRange.complete:
                    fdName = COMPLETED_FD;
                    break;
                case emEventSelectTimeRange.end:
                    fdName = DTEND_FD;
                    break;
                case emEventSelectTimeRange.start:
                    fdName = DTSTART_FD;
                    break;
            } 
            #endregion

            // Inclusive range on the chosen column, limited to live rows with no rule. Rows whose
            // column holds the '0001-01-01T00:00:00' text match only when dtStart is at or before
            // that value.
            var reader = DAHelper.GetDataReader("select UId,Completed,DTEnd,DTStart,Priority,RId,RRule,Status,Summary from tbEvent where "+fdName+">='" + dtStart.ToISOString() + "' and " + fdName + "<='" + dtEnd.ToISOString() + "' and RRule=''  and IsDel=0;");

            List<Event> ls = new List<Event>();
            while (reader.Read())
            {
                ls.Add(GetEventBase(reader));
            }

            reader.Close();
            reader.Dispose();

            return ls;
        }   
        
        /// <summary>
        /// 获取某段范围内带特定状态的事件
        /// 范围条件如下
        /// 1)事件开始时间 <= 给定结束时间 需要日期事件
        /// 2)事件结束时间 >= 给定开始时间 或者 没有给出结束时间
        ///    以上2个一个描述事件时间
        /// 3)给定状态            
        /// </summary>
        /// <param name="dtStart"></param>
        /// <param name="dtEnd"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public static IList<Event> GetByDate(DateTime dtStart, DateTime dtEnd, emEventStatus status)
        {

            // Same overlap test as GetEventListDate, but with full list columns. Passing status
            // all adds no status clause; any other status compares against its byte value as a
            // decimal number.
            var reader = DAHelper.GetDataReader("select UId,Completed,DTEnd,DTStart,Priority,RId,RRule,Status,Summary from tbEvent where (DTStart>'0001-01-01T00:00:00' and DTStart<='" + dtEnd.ToISOString() + "') and (DTEnd>='"+dtStart.ToISOString()+"' or DTEnd='0001-01-01T00:00:00') and RRule=''  and IsDel=0 " + (status==emEventStatus.all?"":" and Status="+((byte)status).ToString("D")));

            List<Event> ls = new List<Event>();            
            while (reader.Read())
            {
                ls.Add(GetEventBase(reader));
            }

            reader.Close();
            reader.Dispose();

            return ls;
        }


        /// <summary>
        /// 根据条件查询给定时间段内的事件
        /// 状态和是否带循环规则
        /// 上面的方法参考
        /// </summary>
        /// <param name="dtStart"></param>
        /// <param name="dtEnd"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public static int GetCountByDate(DateTime dtStart, DateTime dtEnd, emEventStatus status)
        {
            // Uses the same WHERE clause as GetByDate, so for equal arguments the count equals the
            // length of that list.
            string sql = "select count(*)  from tbEvent where (DTStart>'0001-01-01T00:00:00' and DTStart<='" + dtEnd.ToISOString() + "') and (DTEnd>='" + dtStart.ToISOString() + "' or DTEnd='0001-01-01T00:00:00') and RRule=''  and IsDel=0 " + (status == emEventStatus.all ? "" : " and Status=" + ((byte)status).ToString("D"))+";";
            return Convert.ToInt32(DAHelper.ExecScalar(sql).ToString());
        }

        /// <summary>
        /// 根据标签及状态获取事件
        /// </summary>
        /// <param name="tagId"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public IList<Event>  GetByTag(string tagId,emEventStatus status)
        {

            // Joins the events to their tag links on UId. Every live row with no rule that shares
            // the linked UId is returned, filtered by status unless status is all.
            var reader = DAHelper.GetDataReader("select e.UId,Completed,DTEnd,DTStart,Priority,RId,RRule,Status,Summary from tbEvent as e inner join tbEvent_Tag as t on e.UId=t.EventId where t.TagId=" + DAHelper.Q(tagId) + " and e.IsDel=0 and RRule='' " + (status == emEventStatus.all ? "" : " and Status=" + ((byte)status).ToString("D")));          

            List<Event> ls = new List<Event>();            
            while (reader.Read())
            {
                ls.Add(GetEventBase(reader));
            }

            reader.Close();
            reader.Dispose();

            return ls;
        }

        /// <summary>
        /// 获取全部
        /// 根据状态(一般是非已完成状态)
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public IList<Event> GetAll(emEventStatus status)
        {
            
            // All live rows with no rule, optionally limited to one status.
            var reader = DAHelper.GetDataReader("select UId,Completed,DTEnd,DTStart,Priority,RId,RRule,Status,Summary from tbEvent where IsDel=0 and RRule='' " + (status == emEventStatus.all ? "" : " and Status=" + ((byte)status).ToString("D")));          

            List<Event> ls = new List<Event>();            
            while (reader.Read())
            {
                ls.Add(GetEventBase(reader));                
            }

            reader.Close();
            reader.Dispose();

            return ls;
        }

        /// <summary>
        /// 根据标题和内容获取事件
        /// </summary>
        /// <param name="key"></param>
        /// <param name="status"></param>
        /// <param name="isDel"></param>
        /// <returns></returns>
        public IList<Event> GetBySearch(string key,emEventStatus status,bool isDel)
        {
            // Substring match on Summary or Description with single quotes doubled. Any % or _
            // inside key still acts as a LIKE wildcard, and SQLite's LIKE ignores ASCII letter
            // case. isDel picks the recycle bin (true) or live rows (false).
            var reader = DAHelper.GetDataReader("select UId,Completed,DTEnd,DTStart,Priority,RId,RRule,Status,Summary from tbEvent where (Summary like '%" + Esc(key) + "%' or Description like '%" + Esc(key) + "%') and RRule='' and IsDel="+(isDel?"1":"0") + (status == emEventStatus.all ? "" : " and Status=" + ((byte)status).ToString("D")));      
            
            List<Event> ls = new List<Event>();            
            while (reader.Read())
            {
                ls.Add(GetEventBase(reader));
            }

            reader.Close();
            reader.Dispose();

            return ls;
        }

        /// <summary>
        /// 获取所有周期事件，在判断时需要过滤是否重复的元件及其它属性
        /// </summary>
        /// <returns></returns>
        public IList<Event> GetRecuEventFromEventTable()
        {
            List<Event> ls = new List<Event>();
            // Returns every row that carries a rule, recycled ones included; IsDel is not read
            // into the Event, so the caller sees no recycle state on these entities.
            var reader = DAHelper.GetDataReader("select UId,Completed,DTEnd,DTStart,Priority,RId,RRule,Status,Summary from tbEvent where  RRule!='';");     
            while (reader.Read())
            {
                ls.Add(GetEventBase(reader));
            }

            reader.Close();
            reader.Dispose();

            return ls;
        }

        /// <summary>
        /// 包含Reader的方法都在倒数第二包含
        /// 
        /// 将reader转换为事件实体
        /// 仅用于列表视图
        /// 未指定不反回的属性用于临时类型转换(界面将一个临时属性反复同步使用，但实体改格式以后就导致该临时属性的消失)
        /// 
        /// 和详细数据中读取的数据不一样的属性为Description  RRule ExDate              
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        private static Event GetEventBase(SQLiteDataReader r)
        {
            // Reads only the nine columns named in the list queries, so any SELECT passed here
            // must include all nine or the name lookup fails. Description, ExDate, IsDel, Created
            // and LastMod stay at their Event defaults. The method is static so the static query
            // methods can use it too.
            Event ev = new Event
            {
                UId = r[UID_FD].ToString(),

                DTEnd = DAHelper.SetSQLiteDateTimeNULL((DateTime)r[DTEND_FD]),
                DTStart = DAHelper.SetSQLiteDateTimeNULL((DateTime)r[DTSTART_FD]),
                Completed = DAHelper.SetSQLiteDateTimeNULL((DateTime)r[COMPLETED_FD]),
                Priority = int.Parse(r[PRIORITY_FD].ToString()),
                Rid = r[RID_FD].ToString(),
                RRule = r[RRULE_FD].ToString(),
                Status = (emEventStatus)int.Parse(r[STATUS_FD].ToString()),                
                Summary = r[SUMMARY_FD].ToString()                
            };
            return ev;
        }

        /// <summary>
        /// 获取给定时间后有关过期事件
        /// </summary>
        /// <param name="now"></param>
        /// <returns></returns>
        public IList<Event> GetOutTimeTodo(DateTime now)
        {
            // Overdue means an end date is set and earlier than now, with status todo, the row
            // live and no rule. Example: with now at 12:00, an event ending 09:00 the same day is
            // listed, and one ending 15:00 is not.
            var reader = DAHelper.GetDataReader("select UId,Completed,DTEnd,DTStart,Priority,RId,RRule,Status,Summary from tbEvent where DTEnd!='0001-01-01T00:00:00' and DTEnd<'" + now.ToISOString() + "' and RRule='' and IsDel=0 and Status=" + ((byte)emEventStatus.todo).ToString("D"));

            List<Event> ls = new List<Event>();            
            while (reader.Read())
            {
                ls.Add(GetEventBase(reader));
            }

            reader.Close();
            reader.Dispose();

            return ls;
        }
        
        /// <summary>
        /// 获取给定时间后有关过期事件数量
        /// </summary>
        /// <param name="now"></param>
        /// <returns></returns>
        public int GetOutTimeCount(DateTime now)
        {
            // Same condition as GetOutTimeTodo, returning only the count.
            return int.Parse(DAHelper.ExecScalar("select count(*) from tbEvent where DTEnd!='0001-01-01T00:00:00' and DTEnd<'" + now.ToISOString() + "' and RRule='' and IsDel=0 and Status="+((byte)emEventStatus.todo).ToString("D")).ToString());
        }

        /// <summary>
        /// 判断是否该周期事件完成指定时间以前的所有实例
        /// 辅助阻止用户手动设置周期事件的状态
        /// </summary>        
        /// <returns></returns>
        public bool IsAllCompleteRecuEvent(Event ev)
        {
            // Counts instance rows of the UId, other than ev's own RId, whose status is still
            // todo; recycled rows are counted too. Example: r1 completed and r2 todo with
            // ev.Rid 'r2' gives 0, so the result is true.
            string sql = "select count(*) from tbEvent where UId='" + Esc(ev.UId) + "' and RId!='' and RId!='"+Esc(ev.Rid)+"' and Status=" + ((byte)emEventStatus.todo).ToString("D")+";";
            return int.Parse(DAHelper.ExecScalar(sql).ToString()) <1;
        }

        /// <summary>
        /// 编辑全部事件
        /// </summary>
        /// <param name="oldEv"></param>
        /// <param name="newEv"></param>
        /// <param name="isRuleChange"></param>
        /// <returns></returns>
        public bool EditAll(Event oldEv, Event newEv,bool isRuleChange)
        {
            // A null newEv returns false before any SQL is built.
            if (newEv == null)
                return false;

            NameValueCollection v = new NameValueCollection();
            List<string> sqlLs = new List<string>();

            // On a rule change every instance row is deleted and only the base row survives to
            // take the new rule. Otherwise the text fields, priority and LastMod are copied onto
            // every instance row, and their own dates and status are kept.
            if (isRuleChange)            
                sqlLs.Add("delete from tbEvent where UId='" + Esc(oldEv.UId) + "' and RId!='';");
            else
            {
                v.Add(DESC_FD, DAHelper.Q(DAHelper.FilterStr(newEv.Description)));
                v.Add(PRIORITY_FD, newEv.Priority.ToString());
                v.Add(SUMMARY_FD, DAHelper.Q(DAHelper.FilterStr(newEv.Summary)));
                v.Add(LASTMOD_FD, DAHelper.Q(newEv.LastMod.ToISOString()));
                sqlLs.Add(DAHelper.GetUpdateSql(EVENT_TB, v, "where UId='" + Esc(newEv.UId) + "' and RId!='';"));
            }           

            // NameValueCollection.Add appends to an existing key as a comma-separated value, so
            // without Clear the base-row update would carry values joined from both passes.
            v.Clear();

            SetParameter(newEv, ref v);
            // The base row gets the full column set from newEv, matched on newEv's UId.
            sqlLs.Add(DAHelper.GetUpdateSql(EVENT_TB, v, "where UId='" + Esc(newEv.UId) + "' and RId=''"));

            // Replaces every alarm under the UId, and the tag links are rewritten by TagDAL in the
            // same transaction.
            sqlLs.Add("delete from tbAlarm where EventUId='" + Esc(oldEv.UId) + "';");
            sqlLs.AddRange(new AlarmDAL().GetAddSql(newEv.AlarmList));

            sqlLs.AddRange(new TagDAL().GetEditEventTagsSql(newEv.TagList, newEv.UId));

            string msg;
            return DAHelper.ExecTranBySql(sqlLs, out msg) == 1;
        }

        /// <summary>
        /// 周期事件 及以后 更改后如下
        /// 1)更改以前事件的属性添加新规则属性
        /// 2)删除原件相关信息
        /// 3)添加新周期事件
        /// </summary>
        /// <param name="oldEv"></param>
        /// <param name="newEv"></param>
        /// <returns></returns>
        public bool EditNext(Event oldEv, Event newEv)
        {
            // A null newEv returns false with nothing written.
            if (newEv == null)
                return false;

            List<string> sqlLs = new List<string>();

            //添加都原件中作为反编辑的标记之用 原件为修改以前的结果
            NameValueCollection oldV = new NameValueCollection();
            // The base row is rewritten with oldEv's rule and LastMod; this update runs before the
            // delete below, inside the same transaction.
            oldV.Add(RRULE_FD, DAHelper.Q(oldEv.RRule));
            oldV.Add(LASTMOD_FD, DAHelper.Q(oldEv.LastMod.ToISOString())); //注意原件的修改时间修改为用临时文件读取的时间而不是公共的上次读取时间            
            sqlLs.Add(DAHelper.GetUpdateSql(EVENT_TB, oldV, " where UId='" + Esc(oldEv.UId) + "' and RId='';"));

            //更改信息中删除所有相关事件(包括着原件)
            sqlLs.Add("delete from tbAlarm where EventUId='"+Esc(oldEv.UId)+"' and EventRId in(select RId from tbEvent where UId='"+Esc(oldEv.UId)+"' and DTStart>='"+oldEv.DTStart.ToISOString()+"');");
            sqlLs.Add("delete from tbEvent where UId='" + Esc(oldEv.UId) + "' and DTStart>='" + oldEv.DTStart.ToISOString() + "';");
            
            // The new event row, its alarms and its tags are appended through GetAddSql, so the
            // split and the new series commit or fail together.
            sqlLs.AddRange(GetAddSql(newEv));

            string msg;
            return DAHelper.ExecTranBySql(sqlLs, out msg) == 1;
        }

        /// <summary>
        /// 编辑指定事件
        /// 当Rule改变的时候 由逻辑层给出提示是否转化为不重复事件
        /// </summary>
        /// <param name="oldEv"></param>
        /// <param name="newEv"></param>
        /// <returns></returns>
        public bool EditOne(Event oldEv, Event newEv)
        {
            // A null newEv returns false with nothing written.
            if (newEv == null)
                return false;

            List<string> sqlLs = new List<string>();

            NameValueCollection v = new NameValueCollection();            

            SetParameter(newEv, ref v);
            // Overwrites the single row located by oldEv's UId and RId with all twelve columns
            // from newEv, including RId and RRule, so the row can take newEv's RId and rule.
            sqlLs.Add(DAHelper.GetUpdateSql(EVENT_TB, v, " where UId='" + Esc(oldEv.UId) + "' and RId='" + Esc(oldEv.Rid) + "';"));

            //删除提醒 删除标签
            sqlLs.Add("delete from tbAlarm where EventUId='" + Esc(oldEv.UId) + "' and EventRId='"+Esc(oldEv.Rid)+"';");
            
            sqlLs.AddRange(new AlarmDAL().GetAddSql(newEv.AlarmList));
            sqlLs.AddRange(new TagDAL().GetEditEventTagsSql(newEv.TagList, newEv.UId));

            string msg;
            return DAHelper.ExecTranBySql(sqlLs, out msg) == 1;
        }

        /// <summary>
        /// 简单修改  用于事件重复规则的简单修改
        /// UpdataSimpleEv逻辑层方法调用
        /// </summary>
        /// <param name="ev"></param>
        /// <returns></returns>
        public bool EditOneSimple(Event ev)
        {
            if (ev == null)
                return false;

            string msg;
            // A null event returns false; otherwise the single-row update runs as a one-statement
            // transaction.
            return DAHelper.ExecTranBySql(GetEditOneSimpleSql(ev), out msg) == 1;
        }
        private List<string> GetEditOneSimpleSql(Event ev)
        {
            // Writes only Completed, DTEnd, DTStart, LastMod, Priority, Status and Summary for one
            // UId+RId row; Description, ExDate, RRule, RId and IsDel are left as stored. A List is
            // returned so callers can append more statements.
            NameValueCollection v = new NameValueCollection();
            List<string> sqlLs = new List<string>();

            v.Add(COMPLETED_FD, DAHelper.Q(ev.Completed.ToISOString()));
            v.Add(DTEND_FD, DAHelper.Q( ev.DTEnd.ToISOString()));
            v.Add(DTSTART_FD, DAHelper.Q( ev.DTStart.ToISOString()));
            v.Add(LASTMOD_FD, DAHelper.Q(ev.LastMod.ToISOString()));
            v.Add(PRIORITY_FD, ev.Priority.ToString());
            v.Add(STATUS_FD, ((byte)ev.Status).ToString("D"));
            v.Add(SUMMARY_FD, DAHelper.Q(DAHelper.FilterStr(ev.Summary)));

            sqlLs.Add(DAHelper.GetUpdateSql(EVENT_TB, v, " where UId='" + Esc(ev.UId) + "' and RId='" + Esc(ev.Rid) + "';"));

            return sqlLs;
        }
        /// <summary>
        /// 设置完成
        /// </summary>
        /// <param name="ev"></param>
        /// <returns></returns>
        public bool SetComplete(Event ev, IList<Tag> tag, bool isComplete,Event metaEv)
        {            
            if (ev == null)
                return false;

            // The instance update, the tag-count change (TagDAL receives the inverse of
            // isComplete) and the optional base-row update all commit in one transaction.
            List<string> sqlLs = GetEditOneSimpleSql(ev);
            sqlLs.AddRange(new TagDAL().GetEditTagSumSql(tag,!isComplete));

            // metaEv is written only when given, using the same seven-column update on its own
            // UId+RId row.
            if (metaEv != null)
                sqlLs.AddRange(GetEditOneSimpleSql(metaEv));

            string msg;
            return DAHelper.ExecTranBySql(sqlLs, out msg) == 1;
        }

        /// <summary>
        /// 在Day视图中设置时间
        /// </summary>
        /// <param name="ev"></param>
        /// <param name="oldDtStart"></param>
        /// <returns></returns>
        public bool SetTime(Event ev,DateTime? oldDtStart)
        {
            // A null event returns false with nothing written.
            if (ev == null)
                return false;

            List<string> sqlLs = new List<string>();
            NameValueCollection v = new NameValueCollection();

            v.Add(COMPLETED_FD, DAHelper.Q( ev.Completed.ToISOString()));
            v.Add(DTEND_FD, DAHelper.Q( ev.DTEnd.ToISOString()));
            v.Add(DTSTART_FD, DAHelper.Q( ev.DTStart.ToISOString()));
            v.Add(LASTMOD_FD, DAHelper.Q(ev.LastMod.ToISOString()));
            v.Add(PRIORITY_FD, ev.Priority.ToString());
            v.Add(STATUS_FD, ((byte)ev.Status).ToString("D"));
            v.Add(SUMMARY_FD, DAHelper.Q(DAHelper.FilterStr(ev.Summary)));

            sqlLs.Add(DAHelper.GetUpdateSql(EVENT_TB, v, " where UId='" + Esc(ev.UId) + "' and RId='" + Esc(ev.Rid) + "';"));            

            string msg;
            // The statements executed come from GetEditOneSimpleSql, which updates the seven
            // schedule columns of the row matching ev's UId and RId.
            return DAHelper.ExecTranBySql(GetEditOneSimpleSql(ev), out msg) == 1;
        }

        /// <summary>
        /// 更改提醒
        /// </summary>
        /// <param name="ev"></param>
        /// <param name="alarmLs"></param>
        /// <returns></returns>
        public bool SetAlarm(Event ev, IList<Alarm> alarmLs)
        {
            List<string> sqlLs = new List<string>();
            // Replaces the alarms of one instance: every alarm on this UId+RId is deleted before
            // the new list is inserted, in one transaction.
            sqlLs.Add("delete from tbAlarm where EventUId='" + Esc(ev.UId) + "' and EventRId='" + Esc(ev.Rid) + "';");
            sqlLs.AddRange(new AlarmDAL().GetAddSql(alarmLs));

            string msg;
            return DAHelper.ExecTranBySql(sqlLs, out msg) == 1;
        }
        
        #endregion

        #region private

        /// <summary>
        /// 设置事件中一些属性的Sql键值对
        /// const具有静态性质不用再前面加static
        /// 注意:要与上面的方法GetAddEvSql的语句分开，因为GetAddEvSql还会添加 uid create
        /// 这些属性是不需要更改的
        /// </summary>
        /// <param name="ev"></param>
        /// <param name="v"></param>
        private void SetParameter(Event ev, ref NameValueCollection v)
        {
            // Description and Summary pass through FilterStr before quoting. Completed, DTEnd,
            // DTStart and LastMod are written through ToISOString. IsDel, Priority and Status go
            // in as bare numbers, with Status as its byte value in decimal.
            v.Add(COMPLETED_FD, DAHelper.Q(ev.Completed.ToISOString()));
            v.Add(DESC_FD, DAHelper.Q(DAHelper.FilterStr( ev.Description)));
            v.Add(DTEND_FD, DAHelper.Q(ev.DTEnd.ToISOString()));            
            v.Add(DTSTART_FD, DAHelper.Q( ev.DTStart.ToISOString()));
            v.Add(EXDATE_FD, DAHelper.Q( ev.ExDate));
            v.Add(IS_DEL_FD, ev.IsDel ? "1" : "0");
            v.Add(LASTMOD_FD, DAHelper.Q(ev.LastMod.ToISOString()));
            v.Add(PRIORITY_FD, ev.Priority.ToString());
            v.Add(RID_FD, DAHelper.Q(ev.Rid));
            v.Add(RRULE_FD, DAHelper.Q(ev.RRule));
            v.Add(STATUS_FD, ((byte)ev.Status).ToString("D"));
            v.Add(SUMMARY_FD, DAHelper.Q(DAHelper.FilterStr(ev.Summary)));

        }

        /// <summary>
        /// 转义sql字符串中的单引号
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private static string Esc(string s)
        {
            // Doubles every single quote so the value stays inside its quoted literal, for example
            // it's becomes it''s. A null input returns null, which string concatenation then
            // renders as empty text.
            return s == null ? null : s.Replace("'", "''");
        }

        #endregion
    }
}
