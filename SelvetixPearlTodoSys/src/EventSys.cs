/*
 * Turns caller requests about to-do tasks into EventDAL calls, and keeps times consistent in both
 * directions: every read passes its rows through SetUtcTimeToTodoTime to show local time, and
 * every write converts local times to UTC first. Adding and editing both go through MergerInput,
 * which merges two input events, pulls dates out of tags, fills in default times and the Inbox
 * tag, and returns a UTC event. A recurring event is then expanded by ReBuildOneRecuEvent into one
 * row per occurrence. Each successful change adjusts the cached tag counters in TagSys and then
 * raises the static EventDoAfter event. Recycling, restoring and clearing also keep the parent row
 * of a bounded recurring series in step with its occurrences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selvetix.PearlTodo.DBAccess;
using Selvetix.PearlTodo.Entity;

namespace Selvetix.PearlTodo.Sys
{
    /// <summary>
    /// Holds no instance fields; every method creates its own EventDAL or TagDAL, so instances are
    /// cheap and interchangeable, and the only shared state is the static event and TagSys's cache.
    /// </summary>
    public sealed class EventSys
    {
        /// <summary>
        /// 事件改变触发结束事件
        /// </summary>
        public static event EventDoHandler EventDoAfter;

        /// <summary>
        /// 手动触发事件添加类型完成事件
        /// </summary>
        public void DoEventDoAfter()
        {
            // Sends an add notification that carries a null event, so subscribers must cope with a
            // null Event in the arguments.
            if (EventDoAfter != null)
                EventDoAfter(new EventDoArgs(null, emEventDoType.add));
        }
        # region get

        /// <summary>
        /// 单条
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="rid"></param>
        /// <returns></returns>
        public Event Get(string uid, string rid)
        {
            // Looks up one occurrence by series UId and occurrence Rid. A missing row returns null
            // without conversion; a found row has its times converted to local in place.
            Event evTmp = new EventDAL().Get(uid, rid);
            if (evTmp == null) return null;
            SetUtcTimeToTodoTime(evTmp);
            return evTmp;
        }

        /// <summary>
        /// 单条 (全部信息)
        /// </summary>
        /// <param name="ev"></param>
        /// <returns></returns>
        public Event Get(Event ev)
        {
            // Loads the full record: the row itself, its alarms with their times turned into local
            // strings by AlarmSys.ToTodoTimeStr, and its tags.
            Event evTmp = new EventDAL().Get(ev);
            if (evTmp == null) return null;
            SetUtcTimeToTodoTime(evTmp);
            // Alarms are looked up by the UId and Rid of the passed-in ev. A null result leaves
            // AlarmList null and skips the conversion loop.
            evTmp.AlarmList = new AlarmDAL().GetByEvent(ev.UId, ev.Rid);
            if (evTmp.AlarmList != null)
            {
                for (int i = 0; i < evTmp.AlarmList.Count; i++)
                {
                    AlarmSys.ToTodoTimeStr(evTmp.AlarmList[i]);
                }
            }
            // Tags are fetched by UId alone, so all occurrences sharing a series UId get the same
            // tag list.
            evTmp.TagList = new TagSys().GetByEvent(ev.UId);
            return evTmp;
        }

        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public IList<Event> GetBySearch(string key, emEventStatus status, bool isDel)
        {
            IList<Event> evList;
            // The key, status and deletion flag go to the DAL unchanged. The returned list is read
            // through Count directly, so the DAL must return a list, even if empty, rather than
            // null.
            evList = new EventDAL().GetBySearch(key, status, isDel);
            int leg = evList.Count;
            for (int i = 0; i < leg; i++)
            {
                SetUtcTimeToTodoTime(evList[i]);
            }
            return evList;
        }

        /// <summary>
        /// 在时间范围内
        /// </summary>
        /// <param name="dtStart"></param>
        /// <param name="dtEnd"></param>
        /// <returns></returns>
        public IList<Event> GetEventListDate(DateTime dtStart, DateTime dtEnd)
        {
            // The bounds arrive in local time and are converted to UTC to match stored rows. Each
            // result is converted back, so callers only ever see local times.
            IList<Event> evList = new EventDAL().GetEventListDate(dtStart.ToUtcTime(), dtEnd.ToUtcTime());
            int leg = evList.Count;
            for (int i = 0; i < leg; i++)
            {
                SetUtcTimeToTodoTime(evList[i]);
            }
            return evList;
        }
       
        /// <summary>
        /// 时间内(分散)
        /// </summary>
        /// <param name="dtStart"></param>
        /// <param name="dtEnd"></param>
        /// <returns></returns>
        public static IList<Event> GetByDate(DateTime dtStart, DateTime dtEnd, emEventStatus status)
        {
            // Being static, it can be called from the static tag queries without an instance. The
            // status filter is passed straight through, and the same UTC-in, local-out conversion
            // applies.
            IList<Event> evList = EventDAL.GetByDate(dtStart.ToUtcTime(), dtEnd.ToUtcTime(), status);
            int leg = evList.Count;
            for (int i = 0; i < leg; i++)
            {
                SetUtcTimeToTodoTime(evList[i]);
            }
            return evList;
        }

        /// <summary>
        /// 时间内(指定)
        /// </summary>
        /// <param name="dtStart"></param>
        /// <param name="dtEnd"></param>
        /// <param name="timeRange"></param>
        /// <returns></returns>
        public static IList<Event> GetBySpecificDate(DateTime dtStart, DateTime dtEnd, emEventSelectTimeRange timeRange)
        {
            // Same as GetByDate, except that a range selector (emEventSelectTimeRange) narrows the
            // query instead of a status.
            IList<Event> evList = EventDAL.GetBySpecificDate(dtStart.ToUtcTime(), dtEnd.ToUtcTime(), timeRange);
            int leg = evList.Count;
            for (int i = 0; i < leg; i++)
            {
                SetUtcTimeToTodoTime(evList[i]);
            }
            return evList;
        }

        /// <summary>
        /// 过期个数
        /// </summary>
        /// <param name="now"></param>
        /// <returns></returns>
        public int GetOutTimeCount(DateTime now)
        {
            // Only a count comes back, so only the reference time needs converting to UTC.
            return new EventDAL().GetOutTimeCount(now.ToUtcTime());
        }

        /// <summary>
        /// 过期事件
        /// </summary>
        /// <param name="now"></param>
        /// <returns></returns>
        public IList<Event> GetOutTimeTodo(DateTime now)
        {
            // Returns the overdue tasks themselves, using the same UTC comparison as
            // GetOutTimeCount, with each row converted to local time.
            IList<Event> evList = new EventDAL().GetOutTimeTodo(now.ToUtcTime());
            int leg = evList.Count;
            for (int i = 0; i < leg; i++)
            {
                SetUtcTimeToTodoTime(evList[i]);
            }
            return evList;
        }

        /// <summary>
        /// 所有(有选项状态)
        /// </summary>
        /// <returns></returns>
        public IList<Event> GetAll(emEventStatus status)
        {
            // Returns all tasks with the given status, converted to local time.
            IList<Event> evList = new EventDAL().GetAll(status);
            int leg = evList.Count;
            for (int i = 0; i < leg; i++)
            {
                SetUtcTimeToTodoTime(evList[i]);
            }
            return evList;
        }

        /// <summary>
        /// 所有(根据comptag和有选项状态)
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static IList<Event> GetByTag(Tag t, emEventStatus status)
        {
            // Chooses a query by tag kind. A tag that TagSys recognises as a time tag becomes a
            // date-range query; a composite (complex) tag is split into its two parts and combined;
            // any other tag is a direct DAL lookup by tag UId. A null tag returns null rather than
            // an empty list.
            if (t == null) return null;
            DateTime[] timeTag;
            if (TagSys.IsTimeTag(t, out timeTag))
            {
                // timeTag[0] and timeTag[1] are the start and end of the tag's range. They are
                // passed on in local time, and GetByDate converts them to UTC.
                return GetByDate(timeTag[0], timeTag[1], status);
            }
            if (t.TagType == emTagType.complex)
            {
                // ToList materialises the deferred Intersect or Union from GetByCompTag, so the
                // caller receives a real list.
                return GetByCompTag(t, status).ToList();
            }
            IList<Event> evList = new EventDAL().GetByTag(t.UId, status);
            int leg = evList.Count;
            for (int i = 0; i < leg; i++)
            {
                SetUtcTimeToTodoTime(evList[i]);
            }
            return evList;
        }


        /// <summary>
        /// 时间相关标签指定范围内
        /// </summary>
        /// <param name="t"></param>
        /// <param name="range"></param>
        /// <returns></returns>
        public static IList<Event> GetByTagForSpecificTime(Tag t, emEventSelectTimeRange range)
        {
            // Mirrors GetByTag, but narrows time tags with a range selector instead of a status.
            // Composite tags recurse into their two parts using the same selector.
            if (t == null) return null;
            DateTime[] timeTag;
            if (TagSys.IsTimeTag(t, out timeTag))
            {
                return GetBySpecificDate(timeTag[0], timeTag[1], range);
            }

            if (t.TagType == emTagType.complex)
            {
                bool isComp;
                Tag[] tags = TagSys.GetCompTagTags(t, out isComp);
                if (tags == null) return null;

                // Each part recurses, so a part that is itself a time tag or another composite is
                // resolved by the same rules.
                IEnumerable<Event> lsA = GetByTagForSpecificTime(tags[0], range);
                IEnumerable<Event> lsB = GetByTagForSpecificTime(tags[1], range);

                EventEqualityComparer eec = new EventEqualityComparer();
                // isComp selects the intersection, meaning events found under both parts;
                // otherwise the union is used. EventEqualityComparer decides when two Event
                // objects are the same, so in a union an event found under both parts appears
                // once.
                if (isComp)
                    return lsA.Intersect(lsB, eec).ToList();
                return lsA.Union(lsB, eec).ToList();
            }
            // A plain tag ignores the range selector completely and returns events of every
            // status.
            IList<Event> evList = new EventDAL().GetByTag(t.UId, emEventStatus.all);
            int leg = evList.Count;
            for (int i = 0; i < leg; i++)
            {
                SetUtcTimeToTodoTime(evList[i]);
            }
            return evList;
        }

        /// <summary>
        /// 组合标签
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static IEnumerable<Event> GetByCompTag(Tag t, emEventStatus status)
        {
            // Both part lists are fetched right away, but the Intersect or Union itself is
            // deferred until the returned sequence is enumerated.
            if (t == null) return null;
            bool isComp;
            Tag[] tags = TagSys.GetCompTagTags(t, out isComp);
            if (tags == null) return null;

            // Calls GetByTag recursively, so nested composite tags resolve depth-first with the
            // same status filter.
            IEnumerable<Event> lsA = GetByTag(tags[0], status);
            IEnumerable<Event> lsB = GetByTag(tags[1], status);

            EventEqualityComparer eec = new EventEqualityComparer();
            if (isComp)
                return lsA.Intersect(lsB, eec);

            return lsA.Union(lsB, eec);

        }

        /// <summary>
        /// 回收站
        /// </summary>
        /// <returns></returns>
        public IList<Event> GetRecy()
        {
            // Loads the recycle-bin rows and converts them to local time like every other read.
            IList<Event> evList = new EventDAL().GetRecy();
            int leg = evList.Count;
            for (int i = 0; i < leg; i++)
            {
                SetUtcTimeToTodoTime(evList[i]);
            }
            return evList;
        }

        /// <summary>
        /// Converts the loaded object in place, with no copy. Created and LastMod are always
        /// converted; start, end and completion time are converted only when they have a value.
        /// </summary>
        private static void SetUtcTimeToTodoTime(Event t)
        {
            t.Created = t.Created.UtcToTodoTime();
            t.LastMod = t.LastMod.UtcToTodoTime();
            if (t.DTStart != null)
                t.DTStart = t.DTStart.UtcToTodoTime();
            if (t.DTEnd != null)
                t.DTEnd = t.DTEnd.UtcToTodoTime();
            if (t.Completed != null)
                t.Completed = t.Completed.UtcToTodoTime();
        }

        #endregion

        #region do
        /// <summary>
        /// 添加事件
        /// 事件不需要添加子标签
        /// </summary>
        /// <param name="setEv"></param>
        public bool Add(Event setEv, Event strEv, RRule rrule)
        {
            // MergerInput returns null when there is no parsed input event, and then Add fails
            // without touching the store.
            Event evTmp = MergerInput(setEv, strEv, rrule);
            if (evTmp == null) return false;

            // The DAL insert must succeed before occurrences are expanded, tag caches updated and
            // listeners told. For a recurring event the expansion converts evTmp's start and end
            // back to local time in place, so listeners receive local times; a non-recurring event
            // reaches them with the UTC times from MergerInput.
            bool isOk = new EventDAL().Add(evTmp);
            if (isOk)
            {
                //循环事件
                ReBuildOneRecuEvent(evTmp);
                // Refreshes the cached state of every tag in the merged list after the rows are
                // stored.
                TagSys.UpdateTagCache(evTmp.TagList);

                if (EventDoAfter != null) EventDoAfter(new EventDoArgs(evTmp, emEventDoType.add));
            }

            return isOk;
        }

        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="oldEv"></param>
        /// <param name="t"></param>
        /// <returns></returns>
        public bool Edit(Event oldEv, Event setEv, Event strEv, RRule rrule, emEventDoRange t)
        {
            // Only setEv is checked for null; oldEv is read on the very next line, so callers must
            // always pass the event being edited.
            if (setEv == null) return false;
            // For the next range the UId is blanked, so MergerInput mints a new GUID and the
            // edited occurrence and everything after it become a separate series. The all and one
            // ranges keep the existing series id.
            setEv.UId = t == emEventDoRange.next ? "" : oldEv.UId;
            Event newEv = MergerInput(setEv, strEv, rrule);
            if (newEv == null) return false;
            // isTimeChange covers a moved start or end, compared in UTC as newEv holds them.
            // isRecuChange also covers a changed rule, the stored one written the way newEv's is;
            // it decides whether EditAll clears ExDate and whether occurrences are rebuilt
            // afterwards.
            bool isTimeChange = oldEv.DTStart.ToUtcTime() != newEv.DTStart || oldEv.DTEnd.ToUtcTime() != newEv.DTEnd;//判断时间是否改变
            bool isRecuChange = isTimeChange || (oldEv.RRule == "" ? "" : new RRule(oldEv.RRule).ToICalString()) != newEv.RRule;//判断是否是循环事件改变
            // oldEv's start is converted here so that the DAL methods below receive it in UTC,
            // like every other time this class writes.
            oldEv.DTStart = oldEv.DTStart.ToUtcTime();//在区分是否改变后在进行修改
            // The tag diff is skipped for next, so the new series keeps its full merged tag list.
            // When the tags are unchanged, ParseEventEditTag returns null, so newEv.TagList
            // becomes null for the DAL and for UpdateTagCache.
            if (t != emEventDoRange.next)
                newEv.TagList = ParseEventEditTag(oldEv.TagList, newEv.TagList);

            //编辑后是否成功
            bool isEditSuccess = false;
            switch (t)
            {
                case emEventDoRange.all://编辑全部
                    isEditSuccess = EditAll(oldEv, ref newEv, isRecuChange);
                    break;
                case emEventDoRange.next://编辑当前及以后
                    isEditSuccess = EditNext(oldEv, newEv);
                    break;
                case emEventDoRange.one://编辑当前
                    isEditSuccess = EditOne(oldEv, ref newEv, isTimeChange);
                    break;
                // An unknown range returns false without writing anything or notifying listeners.
                default:
                    return false;
            }

            if (isEditSuccess)
            {
                // Occurrences are regenerated for next (the new series), and for all only when the
                // time or rule changed. Editing a single occurrence never rebuilds the series.
                if (t == emEventDoRange.next || (t == emEventDoRange.all && isRecuChange))
                {
                    ReBuildOneRecuEvent(newEv);
                }
                TagSys.UpdateTagCache(newEv.TagList);

                if (EventDoAfter != null) EventDoAfter(new EventDoArgs(newEv, emEventDoType.edit));
            }
            return isEditSuccess;
        }

        /// <summary>
        /// Copies completion time, deletion flag and status from the old row, so an edit to the
        /// whole series cannot change whether the task counts as done or recycled.
        /// </summary>
        private bool EditAll(Event oldEv, ref Event newEv, bool isRecuChange)
        {
            newEv.Completed = oldEv.Completed;
            newEv.IsDel = oldEv.IsDel;
            newEv.Status = oldEv.Status;
            newEv.ExDate = isRecuChange ? "" : oldEv.ExDate;//如果循环规则被改变则Exc设为空

            return new EventDAL().EditAll(oldEv, newEv, isRecuChange);
        }

        private bool EditNext(Event oldEv, Event newEv)
        {
            // A single-type (metaRecu) event has no tail to split off, so next is refused for it.
            if (oldEv.RecuType == emEventRecuType.metaRecu)
            {
                return false;
            }

            RRule rrule = new RRule(oldEv.RRule);
            // Closes the old series on the day before the edited occurrence. For example, editing
            // an occurrence that starts on the 10th sets UntilDate to the 9th at the same time.
            // oldEv's start is already UTC, and UntilDate is held in local time; the DAL then
            // writes this and the new series built from newEv.
            rrule.UntilDate = oldEv.DTStart.Value.AddDays(-1).UtcToTodoTime();
            // Count is zeroed because every builder below lets a positive Count take precedence
            // over UntilDate. A leftover count would expand the old series past the split point.
            rrule.Count = 0;
            oldEv.RRule = rrule.ToICalString();
            oldEv.LastMod = DateTime.Now.ToUtcTime();

            return new EventDAL().EditNext(oldEv, newEv);
        }

        /// <summary>
        /// Detaches one occurrence of a series. It is refused for single-type events; otherwise the
        /// new row takes over the old occurrence's Rid, status, completion and deletion flag.
        /// </summary>
        private bool EditOne(Event oldEv, ref Event newEv, bool isDateChange)
        {
            if (oldEv.RecuType == emEventRecuType.metaRecu)
            {
                return false;
            }

            newEv.Completed = oldEv.Completed;
            newEv.IsDel = oldEv.IsDel;
            newEv.Status = oldEv.Status;
            newEv.Rid = oldEv.Rid;
            newEv.LastMod = DateTime.Now.ToUtcTime();

            // Any event that is not plain (RecuType noRecu) gets an empty rule here, so the detached
            // occurrence never expands into occurrences of its own.
            if (oldEv.RecuType != emEventRecuType.noRecu)//如果这个是重复事件只设置为一个时，把rrule设为空
                newEv.RRule = "";
            // SetAlarms inside MergerInput left EventRId empty; the alarms are re-pointed to the
            // kept Rid so they attach to this occurrence.
            if (newEv.AlarmList != null && newEv.Rid != String.Empty)
            {
                foreach (Alarm alarm in newEv.AlarmList)
                {
                    alarm.EventRId = newEv.Rid;
                }
            }

            return new EventDAL().EditOne(oldEv, newEv);
        }

        /// <summary>
        /// 解析两种标签,
        /// 如果两个的个数不同或者相同位置的guid不相同,
        /// 则返回一个新的标签集合
        /// </summary>
        /// <param name="oldLs"></param>
        /// <param name="newLs"></param>
        /// <returns></returns>
        private IList<Tag> ParseEventEditTag(IList<Tag> oldLs, IList<Tag> newLs)
        {
            // Returns null, not an empty list, when both lists are equal element by element under
            // Tag's Equals. Edit uses this to signal that the tags did not change.
            if (oldLs != null && newLs != null)
            {
                if (oldLs.SequenceEqual(newLs))
                {
                    return null;
                }
            }

            IList<Tag> retLs = new List<Tag>();
            // With no old tags, the new list is returned as it is, which may be null. With no new
            // tags, every old tag is marked existTagMinusEvent and its EventSum lowered by one.
            if (oldLs == null || oldLs.Count < 1)
            {
                retLs = newLs;
            }
            else
            {
                if (newLs == null || newLs.Count < 1)
                {
                    foreach (Tag t in oldLs)
                    {
                        t.Aider = emTagAddType.existTagMinusEvent;
                        // EventSum is lowered on the Tag objects themselves, so the caller's old
                        // list sees the change too.
                        t.EventSum -= 1;
                        retLs.Add(t);
                    }
                }
                else
                {
                    // The result first holds tags that are only in the new list, unmarked,
                    // followed by removed tags marked existTagMinusEvent. Example: old {A, B} and new {B, C}
                    // give {C, A with existTagMinusEvent and EventSum one lower}; B, kept on both sides, is
                    // left out.
                    foreach (Tag t in newLs)
                    {
                        if (!oldLs.Contains(t))
                        {
                            retLs.Add(t);
                        }
                    }

                    // Except compares with Tag's equality and also drops duplicates within oldLs,
                    // so a tag repeated in the old list is counted down only once.
                    IEnumerable<Tag> deLs = oldLs.Except(newLs);
                    foreach (Tag t in deLs)
                    {
                        t.Aider = emTagAddType.existTagMinusEvent;
                        t.EventSum -= 1;
                        retLs.Add(t);
                    }
                }
            }

            return retLs;
        }

        /// <summary>
        /// eiditonesimple
        /// 编辑一个  优先级，描述，标签
        /// 不能对重复事件使用
        /// </summary>
        /// <param name="oldEv"></param>
        /// <returns></returns>
        private bool EditOneSimple(Event oldEv)
        {
            // Writes through a clone, so the caller's object keeps its local times. On the copy,
            // all times are converted to UTC and RRule and Description are blanked before the
            // simple DAL update.
            Event evTmp = oldEv.Clone();
            evTmp.DTStart = evTmp.DTStart.ToUtcTime();
            evTmp.DTEnd = evTmp.DTEnd.ToUtcTime();
            evTmp.Completed = evTmp.Completed.ToUtcTime();
            evTmp.LastMod = DateTime.Now.ToUtcTime();
            evTmp.RRule = "";
            evTmp.Description = "";
            return new EventDAL().EditOneSimple(evTmp);
        }

        /// <summary>
        /// setlev
        /// </summary>
        /// <param name="oldEv"></param>
        /// <returns></returns>
        public bool SetLev(Event oldEv)
        {
            // Listeners receive the caller's original object, still in local time, rather than the
            // UTC clone that was written.
            bool flag = EditOneSimple(oldEv);
            if (flag && EventDoAfter != null)
            {
                EventDoAfter(new EventDoArgs(oldEv, emEventDoType.setLev));
            }
            return flag;
        }

        /// <summary>
        /// settime
        /// 添加子标签
        /// </summary>
        /// <param name="oldEv"></param>
        /// <returns></returns>
        public bool SetTime(Event oldEv, DateTime? dtStart, DateTime? dtEnd)
        {
            // Refused for single-type events, as are the other per-occurrence edits.
            if (oldEv.RecuType == emEventRecuType.metaRecu)//一个只有一个事件
            {
                return false;
            }

            // The previous start is captured and passed to the DAL, unconverted, next to the clone
            // that carries the new UTC times.
            DateTime? oldTime = oldEv.DTStart;

            Event evTmp = oldEv.Clone();
            evTmp.DTStart = dtStart.ToUtcTime();
            evTmp.DTEnd = dtEnd.ToUtcTime();
            evTmp.Completed = evTmp.Completed.ToUtcTime();
            evTmp.LastMod = DateTime.Now.ToUtcTime();
            // The clone's rule is blanked before the write, as EditOneSimple does.
            evTmp.RRule = "";

            bool flag = new EventDAL().SetTime(evTmp, oldTime);
            if (flag)
            {
                //add tag
                Tag tInbox = TagSys.GetFromCache(TagSys.INBOX_ID);
                // Inbox membership follows whether the task has a date. Gaining a start removes
                // the Inbox tag, losing the start adds it back, and moving between two dates
                // leaves the tags alone. This matches SetEventRule, which puts undated tasks in
                // Inbox.
                if (oldEv.DTStart == null && dtStart != null)
                {
                    new TagSys().EventMinusTag(oldEv, tInbox, false);
                }
                else if (oldEv.DTStart != null && dtStart == null)
                {
                    new TagSys().EventAddTag(oldEv, tInbox, false);
                }

                if (EventDoAfter != null)
                {
                    EventDoAfter(new EventDoArgs(oldEv, emEventDoType.setTime));
                }
            }

            return flag;
        }

        /// <summary>
        /// 提示
        /// </summary>
        /// <param name="ev"></param>
        /// <returns></returns>
        public bool SetAlarm(Event ev, IList<Alarm> alarmLs)
        {
            // Each alarm gets a new GUID, the event's UId and Rid, UTC times and a LastAlarm of
            // now in UTC. The objects are changed in place, so the caller's list holds the stored
            // form afterwards. A null list is passed to the DAL unchanged.
            if (alarmLs != null)
            {
                foreach (Alarm alarm in alarmLs)
                {
                    AlarmSys.ToUtcTimeStr(alarm);
                    alarm.UId = Comm.GetGuid();
                    alarm.EventUId = ev.UId;
                    alarm.EventRId = ev.Rid;
                    alarm.LastAlarm = DateTime.Now.ToUtcTime();
                }
            }
            bool flag = new EventDAL().SetAlarm(ev, alarmLs);
            if (flag && EventDoAfter != null)
            {
                EventDoAfter(new EventDoArgs(ev, emEventDoType.setAlarm));
            }
            return flag;
        }

        /// <summary>
        /// 设置描述
        /// </summary>
        /// <param name="oldEv"></param>
        /// <returns></returns>
        public bool SetSummary(Event oldEv)
        {
            bool flag = EditOneSimple(oldEv);
            if (flag && EventDoAfter != null)
            {
                EventDoAfter(new EventDoArgs(oldEv, emEventDoType.setSummary));
            }
            return flag;
        }

        /// <summary>
        /// 设置完成
        /// </summary>
        /// <param name="oldEv"></param>
        /// <param name="isCompleted"></param>
        /// <returns></returns>
        public bool SetCompleted(Event oldEv, bool isCompleted)
        {
            // Works on a UTC clone whose completion is stamped or cleared. tagLs collects the tags
            // whose cached counters must move, and recuEv is the series parent row to update in
            // the same DAL call, or null.
            Event evTmp = SetEvCompleted(oldEv, isCompleted);
            List<Tag> tagLs = new List<Tag>();
            Event recuEv = null;
            EventDAL ed = new EventDAL();

            //循环事件的处理
            switch (evTmp.RecuType)
            {
                // A plain or single-type task always moves the counters of its own tags.
                case emEventRecuType.noRecu:
                case emEventRecuType.metaRecu:
                    tagLs.AddRange(new TagDAL().GetByEvent(evTmp.UId));
                    break;
                case emEventRecuType.evRecu:
                    // For an occurrence of a recurring series, the parent row is loaded. If the
                    // parent already has the requested state, it is left out and no tag counters
                    // move.
                    recuEv = ed.GetMetaBase(evTmp.UId);
                    if ((recuEv.Status == emEventStatus.finish && isCompleted == true)
                        || (recuEv.Status == emEventStatus.todo && isCompleted == false))
                    {
                        recuEv = null;//完成状态相同,则不必改变
                        break;
                    }

                    RRule rr = new RRule(recuEv.RRule);
                    // Only a bounded series, one with an until date or a positive count, can
                    // finish. When the DAL reports every occurrence complete, the parent's state
                    // flips and its tags are counted. If not all are complete, recuEv stays the
                    // parent as loaded; an unbounded series passes null.
                    if (rr.UntilDate != null || rr.Count > 0)
                    {
                        //如果rrule都是结束的,则改变父级的状态
                        if (ed.IsAllCompleteRecuEvent(evTmp))
                        {
                            recuEv = SetEvCompleted(recuEv, isCompleted);
                            tagLs.AddRange(new TagDAL().GetByEvent(evTmp.UId));
                        }
                    }
                    else
                    {
                        recuEv = null;
                    }
                    break;
            }

            bool flag = ed.SetComplete(evTmp, tagLs, isCompleted, recuEv);
            if (flag)
            {
                //标签计数器
                TagSys.SetCacheTagsEventSum(tagLs, isCompleted ? -1 : 1);

                if (EventDoAfter != null)
                {
                    // Listeners receive the UTC clone rather than the caller's local object.
                    EventDoAfter(new EventDoArgs(evTmp, emEventDoType.setCompleted));
                }
            }

            return flag;
        }

        /// <summary>
        /// Clones, so the passed event is not changed. Completion is set to now in UTC or cleared,
        /// status matches it, start and end go to UTC, and RRule and Description are blanked on the
        /// copy.
        /// </summary>
        private Event SetEvCompleted(Event oldEv, bool isCompleted)
        {
            Event evTmp = oldEv.Clone();
            if (isCompleted)
            {
                evTmp.Completed = DateTime.Now.ToUtcTime();
                evTmp.Status = emEventStatus.finish;
            }
            else
            {
                evTmp.Completed = null;
                evTmp.Status = emEventStatus.todo;
            }
            evTmp.DTStart = evTmp.DTStart.ToUtcTime();
            evTmp.DTEnd = evTmp.DTEnd.ToUtcTime();
            evTmp.LastMod = DateTime.Now.ToUtcTime();
            evTmp.RRule = "";
            evTmp.Description = "";

            return evTmp;
        }

        /// <summary>
        /// 合并输入的事件数据,用于加入和编辑
        /// strEv是主事件,不足的,使用setev连,用重构命名
        /// </summary>
        /// <param name="setEv"></param>
        /// <param name="strEv"></param>
        /// <param name="rrule"></param>
        /// <returns></returns>
        private Event MergerInput(Event setEv, Event strEv, RRule rrule)
        {
            // Returns null when strEv is null, as Parse gives for a title of markers only. strEv
            // always supplies Summary and the base tag list, and supplies the rule when no RRule
            // object is given; setEv's explicit fields override the rest when present.
            if (strEv == null) return null;
            Event evTmp = new Event();

            //如果提取不到信息,补全信息
            evTmp.Summary = strEv.Summary;
            // A missing or empty UId on setEv gets a new GUID. This is how Add creates a new
            // series and how Edit's next range splits one off.
            evTmp.UId = setEv == null || String.IsNullOrEmpty(setEv.UId) ? Comm.GetGuid() : setEv.UId;
            evTmp.Created = evTmp.LastMod = DateTime.Now.ToUtcTime();

            if (setEv == null)//当设置主事件为空时
            {
                evTmp.Priority = strEv.Priority;
                evTmp.DTStart = strEv.DTStart;
                evTmp.DTEnd = strEv.DTEnd;

                evTmp.AlarmList = strEv.AlarmList;
            }
            else
            {
                evTmp.Description = setEv.Description;
                // A setEv priority below 2 counts as unset and falls back to strEv's. For example,
                // setEv 1 with strEv 3 gives 3, while setEv 2 keeps 2.
                evTmp.Priority = setEv.Priority < 2 ? strEv.Priority : setEv.Priority;
                // Start and end each fall back to strEv separately, so setEv can fix the start
                // while strEv supplies the end.
                evTmp.DTStart = !setEv.DTStart.HasValue ? strEv.DTStart : setEv.DTStart;
                evTmp.DTEnd = !setEv.DTEnd.HasValue ? strEv.DTEnd : setEv.DTEnd;

                // setEv's alarm list replaces strEv's whole list whenever it is non-null, even
                // when it is empty.
                evTmp.AlarmList = setEv.AlarmList == null ? strEv.AlarmList : setEv.AlarmList;
            }

            // User-set tags are parsed into strEv's list by MergerTagLs; with no setEv, strEv's
            // list is used unchanged.
            evTmp.TagList = MergerTagLs(setEv == null ? null : setEv.TagList, strEv.TagList);
            // A given RRule object wins and is written out as its iCal string; otherwise the rule
            // string carried by strEv is kept.
            evTmp.RRule = rrule == null ? strEv.RRule : rrule.ToICalString();
            //提取时间标签
            SetTimeTag(ref evTmp);
            // The order matters. Date tags are pulled out first, so their range counts as a start
            // before ValidTime fills defaults. SetEventRule runs last, so Inbox is added only when
            // no start exists after all defaults.
            SetAlarms(ref evTmp);

            ValidTime(ref evTmp);
            SetEventRule(ref evTmp);

            // Everything above works in local time. Start and end are converted to UTC only here,
            // so the returned event is in stored form.
            evTmp.DTEnd = evTmp.DTEnd.ToUtcTime();
            evTmp.DTStart = evTmp.DTStart.ToUtcTime();

            return evTmp;
        }

        /// <summary>
        /// 给设置default的值
        /// </summary>
        /// <param name="r"></param>
        private void ValidTime(ref Event r)
        {
            // An end without a start gets a start: one hour before the end if the end is already
            // past, otherwise now. Example: an end at 09:00 yesterday gives a start at 08:00
            // yesterday, while an end tomorrow gives a start of now.
            if (r.DTEnd != null && r.DTStart == null)
            {
                DateTime t = r.DTEnd.Value;
                r.DTStart = t <= DateTime.Now ? t.AddHours(-1) : DateTime.Now;
            }

            if (r.DTEnd != null && r.DTStart != null)
            {
                DateTime s = r.DTStart.Value;
                // An end that is not after the start is moved to one hour past the start. For
                // example, start 10:00 with end 09:30 becomes 10:00 to 11:00.
                if (s >= r.DTEnd.Value)
                {
                    r.DTEnd = s.AddHours(1);
                }
            }

            // A task with a rule but no start is placed on tomorrow at 08:00, or at 14:00 when it
            // is already noon or later, lasting one hour. Example: a call at 15:20 gives 14:00 to
            // 15:00 tomorrow. One with a start but no end lasts one hour from its start.
            if (String.IsNullOrEmpty(r.RRule) == false)
            {
                if (r.DTStart == null)
                {
                    DateTime dtNow = DateTime.Now;
                    r.DTStart = dtNow.AddDays(1).Date.AddHours(dtNow.Hour >= 12 ? 14 : 8);
                    r.DTEnd = r.DTStart.Value.AddHours(1);
                }
                else if (r.DTEnd == null)
                    r.DTEnd = r.DTStart.Value.AddHours(1);
            }

            // The same default start applies when an undated task has an alarm whose trigger
            // contains "-P", an iCal negative duration measured from the start. The first such
            // alarm sets the time and the loop stops.
            if (r.AlarmList != null)
            {
                if (r.DTStart == null)
                {
                    foreach (Alarm alarm in r.AlarmList)
                    {
                        if (alarm.Trigger.Contains("-P"))
                        {
                            DateTime dtNow = DateTime.Now;
                            r.DTStart = dtNow.AddDays(1).Date.AddHours(dtNow.Hour >= 12 ? 14 : 8);
                            r.DTEnd = r.DTStart.Value.AddHours(1);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 根据框里填入的标签信息字符串，解析出添加或是修改的标签列表
        /// </summary>
        /// <param name="setEvTagLs"></param>
        /// <param name="strEvTagLs"></param>
        private IList<Tag> MergerTagLs(IList<Tag> setEvTagLs, IList<Tag> strEvTagLs)
        {
            // Without user tags, strEv's list is returned as it is, possibly null. Otherwise each
            // user tag's FullName is parsed into that list by TagSys.ParseFullName, which receives
            // it by ref and can therefore replace the list.
            if (setEvTagLs != null)//表示用户自己定义了标签
            {
                if (strEvTagLs == null)
                {
                    strEvTagLs = new List<Tag>();
                }

                foreach (Tag sevT in setEvTagLs)
                {
                    TagSys.ParseFullName(sevT.FullName, ref strEvTagLs);
                }
            }
            return strEvTagLs;
        }

        /// <summary>
        /// 直接写[2015-10-5]
        /// 直接保存在标签中的日期起始和结束时间
        /// </summary>
        /// <param name="ev"></param>
        /// <returns></returns>
        private void SetTimeTag(ref Event ev)
        {
            // Moves time tags out of the tag list and into the event's dates. The first time tag
            // sets both start and end only when no start exists yet; later ones are just removed.
            // Example: {Work, a date tag} with no start leaves {Work}, with the tag's range as
            // start and end.
            if (ev.TagList == null) return;

            List<Tag> removeTagLs = new List<Tag>();

            DateTime[] dateTagAry;
            foreach (Tag t in ev.TagList)
            {
                //判断是否是时间日期
                if (TagSys.IsTimeTag(t, out dateTagAry))
                {
                    // Removal waits for a second loop, because changing ev.TagList while foreach
                    // enumerates it would invalidate the enumeration.
                    removeTagLs.Add(t);
                    if (ev.DTStart == null)
                    {
                        ev.DTStart = dateTagAry[0];
                        ev.DTEnd = dateTagAry[1];
                    }
                }
            }

            foreach (Tag t in removeTagLs)
            {
                ev.TagList.Remove(t);
            }
        }

        /// <summary>
        /// 没有时间的事件,如果标签里不包含Inbox,则添加Inbox
        /// </summary>
        /// <param name="ev"></param>
        /// <returns></returns>
        private void SetEventRule(ref Event ev)
        {
            //有时间则跳过
            if (ev.DTStart != null) return;

            //默认不存在收集箱，则添加一个默认标签-收集箱
            if (ev.TagList != null)
            {
                // Inbox is recognised by a UId of "Inbox". When it is absent, the cached Inbox
                // tag's FullName is parsed into the list, the same path that user-entered tags
                // take.
                if (ev.TagList.FirstOrDefault(a => a.UId == TagSys.INBOX_ID) != null)
                {
                    return;
                }
            }
            else
            {
                ev.TagList = new List<Tag>();
            }


            Tag t = TagSys.GetFromCache(TagSys.INBOX_ID);
            // A local variable is needed because C# cannot pass a property by ref.
            IList<Tag> tagLs = ev.TagList;
            TagSys.ParseFullName(t.FullName, ref tagLs);
        }

        /// <summary>
        /// New alarms get fresh GUIDs, the event's UId, UTC time strings and a LastAlarm of now in
        /// UTC. EventRId is left empty here; EditOne later points it at the kept Rid.
        /// </summary>
        private void SetAlarms(ref Event ev)
        {
            if (ev.AlarmList != null)
            {
                foreach (Alarm alarm in ev.AlarmList)
                {
                    AlarmSys.ToUtcTimeStr(alarm);
                    alarm.UId = Comm.GetGuid();
                    alarm.EventUId = ev.UId;
                    alarm.EventRId = "";
                    alarm.LastAlarm = DateTime.Now.ToUtcTime();
                }
            }
        }

        /// <summary>
        /// 重复事件以one为主
        /// </summary>
        /// <param name="ev"></param>
        /// <param name="r"></param>
        public bool ToRecycle(Event ev, emEventDoRange r)
        {
            // The start is converted to UTC on the caller's own object. A single-type event is
            // always recycled whole, whatever range was asked for.
            ev.DTStart = ev.DTStart.ToUtcTime();
            if (ev.RecuType == emEventRecuType.metaRecu)
            {
                r = emEventDoRange.all;
            }

            bool flag = new EventDAL().ToRecycle(ev, r);
            
            if (flag)
            {
                // Tag counts drop by one only when the whole task leaves: a whole-series recycle
                // or a plain task. Recycling one occurrence of a series leaves the counts alone.
                if (r == emEventDoRange.all || ev.RecuType == emEventRecuType.noRecu)
                {
                    ev.TagList = new TagDAL().GetByEvent(ev.UId);
                    TagSys.SetCacheTagsEventSum(ev.TagList, -1);
                }

                //原重复事件的所有checket删除之后，删除父级标签
                if (r != emEventDoRange.all)
                {
                    // After a partial recycle, the parent of a bounded series may have to follow
                    // its occurrences into the bin.
                    CheckRecuEvAfterToRecy(ev);
                }

                if (EventDoAfter != null)
                {
                    EventDoAfter(new EventDoArgs(ev, emEventDoType.toRecycle));
                }
            }
            return flag;
        }

        /// <summary>
        /// Applies only to an occurrence of a recurring series. When the DAL reports every
        /// occurrence recycled and the parent row is not yet deleted, a bounded parent (until date
        /// or count of at least 1) is recycled too and its tags' cached counts lowered. An
        /// unbounded series keeps its parent.
        /// </summary>
        private void CheckRecuEvAfterToRecy(Event ev)
        {
            if (ev.RecuType != emEventRecuType.evRecu) return;
            EventDAL evDal = new EventDAL();
            if (!evDal.IsAllIsDelNoMetaForRecuEv(ev))
            {
                return;
            }
            Event t = evDal.GetMetaBase(ev.UId);
            if (t.IsDel) return;

            RRule rr = new RRule(t.RRule);
            if (rr.UntilDate == null && rr.Count < 1) return;

            // The parent row is recycled with range one, and its own tag list is then read to
            // adjust the counters.
            evDal.ToRecycle(t, emEventDoRange.one);
            t.TagList = new TagDAL().GetByEvent(t.UId);
            TagSys.SetCacheTagsEventSum(t.TagList, -1);
        }

        public bool ClearAll()
        {
            bool flag = new EventDAL().ClearAll();
            if (flag)
            {
                // On success the whole tag cache is dropped by nulling TagAllCache instead of
                // adjusting counts, and listeners receive a null event.
                TagSys.TagAllCache = null;

                //推送完成事件
                if (EventDoAfter != null)
                {
                    EventDoAfter(new EventDoArgs(null, emEventDoType.clearAll));
                }
            }
            return flag;
        }

        public bool ReDel(IList<Event> ls)
        {
            // Restores each event with one shared DAL. A failure makes the result false but does
            // not stop the rest. Listeners get a single revert notification even if some or all
            // restores failed, or the list was empty.
            bool flag = true;
            EventDAL ed = new EventDAL();
            foreach (Event ev in ls)
            {
                if (!ReDel(ev, ed))
                {
                    flag = false;
                }
            }
            if (EventDoAfter != null)
            {
                EventDoAfter(new EventDoArgs(null, emEventDoType.revert));
            }
            return flag;
        }

        private bool ReDel(Event ev, EventDAL dal)
        {
            // The parent of a bounded series must be restored before the occurrence. The check
            // asks whether every occurrence is still deleted, and once this occurrence is restored
            // that would no longer be true.
            CheckRecuEvBeforeReDel(ev, dal);
            ev.DTStart = ev.DTStart.ToUtcTime();
            bool flag = dal.ReDel(ev);
            if (flag)
            {
                // Restoring an occurrence of a series (evRecu) leaves tag counts alone; plain and
                // single-type events raise each of their tags' cached counts by one.
                if (ev.RecuType != emEventRecuType.evRecu)
                {
                    ev.TagList = new TagDAL().GetByEvent(ev.UId);
                    TagSys.SetCacheTagsEventSum(ev.TagList, 1);
                }
            }
            return flag;
        }

        /// <summary>
        /// Mirrors CheckRecuEvAfterToRecy: a recycled parent is restored instead of recycled, and
        /// its tags' cached counts are raised.
        /// </summary>
        private void CheckRecuEvBeforeReDel(Event ev, EventDAL dal)
        {
            if (ev.RecuType != emEventRecuType.evRecu) return;
            if (!dal.IsAllIsDelNoMetaForRecuEv(ev))
            {
                return;
            }
            Event t = dal.GetMetaBase(ev.UId);
            if (!t.IsDel) return;
            RRule rr = new RRule(t.RRule);
            if (rr.UntilDate == null && rr.Count < 1) return;
            dal.ReDel(t);
            t.TagList = new TagDAL().GetByEvent(t.UId);
            TagSys.SetCacheTagsEventSum(t.TagList, 1);
        }

        public bool Del(IList<Event> ls)
        {
            // Deletes each event permanently after converting its start to UTC. No tag counter
            // changes here, and one del notification goes out whatever the outcome.
            bool flag = true;
            EventDAL ed = new EventDAL();
            foreach (Event ev in ls)
            {
                ev.DTStart = ev.DTStart.ToUtcTime();
                if (!ed.Del(ev))
                {
                    flag = false;
                }
            }
            if (EventDoAfter != null)
            {
                EventDoAfter(new EventDoArgs(null, emEventDoType.del));
            }
            return flag;
        }

        public bool ClearRecy()
        {
            // After the bin is emptied, leftover parent rows are removed, and then every tag count
            // is recomputed by ReSetTagEventSum rather than adjusted one by one.
            bool flag = new EventDAL().ClearRecy();
            if (flag)
            {
                ClearRecuAllDelEvent();

                new TagSys().ReSetTagEventSum();

                if (EventDoAfter != null)
                {
                    EventDoAfter(new EventDoArgs(null, emEventDoType.clearRecy));
                }
            }
            return flag;
        }

        /// <summary>
        /// Scans the recurrence rows read from the event table. A single-type row with a bounded
        /// rule is deleted when GetRecuEventExistCount returns exactly one for its UId.
        /// </summary>
        private void ClearRecuAllDelEvent()
        {
            EventDAL evDal = new EventDAL();
            IList<Event> evList = evDal.GetRecuEventFromEventTable();
            foreach (var evData in evList)
            {
                if (evData.RecuType != emEventRecuType.metaRecu) continue;
                RRule rr = new RRule(evData.RRule);
                if (rr.Count < 1 && rr.UntilDate == null) continue;
                if (evDal.GetRecuEventExistCount(evData.UId) == 1)//只有meta一个缺失的了
                {
                    evDal.Del(evData);
                }
            }
        }

        /// <summary>
        /// Does nothing without a rule; otherwise the full occurrence list is built and passed to
        /// the DAL's ReBuildRecuEvent in one call. Building converts ev's start and end to local
        /// time in place.
        /// </summary>
        private void ReBuildOneRecuEvent(Event ev)
        {
            if (String.IsNullOrEmpty(ev.RRule)) return;
            new EventDAL().ReBuildRecuEvent(BuildRecuEventOne(ev, null));
        }


        /// <summary>
        /// 构建重复事件集合
        /// 这个方法说实话操作效率十分的低下，如果每次更新整个事件
        /// 还有写优化的空间
        /// </summary>
        /// <param name="ev"></param>
        /// <param name="r"></param>
        /// <returns></returns>
        private IList<Event> BuildRecuEventOne(Event ev, RRule r)
        {
            IList<Event> ls = new List<Event>();

            #region valids
            // An event missing its rule, start or end expands to an empty list, which the caller
            // still passes to the DAL.
            if ((String.IsNullOrEmpty(ev.RRule))
                || (ev.DTStart == null)
                || (ev.DTEnd == null)
            )
            {
                return ls;
            }
            #endregion

            // The only caller passes null, so the rule is always parsed from ev.RRule here.
            if (r == null)
            {
                r = new RRule(ev.RRule);
            }

            // Expansion runs in local time, so day, week and month steps fall on local calendar
            // dates. ev's own UTC start and end are overwritten here and are not converted back.
            ev.DTStart = ev.DTStart.UtcToTodoTime();
            ev.DTEnd = ev.DTEnd.UtcToTodoTime();

            // A frequency outside these six cases leaves the list empty.
            switch (r.FreqType)
            {
                case RRule.emFreqType.MINUTELY:
                    buildRecuMinute(ev, r, ref ls);
                    break;
                case RRule.emFreqType.HOURLY:
                    buildRecuHour(ev, r, ref ls);
                    break;
                case RRule.emFreqType.DAILY:
                    buildRecuDay(ev, r, ref ls);
                    break;
                case RRule.emFreqType.WEEKLY:
                    buildRecuWeek(ev, r, ref ls);
                    break;
                case RRule.emFreqType.MONTHLY:
                    buildRecuMonth(ev, r, ref ls);
                    break;
                case RRule.emFreqType.YEARLY:
                    buildRecuYear(ev, r, ref ls);
                    break;
            }

            // Each occurrence goes back to UTC for storage and is stamped as created and modified
            // now.
            foreach (Event t in ls)
            {
                t.DTStart = t.DTStart.ToUtcTime();
                t.DTEnd = t.DTEnd.ToUtcTime();
                t.Created = t.LastMod = DateTime.Now.ToUtcTime();
            }
            return ls;
        }

        /// <summary>
        /// Sets the expansion limit for rules with neither count nor until date: start plus yearAdd
        /// years. The builders pass 100 for yearly, 3 for monthly, 2 for weekly and 1 for daily,
        /// hourly and minutely rules.
        /// </summary>
        private DateTime GetRecuNoEndTime(Event ev, int yearAdd)
        {
            return ev.DTStart.Value.AddYears(yearAdd);
        }

        /// <summary>
        /// FREQ=YEARLY;INTERVAL=1;BYMONTH=11;BYDAY=1SU
        /// FREQ=YEARLY;COUNT=3;INTERVAL=1;BYMONTH=5,6,11;BYMONTHDAY=10,11,27;BYDAY=1SU   //每年第一个周日       共3次
        /// FREQ=YEARLY;INTERVAL=1;BYMONTH=5,6,11;BYMONTHDAY=10,11,27;BYDAY=1SU   //每年一个日期
        /// FREQ=YEARLY;COUNT=3;INTERVAL=1;BYMONTH=11;BYDAY=1SU                                       //没一年十一月的第一个星期日 结束3次  
        /// FREQ=YEARLY;COUNT=6;INTERVAL=2;BYDAY=1MO,2TU                   //2年隔一次 这一年的第一个星期一和第二个星期二
        /// FREQ=YEARLY;INTERVAL=1;BYMONTH=6,11,12;BYMONTHDAY=2,4,30      //在2年间 的这些时间
        /// </summary>
        /// <param name="ev"></param>
        /// <param name="r"></param>
        /// <param name="ls"></param>
        private void buildRecuYear(Event ev, RRule r, ref IList<Event> ls)
        {
            // Yearly rules are anchored on fytStart, 1 January of the start's year at the start's
            // time of day. Each listed month is offset from that anchor, and every occurrence
            // keeps the original duration ts.
            DateTime start = ev.DTStart.Value;
            TimeSpan ts = ev.DTEnd.Value - start;
            DateTime newDtTime = start;
            DateTime fytStart = new DateTime(start.Year, 1, 1, start.Hour, start.Minute, start.Second);
            // When Count is above zero it takes precedence, and UntilDate is never consulted.
            bool isCount = r.Count > 0;
            DateTime endDt = r.UntilDate == null ? GetRecuNoEndTime(ev, 100) : r.UntilDate.Value;
            int cTmp = 0;
            // A rule without BYMONTH counts from January, so BYDAY=1MO,2TU gives the year's first
            // Monday and second Tuesday.
            if (r.ByMonth == null) r.ByMonth = new List<int> { 1 };

            //找到第一个大于开始时间的值

            if (r.ByMonthDay != null && r.ByMonthDay.Count > 0)
            {
                // The first pass covers the start year alone and skips candidates earlier than the
                // start, so expansion never produces occurrences before the event itself.
                foreach (int month in r.ByMonth)
                {
                    foreach (int monthDay in r.ByMonthDay)
                    {
                        if (monthDay <= 0)
                        {
                            // A non-positive month day counts back from the end of the month:
                            // AddMonths(month) lands on the first of the next month, and monthDay
                            // steps back from there. Example: month 11 with -1 gives 30 November,
                            // and 0 gives 1 December. A positive 27 gives 1 January plus 10 months
                            // plus 26 days, which is 27 November.
                            newDtTime = fytStart.AddMonths(month).AddDays(monthDay);
                        }
                        else
                        {
                            newDtTime = fytStart.AddMonths(month - 1).AddDays(monthDay - 1);
                        }

                        if (newDtTime < start) continue;
                        if (isCount)
                        {
                            // In count mode, reaching Count ends the whole method. In until mode,
                            // a candidate past endDt is skipped but the loops continue.
                            if (cTmp >= r.Count)
                            {
                                return;
                            }
                        }
                        else if (newDtTime > endDt)
                        {
                            continue;
                        }
                        InsertRecuList(ev, newDtTime, ts, ref ls);
                        cTmp++;
                    }
                }
            }
            else if (r.ByDay != null && r.ByDay.Count > 0)
            {
                foreach (int month in r.ByMonth)
                {
                    foreach (RRule.ByDayData m in r.ByDay)
                    {
                        // Weekday entries are resolved by DateTimeSys.GetMonthWeekDay from the
                        // first of each listed month, using the entry's Offset and weekday; for
                        // example, 1SU in month 11 asks for the first Sunday of November.
                        newDtTime = DateTimeSys.GetMonthWeekDay(fytStart.AddMonths(month - 1), m.Offset, m.TheDayOfWeek);

                        if (newDtTime < start) continue;

                        if (isCount)
                        {
                            if (cTmp >= r.Count)
                            {
                                return;
                            }
                        }
                        else if (newDtTime > endDt)
                        {
                            continue;
                        }
                        InsertRecuList(ev, newDtTime, ts, ref ls);
                        cTmp++;
                    }
                }
            }

            // Later years are reached by adding Interval years to the anchor, so INTERVAL=2 visits
            // every other year.
            fytStart = fytStart.AddYears(r.Interval);


            if (isCount)
            {
                // In count mode, later years are checked neither against the start nor against
                // UntilDate. Candidates are added in rule order until Count is reached.
                while (cTmp < r.Count)
                {
                    if (r.ByMonthDay != null && r.ByMonthDay.Count > 0)
                    {
                        foreach (int month in r.ByMonth)
                        {
                            foreach (int monthDay in r.ByMonthDay)
                            {
                                if (monthDay <= 0)
                                {
                                    newDtTime = fytStart.AddMonths(month).AddDays(monthDay);
                                }
                                else
                                {
                                    newDtTime = fytStart.AddMonths(month - 1).AddDays(monthDay - 1);
                                }
                                if (cTmp >= r.Count) return;
                                InsertRecuList(ev, newDtTime, ts, ref ls);
                                cTmp++;
                            }
                        }
                    }
                    else if (r.ByDay != null && r.ByDay.Count > 0)
                    {
                        foreach (int month in r.ByMonth)
                        {
                            foreach (RRule.ByDayData m in r.ByDay)
                            {
                                newDtTime = DateTimeSys.GetMonthWeekDay(fytStart.AddMonths(month - 1), m.Offset, m.TheDayOfWeek);

                                if (cTmp >= r.Count) return;
                                InsertRecuList(ev, newDtTime, ts, ref ls);
                                cTmp++;
                            }
                        }
                    }
                    fytStart = fytStart.AddYears(r.Interval);
                }
            }
            else
            {
                // The until-mode loop tests the last candidate computed, so a further year is
                // visited as long as the previous year's final candidate was not past endDt.
                // Within a year, candidates past endDt are skipped.
                while (newDtTime <= endDt)
                {
                    if (r.ByMonthDay != null && r.ByMonthDay.Count > 0)
                    {
                        foreach (int month in r.ByMonth)
                        {
                            foreach (int monthDay in r.ByMonthDay)
                            {
                                if (monthDay <= 0)
                                {
                                    newDtTime = fytStart.AddMonths(month).AddDays(monthDay);
                                }
                                else
                                {
                                    newDtTime = fytStart.AddMonths(month - 1).AddDays(monthDay - 1);
                                }

                                if (newDtTime > endDt) continue;
                                InsertRecuList(ev, newDtTime, ts, ref ls);
                            }
                        }
                    }
                    else if (r.ByDay != null && r.ByDay.Count > 0)
                    {
                        foreach (int month in r.ByMonth)
                        {
                            foreach (RRule.ByDayData m in r.ByDay)
                            {
                                newDtTime = DateTimeSys.GetMonthWeekDay(fytStart.AddMonths(month - 1), m.Offset, m.TheDayOfWeek);

                                if (newDtTime > endDt) continue;
                                InsertRecuList(ev, newDtTime, ts, ref ls);
                            }
                        }
                    }
                    fytStart = fytStart.AddYears(r.Interval);
                }
            }
        }


        /// <summary>
        /// FREQ=MONTHLY;COUNT=2;INTERVAL=1;BYDAY=3FR,4WE;WKST=SU;             //每个月的第三个周五和第四个周三 执行2次
        /// FREQ=MONTHLY;INTERVAL=1;BYMONTHDAY=26,4;WKST=SU;                      //每个月的第26, 4天
        /// FREQ=MONTHLY;COUNT=2;INTERVAL=1;BYMONTHDAY=26,4;WKST=SU;                      //每个月的第26, 4天 次数2次
        /// FREQ=MONTHLY;COUNT=3;INTERVAL=1;BYMONTHDAY=26,4,-2;WKST=MO                 //每个月的第26,4,-2天执行3次
        /// 
        /// FREQ=MONTHLY;INTERVAL=1;BYMONTHDAY=-1,4,-2;WKST=MO                 //每个月的第int.max - 1,4,int.max - 2天执行3次
        /// 
        /// FREQ=MONTHLY;COUNT=2;INTERVAL=2;BYDAY=3FR,4WE;WKST=SU              //两个月1次  每个月的第三个周五和第四个周三 执行2次
        /// FREQ=MONTHLY;INTERVAL=1;BYMONTHDAY=26,4;WKST=SU;                      //每个月的第26, 4天
        /// FREQ=MONTHLY;INTERVAL=2;BYMONTHDAY=26,4;WKST=SU                      //两个月1次执行 每个月的第 26, 4天
        /// FREQ=MONTHLY;COUNT=2;INTERVAL=2;BYMONTHDAY=26,4;WKST=SU                      //两个月1次执行 每个月的第 26, 4天 执行2次
        /// FREQ=MONTHLY;COUNT=3;INTERVAL=2;BYMONTHDAY=26,4,-2;WKST=MO                 //两个月1次执行 每个月的第26,4,-2天执行3次
        /// FREQ=MONTHLY;INTERVAL=2;BYMONTHDAY=-1,4,-2;WKST=MO                 //两个月1次执行 每个月的第int.max - 1,4,int.max - 2天执行3次
        /// FREQ=MONTHLY;INTERVAL=2;BYDAY=3FR,4WE;WKST=SU                      //两个月1次 每个月的第三个周五和第四个周三 
        /// FREQ=MONTHLY;COUNT=3;INTERVAL=2;BYDAY=3WE,4FR;Z                     //两个月1次 每个月的第三个周五和第四个周三 执行3次
        /// </summary>
        /// <param name="ev"></param>
        /// <param name="r"></param>
        /// <param name="ls"></param>
        private void buildRecuMonth(Event ev, RRule r, ref IList<Event> ls)
        {
            // Anchors dyyStart on the first day of the start's month at the same time of day. For
            // example, a start on the 17th at 09:00 gives the 1st at 09:00 via AddDays(-17 + 1).
            // Month days and weekdays are resolved from that anchor, which then advances by
            // Interval months.
            DateTime dtTime = ev.DTStart.Value;
            TimeSpan ts = ev.DTEnd.Value - dtTime;
            DateTime newDtTime = dtTime;
            //定位到每个月的第一天
            DateTime dyyStart = dtTime.AddDays(-dtTime.Day + 1);
            bool isCount = r.Count > 0;
            // Open-ended monthly rules expand three years past the start. As with yearly rules, a
            // positive Count overrides UntilDate.
            DateTime endDt = r.UntilDate == null ? GetRecuNoEndTime(ev, 3) : r.UntilDate.Value;
            int cTmp = 0;


            // Example: start on the 10th with BYMONTHDAY=26,4 and COUNT=2. The first pass adds the
            // 26th and skips the 4th because it is before the start. The next month adds its 26th,
            // and Count is reached before its 4th, so no 4th is produced.
            if (r.ByMonthDay != null && r.ByMonthDay.Count > 0)
            {
                foreach (int monthDay in r.ByMonthDay)
                {
                    if (monthDay <= 0)
                    {
                        // Counting back from the next month's first day: -1 is the last day, and
                        // -2 in a 30-day month is the 29th. A positive 26 is the anchor plus 25
                        // days, the 26th.
                        newDtTime = dyyStart.AddMonths(1).AddDays(monthDay);
                    }
                    else
                    {
                        newDtTime = dyyStart.AddDays(monthDay - 1);
                    }

                    if (newDtTime < dtTime) continue;
                    if (isCount)
                    {
                        if (cTmp >= r.Count)
                        {
                            return;
                        }
                    }
                    else if (newDtTime > endDt)
                    {
                        continue;
                    }
                    InsertRecuList(ev, newDtTime, ts, ref ls);
                    cTmp++;
                }
            }
            else if (r.ByDay != null && r.ByDay.Count > 0)
            {
                foreach (RRule.ByDayData m in r.ByDay)
                {
                    // Weekday entries use GetMonthWeekDay on the current month's anchor with the
                    // entry's Offset and weekday.
                    newDtTime = DateTimeSys.GetMonthWeekDay(dyyStart, m.Offset, m.TheDayOfWeek);

                    if (newDtTime < dtTime) continue;

                    if (isCount)
                    {
                        if (cTmp >= r.Count)
                        {
                            return;
                        }
                    }
                    else if (newDtTime > endDt)
                    {
                        continue;
                    }
                    InsertRecuList(ev, newDtTime, ts, ref ls);
                    cTmp++;
                }
            }

            // Advancing by Interval months from the 1st keeps the anchor on a valid day, because
            // every month has a first day.
            dyyStart = dyyStart.AddMonths(r.Interval);

            if (isCount)
            {
                while (cTmp < r.Count)
                {
                    if (r.ByMonthDay != null && r.ByMonthDay.Count > 0)
                    {
                        foreach (int monthDay in r.ByMonthDay)
                        {
                            if (monthDay <= 0)
                            {
                                newDtTime = dyyStart.AddMonths(1).AddDays(monthDay);
                            }
                            else
                            {
                                newDtTime = dyyStart.AddDays(monthDay - 1);
                            }

                            // Later months skip the before-start test; Count alone ends the
                            // expansion, checked before each insert.
                            if (cTmp >= r.Count) return;
                            InsertRecuList(ev, newDtTime, ts, ref ls);
                            cTmp++;
                        }
                    }
                    else if (r.ByDay != null && r.ByDay.Count > 0)
                    {
                        foreach (RRule.ByDayData m in r.ByDay)
                        {
                            newDtTime = DateTimeSys.GetMonthWeekDay(dyyStart, m.Offset, m.TheDayOfWeek);

                            if (cTmp >= r.Count) return;
                            InsertRecuList(ev, newDtTime, ts, ref ls);
                            cTmp++;
                        }
                    }
                    dyyStart = dyyStart.AddMonths(r.Interval);
                }
            }
            else
            {
                // As in the yearly builder, the loop condition looks at the last candidate
                // computed, and candidates past endDt are skipped inside a month.
                while (newDtTime <= endDt)
                {
                    if (r.ByMonthDay != null && r.ByMonthDay.Count > 0)
                    {
                        foreach (int monthDay in r.ByMonthDay)
                        {
                            // The same day mapping as above in conditional form: positive days
                            // count from the 1st, others count back from the next month's 1st.
                            newDtTime = monthDay > 0 ? dyyStart.AddDays(monthDay - 1) : dyyStart.AddMonths(1).AddDays(monthDay);

                            if (newDtTime > endDt) continue;
                            InsertRecuList(ev, newDtTime, ts, ref ls);
                        }
                    }
                    else if (r.ByDay != null && r.ByDay.Count > 0)
                    {
                        foreach (RRule.ByDayData m in r.ByDay)
                        {
                            newDtTime = DateTimeSys.GetMonthWeekDay(dyyStart, m.Offset, m.TheDayOfWeek);

                            if (newDtTime > endDt) continue;
                            InsertRecuList(ev, newDtTime, ts, ref ls);
                        }
                    }
                    dyyStart = dyyStart.AddMonths(r.Interval);
                }
            }
        }


        /// <summary>
        /// recu by week
        /// FREQ=WEEKLY;COUNT=10;BYDAY=TU,MO,SU,TH,SA,WE,FR
        /// FREQ=WEEKLY;COUNT=2;INTERVAL=2;BYDAY=WE,TH    //隔1周周二和周三个执行
        /// </summary>
        /// <param name="ev"></param>
        /// <param name="r"></param>
        /// <param name="ls"></param>
        private void buildRecuWeek(Event ev, RRule r, ref IList<Event> ls)
        {
            // Anchors dyzStart on the Sunday of the start's week at the same time of day, since
            // DayOfWeek numbers Sunday as 0. Each ByDay weekday number is then added to the
            // anchor.
            DateTime start = ev.DTStart.Value;
            TimeSpan ts = ev.DTEnd.Value - start;

            //定位到本周的第一天
            //获取开始时间的星期天
            DateTime newDtTime = start;
            // Example: a start on Wednesday (3) at 10:00 gives an anchor on the Sunday three days
            // earlier at 10:00. BYDAY=MO maps to anchor plus 1, which is before the start, so it
            // is skipped in the first week.
            DateTime dyzStart = start.AddDays(-(int)start.DayOfWeek);
            bool isCount = r.Count > 0;
            // Open-ended weekly rules expand two years past the start, and a positive Count
            // overrides UntilDate.
            DateTime endDt = r.UntilDate == null ? GetRecuNoEndTime(ev, 2) : r.UntilDate.Value;
            int cTmp = 0;

            // A weekly rule must carry ByDay, because the list is enumerated here without a null
            // check.
            foreach (var day in r.ByDay)
            {
                newDtTime = dyzStart.AddDays((int)day.TheDayOfWeek);

                if (newDtTime < start) continue;

                if (isCount)
                {
                    if (cTmp >= r.Count)
                    {
                        return;
                    }
                }
                else if (newDtTime > endDt)
                {
                    continue;
                }
                InsertRecuList(ev, newDtTime, ts, ref ls);
                cTmp++;
            }


            // Advances Interval weeks from the anchor; INTERVAL=2 jumps 14 days to the Sunday two
            // weeks on.
            dyzStart = dyzStart.AddDays(r.Interval * 7);
            if (isCount)
            {
                while (cTmp < r.Count)
                {
                    foreach (var day in r.ByDay)
                    {
                        if (cTmp >= r.Count) return;
                        newDtTime = dyzStart.AddDays((int)day.TheDayOfWeek);
                        InsertRecuList(ev, newDtTime, ts, ref ls);
                        cTmp++;
                    }
                    dyzStart = dyzStart.AddDays(r.Interval * 7);
                }
            }
            else
            {
                // The loop condition tests the last weekday candidate, and candidates past endDt
                // are skipped inside the week.
                while (newDtTime <= endDt)
                {
                    foreach (var day in r.ByDay)
                    {
                        newDtTime = dyzStart.AddDays((int)day.TheDayOfWeek);

                        if (newDtTime > endDt) continue;
                        InsertRecuList(ev, newDtTime, ts, ref ls);
                    }
                    dyzStart = dyzStart.AddDays(r.Interval * 7);
                }
            }
        }

        /// <summary>
        /// 根据循环规则生成循环数据
        /// </summary>
        /// <param name="ev"></param>
        /// <param name="r"></param>
        /// <param name="ls"></param>
        private void buildRecuDay(Event ev, RRule r, ref IList<Event> ls)
        {
            // Steps the start by Interval days. The start itself is always the first occurrence,
            // followed by Count occurrences in total, or by all dates up to and including the
            // until date or the one-year limit. Example: COUNT=3 and INTERVAL=2 from the 1st give
            // the 1st, 3rd and 5th.
            DateTime start = ev.DTStart.Value;
            TimeSpan ts = ev.DTEnd.Value - start;

            if (r.Count > 0)
            {
                for (int i = 1; i <= r.Count; i++)
                {
                    InsertRecuList(ev, start, ts, ref ls);
                    start = start.AddDays(r.Interval);
                }
            }
            else
            {
                // With no count and no until date, interval 1 yields one occurrence per day from
                // the start through the same day a year later, both ends included.
                DateTime endDt = r.UntilDate == null ? GetRecuNoEndTime(ev, 1) : r.UntilDate.Value;
                while (start <= endDt)
                {
                    InsertRecuList(ev, start, ts, ref ls);
                    start = start.AddDays(r.Interval);
                }
            }
        }

        private void buildRecuHour(Event ev, RRule r, ref IList<Event> ls)
        {
            // Same scheme in hours. An open-ended rule at interval 1 runs for a year, 8,761
            // occurrences in a non-leap year.
            DateTime start = ev.DTStart.Value;
            TimeSpan ts = ev.DTEnd.Value - start;
            if (r.Count > 0)
            {
                for (int i = 1; i <= r.Count; i++)
                {
                    InsertRecuList(ev, start, ts, ref ls);
                    start = start.AddHours(r.Interval);
                }
            }
            else
            {
                DateTime endDt = r.UntilDate == null ? GetRecuNoEndTime(ev, 1) : r.UntilDate.Value;
                while (start <= endDt)
                {
                    InsertRecuList(ev, start, ts, ref ls);
                    start = start.AddHours(r.Interval);
                }
            }
        }

        /// <summary>
        /// 这个方法万一循环执行
        /// </summary>
        /// <param name="ev"></param>
        /// <param name="r"></param>
        /// <param name="ls"></param>
        private void buildRecuMinute(Event ev, RRule r, ref IList<Event> ls)
        {
            // Same scheme in minutes. An open-ended rule at interval 1 gives 525,601 occurrences
            // over a non-leap year, all built in memory and passed to the DAL at once.
            DateTime start = ev.DTStart.Value;
            TimeSpan ts = ev.DTEnd.Value - start;
            if (r.Count > 0)
            {
                for (int i = 1; i <= r.Count; i++)
                {
                    InsertRecuList(ev, start, ts, ref ls);
                    start = start.AddMinutes(r.Interval);
                }
            }
            else
            {
                DateTime endDt = r.UntilDate == null ? GetRecuNoEndTime(ev, 1) : r.UntilDate.Value;
                while (start <= endDt)
                {
                    InsertRecuList(ev, start, ts, ref ls);
                    start = start.AddMinutes(r.Interval);
                }
            }
        }

        private void InsertRecuList(Event ev, DateTime s, TimeSpan ts, ref IList<Event> ls)
        {
            // The occurrence id is the start converted to UTC and written as an iCal date-time, so
            // occurrences in a series are keyed by start time. Two candidates with the same start
            // would share a Rid.
            string rid = s.ToUtcTime().ToICalString(true);
            // An occurrence copies only UId, Summary and Priority from the series and always
            // starts uncompleted. Its start and end are still local here; BuildRecuEventOne
            // converts them afterwards.
            Event ev2 = new Event();
            ev2.UId = ev.UId;
            ev2.Rid = rid;
            ev2.Summary = ev.Summary;
            ev2.DTStart = s;
            ev2.DTEnd = (s + ts);
            ev2.Priority = ev.Priority;
            ev2.Status = emEventStatus.todo;
            ls.Add(ev2);
        }
        #endregion
    }
}
