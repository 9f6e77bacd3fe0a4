/*
 * Keeps one static in-memory tree of all tags, rooted at a synthetic node with UId "0". The tree
 * is built lazily from TagDAL and patched in place after each successful database write; merges,
 * moves and sum resets instead drop it so the next read rebuilds it. Dotted paths are normalized
 * and walked against that tree to produce a list of existing and new tags, each marked through
 * Aider with how it must be stored, and UpdateTagCache later applies that same list to the tree.
 * Time-set tags carry a range string parsed into two DateTime bounds, and relation tags carry two
 * tag ids joined by & or |. Most successful changes raise the static TagDoAfter event, which all
 * TagSys instances share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selvetix.PearlTodo.Entity;
using Selvetix.PearlTodo.DBAccess;

namespace Selvetix.PearlTodo.Sys
{
    /// <summary>
    /// 系统对象事件参数
    /// </summary>
    public sealed class TagDoArgs : EventArgs
    {
        /// <summary>
        /// The tag the change applies to; null when doType is reCache, as raised by the TagAllCache
        /// setter.
        /// </summary>
        public Tag theTag;
        public emTagDoType doType;
        public TagDoArgs(Tag tag, emTagDoType t)
        {
            this.theTag = tag;
            this.doType = t;
        }
    }
    /// <summary>
    /// Signature of TagDoAfter handlers; the single argument carries both the tag and the kind of
    /// change.
    /// </summary>
    public delegate void TagDoAfter(TagDoArgs t);

    /// <summary>
    /// 标签系统
    /// </summary>
    public sealed class TagSys
    {
        /// <summary>
        /// inbox 标识
        /// </summary>
        public const string INBOX_ID = "Inbox";

        /// <summary>
        /// 当标签管理中有数据发生变化时触发
        /// </summary>
        public static event TagDoAfter TagDoAfter;

        #region cache
        /// <summary>
        /// 唯一缓存
        /// </summary>
        static Tag _tagAllCache = null;
        /// <summary>
        /// 得到一个全部标签的缓存(Root)
        /// </summary>
        public static Tag TagAllCache
        {
            // Builds the tree on first read and again after any method below sets the field to
            // null, so a read after a merge, move or sum reset reloads everything from the
            // database.
            get
            {
                if (_tagAllCache == null)
                    BuildTagAll();
                return _tagAllCache;
            }
            set
            {
                // Assigning through the setter raises reCache, while the methods below that clear
                // _tagAllCache directly raise no such event.
                _tagAllCache = value;
                if (TagDoAfter != null)
                    TagDoAfter(new TagDoArgs(null, emTagDoType.reCache));
            }
        }

        /// <summary>
        /// 对缓存进行 add del edit
        /// </summary>
        /// <param name="ls"></param>
        internal static void UpdateTagCache(IList<Tag> ls)
        {
            if (ls == null)
                return;
            foreach (Tag item in ls)
            {
                // Aider holds the emTagAddType stamped by ParseFullName. New tags are appended
                // under their cached parent, and existing ones only copy their new EventSum onto
                // the cached node.
                switch ((emTagAddType)item.Aider)
                {
                    case emTagAddType.newTag:
                    case emTagAddType.newParent:
                        // The list object itself becomes part of the tree. Order matters:
                        // ParseFullName appends a new parent before its new child, so the parent
                        // is already cached when the child is reached; otherwise GetFromCache
                        // returns null and this line throws.
                        GetFromCache(item.ParentId).ChildTags.Add(item);
                        break;
                    case emTagAddType.existTagAddEvent:
                    case emTagAddType.existTagMinusEvent:
                        GetFromCache(item.UId).EventSum = item.EventSum;
                        break;
                }
            }
        }
        /// <summary>
        /// 自更新当前节点及其子节点的 FullName
        /// <para>仅更新在缓存中的数据</para>
        /// </summary>
        /// <param name="tag"></param>
        void UpdateTagFullNameCache(Tag tag)
        {
            // Needed after a rename because every cached node stores its full dotted path, which
            // GetByFullName matches on.
            foreach (Tag item in tag.ChildTags)
            {
                // Example: if this node's FullName is now "a.x", a child named "b" becomes
                // "a.x.b", and its own children are then rewritten from that.
                item.FullName = tag.FullName + "." + item.Name;
                UpdateTagFullNameCache(item);
            }
        }

        /// <summary>
        /// 对给定的事件集合内的标签的 Cache EventSum -1/+1
        /// </summary>
        /// <param name="ls"></param>
        /// <param name="n">-1/+1</param>
        internal static void SetCacheTagsEventSum(IList<Tag> ls, int n)
        {
            if (ls == null)
                return;
            foreach (Tag item in ls)
            {
                // n is added as given. Each tag must be in the cache, since a missing UId makes
                // GetFromCache return null and the addition throws.
                GetFromCache(item.UId).EventSum += n;
            }
        }

        static void BuildTagAll()
        {
            // Synthetic root; its UId "0" is the ParentId of first-level rows, and Get("0")
            // returns it.
            _tagAllCache = new Tag();
            _tagAllCache.UId = "0";
            _tagAllCache.Name = "root";
            // One DAL call loads the rows for the status value given; the tree is then assembled
            // in memory from ParentId links.
            IList<Tag> ls = new TagDAL().GetAll(emTagStatus.all);
            //构建第一级标签
            var lsf = from a in ls
                      where a.ParentId == "0" 
                      select a;
            foreach (Tag item in lsf)
            {
                // First-level names are their own full path; deeper levels prefix the parent's
                // FullName in BuildTagChild.
                item.FullName = item.Name;
                _tagAllCache.ChildTags.Add(item);
                BuildTagChild(item, ls);
            }
        }
        static void BuildTagChild(Tag t, IList<Tag> ls)
        {
            // Rescans the whole flat list for each node, so building costs roughly the number of
            // tags squared.
            var lsf = from a in ls
                      where a.ParentId == t.UId
                      select a;
            foreach (Tag item in lsf)
            {
                item.FullName = t.FullName + "." + item.Name;
                t.ChildTags.Add(item);
                BuildTagChild(item, ls);
            }
        }

        /// <summary>
        /// 从缓存中得到Tag，若不存在返回null
        /// </summary>
        /// <param name="tagId">标签的 uid</param>
        /// <returns></returns>
        public static Tag GetFromCache(string tagId)
        {
            // Returns the cached node itself, so changes made to the result change the tree; null
            // when the id is not cached.
            return Get(tagId, TagAllCache);
        }
        public static Tag Get(string tagId, Tag tag)
        {
            // Depth-first, checking the given node before its children, so the root itself is
            // found for "0".
            if (tagId == tag.UId)
                return tag;
            foreach (Tag item in tag.ChildTags)
            {
                Tag t = Get(tagId, item);
                if (t != null)
                    return t;
            }
            return null;
        }
        public static Tag GetByFullName(string fullName, Tag tag)
        {
            // Only descendants are compared, never the starting node, and a match is returned as
            // Clone() rather than as the cached node.
            foreach (Tag item in tag.ChildTags)
            {
                if (fullName == item.FullName)
                    return item.Clone();
                Tag t = GetByFullName(fullName, item);
                if (t != null)
                    return t.Clone();
            }
            return null;
        }
        #endregion

        #region 得到事件相关的标签
        /// <summary>
        /// 得到某个事件相关的标签
        /// </summary>
        /// <param name="eventId"></param>
        /// <returns></returns>
        public IList<Tag> GetByEvent(string eventId)
        {
            // FullName is filled from the cache, so every tag the DAL returns must also be cached.
            // A null result passes through unchanged.
            IList<Tag> ls = new TagDAL().GetByEvent(eventId);
            if (ls == null)
                return ls;
            foreach (Tag item in ls)
            {
                item.FullName = GetFromCache(item.UId).FullName;
            }
            return ls;
        }
        #endregion

        #region 获得
        public Tag Get(string id)
        {
            var t = new TagDAL().Get(id);
            // Stored times are converted with UtcToTodoTime before the tag is returned.
            t.LastMod = t.LastMod.UtcToTodoTime();
            t.Created = t.Created.UtcToTodoTime();
            return t;
        }
        #endregion

        #region Parse FullName
        /// <summary>
        /// 得到指定父标签的节点中与当前 tag 同名的另外一个节
        /// <para>如果没有则返回 null</para>
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        Tag GetSameNameTag(Tag tag)
        {
            // The parent must be cached. The tag's own UId is excluded so a tag is not reported as
            // clashing with itself.
            Tag pTag = GetFromCache(tag.ParentId);
            foreach (Tag item in pTag.ChildTags)
            {
                if (item.Name == tag.Name && item.UId != tag.UId)
                    return item;
            }
            return null;
        }



        /// <summary>
        /// 将给定的一个由用句点分隔开的树文本描述解析成标签集合
        /// <para>若根据指定的树文本描述省略了中间的层级(父标签)则自动创建</para>
        /// </summary>
        /// <param name="fullName">树文本描述 tag.tag.tag</param>
        /// <param name="tagLs">解析得到的标签集合</param>
        public static void ParseFullName(string fullName, ref IList<Tag> tagLs)
        {
            if (string.IsNullOrEmpty(fullName))
                return;
            // Normalization: " a . .b" splits into " a ", " " and "b". The trimmed non-empty parts
            // are joined with a trailing dot into "a.b.", and the last dot is cut off below. Input
            // made only of dots or spaces returns with tagLs unchanged.
            string[] fullNames = fullName.Split('.');
            fullName = "";
            string temp;
            foreach (string item in fullNames)
            {
                temp = item.Trim();
                if (temp != string.Empty)
                    fullName = fullName + temp + ".";
            }
            if (fullName == string.Empty)
                return;
            fullName = fullName.Remove(fullName.Length - 1)/*最后一个是多余的"."*/;
            // tagLs accumulates over several calls, so a path already produced earlier, by itself
            // or as an intermediate level, is not added twice.
            if (GetTagFromList(fullName, tagLs) != null)
                return;
            // An existing tag is added as a clone marked existTagAddEvent with EventSum already raised by
            // one, ready for UpdateTagCache to copy onto the cache.
            Tag t = GetByFullName(fullName, TagAllCache);
            if (t != null)
            {
                t.Aider = emTagAddType.existTagAddEvent;
                t.EventSum++;
                tagLs.Add(t);
            }
            else
            {
                // Only reached when the full path is unknown; the walk starts at the root and
                // creates whatever levels are missing.
                ParseFullName(fullName.Split('.'), 0, TagAllCache, ref tagLs);
            }
        }
        /// <summary>
        /// 递归解析 fullName 数组
        /// <para>this fullName[parseIndex] is a tagname</para>
        /// </summary>
        /// <param name="fullName"></param>
        /// <param name="parseIndex"></param>
        /// <param name="parentTag"></param>
        /// <param name="tagLs"></param>
        static void ParseFullName(string[] fullName, int parseIndex, Tag parentTag, ref IList<Tag> tagLs)
        {
            // Example for "work.home" when only "work" exists: index 0 finds "work" in the cache,
            // but since it is not last it is not added and only serves as parent. Index 1 creates
            // "home" with work's UId as ParentId, Aider newTag and EventSum 1. If "work" were also
            // missing, it would first be created as newParent with EventSum 0.
            if (parseIndex > fullName.Length - 1)
                return;
            // The prefix up to parseIndex, e.g. index 1 of ["a","b","c"] gives "a.b".
            string fullNameCurrent = string.Join(".", fullName, 0, parseIndex + 1).Trim();
            Tag t = GetTagFromList(fullNameCurrent, tagLs);
            // A prefix already in tagLs, such as a new parent created for an earlier path, is
            // reused as the parent instead of being created again.
            if (t != null)
            {
                ParseFullName(fullName, parseIndex + 1, t, ref tagLs);
                return;
            }
            bool isEnd = parseIndex == fullName.Length - 1;
            Tag t1 = GetByFullName(fullNameCurrent, TagAllCache);
            if (t1 == null)
            {
                t1 = new Tag();
                t1.UId = Comm.GetGuid();
                t1.FullName = fullNameCurrent;
                t1.ParentId = parentTag.UId;
                // Intermediate levels count no events of their own; only the last level is the tag
                // actually being applied, so it alone starts at 1.
                t1.Aider = isEnd ? emTagAddType.newTag : emTagAddType.newParent;
                t1.EventSum = isEnd ? 1 : 0;
                t1.Name = fullName[parseIndex].Trim();
                t1.Status = emTagStatus.dis;
                // Stored as UTC, matching the LastMod values sent to the DAL in EditName and
                // ReSetParent.
                t1.Created = t1.LastMod = DateTime.Now.ToUtcTime();
                tagLs.Add(t1);
            }
            else if (isEnd)
            {
                // An existing intermediate level is neither added nor counted; only an existing
                // last level gets existTagAddEvent and one more event.
                t1.Aider = emTagAddType.existTagAddEvent;
                t1.EventSum++;
                tagLs.Add(t1);
            }
            if (!isEnd)
                ParseFullName(fullName, parseIndex + 1, t1, ref tagLs);
        }
        static Tag GetTagFromList(string fullName, IList<Tag> ls)
        {
            foreach (Tag item in ls)
            {
                if (item.FullName == fullName)
                    return item;
            }
            return null;
        }
        #endregion

        #region 给一个事件添加一个标签
        /// <summary>
        /// 将某个标签添加到事件上
        /// </summary>
        /// <param name="ev"></param>
        /// <param name="t"></param>
        /// <param name="triggerTagAfterDo">是否触发 tagAfterDo 事件</param>
        /// <returns>-3:事件中已有该标签,-2:该归档标签,-1:sql错误,0:False,1:True</returns>
        public int EventAddTag(Event ev, Tag t, bool triggerTagAfterDo)
        {
            // Non-general tags return -2 before any database read, and a tag already on the event
            // returns -3; otherwise the result is 1 or 0 from the DAL.
            if (t.TagType != emTagType.general)
                return -2;
            IList<Tag> ls = GetByEvent(ev.UId);
            foreach (var item in ls)
            {
                if (item.UId == t.UId)
                    return -3;
            }

            // The DAL receives a clone carrying the incremented sum. The cached node is raised by
            // one only after the write succeeds, so a failed write leaves the cache alone.
            Tag t1 = t.Clone();
            t1.EventSum++;

            bool ret = new TagDAL().EventAddTag(ev.UId, t1);
            if (ret)
            {
                GetFromCache(t1.UId).EventSum++;
                if (triggerTagAfterDo && TagDoAfter != null)
                    TagDoAfter(new TagDoArgs(t1, emTagDoType.tagSetOneEvent));
            }
            return ret ? 1 : 0;
        }
        /// <summary>
        /// 将某个标签从事件上移除
        /// </summary>
        /// <param name="ev"></param>
        /// <param name="t"></param>
        /// <param name="triggerTagAfterDo">是否触发 tagAfterDo 事件</param>
        /// <returns>-4:归档标签，无需移除，-3:待移除标签未存在事件中,-2:非归档标签,-1:sql错误,0:False,1:True</returns>
        public int EventMinusTag(Event ev, Tag t, bool triggerTagAfterDo)
        {
            if (t.TagType != emTagType.general)
                return -2;
            // Checked after the type test, so a non-general tag on an evRecu event still returns
            // -2.
            if (ev.RecuType == emEventRecuType.evRecu)
                return -4;
            IList<Tag> lsEventTags = GetByEvent(ev.UId);
            // Returns -3 when the tag is not among the event's current tags, so no sum is
            // decremented for a link that does not exist.
            if (lsEventTags.FirstOrDefault(a => a.UId == t.UId) == null)
                return -3;
            Tag t1 = t.Clone();
            t1.EventSum--;

            bool ret = new TagDAL().EventMinusTag(ev.UId, t1);
            if (ret)
            {
                GetFromCache(t1.UId).EventSum--;
                if (triggerTagAfterDo && TagDoAfter != null)
                    TagDoAfter(new TagDoArgs(t1, emTagDoType.tagSetOneEvent));
            }
            return ret ? 1 : 0;
        }
        #endregion

        #region 操作

        #region 重置标签EventSum 目前仅供修改了数据库时使用
        /// <summary>
        /// 重置标签EventSum
        /// <para>注意:会删除程序内存中的 TagAll 缓存</para>
        /// </summary>
        public void ReSetTagEventSum()
        {
            // Clears the field directly, so no reCache event is raised; the next TagAllCache read
            // rebuilds the tree with the reset sums.
            if (new TagDAL().ReSetTagEventSum())
                _tagAllCache = null;
        }
        #endregion

        /// <summary>
        /// 自动获取某个标签实时的 sum EventSum
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static int GetEventSum(Tag t)
        {
            //标签时间树特殊处理
            DateTime[] date;
            // Time-set tags count todo events in the range converted to UTC, and relation tags
            // count matching events through EventSys. Every other tag, including a time-set tag
            // whose value fails to parse, returns its stored EventSum.
            if (IsTimeTag(t, out date))
                return EventDAL.GetCountByDate(date[0].ToUtcTime(), date[1].ToUtcTime(), emEventStatus.todo);
            //计算事件关系
            if (t.TagType == emTagType.complex)
                return GetCountByComp(t);
            return t.EventSum;
        }

        /// <summary>
        /// 计算运算符事件中的符合条件的数目
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        static int GetCountByComp(Tag t)
        {
            // A null list from EventSys counts as zero.
            var ls = EventSys.GetByCompTag(t, emEventStatus.todo);
            if (ls != null)
                return ls.Count();
            return 0;
        }

        /// <summary>
        /// 从运算符标签中得到它的标签
        /// </summary>
        /// <param name="t"></param>
        /// <param name="isAnd"></param>
        /// <returns></returns>
        /// <exception cref="NullReferenceException"></exception>
        public static Tag[] GetCompTagTags(Tag t, out bool isAnd)
        {
            isAnd = false;
            if (t.TagType != emTagType.complex)
                return null;
            // TagValue holds tag UIds joined by '&' for AND or '|' for OR, e.g. "x&y" gives isAnd
            // true and the cached tags x and y. Only the first two parts are used, and a UId
            // missing from the cache comes back as null.
            isAnd = t.TagValue.Contains('&');
            string[] uids = t.TagValue.Split(isAnd ? '&' : '|');
            return new Tag[] { GetFromCache(uids[0]), GetFromCache(uids[1]) };
        }

        /// <summary>
        /// 指定的标签是否是一个时间树
        /// <para>若是则返回时间范围</para>
        /// </summary>
        /// <param name="t"></param>
        /// <param name="date"></param>
        /// <returns></returns>
        /// <exception cref="NullReferenceException"></exception>
        /// <exception cref="Exception"></exception>
        public static bool IsTimeTag(Tag t, out DateTime[] date)
        {
            if (t.TagType != emTagType.date)
            {
                // For any other tag type both bounds are set to now and false is returned, so the
                // out array is never null.
                date = new DateTime[] { DateTime.Now, DateTime.Now };
                return false;
            }
            else
            {
                return ParseTagDateValue(t.TagValue, out date);
            }
        }

        /// <summary>
        /// 将指定的date类型的标签value转换到 时间范围
        /// <para>注意：date类型的标签某一方面为空表示无限制</para> 
        /// </summary>
        /// <param name="s"></param>
        /// <param name="d"></param>
        /// <returns></returns>
        /// <exception cref="NullReferenceException"></exception>
        /// <exception cref="Exception"></exception>
        public static bool ParseTagDateValue(string s, out DateTime[] d)
        {
            d = new DateTime[2];
            // An empty value returns false with both bounds left as default(DateTime), as does any
            // first character other than "R" or "A".
            if (s == string.Empty)
                return false;
            // The first character selects relative or absolute. Both parsers skip the second
            // character with Substring(2) and read the rest as "start+end".
            switch (s.Substring(0, 1))
            {
                //首位标志位表示是'绝对时间还是相对时间'
                case "R":
                    return ParseRelativelyDate(s, ref d);
                case "A":
                    return ParseAbsDate(s, ref d);
            }
            return false;
        }
        /// <summary>
        /// 解析绝对日期
        /// </summary>
        /// <param name="s"></param>
        /// <param name="d"></param>
        /// <returns></returns>
        static bool ParseAbsDate(string s, ref DateTime[] d)
        {
            // Both halves go through DateTime.Parse with the current culture; a bad date or a
            // missing "+" part is caught and yields false.
            string[] dates = s.Substring(2).Split('+');
            try
            {
                d[0] = DateTime.Parse(dates[0]);
                d[1] = DateTime.Parse(dates[1]);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 解析相对日期
        /// </summary>
        /// <param name="s"></param>
        /// <param name="d"></param>
        /// <returns></returns>
        static bool ParseRelativelyDate(string s, ref DateTime[] d)
        {
            string[] dates = s.Substring(2).Split('+');
            // The end bound is parsed only when the start succeeded. Each half is either "0" or a
            // signed count followed by a unit letter: y, M, w, d, h or m.
            if (!ParseRelDateStart(dates[0], ref d[0]))
                return false;
            return ParseRelDateEnd(dates[1], ref d[1]);
        }
        static bool ParseRelDateStart(string s, ref DateTime d)
        {
            d = DateTime.Now;
            // "0" means no shift: the bound is the current moment.
            if (s == "0")
                return true;
            try
            {
                // The number is everything before the unit letter, so "-2d" gives n = -2 with unit
                // "d". A non-number or an unknown unit is caught and returns false.
                int n = int.Parse(s.Substring(0, s.Length - 1));
                switch (s.Substring(s.Length - 1))
                {
                    case "y":
                        // Start bounds round down to the beginning of the unit: "1y" gives 1
                        // January 00:00:00 of next year.
                        d = new DateTime(d.AddYears(n).Year, 1, 1, 0, 0, 0);
                        break;
                    case "M":
                        // Goes to day 1 of this month before adding months, so a 31st does not
                        // spill into a shorter month; e.g. on the 15th, "1M" steps back 14 days,
                        // adds a month and drops the time.
                        d = d.AddDays(-d.Day + 1).AddMonths(n).Date;
                        break;
                    case "w":
                        // Weeks are counted in 7-day steps from the date ConfigSys.GetWeekOne
                        // returns for now, taken at midnight.
                        d = ConfigSys.GetWeekOne(d).AddDays(n * 7).Date;
                        break;
                    case "d":
                        d = d.AddDays(n).Date;
                        break;
                    case "h":
                        // Only minutes and seconds are removed, so the result is the start of the
                        // hour n hours away.
                        d = d.AddHours(n).AddMinutes(-d.Minute).AddSeconds(-d.Second);
                        break;
                    case "m":
                        d = d.AddMinutes(n).AddSeconds(-d.Second);
                        break;
                    default:
                        throw new Exception("date string error");
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        static bool ParseRelDateEnd(string s, ref DateTime d)
        {
            // End bounds round up to the last second of the unit: the start of the following unit
            // minus one second.
            d = DateTime.Now;
            if (s == "0")
                return true;
            try
            {
                int n = int.Parse(s.Substring(0, s.Length - 1));
                switch (s.Substring(s.Length - 1))
                {
                    case "y":
                        d = new DateTime(d.AddYears(n).Year + 1, 1, 1, 0, 0, 0).AddSeconds(-1.0);
                        break;
                    case "M":
                        d = d.AddDays(-d.Day + 1).AddMonths(n + 1).Date.AddSeconds(-1.0);
                        break;
                    case "w":
                        d = ConfigSys.GetWeekOne(d).AddDays(n * 7 + 7).Date.AddSeconds(-1.0);
                        break;
                    case "d":
                        // E.g. "0d" gives today at 23:59:59, and "2d" gives 23:59:59 two days
                        // ahead.
                        d = d.AddDays(n + 1).Date.AddSeconds(-1.0);
                        break;
                    case "h":
                        // Example at 10:25:40 with "1h": adding two hours gives 12:25:40, removing
                        // 25 minutes gives 12:00:40, and removing 41 seconds gives 11:59:59.
                        d = d.AddHours(n + 1).AddMinutes(-d.Minute).AddSeconds(-d.Second - 1);
                        break;
                    case "m":
                        d = d.AddMinutes(n + 1).AddSeconds(-d.Second - 1);
                        break;
                    default:
                        throw new Exception("date string error");
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region 编辑
        /// <summary>
        /// 在当前父标签中重命名一个标签，如果有同名标签则进行合并
        /// </summary>
        /// <param name="t"></param>
        /// <returns>-3:类型错误不能合并，-2:固定标签，-1:标签名已存在,0:失败,1:修改名称,2:合并标签</returns>
        /// <exception cref="SqliteException"></exception>
        public int EditName(Tag t)
        {
            // Fixed tags are rejected first with -2.
            if (t.IsFix)
                return -2;
            Tag sameT = GetSameNameTag(t);
            TagDAL dal = new TagDAL();
            if (sameT != null)
            {
                // Renaming onto a sibling's name merges the two tags, which is allowed only when
                // both are general; otherwise the result is -3.
                if (t.TagType != emTagType.general || sameT.TagType != t.TagType)
                    return -3;
                // A merge changes links across the tree, so the cache is dropped rather than
                // patched, and no TagDoAfter event is raised. A failed merge returns -1.
                bool _ret = dal.MergeTag(t, sameT);
                if (_ret)
                    _tagAllCache = null;
                return _ret ? 2 : -1;
            }
            DateTime _now = DateTime.Now;
            // The database gets UTC, while the cached node below gets the local time.
            t.LastMod = _now.ToUtcTime();
            bool ret = dal.EditNameState(t);
            if (ret)
            {
                Tag _t = GetFromCache(t.UId);
                _t.LastMod = _now;
                _t.Name = t.Name;
                // The new FullName comes from the cached parent; UpdateTagFullNameCache then
                // rewrites every descendant, which GetByFullName depends on.
                _t.FullName = (t.ParentId == "0" ? "" : GetFromCache(t.ParentId).FullName + ".") + t.Name;
                UpdateTagFullNameCache(_t);
                if (TagDoAfter != null)
                    TagDoAfter(new TagDoArgs(t, emTagDoType.edit));
            }
            return ret ? 1 : 0;
        }

        /// <summary>
        /// 编辑标签名称 状态
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        /// <exception cref="SqliteException"></exception>
        public bool EditState(Tag t)
        {
            // Same write as EditName, but only Status and LastMod are copied into the cache; the
            // cached name is left as it is.
            DateTime _now = DateTime.Now;
            t.LastMod = _now.ToUtcTime();
            bool ret = new TagDAL().EditNameState(t);
            if (ret)
            {
                Tag _t = GetFromCache(t.UId);
                _t.LastMod = _now;
                _t.Status = t.Status;
                if (TagDoAfter != null)
                    TagDoAfter(new TagDoArgs(t, emTagDoType.edit));
            }
            return ret;
        }
        #endregion

        #region 标签结点 ReSetParent/Add/Del
        /// <summary>
        /// 设置标签的父节点
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="newParentTag"></param>
        /// <returns>-2:newParentTag中已有个同名标签,0:false,1:ok</returns>
        /// <exception cref="SqliteException"></exception>
        public int ReSetParent(Tag tag, Tag newParentTag)
        {
            // Name clashes are checked only among newParentTag.ChildTags as passed, so the caller
            // should pass a node whose children are loaded, such as the cached one.
            foreach (var item in newParentTag.ChildTags)
            {
                if (item.Name == tag.Name)
                    return -2;
            }
            tag.ParentId = newParentTag.UId;
            tag.LastMod = DateTime.Now.ToUtcTime();
            if (!new TagDAL().ReSetParent(tag))
                return 0;
            // A move relocates a whole subtree and changes its descendants' FullName, so the cache
            // is dropped for a full rebuild instead of being patched.
            _tagAllCache = null;
            if (TagDoAfter != null)
                TagDoAfter(new TagDoArgs(tag, emTagDoType.setParnet));
            return 1;
        }

        /// <summary>
        /// 添加一个标签
        /// <para>该操作会修改缓存，调用后请不要使用原有的缓存(tagid tag)获取器属性</para>
        /// </summary>
        /// <param name="t"></param>
        /// <param name="parentTag"></param>
        /// <returns>-2:父标签是未知的,-1:标签已存在,0:错误,1成功</returns>
        /// <exception cref="SqliteException"></exception>
        public int Add(ref Tag t, Tag parentTag)
        {
            // Identity and bookkeeping fields are overwritten here, so the caller supplies the
            // Name and any field not set below.
            t.UId = Comm.GetGuid();
            t.Aider = emTagAddType.newTag;
            t.EventSum = 0;
            t.FullName = (parentTag.UId == "0" ? "" : parentTag.FullName + ".") + t.Name;
            t.Status = emTagStatus.dis;
            t.Created = t.LastMod = DateTime.Now.ToUtcTime();
            t.ParentId = parentTag.UId;

            // The sibling check runs against the cache once ParentId is set, returning -1 before
            // anything is written.
            if (GetSameNameTag(t) != null)
                return -1;
            bool ret = new TagDAL().Add(t, "");
            if (ret)
            {
                // The caller's object, passed by ref, is what goes into the tree, so later edits
                // to it change the cached node.
                GetFromCache(t.ParentId).ChildTags.Add(t);
                if (TagDoAfter != null)
                    TagDoAfter(new TagDoArgs(t, emTagDoType.add));
            }
            return ret ? 1 : 0;
        }

        /// <summary>
        /// 删除一个标签
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        /// <exception cref="SqliteException"></exception>
        public bool Del(Tag tag)
        {
            // Works on the cached node, not the argument, so the fixed flag and ParentId come from
            // the cache; the id must be cached.
            Tag _t = GetFromCache(tag.UId);
            if (_t.IsFix)
                return false;
            bool ret = new TagDAL().Del(_t);
            if (ret)
            {
                // Removing the node also takes its whole subtree out of the cached tree.
                GetFromCache(_t.ParentId).ChildTags.Remove(_t);
                if (TagDoAfter != null)
                    TagDoAfter(new TagDoArgs(_t, emTagDoType.del));
            }
            return ret;
        }

        #endregion
    }
}
