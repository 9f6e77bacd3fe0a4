/*
 * The recycle bin. It lists the recycled tasks from EventSys.GetRecy, one line per task: the
 * recycled occurrences of a repeating series share one line, which shows the first start and the
 * last end. The selected lines can be restored (ReDel) or, after a confirmation, deleted for good
 * (Del), and the whole bin can be emptied after a confirmation (ClearRecy). Each action reloads
 * the list; the main window follows through EventSys.EventDoAfter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Selvetix.PearlTodo.Entity;
using Selvetix.PearlTodo.Sys;
using Selvetix.PearlTodo.WinUI.Comm;

namespace Selvetix.PearlTodo.WinUI
{
    /// <summary>
    /// 回收站
    /// </summary>
    public class FrmRecy : Form
    {
        public FrmRecy()
        {
            InitializeComponent();
        }

        private void FrmRecy_Load(object sender, EventArgs e)
        {
            BindData();
        }

        #region 数据

        /// <summary>
        /// 绑定回收站事务，同一循环事务只列一行
        /// </summary>
        private void BindData()
        {
            // BeginUpdate and EndUpdate hold back repainting while every line is removed and added
            // again.
            lvRecy.BeginUpdate();
            lvRecy.Items.Clear();
            // Rows that share a UId fall into one group and become one line; a single event is a
            // group of one, and an empty bin gives an empty list.
            foreach (var evGroup in new EventSys().GetRecy().GroupBy(ev => ev.UId))
            {
                // A group from GroupBy is never empty, so evLs[0] exists. Sorting by DTStart makes
                // it the earliest occurrence: with starts on the 3rd, 1st and 2nd, the line shows
                // the 1st's start and the end of the occurrence that starts on the 3rd.
                List<Event> evLs = evGroup.OrderBy(ev => ev.DTStart).ToList();
                Event first = evLs[0];
                ListViewItem item = new ListViewItem(new string[] { first.Summary, first.Priority + "级", EventHelper.GetDateStr(first.DTStart), EventHelper.GetDateStr(evLs[evLs.Count - 1].DTEnd) });
                // The Tag keeps every occurrence of the line, not only the one shown, so restore
                // and delete act on all of them.
                item.Tag = evLs;
                lvRecy.Items.Add(item);
            }
            lvRecy.EndUpdate();
        }

        /// <summary>
        /// 选中行的事务；循环事务的原始数据也在回收站时放在最前，
        /// 恢复时先恢复它，删除时它带走整个循环事务和标签关联
        /// </summary>
        private IList<Event> GetSelectedEvents()
        {
            List<Event> ls = new List<Event>();
            foreach (ListViewItem item in lvRecy.SelectedItems)
            {
                List<Event> evLs = (List<Event>)item.Tag;
                // Only the first occurrence's RecuType is checked; the whole group shares one UId.
                if (evLs[0].RecuType == emEventRecuType.evRecu)
                {
                    // The row read by UId is added only if it exists and is itself in the bin. It
                    // goes ahead of its occurrences, so ReDel and Del handle it first.
                    Event meta = new EventSys().Get(evLs[0].UId, "");
                    if (meta != null && meta.IsDel)
                        ls.Add(meta);
                }
                ls.AddRange(evLs);
            }
            return ls;
        }

        #endregion

        #region 按钮

        private void btnReDel_Click(object sender, EventArgs e)
        {
            IList<Event> ls = GetSelectedEvents();
            // With nothing selected, nothing happens and no message is shown.
            if (ls.Count == 0) return;
            if (!new EventSys().ReDel(ls))
                Common.DisFrmMsg("恢复失败，请稍后再试", this);
            // The list is reloaded whether or not ReDel succeeded, so it shows what is left in the
            // bin.
            BindData();
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            IList<Event> ls = GetSelectedEvents();
            if (ls.Count == 0) return;
            // Any answer other than OK returns before anything is deleted.
            if (MessageBoxMy.MsgBoxMy(this, "将彻底删除选中的事务，不可恢复。确定删除？", false) != DialogResult.OK) return;
            if (!new EventSys().Del(ls))
                Common.DisFrmMsg("删除失败，请稍后再试", this);
            BindData();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // Emptying needs no selection; it covers every row in the bin.
            if (MessageBoxMy.MsgBoxMy(this, "将彻底删除回收站中的所有事务，不可恢复。确定清空？", false) != DialogResult.OK) return;
            if (!new EventSys().ClearRecy())
                Common.DisFrmMsg("清空失败，请稍后再试", this);
            BindData();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // btnClose is also the CancelButton, so Esc closes the window the same way.
            Close();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private ListView lvRecy;
        private Button btnReDel;
        private Button btnDel;
        private Button btnClear;
        private Button btnClose;

        private void InitializeComponent()
        {
            this.lvRecy = new ListView();
            this.btnReDel = new Button();
            this.btnDel = new Button();
            this.btnClear = new Button();
            this.btnClose = new Button();
            ColumnHeader colTitle = new ColumnHeader();
            ColumnHeader colLev = new ColumnHeader();
            ColumnHeader colStart = new ColumnHeader();
            ColumnHeader colEnd = new ColumnHeader();
            this.SuspendLayout();
            // 
            // lvRecy
            // 
            this.lvRecy.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvRecy.Columns.AddRange(new ColumnHeader[] { colTitle, colLev, colStart, colEnd });
            this.lvRecy.FullRowSelect = true;
            this.lvRecy.HideSelection = false;
            this.lvRecy.Location = new System.Drawing.Point(12, 12);
            this.lvRecy.Name = "lvRecy";
            this.lvRecy.Size = new System.Drawing.Size(496, 300);
            this.lvRecy.TabIndex = 0;
            this.lvRecy.View = View.Details;
            colTitle.Text = "标题";
            colTitle.Width = 230;
            colLev.Text = "级别";
            colLev.Width = 50;
            colStart.Text = "开始";
            colStart.Width = 100;
            colEnd.Text = "截止";
            colEnd.Width = 100;
            // 
            // btnReDel
            // 
            this.btnReDel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnReDel.Location = new System.Drawing.Point(12, 322);
            this.btnReDel.Name = "btnReDel";
            this.btnReDel.Size = new System.Drawing.Size(75, 23);
            this.btnReDel.TabIndex = 1;
            this.btnReDel.Text = "恢复&R";
            this.btnReDel.UseVisualStyleBackColor = true;
            this.btnReDel.Click += new EventHandler(this.btnReDel_Click);
            // 
            // btnDel
            // 
            this.btnDel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnDel.Location = new System.Drawing.Point(93, 322);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(75, 23);
            this.btnDel.TabIndex = 2;
            this.btnDel.Text = "删除&D";
            this.btnDel.UseVisualStyleBackColor = true;
            this.btnDel.Click += new EventHandler(this.btnDel_Click);
            // 
            // btnClear
            // 
            this.btnClear.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnClear.Location = new System.Drawing.Point(174, 322);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(100, 23);
            this.btnClear.TabIndex = 3;
            this.btnClear.Text = "清空回收站&C";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new EventHandler(this.btnClear_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(433, 322);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "关 闭";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // FrmRecy
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(520, 357);
            this.Controls.Add(this.lvRecy);
            this.Controls.Add(this.btnReDel);
            this.Controls.Add(this.btnDel);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnClose);
            this.Font = new System.Drawing.Font("宋体", 9F);
            this.MinimizeBox = false;
            this.Name = "FrmRecy";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "回收站";
            this.Load += new EventHandler(this.FrmRecy_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
