/*
 * Review of a past period. The user picks a period from TagHelper.GetReviewTime, whose relative
 * date code TagSys.ParseTagDateValue turns into a range, which events to review (completed, ended
 * or started in that range) and, if wanted, a tag. EventSys.GetBySpecificDate gives the events of
 * the range; a chosen tag keeps only those EventSys.GetByTagForSpecificTime also returns. The
 * events are listed like the event list shows them, with their tags, times and their number. The
 * form is created anew each time the main window shows it, so Load fills the choices and lists
 * the first period.
 */
using Selvetix.PearlTodo.Entity;
using Selvetix.PearlTodo.Sys;
using Selvetix.PearlTodo.WinUI.Comm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Selvetix.PearlTodo.WinUI.EventList
{
    /// <summary>
    /// 回顾、总结
    /// </summary>
    public partial class FrmReview : Form
    {
        /// <summary>
        /// 统计时间，每项为 {名称, 相对时间}，与 cbxTime 的项同序
        /// </summary>
        readonly IList<string[]> _reviewTime = new TagHelper().GetReviewTime();
        /// <summary>
        /// 与 cbxRange 的项同序：已完成、已结束、已开始
        /// </summary>
        static readonly emEventSelectTimeRange[] _ranges = { emEventSelectTimeRange.complete, emEventSelectTimeRange.end, emEventSelectTimeRange.start };

        public FrmReview()
        {
            InitializeComponent();
        }

        private void FrmReview_Load(object sender, EventArgs e)
        {
            foreach (string[] item in _reviewTime)
            {
                cbxTime.Items.Add(item[0]);
            }
            // Item 0 stands for no tag; the others are full names, found again by GetByFullName.
            cbxTag.Items.Add("所有标签");
            AddTagItems(TagSys.TagAllCache);
            cbxTime.SelectedIndex = 0;
            cbxRange.SelectedIndex = 0;
            cbxTag.SelectedIndex = 0;
            // Wired after the first selections, so the list is read once here.
            cbxTime.SelectedIndexChanged += new EventHandler(cbx_SelectedIndexChanged);
            cbxRange.SelectedIndexChanged += new EventHandler(cbx_SelectedIndexChanged);
            cbxTag.SelectedIndexChanged += new EventHandler(cbx_SelectedIndexChanged);
            BindData();
        }

        private void AddTagItems(Tag t)
        {
            foreach (Tag item in t.ChildTags)
            {
                cbxTag.Items.Add(item.FullName);
                AddTagItems(item);
            }
        }

        private void cbx_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindData();
        }

        #region 读取事务
        /// <summary>
        /// 某段时间内完成、结束或开始的事务，t 不为 null 时只留该标签的事务
        /// </summary>
        /// <param name="timeValue">相对时间，如 "R:0d+0d"</param>
        private static IList<Event> GetEvents(string timeValue, emEventSelectTimeRange range, Tag t)
        {
            DateTime[] d;
            TagSys.ParseTagDateValue(timeValue, out d);
            IList<Event> ls = EventSys.GetBySpecificDate(d[0], d[1], range);
            if (t == null)
                return ls;
            return ls.Intersect(EventSys.GetByTagForSpecificTime(t, range), new EventEqualityComparer()).ToList();
        }

        /// <summary>
        /// 按所选条件绑定列表和个数
        /// </summary>
        private void BindData()
        {
            Tag t = cbxTag.SelectedIndex == 0 ? null : TagSys.GetByFullName(cbxTag.Text, TagSys.TagAllCache);
            IList<Event> ls = GetEvents(_reviewTime[cbxTime.SelectedIndex][1], _ranges[cbxRange.SelectedIndex], t);
            TagSys tagSys = new TagSys();
            dvEvent.Rows.Clear();
            // Start time ascending, the event list's default order.
            foreach (Event ev in ls.OrderBy(a => a.DTStart))
            {
                string tags = string.Join(" ", tagSys.GetByEvent(ev.UId).Select(a => a.FullName));
                int i = dvEvent.Rows.Add(EventHelper.LevelImgLs.Images[ev.Priority - 1], ev.Status == emEventStatus.finish, ev.Summary, tags,
                    EventHelper.GetDtStartStr(ev), EventHelper.GetDateStr(ev.DTEnd), EventHelper.GetDateStr(ev.Completed));
                if (ev.Status == emEventStatus.finish)
                    dvEvent.SetDvCellStyleFinish(i, 2);
            }
            dvEvent.CurrentCell = null;
            lblCount.Text = "共 " + ls.Count + " 项";
        }
        #endregion
    }
}
