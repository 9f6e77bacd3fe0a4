/*
 * Reads and writes tag rows in tbTag and the tag-to-task link rows in tbEvent_Tag by building SQL
 * strings and passing them to DAHelper. Public methods either run one update statement or gather
 * several statements and run them together through DAHelper.ExecTranBySql, reporting success only
 * when that call returns 1. The internal Get...Sql methods return statement lists without running
 * them, so another caller can fold tag changes into its own transaction. EventSum is kept in three
 * ways: written as a given absolute value, shifted by one per call, or recomputed from the links by
 * ReSetTagEventSum, and by MergeTag for the merge's target.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Data;
using System.Data.SQLite;
using Selvetix.PearlTodo.Entity;

namespace Selvetix.PearlTodo.DBAccess
{
    public sealed class TagDAL
    {
        internal const string TAG_TB = "tbTag";
        internal const string UID_FD = "UId";
        const string NAME_FD = "Name";
        const string PARENT_ID_FD = "ParentId";
        internal const string EVENT_SUM_FD = "EventSum";
        const string NOTE_FD = "Note";
        const string STATUS_FD = "Status";
        const string IMG_FD = "Img";
        const string TAG_TYPE_FD = "TagType";
        const string IS_FIX_FD = "IsFix";
        const string TAG_VALUE_FD = "TagValue";
        const string CREATE_FD = "Created";
        const string LASTMOD_FD = "LastMod";

        internal const string EVENT_TAG_TB = "tbEvent_Tag";
        internal const string ET_EVENT_ID_FD = "EventId";
        internal const string ET_TAG_ID_FD = "TagId";

        static string EscapeSql(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal, e.g.
            // O'Neil becomes O''Neil; null stays null, which string concatenation then turns into
            // nothing between the quotes.
            return value == null ? null : value.Replace("'", "''");
        }

        #region Add,Get,GetAll
        public bool Add(Tag t, string eventId)
        {
            string msg;
            // Inserts the tag row and, when eventId is non-empty, its link row as one batch.
            int resValue = DAHelper.ExecTranBySql(GetAddTagAndTag_EventSql(t, eventId), out msg);
            return resValue == 1;
        }

        public bool EventAddTag(string evUid, Tag t)
        {
            IList<string> sqls = GetAddEvent_TagAndEditTagSumSql(t, evUid);
            string msg;
            int resValue = DAHelper.ExecTranBySql(sqls, out msg);

            return resValue == 1;
        }

        public bool EventMinusTag(string evUid, Tag t)
        {
            IList<string> sqls = GetMinusEvent_TagAndEditTagSumSql(t, evUid);
            string msg;
            int resValue = DAHelper.ExecTranBySql(sqls, out msg);

            return resValue == 1;
        }

        public bool ReSetTagEventSum()
        {
            IList<Tag> tags = this.GetAll(emTagStatus.all);
            // Counts, per TagId, the linked tasks that are undone, not deleted and match the RId
            // filter; column 0 holds the count.
            DataView dv = DAHelper.GetDvBySql("select count(*) as c,TagId from tbEvent_Tag as t inner join tbEvent as e on t.EventId=e.UId where  e.Status=" + emEventStatus.todo.ToString("D") + " and e.IsDel=0 and e.RId='' group by TagId;");
            // DataView.Find searches the sort key, so sorting by TagId is required before the
            // lookups below.
            dv.Sort = TagDAL.ET_TAG_ID_FD;
            List<string> sqls = new List<string>();
            foreach (Tag tag in tags)
            {
                // A tag with no matching task is absent from the view, Find returns -1 and the tag
                // gets 0; e.g. a tag linked to three undone tasks gets EventSum=3.
                int index = dv.Find(tag.UId);
                sqls.Add("update tbTag set EventSum=" + (index < 0 ? "0" : dv[index][0].ToString()) + " where UId='" + EscapeSql(tag.UId) + "';");
            }
            string msg;
            // Every tag gets an update statement, so all counts are rewritten in one batch.
            int resValue = DAHelper.ExecTranBySql(sqls, out msg);

            return resValue == 1;
        }

        internal IList<string> GetAddEventTagsSql(IList<Tag> tagLs, string eventId)
        {
            List<string> rtValue = new List<string>();
            if (tagLs == null)
            {
                return rtValue;
            }
            foreach (Tag tag in tagLs)
            {
                // Aider picks the action per tag; any value not listed is ignored and adds no
                // statements.
                switch ((emTagAddType)tag.Aider)
                {
                    case emTagAddType.existTagAddEvent:
                        rtValue.AddRange(this.GetAddEvent_TagAndEditTagSumSql(tag, eventId));
                        break;
                    case emTagAddType.newParent:
                        // An empty eventId makes GetAddTagAndTag_EventSql insert only the tag row,
                        // with no link.
                        rtValue.AddRange(this.GetAddTagAndTag_EventSql(tag, ""));
                        break;
                    case emTagAddType.newTag:
                        rtValue.AddRange(this.GetAddTagAndTag_EventSql(tag, eventId));
                        break;
                    default:
                        break;
                }

            }
            return rtValue;
        }

        /// <summary>
        /// Same as GetAddEventTagsSql plus existTagMinusEvent, which removes the link and writes the
        /// tag's count.
        /// </summary>
        internal IList<string> GetEditEventTagsSql(IList<Tag> tagLs, string eventId)
        {
            List<string> rtValue = new List<string>();
            if (tagLs == null)
            {
                return rtValue;
            }
            foreach (Tag tag in tagLs)
            {
                switch ((emTagAddType)tag.Aider)
                {
                    case emTagAddType.existTagAddEvent:
                        rtValue.AddRange(this.GetAddEvent_TagAndEditTagSumSql(tag, eventId));
                        break;
                    case emTagAddType.newParent:
                        rtValue.AddRange(this.GetAddTagAndTag_EventSql(tag, ""));
                        break;
                    case emTagAddType.newTag:
                        rtValue.AddRange(this.GetAddTagAndTag_EventSql(tag, eventId));
                        break;
                    case emTagAddType.existTagMinusEvent:
                        rtValue.AddRange(this.GetMinusEvent_TagAndEditTagSumSql(tag, eventId));
                        break;
                    default:
                        break;
                }
            }
            return rtValue;
        }

        IList<string> GetAddTagAndTag_EventSql(Tag tag, string eventId)
        {
            NameValueCollection v = new NameValueCollection();
            v.Add(UID_FD, DAHelper.Q(tag.UId));
            v.Add(CREATE_FD, DAHelper.Q(tag.Created.ToISOString()));
            // SetParameter adds every remaining column, so the insert covers UId, Created and all
            // fields it sets.
            this.SetParameter(tag, ref v);

            List<string> rtValue = new List<string>();
            rtValue.Add(DAHelper.GetInsertSql(TAG_TB, v));
            if (!string.IsNullOrEmpty(eventId))
            {
                // The collection is reused for the link row, so it must be cleared first or the
                // tag columns would leak into that insert.
                v.Clear();
                v.Add(ET_TAG_ID_FD, DAHelper.Q(tag.UId));
                v.Add(ET_EVENT_ID_FD, DAHelper.Q(eventId));
                rtValue.Add(DAHelper.GetInsertSql(EVENT_TAG_TB, v));
            }
            return rtValue;
        }

        IList<string> GetAddEvent_TagAndEditTagSumSql(Tag t, string eventId)
        {
            List<string> rtValue = new List<string>();

            NameValueCollection v = new NameValueCollection();


            v.Add(TagDAL.ET_EVENT_ID_FD, DAHelper.Q(eventId));
            v.Add(TagDAL.ET_TAG_ID_FD, DAHelper.Q(t.UId));
            rtValue.Add(DAHelper.GetInsertSql(TagDAL.EVENT_TAG_TB, v));

            v.Clear();
            // EventSum is written as given, not incremented, so t.EventSum must already hold the
            // new total when these statements run.
            v.Add(TagDAL.EVENT_SUM_FD, t.EventSum.ToString());
            rtValue.Add(DAHelper.GetUpdateSql(TagDAL.TAG_TB, v, "where UId=" + DAHelper.Q(t.UId)));

            return rtValue;
        }

        IList<string> GetMinusEvent_TagAndEditTagSumSql(Tag t, string eventId)
        {
            List<string> rtValue = new List<string>();

            // Removes only the link between this tag and this task; other links of the tag remain.
            string sql = "delete from " + TagDAL.EVENT_TAG_TB + " where " + TagDAL.ET_TAG_ID_FD + "='" + EscapeSql(t.UId) + "' and " + TagDAL.ET_EVENT_ID_FD + "='" + EscapeSql(eventId) + "';";
            rtValue.Add(sql);


            NameValueCollection v = new NameValueCollection();
            // As with adding, the stored count becomes t.EventSum exactly, so the caller sets the
            // reduced value beforehand.
            v.Add(TagDAL.EVENT_SUM_FD, t.EventSum.ToString());
            rtValue.Add(DAHelper.GetUpdateSql(TagDAL.TAG_TB, v, "where UId=" + DAHelper.Q(t.UId)));

            return rtValue;
        }

        internal IList<string> GetEditTagSumSql(IList<Tag> tagLs, bool isAdd)
        {
            List<string> rtValue = new List<string>();
            if (tagLs == null)
            {
                return rtValue;
            }
            foreach (Tag tag in tagLs)
            {
                // Unlike the methods above, this shifts the stored count relatively; e.g. with
                // isAdd false a tag holding 5 ends at 4, whatever the entity holds.
                rtValue.Add("update tbTag set EventSum=EventSum" + (isAdd ? "+" : "-") + "1 where UId='" + EscapeSql(tag.UId) + "';");
            }

            return rtValue;
        }

        void SetParameter(Tag tag, ref NameValueCollection v)
        {
            // Fills every tag column except UId and Created; enums go in as their numeric value
            // and IsFix as 1 or 0.
            v.Add(PARENT_ID_FD, DAHelper.Q(tag.ParentId));
            v.Add(NAME_FD, DAHelper.Q(DAHelper.FilterStr(tag.Name)));
            v.Add(NOTE_FD, DAHelper.Q(DAHelper.FilterStr(tag.Note)));
            v.Add(IMG_FD, DAHelper.Q(DAHelper.FilterStr(tag.Img)));
            v.Add(EVENT_SUM_FD, tag.EventSum.ToString());
            v.Add(STATUS_FD, tag.Status.ToString("D"));
            v.Add(TAG_TYPE_FD, tag.TagType.ToString("D"));
            v.Add(IS_FIX_FD, tag.IsFix ? "1" : "0");
            v.Add(TAG_VALUE_FD, DAHelper.Q(tag.TagValue));
            v.Add(LASTMOD_FD, DAHelper.Q(tag.LastMod.ToISOString()));
        }


        public Tag Get(string id)
        {
            // Returns null when no row matches the id.
            DataRowView dr = DAHelper.GetRowBySql("select * from " + TagDAL.TAG_TB + " where UId='" + EscapeSql(id) + "';");
            if (dr == null)
            {
                return null;
            }

            // UId is taken from the argument rather than the row; the bool and DateTime casts rely
            // on the provider returning those types for IsFix, Created and LastMod.
            Tag rtValue = new Tag() 
            { 
                UId = id,
                ParentId = dr[TagDAL.PARENT_ID_FD].ToString(),
                Name = dr[TagDAL.NAME_FD].ToString(),
                Note = dr[TagDAL.NOTE_FD].ToString(),
                Img= dr[TagDAL.IMG_FD].ToString(),
                EventSum=int.Parse(dr[TagDAL.EVENT_SUM_FD].ToString()),
                Status=(emTagStatus)int.Parse(dr[TagDAL.STATUS_FD].ToString()),
                IsFix=(bool)dr[TagDAL.IS_FIX_FD],
                TagType=(emTagType)int.Parse(dr[TagDAL.TAG_TYPE_FD].ToString()),
                TagValue=dr[TagDAL.TAG_VALUE_FD].ToString(),
                Created=(DateTime)dr[TagDAL.CREATE_FD],
                LastMod=(DateTime)dr[TagDAL.LASTMOD_FD]
            };
            return rtValue;
        }

        public IList<Tag> GetAll(emTagStatus status)
        {
            List<Tag> rtValue = new List<Tag>();
            // The 1=1 clause lets the status filter be appended with "and"; emTagStatus.all leaves
            // it off and returns every tag.
            SQLiteDataReader r = DAHelper.GetDataReader("select * from " + TAG_TB + " where 1=1" + (status == emTagStatus.all ? "" : (" and " + STATUS_FD + "=" + status.ToString("D"))) + ";");

            while (r.Read())
            {
                rtValue.Add(this.BuildTag(r));
            }
            // The reader is closed only after the last row has been built into a Tag.
            r.Close();
            r.Dispose();

            return rtValue;
        }

        public IList<Tag> GetByEvent(string eventUId)
        {
            List<Tag> rtValue = new List<Tag>();
            // Joins through the link table, so only tags linked to this task are returned.
            SQLiteDataReader r = DAHelper.GetDataReader("select t.* from tbTag as t inner join " + TagDAL.EVENT_TAG_TB + " as e on t.UId=e." + TagDAL.ET_TAG_ID_FD + " where e." + TagDAL.ET_EVENT_ID_FD + "='" + EscapeSql(eventUId) + "';");

            while (r.Read())
            {
                rtValue.Add(this.BuildTag(r));
            }
            r.Close();
            r.Dispose();

            return rtValue;
        }

        private Tag BuildTag(SQLiteDataReader r)
        {
            // Fills fewer fields than Get: Note, Created and LastMod keep their defaults on tags
            // from GetAll and GetByEvent.
            Tag rtValue = new Tag()
            {
                Name = r[TagDAL.NAME_FD].ToString(),
                UId = r[TagDAL.UID_FD].ToString(),
                ParentId = r[TagDAL.PARENT_ID_FD].ToString(),
                Img = r[TagDAL.IMG_FD].ToString(),
                EventSum = int.Parse(r[TagDAL.EVENT_SUM_FD].ToString()),
                Status = (emTagStatus)int.Parse(r[TagDAL.STATUS_FD].ToString()),
                IsFix = (bool)r[TagDAL.IS_FIX_FD],
                TagType = (emTagType)int.Parse(r[TagDAL.TAG_TYPE_FD].ToString()),
                TagValue = r[TagDAL.TAG_VALUE_FD].ToString()
            };
            return rtValue;
        }
        #endregion


        #region -- Update / Del --------------
        /// <summary>
        /// 修改标签的名称和状态，不要用此方法修改其他属性。
        /// </summary>
        /// <param name="t">标签的实体参数，用它的属性Name、Status和LastMod。</param>
        public bool EditNameState(Tag t)
        {
            if (t == null)
            {
                return false;
            }

            NameValueCollection v = new NameValueCollection();
            v.Add(NAME_FD, DAHelper.Q(DAHelper.FilterStr(t.Name)));
            v.Add(LASTMOD_FD, DAHelper.Q(t.LastMod.ToISOString()));
            v.Add(STATUS_FD, t.Status.ToString("D"));

            // True only when ExecNonQuery returns 1; an unknown UId gives false.
            return DAHelper.ExecNonQuery(DAHelper.GetUpdateSql(TAG_TB, v, "where UId=" + DAHelper.Q(t.UId))) == 1;
        }

        public bool MergeTag(Tag tag, Tag tagTo)
        {
            // Only general tags can be merged, and the source tag must not have IsFix set;
            // otherwise nothing is written.
            if (tag.TagType != emTagType.general || tagTo.TagType != emTagType.general || tag.IsFix)
            {
                return false;
            }
            IList<string> sqls = new List<string>();

            // Children of the source are re-parented first so none point at the row deleted last;
            // a target that is itself a child of the source takes the source's parent instead.
            sqls.Add("update tbTag set ParentId=case when UId=" + DAHelper.Q(tagTo.UId) + " then (select ParentId from tbTag where UId=" + DAHelper.Q(tag.UId) + ") else " + DAHelper.Q(tagTo.UId) + " end where ParentId=" + DAHelper.Q(tag.UId) + ";");
            // Task links move to the target, so each task keeps its tag under the target's id; a
            // task linked to both keeps a single link row.
            sqls.Add("update tbEvent_Tag set TagId=" + DAHelper.Q(tagTo.UId) + " where TagId=" + DAHelper.Q(tag.UId) + ";");
            sqls.Add("delete from tbEvent_Tag where rowid not in (select min(rowid) from tbEvent_Tag group by EventId,TagId);");
            // The target's count is taken again from its links as ReSetTagEventSum counts them, so a
            // task linked to both tags is counted once.
            sqls.Add("update tbTag set EventSum=(select count(*) from tbEvent_Tag as t inner join tbEvent as e on t.EventId=e.UId where t.TagId=tbTag.UId and e.Status=" + emEventStatus.todo.ToString("D") + " and e.IsDel=0 and e.RId='') where UId=" + DAHelper.Q(tagTo.UId) + ";");
            // The source row is deleted only after all references to it have been moved.
            sqls.Add("delete from tbTag where UId=" + DAHelper.Q(tag.UId)+";");

            String msg;
            int resValue = DAHelper.ExecTranBySql(sqls, out msg);

            return resValue == 1;
        }

        /// <summary>
        /// Updates Name, Img, LastMod, Note, Status and TagValue only; ParentId, EventSum, TagType
        /// and IsFix stay as stored.
        /// </summary>
        public bool Edit(Tag t)
        {
            if (t == null)
            {
                return false;
            }

            NameValueCollection v = new NameValueCollection();
            v.Add(NAME_FD, DAHelper.Q(DAHelper.FilterStr(t.Name)));
            v.Add(IMG_FD, DAHelper.Q(t.Img));
            v.Add(LASTMOD_FD, DAHelper.Q(t.LastMod.ToISOString()));
            v.Add(NOTE_FD, DAHelper.Q(DAHelper.FilterStr(t.Note)));
            v.Add(STATUS_FD, t.Status.ToString("D"));
            v.Add(TAG_VALUE_FD, DAHelper.Q(t.TagValue));

            return DAHelper.ExecNonQuery(DAHelper.GetUpdateSql(TAG_TB, v, "where UId=" + DAHelper.Q(t.UId))) == 1;
        }

        /// <summary>
        /// 重新设置标签的父级标签。
        /// 此方法只只会修改标签的以下字段：ParentId，LastMod
        /// </summary>
        public bool ReSetParent(Tag t)
        {
            // A null tag returns false without touching the database.
            if (t == null)
            {
                return false;
            }

            NameValueCollection v = new NameValueCollection();
            v.Add(PARENT_ID_FD, DAHelper.Q(t.ParentId));
            v.Add(LASTMOD_FD, DAHelper.Q(t.LastMod.ToISOString()));

            return DAHelper.ExecNonQuery(DAHelper.GetUpdateSql(TAG_TB, v, "where UId=" + DAHelper.Q(t.UId))) == 1;
        }

        public bool Del(Tag t)
        {
            if (t == null)
            {
                return false;
            }

            IList<string> ls = new List<string>();

            // Collects statements for the tag and all descendants so they run in one ExecTranBySql
            // call.
            SetDelSql(t, ref ls);

            string msg;
            int resValue = DAHelper.ExecTranBySql(ls, out msg);

            return resValue == 1;
        }

        void SetDelSql(Tag tag, ref IList<string> ls)
        {
            // Recursion is depth first, so for a tag A with child B the order is B's links, B, A's
            // links, A; only children loaded in ChildTags are removed.
            foreach (Tag t in tag.ChildTags)
            {
                SetDelSql(t, ref ls);
            }
            // Links are deleted before the tag row; counts of other tags are not changed here.
            ls.Add("delete from tbEvent_Tag where TagId=" + DAHelper.Q(tag.UId) + ";");
            ls.Add("delete from tbTag where UId=" + DAHelper.Q(tag.UId) + ";");
        }
        #endregion

    }
}
