/*
 * A suggestion list for tags. BindData fills the grid with every tag whose full name contains the
 * typed key. The owner moves through the list with Next and ToHomeEnd and reads the chosen text
 * from SelectStr. Each of these calls selects a row and copies its hidden second column into
 * _selectStr, so SelectStr always follows the highlighted row. Clicking a row also updates
 * SelectStr and raises Selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Selvetix.PearlTodo.Sys;
using Selvetix.PearlTodo.Entity;
using System.ComponentModel;
using Selvetix.PearlTodo.WinUI.Comm;

namespace Selvetix.PearlTodo.WinUI.Controls
{
    [ToolboxItem(false)]
    [DefaultEvent("Selected")]
    public sealed partial class UcTagSimplePopup : UserControl, IAutoPopup
    {
        public UcTagSimplePopup()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Empty when nothing matches.
        /// </summary>
        string _selectStr = "";

        public event EventHandler Selected;

        public string SelectStr
        {
            get { return _selectStr; }
        }

        public void Next(int n)
        {
            int count = dvUser.Rows.Count;
            if (count < 1)
                return;
            // Expects a selected row; BindData selects the first row whenever it adds any.
            int idx = dvUser.SelectedRows[0].Index;
            idx += n;
            // Wraps at both ends: with 3 rows, Next(1) from index 2 goes to 0, and Next(-1) from
            // index 0 goes to 2.
            if (idx < 0)
                idx = count - 1;
            if (idx >= count)
                idx = 0;

            dvUser.Rows[idx].Selected = true;
            // Cells[1] is the hidden colStr column; both columns hold the same full name.
            _selectStr = dvUser.Rows[idx].Cells[1].Value.ToString();
            if (!dvUser.Rows[idx].Displayed)
                dvUser.FirstDisplayedScrollingRowIndex = idx;
        }

        public void ToHomeEnd(bool isHome)
        {
            int count = dvUser.Rows.Count;
            if (count < 1)
                return;
            int idx = isHome ? 0 : count - 1;
            dvUser.Rows[idx].Selected = true;
            _selectStr = dvUser.Rows[idx].Cells[1].Value.ToString();
            if (!dvUser.Rows[idx].Displayed)
                dvUser.FirstDisplayedScrollingRowIndex = idx;
        }

        public void BindData(string key)
        {
            dvUser.SuspendLayout();
            dvUser.Rows.Clear();
            // key must not be null. Matching ignores case because both the key and the names are
            // lowercased.
            BindTag(TagSys.TagAllCache.ChildTags, key.ToLower());
            dvUser.ResumeLayout();
            if (dvUser.Rows.Count < 1)
            {
                _selectStr = "";
            }
            else
            {
                dvUser.Rows[0].Cells[0].Selected = true;
                _selectStr = dvUser.Rows[0].Cells[1].Value.ToString();
            }

            // Rows are 23 pixels high, and the popup stops growing at 210. For example, 4 rows
            // give 92, while 10 rows give 230, which is cut to 210 and the grid scrolls. No rows
            // give a height of 0.
            int h = dvUser.Rows.Count * 23;
            this.Height = h > Common.POPUP_MAX_HEIGHT ? Common.POPUP_MAX_HEIGHT : h;

        }

        void BindTag(IList<Tag> ls, string key)
        {
            // Each level is sorted by Name and walked depth first, so children follow their
            // parent. Children are searched even when the parent itself does not match.
            var q = ls.OrderBy(a => a.Name);
            foreach (var t in q)
            {
                // Tags of type EventInviteForUser are never listed.
                if (t.FullName.ToLower().Contains(key) && t.TagType != emTagType.EventInviteForUser)
                    dvUser.Rows.Add(new object[] { t.FullName, t.FullName });
                BindTag(t.ChildTags, key);
            }
        }

        private void dvUser_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (dvUser.SelectedRows.Count < 1)
                return;
            _selectStr = dvUser.Rows[e.RowIndex].Cells[1].Value.ToString();
            if (this.Selected != null)
                this.Selected(this, EventArgs.Empty);
        }
    }
}
