/*
 * Shows priority levels one to five in a grid. Each row has an icon, a label of the form "n级" and
 * a hidden column holding the bare digit, and that digit is what SelectStr reports. BindData fills
 * the rows, optionally filtered to one typed level, preselects the first row and sizes the popup
 * to fit. Next and ToHomeEnd move the selection for keyboard use, and a click records the row and
 * raises Selected. All of these read the level from cell index 2, so the column order image, name,
 * digit must stay as it is.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Selvetix.PearlTodo.WinUI.Comm;

namespace Selvetix.PearlTodo.WinUI.Controls
{
    [ToolboxItem(false)]
    [DefaultEvent("Selected")]
    public sealed class UcPriorSimplePopup : UserControl, IAutoPopup
    {
        private IContainer components;
        private DataGridView dvUser;
        private DataGridViewImageColumn colImg;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colStr;

        /// <summary>
        /// Backing delegate for the explicit accessors of the Selected event.
        /// </summary>
        private EventHandler selected;
        /// <summary>
        /// Level digit of the current row as text; it is empty when BindData produced no rows.
        /// </summary>
        private string _selectStr = string.Empty;

        public event EventHandler Selected
        {
            add { selected += value; }
            remove { selected -= value; }
        }

        public UcPriorSimplePopup()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            DataGridViewCellStyle alternatingCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle nameCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle strCellStyle = new DataGridViewCellStyle();
            this.dvUser = new DataGridView();
            this.colImg = new DataGridViewImageColumn();
            this.colName = new DataGridViewTextBoxColumn();
            this.colStr = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)this.dvUser).BeginInit();
            this.SuspendLayout();
            // 
            // dvUser
            // 
            this.dvUser.AllowUserToAddRows = false;
            this.dvUser.AllowUserToDeleteRows = false;
            this.dvUser.AllowUserToResizeColumns = false;
            this.dvUser.AllowUserToResizeRows = false;
            alternatingCellStyle.BackColor = Color.WhiteSmoke;
            this.dvUser.AlternatingRowsDefaultCellStyle = alternatingCellStyle;
            this.dvUser.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dvUser.BackgroundColor = Color.White;
            this.dvUser.BorderStyle = BorderStyle.None;
            this.dvUser.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.dvUser.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            this.dvUser.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dvUser.ColumnHeadersVisible = false;
            this.dvUser.Columns.AddRange(new DataGridViewColumn[] { this.colImg, this.colName, this.colStr });
            this.dvUser.Dock = DockStyle.Fill;
            this.dvUser.Location = new Point(0, 0);
            this.dvUser.MultiSelect = false;
            this.dvUser.Name = "dvUser";
            this.dvUser.ReadOnly = true;
            this.dvUser.RowHeadersVisible = false;
            this.dvUser.RowTemplate.Height = 23;
            this.dvUser.ScrollBars = ScrollBars.Vertical;
            this.dvUser.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dvUser.Size = new Size(66, 141);
            this.dvUser.TabIndex = 6;
            this.dvUser.CellClick += new DataGridViewCellEventHandler(this.dvUser_CellClick);
            // 
            // colImg
            // 
            this.colImg.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.colImg.FillWeight = 10.15228F;
            this.colImg.HeaderText = "Column1";
            this.colImg.ImageLayout = DataGridViewImageCellLayout.Stretch;
            this.colImg.MinimumWidth = 10;
            this.colImg.Name = "colImg";
            this.colImg.ReadOnly = true;
            this.colImg.Resizable = DataGridViewTriState.False;
            this.colImg.Width = 10;
            // 
            // colName
            // 
            this.colName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            nameCellStyle.Padding = new Padding(5, 0, 0, 0);
            this.colName.DefaultCellStyle = nameCellStyle;
            this.colName.FillWeight = 189.8477F;
            this.colName.HeaderText = "colName";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            // 
            // colStr
            // 
            this.colStr.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            strCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.colStr.DefaultCellStyle = strCellStyle;
            this.colStr.HeaderText = "colStr";
            this.colStr.MinimumWidth = 50;
            this.colStr.Name = "colStr";
            this.colStr.ReadOnly = true;
            this.colStr.Resizable = DataGridViewTriState.False;
            this.colStr.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colStr.Visible = false;
            this.colStr.Width = 50;
            // 
            // UcPriorSimplePopup
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.dvUser);
            this.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.Name = "UcPriorSimplePopup";
            this.Size = new Size(66, 141);
            ((ISupportInitialize)this.dvUser).EndInit();
            this.ResumeLayout(false);
        }

        #region IAutoPopup成员

        public string SelectStr
        {
            get { return _selectStr; }
        }

        /// <summary>
        /// 上一行或下一行
        /// </summary>
        /// <param name="n">1或-1</param>
        public void Next(int n)
        {
            int i = dvUser.Rows.Count;
            if (i < 1)
            {
                return;
            }

            int sel = dvUser.SelectedRows[0].Index;
            // Moves by one row and wraps at both ends. With five rows, stepping down from index 4
            // gives 5, which wraps to 0, and stepping up from 0 gives -1, which wraps to 4.
            sel += n;
            if (sel < 0)
                sel = i - 1;
            if (sel >= i)
                sel = 0;

            dvUser.Rows[sel].Selected = true;
            _selectStr = dvUser.Rows[sel].Cells[2].Value.ToString();
            
            // Scrolls only when the newly selected row is off screen.
            if (!dvUser.Rows[sel].Displayed)
                dvUser.FirstDisplayedScrollingRowIndex = sel;
        }
        /// <summary>
        /// Home 键和End键转到开头或结尾
        /// </summary>
        public void ToHomeEnd(bool isHome)
        {
            int i = dvUser.Rows.Count;
            if (i < 1)
            {
                return;
            }

            int sel = isHome ? 0 : i - 1;
            dvUser.Rows[sel].Selected = true;
            _selectStr = dvUser.Rows[sel].Cells[2].Value.ToString();

            if (!dvUser.Rows[sel].Displayed)
                dvUser.FirstDisplayedScrollingRowIndex = sel;
        }

        /// <summary>
        /// 绑定优先级项目
        /// </summary>
        /// <param name="key">输入的级别，为空时显示全部级别</param>
        public void BindData(string key)
        {
            dvUser.SuspendLayout();
            dvUser.Rows.Clear();

            int i;
            string s;
            for (i = 1; i < 6; i++)
            {
                s = i.ToString();

                // An empty key lists all five levels. Any other key keeps only the level whose
                // digit equals it, so "3" gives one row and "6" gives none.
                if (key != string.Empty && s != key)
                {
                    continue;
                }

                // Level i uses image i - 1 from EventHelper.LevelImgLs, so that list must hold at
                // least five images.
                dvUser.Rows.Add(new object[] { EventHelper.LevelImgLs.Images[i - 1], s + "级", s });
            }

            dvUser.ResumeLayout();
            if (dvUser.Rows.Count < 1)
            {
                // With no rows, the selection text is cleared and the popup height stays as it
                // was.
                _selectStr = string.Empty;
                return;
            }

            // 高度=记录数*23(行高)
            dvUser.Rows[0].Selected = true;
            _selectStr = dvUser.Rows[0].Cells[2].Value.ToString();
            // The height follows the 23-pixel row template. Five rows give 115, one row gives 23,
            // and the cap is 210.
            int height = dvUser.Rows.Count * 23;
            this.Height = height > Common.POPUP_MAX_HEIGHT ? Common.POPUP_MAX_HEIGHT : height;
        }

        #endregion

        private void dvUser_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (dvUser.SelectedRows.Count < 1)
            {
                return;
            }

            // Takes the level digit from the clicked row before notifying subscribers, so
            // SelectStr is current when Selected fires.
            _selectStr = dvUser.Rows[e.RowIndex].Cells[2].Value.ToString();

            if (selected != null)
            {
                selected(this, EventArgs.Empty);
            }
        }
    }
}
