/*
 * Tag selections and calendar ranges reach the task list as an EventListDisTerm assigned to
 * ucEvList.DisTerm. Load binds both tag lists and sizes the right splitter to the calendar. It
 * then picks a start view: the Inbox tag for the first three starts, counted in settings, and the
 * calendar's current range after that. SetList lets other code switch views by a string and a
 * display type. Time, search and week views also clear the quick-entry box's default start and
 * tag; tag views leave them as they are.
 */
using Selvetix.PearlTodo.Entity;
using Selvetix.PearlTodo.Sys;
using Selvetix.PearlTodo.WinUI.Comm;
using Selvetix.PearlTodo.WinUI.Controls;
using Selvetix.PearlTodo.WinUI.Properties;
using System;
using System.Windows.Forms;

namespace Selvetix.PearlTodo.WinUI.EventList
{
    public partial class FrmEventMain : Form
    {
        public FrmEventMain()
        {
            InitializeComponent();
        }

        private void FrmEventMain_Load(object sender, EventArgs e)
        {
            this.tagLsGtd.BindTag();
            this.tagListUser.BindTag();
            // The right panel is made as wide as the calendar, and 2 covers SplitterWidth; a width
            // of 789 and a calendar of 187 give 600.
            spcRight.SplitterDistance = spcRight.Width - mth.Width - 2;

            //前几次启动时选中收集箱
            if (Settings.Default.StartOne < 3)
            {
                // Stored values 0, 1 and 2 select the Inbox and are saved as 1, 2 and 3, so from
                // the fourth start on the else branch runs.
                int i = Settings.Default.StartOne;
                Settings.Default.StartOne = ++i;
                Settings.Default.Save();
                this.tagListUser.SelectedTag = TagSys.GetFromCache(TagSys.INBOX_ID);
            }
            else
            {
                // The null arguments are never read, because the handler takes the range from mth
                // itself.
                this.mth_DateChange(null, null);
            }
        }

        /// <summary>
        /// 设置显示列表
        /// </summary>
        internal void SetList(string s, emEventDisType t)
        {
            // For Tag, s is a cache key; for Date, s must have the "start&end" form built in
            // mth_DateChange. Any other type leaves the list unchanged.
            switch (t)
            {
                case emEventDisType.Tag:
                    this.SetTagList(TagSys.GetFromCache(s));
                    break;
                case emEventDisType.Search:
                    this.SetSearchList(s);
                    break;
                case emEventDisType.Date:
                    this.SetTimeList(s);
                    break;
                case emEventDisType.CurWeek:
                case emEventDisType.SelWeek:
                case emEventDisType.OutTime:
                case emEventDisType.AllEvent:
                    this.SetEvList(t);
                    break;
                default:
                    break;
            }
        }

        private void tagLsGtd_AfterSelect(object sender, EventArgs e)
        {
            this.SetTagList(this.tagLsGtd.SelectedTag);
        }

        private void tagListUser_AfterSelect(object sender, EventArgs e)
        {
            this.SetTagList(this.tagListUser.SelectedTag);
        }

        private void mth_DateChange(object sender, DateRangeEventArgs e)
        {
            // Both ends are joined with '&' to form the Date term.
            string dtStr = this.mth.SelectionStart.ToISOString() + "&" + this.mth.SelectionEnd.ToISOString();
            this.SetTimeList(dtStr);
        }

        private void SetTagList(Tag t)
        {
            WinUIConfig.ClearSearch();
            EventListDisTerm edt = new EventListDisTerm();
            edt.DisType = emEventDisType.Tag;
            edt.Term = t;
            this.ucEvList.DisTerm = edt;
        }

        private void SetTimeList(string dateStr)
        {
            WinUIConfig.ClearSearch();
            EventListDisTerm edt = new EventListDisTerm();
            edt.DisType = emEventDisType.Date;
            edt.Term = dateStr;
            this.ucEvList.DisTerm = edt;
            this.txtEvent.DefDTStart = null;
            this.txtEvent.DefTag = null;
        }

        private void SetSearchList(string key)
        {
            // An empty key returns early and keeps the current list; a null key is not caught
            // here.
            if (key == string.Empty) return;
            EventListDisTerm edt = new EventListDisTerm();
            edt.DisType = emEventDisType.Search;
            edt.Term = key;
            this.ucEvList.DisTerm = edt;

            //清除添加框标签
            this.txtEvent.DefDTStart = null;
            this.txtEvent.DefTag = null;
        }

        private void SetEvList(emEventDisType type)
        {
            EventListDisTerm edt = new EventListDisTerm();
            edt.DisType = type;
            // The week, overdue and all views carry an empty term, since the type alone selects
            // the rows.
            edt.Term = "";
            this.ucEvList.DisTerm = edt;

            //清除添加框标签
            this.txtEvent.DefDTStart = null;
            this.txtEvent.DefTag = null;
        }

        private void txtEvent_BtnClick(object sender, EventArgs e)
        {
            txtEvent.OpenAddFrm();
        }

        private void FrmEventMain_Shown(object sender, EventArgs e)
        {
            // Focus is set on Shown, after Load, so typing goes straight to the quick-entry box.
            txtEvent.Focus();
        }
    }
}
