/*
 * Shows tasks in a virtual-mode grid, chosen by a display term (tag, date range, search text,
 * overdue or all), and lets the user edit them through inline cells, a hover popup, a context
 * menu, drag and drop, printing and export. Setting DisTerm updates the header label and calls
 * GetData, which loads _eventLs from EventSys using the term and the toolbar's status filter.
 * BindData then sorts the list by the toolbar's order and sets the row count, and the grid pulls
 * every cell back through CellValueNeeded. Edits are saved through EventSys, whose static
 * EventDoAfter notification returns here to reload or rebind the list while keeping a selection.
 * Hovering the two right-hand columns starts timer1, which opens the action popup for that row
 * after a short delay.
 */
using Selvetix.PearlTodo.Entity;
using Selvetix.PearlTodo.Sys;
using Selvetix.PearlTodo.WinUI.Comm;
using Selvetix.PearlTodo.WinUI.Controls;
using Selvetix.PearlTodo.WinUI.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
namespace Selvetix.PearlTodo.WinUI.EventList
{
    /// <summary>
    /// 事务列表窗口，可带标题，或者无标题
    /// </summary>
    public sealed class UcEvList : UserControl
    {
        /// <summary>
        /// 事务列表窗口，可带标题，或者无标题
        /// </summary>
        public UcEvList()
        {
            // Builds and wires every child control; the static event subscriptions are made later
            // in the Load handler, not here.
            InitializeComponent();
        }

        #region 控件
        /// <summary>
        /// Container for the context menu, timer and tooltip, which are created with it as owner,
        /// so disposing it releases all three.
        /// </summary>
        private IContainer components;
        private Panel panTop;
        private Label lblName;
        private DataGridViewMy dvUser;
        private DataGridViewImageColumn dataGridViewImageColumn1;
        private DataGridViewImageColumn dataGridViewImageColumn2;
        private ContextMenuStrip cmsMain;
        private Timer timer1;
        private UcListToolScript ucListScript;
        private ToolStripMenuItem 设置提醒ToolStripMenuItem;
        private ToolTip toolTip1;
        private ToolStripMenuItem tsItmAddDesk;
        private FolderBrowserDialog fbdOut;
        private DataGridViewTextBoxColumn colEvent;
        private DataGridViewImageColumn colLev;
        private DataGridViewCheckBoxColumn colChk;
        private DataGridViewTextBoxColumn colTitle;
        private DataGridViewImageColumn colRecu;
        private DataGridViewTextBoxColumn colTime;

        /// <summary>
        /// Releases the designer container only on an explicit dispose; the static EventSys and
        /// ConfigSys subscriptions are removed separately by the Disposed handler.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid's column order sets the indexes the handlers use: 0 colEvent (hidden, holds the
        /// Event object), 1 colLev, 2 colChk, 3 colTitle, 4 colRecu, 5 colTime. Inserting or
        /// reordering columns here would shift every numeric index in CellValueNeeded, the inline
        /// edit handlers and the hover logic.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ToolStripMenuItem 显示待办ToolStripMenuItem;
            ToolStripMenuItem 显示已结束ToolStripMenuItem;
            ToolStripSeparator toolStripSeparator1;
            ToolStripMenuItem 编辑ToolStripMenuItem;
            ToolStripMenuItem 添加ToolStripMenuItem;
            ToolStripMenuItem 删除ToolStripMenuItem;
            ToolStripMenuItem tsmSetTime;
            ToolStripSeparator toolStripSeparator2;
            ToolStripMenuItem 打印ToolStripMenuItem;
            ToolStripMenuItem 导出到ExcelToolStripMenuItem;
            ToolStripMenuItem 导出到WordToolStripMenuItem;
            ToolStripMenuItem 导出到HtmlToolStripMenuItem;
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UcEvList));
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            this.tsItmAddDesk = new ToolStripMenuItem();
            this.cmsMain = new ContextMenuStrip(this.components);
            this.设置提醒ToolStripMenuItem = new ToolStripMenuItem();
            this.dataGridViewImageColumn2 = new DataGridViewImageColumn();
            this.timer1 = new Timer(this.components);
            this.dataGridViewImageColumn1 = new DataGridViewImageColumn();
            this.panTop = new Panel();
            this.ucListScript = new UcListToolScript();
            this.lblName = new Label();
            this.toolTip1 = new ToolTip(this.components);
            this.fbdOut = new FolderBrowserDialog();
            this.dvUser = new DataGridViewMy();
            this.colEvent = new DataGridViewTextBoxColumn();
            this.colLev = new DataGridViewImageColumn();
            this.colChk = new DataGridViewCheckBoxColumn();
            this.colTitle = new DataGridViewTextBoxColumn();
            this.colRecu = new DataGridViewImageColumn();
            this.colTime = new DataGridViewTextBoxColumn();
            显示待办ToolStripMenuItem = new ToolStripMenuItem();
            显示已结束ToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            编辑ToolStripMenuItem = new ToolStripMenuItem();
            添加ToolStripMenuItem = new ToolStripMenuItem();
            删除ToolStripMenuItem = new ToolStripMenuItem();
            tsmSetTime = new ToolStripMenuItem();
            toolStripSeparator2 = new ToolStripSeparator();
            打印ToolStripMenuItem = new ToolStripMenuItem();
            导出到ExcelToolStripMenuItem = new ToolStripMenuItem();
            导出到WordToolStripMenuItem = new ToolStripMenuItem();
            导出到HtmlToolStripMenuItem = new ToolStripMenuItem();
            this.cmsMain.SuspendLayout();
            this.panTop.SuspendLayout();
            ((ISupportInitialize)(this.dvUser)).BeginInit();
            this.SuspendLayout();
            // 
            // 显示待办ToolStripMenuItem
            // 
            显示待办ToolStripMenuItem.Name = "显示待办ToolStripMenuItem";
            显示待办ToolStripMenuItem.Size = new Size(142, 22);
            显示待办ToolStripMenuItem.Text = "显示待办";
            显示待办ToolStripMenuItem.Click += new EventHandler(this.显示待办ToolStripMenuItem_Click);
            // 
            // 显示已结束ToolStripMenuItem
            // 
            显示已结束ToolStripMenuItem.Name = "显示已结束ToolStripMenuItem";
            显示已结束ToolStripMenuItem.Size = new Size(142, 22);
            显示已结束ToolStripMenuItem.Text = "显示已完成";
            显示已结束ToolStripMenuItem.Click += new EventHandler(this.显示已结束ToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(139, 6);
            // 
            // 编辑ToolStripMenuItem
            // 
            编辑ToolStripMenuItem.Image = Properties.Resources.set;
            编辑ToolStripMenuItem.Name = "编辑ToolStripMenuItem";
            编辑ToolStripMenuItem.Size = new Size(142, 22);
            编辑ToolStripMenuItem.Text = "编辑";
            编辑ToolStripMenuItem.Click += new EventHandler(this.编辑ToolStripMenuItem_Click);
            // 
            // 添加ToolStripMenuItem
            // 
            添加ToolStripMenuItem.Image = Properties.Resources.add;
            添加ToolStripMenuItem.ImageScaling = ToolStripItemImageScaling.None;
            添加ToolStripMenuItem.Name = "添加ToolStripMenuItem";
            添加ToolStripMenuItem.Size = new Size(142, 22);
            添加ToolStripMenuItem.Text = "添加";
            添加ToolStripMenuItem.Click += new EventHandler(this.添加ToolStripMenuItem_Click);
            // 
            // 删除ToolStripMenuItem
            // 
            删除ToolStripMenuItem.Image = Properties.Resources.trash;
            删除ToolStripMenuItem.Name = "删除ToolStripMenuItem";
            删除ToolStripMenuItem.Size = new Size(142, 22);
            删除ToolStripMenuItem.Text = "放入回收站";
            删除ToolStripMenuItem.Click += new EventHandler(this.删除ToolStripMenuItem_Click);
            // 
            // tsmSetTime
            // 
            tsmSetTime.Image = Properties.Resources.cale;
            tsmSetTime.Name = "tsmSetTime";
            tsmSetTime.Size = new Size(142, 22);
            tsmSetTime.Text = "重新设置日期";
            tsmSetTime.Click += new EventHandler(this.重新设置日期ToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(139, 6);
            // 
            // 打印ToolStripMenuItem
            // 
            打印ToolStripMenuItem.Image = Properties.Resources.print;
            打印ToolStripMenuItem.Name = "打印ToolStripMenuItem";
            打印ToolStripMenuItem.Size = new Size(142, 22);
            打印ToolStripMenuItem.Tag = "print";
            打印ToolStripMenuItem.Text = "打印";
            打印ToolStripMenuItem.Click += new EventHandler(this.打印ToolStripMenuItem_Click);
            // 
            // 导出到ExcelToolStripMenuItem
            // 
            导出到ExcelToolStripMenuItem.Name = "导出到ExcelToolStripMenuItem";
            导出到ExcelToolStripMenuItem.Size = new Size(142, 22);
            导出到ExcelToolStripMenuItem.Tag = "excel";
            导出到ExcelToolStripMenuItem.Text = "导出到Excel";
            导出到ExcelToolStripMenuItem.Click += new EventHandler(this.打印ToolStripMenuItem_Click);
            // 
            // 导出到WordToolStripMenuItem
            // 
            导出到WordToolStripMenuItem.Name = "导出到WordToolStripMenuItem";
            导出到WordToolStripMenuItem.Size = new Size(142, 22);
            导出到WordToolStripMenuItem.Tag = "word";
            导出到WordToolStripMenuItem.Text = "导出到Word";
            导出到WordToolStripMenuItem.Click += new EventHandler(this.打印ToolStripMenuItem_Click);
            // 
            // 导出到HtmlToolStripMenuItem
            // 
            导出到HtmlToolStripMenuItem.Name = "导出到HtmlToolStripMenuItem";
            导出到HtmlToolStripMenuItem.Size = new Size(142, 22);
            导出到HtmlToolStripMenuItem.Tag = "htm";
            导出到HtmlToolStripMenuItem.Text = "导出到Html";
            导出到HtmlToolStripMenuItem.Click += new EventHandler(this.打印ToolStripMenuItem_Click);
            // 
            // tsItmAddDesk
            // 
            this.tsItmAddDesk.Image = Properties.Resources.view_list;
            this.tsItmAddDesk.Name = "tsItmAddDesk";
            this.tsItmAddDesk.Size = new Size(142, 22);
            this.tsItmAddDesk.Text = "添加桌面窗口";
            this.tsItmAddDesk.Click += new EventHandler(this.tsItmAddDesk_Click);
            // 
            // cmsMain
            // 
            this.cmsMain.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.cmsMain.Items.AddRange(new ToolStripItem[] {
            添加ToolStripMenuItem,
            编辑ToolStripMenuItem,
            删除ToolStripMenuItem,
            tsmSetTime,
            this.设置提醒ToolStripMenuItem,
            toolStripSeparator1,
            显示待办ToolStripMenuItem,
            显示已结束ToolStripMenuItem,
            this.tsItmAddDesk,
            toolStripSeparator2,
            打印ToolStripMenuItem,
            导出到ExcelToolStripMenuItem,
            导出到WordToolStripMenuItem,
            导出到HtmlToolStripMenuItem});
            this.cmsMain.Name = "cmsMain";
            this.cmsMain.Size = new Size(143, 280);
            // 
            // 设置提醒ToolStripMenuItem
            // 
            this.设置提醒ToolStripMenuItem.Image = Properties.Resources.stock_alarm32;
            this.设置提醒ToolStripMenuItem.Name = "设置提醒ToolStripMenuItem";
            this.设置提醒ToolStripMenuItem.Size = new Size(142, 22);
            this.设置提醒ToolStripMenuItem.Text = "设置提醒";
            this.设置提醒ToolStripMenuItem.Click += new EventHandler(this.设置提醒ToolStripMenuItem_Click);
            // 
            // dataGridViewImageColumn2
            // 
            this.dataGridViewImageColumn2.Name = "dataGridViewImageColumn2";
            // 
            // timer1
            // 
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewImageColumn1.FillWeight = 5F;
            this.dataGridViewImageColumn1.HeaderText = "";
            this.dataGridViewImageColumn1.Image = Properties.Resources.lev1;
            this.dataGridViewImageColumn1.ImageLayout = DataGridViewImageCellLayout.Stretch;
            this.dataGridViewImageColumn1.MinimumWidth = 3;
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.ReadOnly = true;
            this.dataGridViewImageColumn1.Resizable = DataGridViewTriState.False;
            this.dataGridViewImageColumn1.Width = 5;
            // 
            // panTop
            // 
            this.panTop.BackgroundImage = Properties.Resources.bg1;
            this.panTop.Controls.Add(this.ucListScript);
            this.panTop.Controls.Add(this.lblName);
            this.panTop.Cursor = Cursors.Default;
            this.panTop.Dock = DockStyle.Top;
            this.panTop.Location = new Point(0, 0);
            this.panTop.Name = "panTop";
            this.panTop.Size = new Size(487, 25);
            this.panTop.TabIndex = 1;
            // 
            // ucListScript
            // 
            this.ucListScript.DisPrintBtn = true;
            this.ucListScript.DisStatus = emEventStatus.todo;
            this.ucListScript.DisStatusBtn = true;
            this.ucListScript.Dock = DockStyle.Right;
            this.ucListScript.EnterStatusBtn = true;
            this.ucListScript.Location = new Point(264, 0);
            this.ucListScript.Name = "ucListScript";
            this.ucListScript.OrderDesc = UcListToolScript.emOrderDesc.asc;
            this.ucListScript.OrderField = UcListToolScript.emOrderField.startTime;
            this.ucListScript.Size = new Size(223, 25);
            this.ucListScript.TabIndex = 1;
            this.ucListScript.OrderChanged += new EventHandler(this.ucListScript_OrderChanged);
            this.ucListScript.DisStatusChanged += new EventHandler(this.ucListScript_DisStatusChanged);
            this.ucListScript.PrintOutClick += new EventHandler(this.ucListScript_PrintOutClick);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new Point(8, 8);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(53, 12);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "ListName";
            // 
            // fbdOut
            // 
            this.fbdOut.Description = "选择保存目录";
            // 
            // dvUser
            // 
            this.dvUser.AllowDrop = true;
            this.dvUser.AllowUserToAddRows = false;
            this.dvUser.AllowUserToDeleteRows = false;
            this.dvUser.AllowUserToOrderColumns = true;
            this.dvUser.AllowUserToResizeColumns = false;
            this.dvUser.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = Color.FromArgb(250, 250, 250);
            this.dvUser.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dvUser.BackgroundColor = Color.White;
            this.dvUser.BorderStyle = BorderStyle.None;
            this.dvUser.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            this.dvUser.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = Color.FromArgb(228, 228, 228);
            dataGridViewCellStyle2.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            dataGridViewCellStyle2.Padding = new Padding(2, 3, 2, 2);
            this.dvUser.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dvUser.ColumnHeadersHeight = 20;
            this.dvUser.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dvUser.ColumnHeadersVisible = false;
            this.dvUser.Columns.AddRange(new DataGridViewColumn[] {
            this.colEvent,
            this.colLev,
            this.colChk,
            this.colTitle,
            this.colRecu,
            this.colTime});
            this.dvUser.ContextMenuStrip = this.cmsMain;
            this.dvUser.Dock = DockStyle.Fill;
            this.dvUser.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dvUser.GridColor = Color.Gainsboro;
            this.dvUser.Location = new Point(0, 25);
            this.dvUser.MultiSelect = false;
            this.dvUser.Name = "dvUser";
            this.dvUser.RowHeadersVisible = false;
            this.dvUser.RowTemplate.Height = 30;
            this.dvUser.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dvUser.Size = new Size(487, 125);
            this.dvUser.TabIndex = 2;
            this.dvUser.VirtualMode = true;
            this.dvUser.CellContentClick += new DataGridViewCellEventHandler(this.dvUser_CellContentClick);
            this.dvUser.CellDoubleClick += new DataGridViewCellEventHandler(this.dvUser_CellDoubleClick);
            this.dvUser.CellMouseEnter += new DataGridViewCellEventHandler(this.dvUser_CellMouseEnter);
            this.dvUser.CellMouseLeave += new DataGridViewCellEventHandler(this.dvUser_CellMouseLeave);
            this.dvUser.CellMouseMove += new DataGridViewCellMouseEventHandler(this.dvUser_CellMouseMove);
            this.dvUser.CellValueChanged += new DataGridViewCellEventHandler(this.dvUser_CellValueChanged);
            this.dvUser.CellValueNeeded += new DataGridViewCellValueEventHandler(this.dvUser_CellValueNeeded);
            this.dvUser.DragDrop += new DragEventHandler(this.dvUser_DragDrop);
            this.dvUser.DragEnter += new DragEventHandler(this.dvUser_DragEnter);
            this.dvUser.DragOver += new DragEventHandler(this.dvUser_DragOver);
            this.dvUser.KeyDown += new KeyEventHandler(this.dvUser_KeyDown);
            // 
            // colEvent
            // 
            this.colEvent.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.colEvent.HeaderText = "Event";
            this.colEvent.Name = "colEvent";
            this.colEvent.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colEvent.Visible = false;
            // 
            // colLev
            // 
            this.colLev.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.colLev.FillWeight = 3F;
            this.colLev.HeaderText = "Lev";
            this.colLev.Image = Properties.Resources.lev1;
            this.colLev.ImageLayout = DataGridViewImageCellLayout.Stretch;
            this.colLev.MinimumWidth = 3;
            this.colLev.Name = "colLev";
            this.colLev.ReadOnly = true;
            this.colLev.Resizable = DataGridViewTriState.False;
            this.colLev.Width = 3;
            // 
            // colChk
            // 
            this.colChk.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.colChk.FillWeight = 20F;
            this.colChk.HeaderText = "完成";
            this.colChk.MinimumWidth = 20;
            this.colChk.Name = "colChk";
            this.colChk.Resizable = DataGridViewTriState.False;
            this.colChk.Width = 20;
            // 
            // colTitle
            // 
            this.colTitle.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colTitle.HeaderText = "事务";
            this.colTitle.Name = "colTitle";
            this.colTitle.Resizable = DataGridViewTriState.False;
            this.colTitle.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colRecu
            // 
            this.colRecu.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.NullValue = resources.GetObject("dataGridViewCellStyle3.NullValue");
            dataGridViewCellStyle3.Padding = new Padding(0, 2, 0, 0);
            this.colRecu.DefaultCellStyle = dataGridViewCellStyle3;
            this.colRecu.FillWeight = 10F;
            this.colRecu.HeaderText = "colRecu";
            this.colRecu.MinimumWidth = 10;
            this.colRecu.Name = "colRecu";
            this.colRecu.ReadOnly = true;
            this.colRecu.Resizable = DataGridViewTriState.False;
            this.colRecu.Width = 10;
            // 
            // colTime
            // 
            this.colTime.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.NullValue = null;
            this.colTime.DefaultCellStyle = dataGridViewCellStyle4;
            this.colTime.FillWeight = 75F;
            this.colTime.HeaderText = "起始时间";
            this.colTime.MinimumWidth = 75;
            this.colTime.Name = "colTime";
            this.colTime.ReadOnly = true;
            this.colTime.Resizable = DataGridViewTriState.False;
            this.colTime.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colTime.Width = 75;
            // 
            // UcEvList
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.dvUser);
            this.Controls.Add(this.panTop);
            this.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.Name = "UcEvList";
            this.Size = new Size(487, 150);
            this.Load += new EventHandler(this.UcEvList_Load);
            this.cmsMain.ResumeLayout(false);
            this.panTop.ResumeLayout(false);
            this.panTop.PerformLayout();
            ((ISupportInitialize)(this.dvUser)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
        
        #region 用于级别列

        /// <summary>
        /// Created lazily on the first ShowDropDown and reused for every row afterwards; only the
        /// popup's CurrEvent changes between shows.
        /// </summary>
        ucEventDoPopup _doPopup;
        AutoPopupControlHost _host;

        /// <summary>
        /// Row and column of the cell under the mouse for the hover popup, with -1 meaning none;
        /// timer1_Tick reads them to decide whether to open the popup.
        /// </summary>
        int rowIdx = -1,colIdx=-1;

        #endregion
        #region 变量
        /// <summary>
        /// Current display term; while it is null, GetData does nothing and the grid keeps whatever
        /// it showed before.
        /// </summary>
        EventListDisTerm _disTerm;
        /// <summary>
        /// Backing list for the virtual grid; after BindData sorts it, list index equals row index,
        /// and CellValueNeeded relies on that.
        /// </summary>
        IList<Event> _eventLs;

        #endregion
        #region 生命周期
        /// <summary>
        /// Subscribes to static events. Each subscription is matched in UcEvList_Disposed, because
        /// a static event keeps a reference to this control until it is removed.
        /// </summary>
        private void UcEvList_Load(object sender, EventArgs e)
        {
            this.Disposed += new EventHandler(UcEvList_Disposed);
            EventSys.EventDoAfter += EventSys_EventDoAfter;
            // Week-start and time-zone changes share one handler, and both simply reload the list.
            ConfigSys.WeekOneDayChanged += ConfigSys_TimeZoneChanged;
            ConfigSys.TimeZoneChanged += ConfigSys_TimeZoneChanged;
        }
        private void UcEvList_Disposed(object sender, EventArgs e)
        {
            EventSys.EventDoAfter -= EventSys_EventDoAfter;
            ConfigSys.WeekOneDayChanged -= ConfigSys_TimeZoneChanged;
            ConfigSys.TimeZoneChanged -= ConfigSys_TimeZoneChanged;
        }
        #endregion
        #region 属性


        /// <summary>
        /// Reloads with no event to reselect, so the current row is cleared.
        /// </summary>
        private void ConfigSys_TimeZoneChanged(object sender, EventArgs e)
        {
           
            GetData();
            
             
             
        }
        /// <summary>
        /// 是否显示标签标题
        /// </summary>
        public bool DisTitle
        {
            // The WinForms Visible getter also returns false while the control or any parent is
            // hidden, so DisTitle can read false before the list is shown, even after it has been
            // set to true.
            get { return lblName.Visible; }
            // Shows or hides the title label, print button, "add desktop window" menu item and
            // recurrence column together.
            set { 
                lblName.Visible =value;
                ucListScript.DisPrintBtn = value;
                tsItmAddDesk.Visible = value;
                dvUser.Columns["colRecu"].Visible = value;
            }
        }
        /// <summary>
        /// 显示项
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal EventListDisTerm DisTerm
        {
            get { return _disTerm; }
            // Resets the tooltip and re-enables the status toggle before branching, so a previous
            // term's tooltip or disabled toggle does not carry over to the new one.
            set
            {
                _disTerm = value;
                ucListScript.EnterStatusBtn = true;
                toolTip1.SetToolTip(lblName, "");
                // A null term clears the label and returns before GetData, so the grid is not
                // reloaded.
                if (value == null) 
                {
                    lblName.Text = ""; return; 
                }
                switch (_disTerm.DisType)
                {
                    case emEventDisType.Tag:
                        // For tag views the term must hold a Tag object. A null tag shows a
                        // message and returns without loading any data.
                        Tag t = (Tag)_disTerm.Term;
                        if (t == null)
                        {
                            DisMsg("此标签不存在"); return;
                        }

                        lblName.Text = "标签：" + t.FullName;
                        // Tooltips for date and compound tags are built only while the title is
                        // visible.
                        if (DisTitle)
                        {
                            switch (t.TagType)
                            {
                               
                                case emTagType.date:
                                    DateTime[] dt;
                                    // Parses the tag value into a start and an end date, which are
                                    // shown on two lines in the tooltip.
                                    TagSys.ParseTagDateValue(t.TagValue, out dt);
                                    toolTip1.SetToolTip(lblName, "时间标签:\r\n"+dt[0].ToShortDateStr() + "  " + dt[1].ToShortDateStr());
                                    break;
                                case emTagType.complex:
                                    bool isAnd;
                                    // A compound tag yields two tags plus isAnd, which picks the
                                    // "and" or "or" wording between their names; when it returns
                                    // null, no tooltip is set.
                                    var tss = TagSys.GetCompTagTags(t,out  isAnd);
                                    if (tss != null)
                                    {
                                        toolTip1.SetToolTip(lblName, "组合标签:\r\n" + tss[0].Name +    (isAnd?" [并且] ":" [或者] ")+tss[1].Name);
                                    }
                                    break;
                            }
                        }
                        break;
                    case emEventDisType.Search:
                        lblName.Text = "搜索：" + _disTerm.Term.ToString();
                        break;
                    case emEventDisType.Date:
                        // A date term is the string "start&end". The end is pushed to the last
                        // second of its day and then shown date-only, so the label shows the end
                        // day itself.
                        string[] ss = _disTerm.Term.ToString().Split('&');
                        lblName.Text = "日期：" + DateTime.Parse(ss[0]).Date.ToShortDateStr() + " 至 " + DateTime.Parse(ss[1]).Date.AddDays(1).AddSeconds(-1).ToShortDateStr();
                        break;
                    case emEventDisType.OutTime:
                        lblName.Text = "超期待办";
                        // The overdue view turns off the status toggle because GetOutTimeTodo
                        // takes no status filter.
                        ucListScript.EnterStatusBtn = false;
                        break;
                    case emEventDisType.AllEvent:
                        lblName.Text = "所有事务";
                        break;
                }
                GetData();
            }
        }

        #endregion
        #region 生命周期
        /// <summary>
        /// 手动接控件
        /// </summary>
        public void DisposeControl()
        {
            // Dispose(true) on a component raises Disposed, which runs UcEvList_Disposed and drops
            // the static subscriptions.
            this.Dispose(true);
        }
        #endregion
        #region 读取事务列到Evnets并排序
        /// <summary>
        /// 读取事务数据
        /// </summary>
        private void GetData(Event selectEvent=null)
        {
            // Nothing is displayed yet, so the grid is left untouched.
            if (_disTerm == null)
                return;
            // A title still in edit is committed against the list it was typed in, before the
            // rows are rebuilt from a new one.
            dvUser.EndEdit();

            switch (_disTerm.DisType)
            {
                case emEventDisType.Tag:
                    _eventLs = EventSys.GetByTag((Tag)_disTerm.Term, ucListScript.DisStatus);
                    break;
                case emEventDisType.Date:
                    // Makes the range inclusive of both days: start day D1 and end day D2 become
                    // D1 00:00:00 through D2 23:59:59.
                    string[] s = _disTerm.Term.ToString().Split('&');
                    _eventLs = EventSys.GetByDate(DateTime.Parse(s[0]).Date, DateTime.Parse(s[1]).Date.AddDays(1).AddSeconds(-1), ucListScript.DisStatus);
                    break;
                case emEventDisType.Search://搜索
                    _eventLs = new EventSys().GetBySearch(_disTerm.Term.ToString(),ucListScript.DisStatus, false);
                    break;
                case emEventDisType.OutTime:
                    // Overdue items are measured against the current time and ignore the toolbar's
                    // status filter.
                    _eventLs = new EventSys().GetOutTimeTodo(DateTime.Now);
                    break;
                case emEventDisType.AllEvent:
                    _eventLs = new EventSys().GetAll(ucListScript.DisStatus);
                    break;
            }
          
            // Sorting happens inside BindData, not here.
            BindData(selectEvent);
        }
        /// <summary>
        /// Replaces _eventLs with a newly sorted List. OrderBy is stable, so events with equal keys
        /// keep the order EventSys returned them in. An unknown order field throws.
        /// </summary>
        private void GetOrderList()
        {
            if (_eventLs == null)
                return;
            bool isAsc = ucListScript.OrderDesc == UcListToolScript.emOrderDesc.asc;
            switch (ucListScript.OrderField)
            {
                case UcListToolScript.emOrderField.Summary:
                    _eventLs = isAsc ? _eventLs.OrderBy(a => a.Summary).ToList() : _eventLs.OrderByDescending(a => a.Summary).ToList();
                    break;
                case UcListToolScript.emOrderField.startTime:
                    _eventLs = isAsc ? _eventLs.OrderBy(a => a.DTStart).ToList() : _eventLs.OrderByDescending(a => a.DTStart).ToList();
                    break;
                case UcListToolScript.emOrderField.endTime:
                    _eventLs = isAsc ? _eventLs.OrderBy(a => a.DTEnd).ToList() : _eventLs.OrderByDescending(a => a.DTEnd).ToList();
                    break;
                case UcListToolScript.emOrderField.level:
                    _eventLs = isAsc ? _eventLs.OrderBy(a => a.Priority).ToList() : _eventLs.OrderByDescending(a => a.Priority).ToList();
                    break;
                case UcListToolScript.emOrderField.completeTime:
                    _eventLs = isAsc ? _eventLs.OrderBy(a => a.Completed).ToList() : _eventLs.OrderByDescending(a => a.Completed).ToList();
                    break;
                default:
                    throw new Exception("not exist the emOrderFilder class");
                   
            }
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="selectEvent">选中的事务</param>
        private void BindData(Event selectEvent)
        {
            // Clears rows first, so a null list leaves an empty grid rather than stale rows.
            dvUser.Rows.Clear();
            if (_eventLs == null)
                return;
            //排序
            GetOrderList();
            // In virtual mode, setting RowCount creates rows whose values are fetched lazily
            // through CellValueNeeded, so the list must already be sorted at this point.
            dvUser.RowCount = _eventLs.Count;
            if (selectEvent == null)
            {
                dvUser.CurrentCell= null;
                return;
            }
            // The reloaded list holds new objects, so the event is matched by both UId and Rid
            // rather than by reference; if nothing matches, no row is selected.
            Event e = _eventLs.FirstOrDefault(a => a.UId == selectEvent.UId && a.Rid == selectEvent.Rid);
            int selectIndex = _eventLs.IndexOf(e);
            if (selectIndex == -1)
            {
                dvUser.CurrentCell= null;
                return;
            }
            // With full-row selection, making a cell in the row current selects the whole row and
            // scrolls it into view.
            dvUser.CurrentCell = dvUser.Rows[selectIndex].Cells["colChk"];
          
        }
        #region 虚表绑定
        /// <summary>
        /// Supplies each cell on demand from _eventLs by column index; a row index beyond the list
        /// leaves the cell empty.
        /// </summary>
        private void dvUser_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            int rowIndex = e.RowIndex;
            if (_eventLs.Count <= rowIndex)
                return;
            Event ev = _eventLs[rowIndex];
            switch (e.ColumnIndex)
            {
                case 0://事务
                    e.Value = ev;
                    break;
                case 1:
                    // Priority is 1-based and indexes the level image list, so priority 1 shows
                    // image 0; the value must lie between 1 and the image count.
                    e.Value = EventHelper.LevelImgLs.Images[ev.Priority - 1];
                    break;
                case 2://选择
                    e.Value = ev.Status == emEventStatus.finish;//true:表示Checked
                    break;
                case 3://主题
                    e.Value = ev.Summary;
                    // Completed tasks get the finished style on the title cell.
                    if (ev.Status == emEventStatus.finish)
                        dvUser.SetDvCellStyleFinish(rowIndex, 3);
                    break;
                case 4:
                    e.Value = EventHelper.GetRecuImg(ev);//重复标志
                    break;
                case 5:
                    e.Value = EventHelper.GetDtStartStr(ev);
                    // An overdue task's start time is drawn in tomato.
                    if (ev.IsTimeout())
                    {
                        dvUser.SetDvCellForeColor(rowIndex, 5, Color.Tomato);
                    }
               
                    break;
            }   
        }
        #endregion
        #endregion
        #region 工具栏操作
        /// <summary>
        /// The status filter is applied in the EventSys query, so a status change needs a full
        /// reload from EventSys.
        /// </summary>
        private void ucListScript_DisStatusChanged(object sender, EventArgs e)
        {
            GetData();
            BindData(null);
        }


        /// <summary>
        /// Only the sort order changed, so the loaded list is re-sorted and rebound without
        /// querying again.
        /// </summary>
        private void ucListScript_OrderChanged(object sender, EventArgs e)
        {
            BindData(null);
        }
        private void SetStatusBtn(emEventStatus t)
        {
            ucListScript.DisStatus = t;
        }

        #endregion
        #region 编辑
        /// <summary>
        /// 级别事件处理
        /// </summary>
        private void _doPopup_EventDo(EventDoArgs arg)
        {
            // Closes the popup and arms popupStop with a timer tick. The next tick sees popupStop,
            // shows nothing and clears it, and a CellMouseEnter in the meantime also consumes it,
            // so the popup does not reopen right after an action.
            ClosePopup();
            popupStop = true;
            timer1.Interval = 200;
            timer1.Start();
             

            switch (arg.handleType)
            {

                case emEventDoType.toRecycle:
                    // Del acts on the selected row, which timer1_Tick set to the hovered row
                    // before the popup opened.
                    Del();
                    break;
                case emEventDoType.edit:
                    Edit(arg.theEvent);
                    break;
                case emEventDoType.setLev:
                    SetLev(arg.theEvent);
                    break;
                case emEventDoType.setTime:
                    SetTime(arg.theEvent);
                    break;
                case emEventDoType.setAlarm:
                    SetAlarm(arg.theEvent);
                    break;
                  

            }
           

        }

        /// <summary>
        /// Add, edit, time change and recycle can move an event or remove it from the view, so the
        /// list is reloaded and the affected event reselected. Field-only changes are rebound
        /// keeping the selected row position and the scroll offset.
        /// </summary>
        private void EventSys_EventDoAfter(EventDoArgs arg)
        {
            switch (arg.handleType)
            {
                case emEventDoType.add:
                case emEventDoType.edit:
                case emEventDoType.setTime:
                case emEventDoType.toRecycle:
                case emEventDoType.revert:
                    GetData(arg.theEvent);
                    break;
                case emEventDoType.setCompleted:
                case emEventDoType.SetStatus:
                case emEventDoType.setSummary:
                case emEventDoType.AddTag:
                case emEventDoType.setLev:
                    BindNowSelected();
                    break;

            }
        }
        /// <summary>
        /// Saves the priority through EventSys and reports the outcome; the grid refresh arrives
        /// through EventDoAfter.
        /// </summary>
        private void SetLev(Event ev)
        {
            if (new EventSys().SetLev(ev))
            {
                DisMsg("设置级别成功");
            }
            else
            {
                DisMsg("设置级别失败");
            }
        }
        /// <summary>
        /// A non-recurring task opens the edit form straight away with range all. A recurring task
        /// first asks which occurrences to edit, and cancelling that dialog aborts the edit. An
        /// open inline title edit is ended first, so the reload after saving cannot commit it.
        /// </summary>
        private void Edit(Event ev)
        {
            dvUser.EndEdit();
            if (ev.RecuType == emEventRecuType.noRecu)
            {
                new FrmEdit(ev, emEventDoRange.all, this.FindForm()).Show();
            }
            else
            {
                FrmDoRangeSelect fe = new FrmDoRangeSelect(ev, emEventDoType.edit);
                if (fe.ShowDialog() != DialogResult.OK)
                    return;
                new FrmEdit(ev,fe.DoRange,this.FindForm()).Show();
            }
        }
        /// <summary>
        /// Shows the message over the form that hosts this control.
        /// </summary>
        private void DisMsg(string msg)
        {
            Common.DisFrmMsg(msg,this.FindForm());
        }
        /// <summary>
        /// With no selected row this does nothing. Recurring tasks ask for a range first, and
        /// cancelling keeps the task. The list refresh comes from EventDoAfter with toRecycle.
        /// </summary>
        private void Del()
        {
            if (dvUser.SelectedRows.Count < 1)
                return;
            Event ev = (Event)dvUser.SelectedRows[0].Cells["colEvent"].Value;
            emEventDoRange dr = emEventDoRange.all;
            if (ev.RecuType != emEventRecuType.noRecu)
            {
                FrmDoRangeSelect fe = new FrmDoRangeSelect(ev, emEventDoType.toRecycle);
                if (fe.ShowDialog() != DialogResult.OK)
                    return;
                dr = fe.DoRange;

            }
          
            bool result=    new EventSys().ToRecycle(ev, dr);
            if (result)
                DisMsg("事务放入回收站");
            else
                DisMsg("删除失败！");
           
        }
        /// <summary>
        /// Edits the selected row whichever cell was double-clicked.
        /// </summary>
        private void dvUser_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
              if (dvUser.SelectedRows.Count < 1)
                return;
            Event ev = (Event)dvUser.SelectedRows[0].Cells["colEvent"].Value;
            Edit(ev);
        }
        /// <summary>
        /// 绑定正在选中的事务
        /// </summary>
        private void BindNowSelected()
        {
            // Captures the selected index and first visible row before GetData clears the grid,
            // then restores both by position. If the new order moved the event, the same position,
            // not the same event, stays selected.
            int selectIndex = dvUser.SelectedRows.Count > 0 ? dvUser.SelectedRows[0].Index : -1;
            int s = dvUser.FirstDisplayedScrollingRowIndex;
            GetData();
            if(s>0 &&dvUser.Rows.Count>s)
                dvUser.FirstDisplayedScrollingRowIndex = s;
            //重新当前选中
            if (selectIndex >-1 && dvUser.Rows.Count > selectIndex)
                dvUser.CurrentCell= dvUser.Rows[selectIndex].Cells["colChk"];
        }
        #region 内联编辑

        /// <summary>
        /// 设置事务主题
        /// </summary>
        /// <param name="ev"></param> 
        private void SetSummary(Event ev)
        {
            // Saves the title already written into ev by the inline edit and reports the result.
            if (new EventSys().SetSummary(ev))
            {
                DisMsg("设置标题成功");
            }
            else
            {
                DisMsg("设置标题失败");
            }
        }
        /// <summary>
        /// Saves the completion state read from the check box and reports the result; the grid
        /// refreshes through EventDoAfter.
        /// </summary>
        private void SetCompleted(Event ev,bool isCompleted)
        {
            if (new EventSys().SetCompleted(ev, isCompleted))
            {
                DisMsg("设置完成成功");
            }
            else
            {
                DisMsg("设置完成失败");
            }

        }
        /// <summary>
        /// 设置时间
        /// </summary>
        /// <param name="ev"></param>
        private void SetTime(Event ev)
        {
            // The dialog saves the new time itself; this method only reports success when the
            // dialog returns OK.
            FrmSetTime fTime = new FrmSetTime(ev);
            if (fTime.ShowDialog(this) == DialogResult.OK)
            {
                DisMsg("设置时间成功");
            }

        }
        /// <summary>
        /// 设置提醒
        /// </summary>
        /// <param name="ev"></param>
        private void SetAlarm(Event ev)
        {
            // The alarm dialog saves itself; cancelling shows no message.
            FrmSetAlarm fAlarm = new FrmSetAlarm(ev);
            if (fAlarm.ShowDialog(this) == DialogResult.OK)
            {
                DisMsg("设置提醒成功");
            }
        }
        #endregion

        #endregion
        #region 手动实现鼠标或者点击触发代码

        /// <summary>
        /// 内联编辑，有记录触发
        /// </summary>
        private void dvUser_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only title edits (column 3) are handled.
            if (e.RowIndex < 0 || e.ColumnIndex != 3)
                return;

            // Reads the trimmed edited text, so "  Call back " is compared as "Call back".
            string s = dvUser.Rows[e.RowIndex].Cells[3].EditedFormattedValue.ToString().Trim();
            Event ev = (Event)dvUser.Rows[e.RowIndex].Cells[0].Value;
            // Empty or unchanged text puts the stored summary back and saves nothing.
            if (s == string.Empty || s == ev.Summary)
            {
               dvUser.Rows[e.RowIndex].Cells[3].Value=ev.Summary;
                return;
            }
            // The summary is written into the event before the edit is committed and saved.
            ev.Summary = s;
            dvUser.EndEdit();
            // Saved after the grid has finished the key or click that ended the edit, since the
            // save rebuilds the rows under it.
            BeginInvoke(new MethodInvoker(() => SetSummary(ev)));
        }
        /// <summary>
        /// 内联编辑，单记录触发
        /// </summary>
        private void dvUser_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only clicks on the completion check box (column 2) are handled.
            if (e.RowIndex < 0 || e.ColumnIndex != 2)
                return;
            Event ev = (Event)dvUser.Rows[e.RowIndex].Cells[0].Value;
            // At content-click time the new check state is not yet committed to the cell, so
            // EditedFormattedValue holds it rather than Value.
            bool b = (bool)dvUser.Rows[e.RowIndex].Cells[2].EditedFormattedValue;
            SetCompleted(ev, b);
           
        }
      
        #region 级别列事件处理

        /// <summary>
        /// 鼠标进入
        /// </summary>
        private void dvUser_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            // The column is recorded before the filter below, so timer1_Tick and _doPopup_MouseOut
            // always know whether the pointer is over columns 4 and up.
            colIdx = e.ColumnIndex;
           
            // The popup is offered only for the recurrence and time columns (4 and up), and the
            // timer is not restarted for a row already being tracked.
            if ( e.ColumnIndex <4  || e.RowIndex == rowIdx)
                return;
            // A pending popupStop from a popup action is consumed here, and this entry does not
            // start the timer.
            if (popupStop)
            {
                popupStop = false;
                return;
            }
            rowIdx = e.RowIndex;
           

            // The popup appears only if the pointer is still there 200 ms later.
            timer1.Interval = 200;
            timer1.Start();
        }
        /// <summary>
        /// 鼠标移出
        /// </summary>
        private void dvUser_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            // Leaving a cell cancels any pending popup, so sweeping the mouse across rows opens
            // nothing.
            rowIdx = -1;
            colIdx = -1;
            timer1.Stop();
        }
        /// <summary>
        ///删除事务
        /// </summary>
        private void dvUser_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Delete key is marked handled; every other key passes through to the grid's
            // default handling.
            e.Handled = true;
            switch (e.KeyCode)
            {
                case Keys.Delete:
                    Del();
                    break;
                default:
                    e.Handled = false;
                    return;
                    
            }
        }
        /// <summary>
        /// One-shot flag set after a popup action; the next CellMouseEnter or timer tick clears it
        /// without opening the popup.
        /// </summary>
        bool popupStop;
      
        /// <summary>
        /// 时钟
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Opens the popup only if the pointer still rests on column 4 or higher of a row.
            // Making cell 2 current selects the whole row, so later menu actions and Del apply to
            // it. The popup is anchored to the recurrence cell, and the timer then stops.
            if (rowIdx != -1 && colIdx >= 4 && !popupStop)
            {
                dvUser.CurrentCell = dvUser.Rows[rowIdx].Cells[2];
              ShowDropDown((Event)dvUser.Rows[rowIdx].Cells[0].Value, dvUser.GetCellDisplayRectangle(4, rowIdx, false));
                timer1.Stop();
            }

            // Runs on every tick, so a tick that opened nothing still clears the flag.
            popupStop = false;
        }
        /// <summary>
        /// 显示级别面板
        /// </summary>
        private void ShowDropDown(Event e, Rectangle r)
        {
            // Nothing is shown in the designer or for a row without an event.
            if (this.DesignMode||e==null )
                return;

            // The host is created once and attached to the grid. It opens without taking focus and
            // never closes by itself; closing happens only through _doPopup_MouseOut or
            // ClosePopup.
            if (_doPopup == null)
            {
                _doPopup = new ucEventDoPopup();
                _doPopup.MouseOut += new EventHandler(_doPopup_MouseOut);
                _doPopup.EventDoSelected += new EventDoHandler(_doPopup_EventDo);
                _host = new AutoPopupControlHost(this.dvUser);
                _host.SetPopupControl(_doPopup);
                _host.OpenFocused = false;
                _host.AutoClose = false;
                _host.BorderColor = Color.Gainsboro;
            }
            _doPopup.CurrEvent = e;
           _host.Show(r);
            // Returns focus to the grid so keys such as Delete still reach dvUser_KeyDown while
            // the popup is open.
            dvUser.Focus();
          
        }
        /// <summary>
        /// 鼠标移出
        /// </summary>
        void _doPopup_MouseOut(object sender, EventArgs e)
        {
            // When the mouse leaves the popup, it closes only if the pointer is now over a column
            // below 4, so it stays open while the pointer rests on the recurrence or time cell.
            if (colIdx<4)
                ClosePopup();
        }
        /// <summary>
        /// 关闭级别面板
        /// </summary>
        private void ClosePopup()
        {
            if (_host != null && _host.Visible)
                _host.Close();
        }
        #endregion


        #endregion
        #region  右键菜单事件处理
     
       /// <summary>
       /// Menu edit, reset-date and alarm actions all target the first selected row and do nothing
       /// when no row is selected.
       /// </summary>
       private void 编辑ToolStripMenuItem_Click(object sender, EventArgs e)
       {
          if (dvUser.SelectedRows.Count < 1)
               return;
           Event ev = (Event)dvUser.SelectedRows[0].Cells["colEvent"].Value;
            Edit(ev);
        }

        private void 显示待办ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetStatusBtn(  emEventStatus.todo);
        }

        private void 显示已结束ToolStripMenuItem_Click(object sender, EventArgs e)
        {
              SetStatusBtn( emEventStatus.finish);
        }
        private void 重新设置日期ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dvUser.SelectedRows.Count < 1)
                return;
            Event ev = (Event)dvUser.SelectedRows[0].Cells["colEvent"].Value;
            SetTime(ev);
        }

        private void 删除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Del();
        }

        /// <summary>
        /// A new task is prefilled with the current tag only when the list shows a tag view;
        /// otherwise no tag is passed.
        /// </summary>
        private void 添加ToolStripMenuItem_Click(object sender, EventArgs e)
        {
             (new FrmAdd("", DisTerm == null || DisTerm.DisType != emEventDisType.Tag ? null : (Tag)DisTerm.Term, null)).Show();
        }
        private void 设置提醒ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dvUser.SelectedRows.Count < 1)
                return;
            Event ev = (Event)dvUser.SelectedRows[0].Cells["colEvent"].Value;
            SetAlarm(ev);
        }

       
        #endregion
        
        #region 拖放标签和右键菜单相关
        private void dvUser_DragEnter(object sender, DragEventArgs e)
        {
            // Only ordinary tags are accepted as drops. Any other data or tag type shows the
            // no-drop cursor, and GetData returns null when the data holds no Tag.
            Tag t = (Tag)e.Data.GetData(typeof(Tag));
            if (t == null || t.TagType != emTagType.general)
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            e.Effect = e.AllowedEffect;
        }
        /// <summary>
        /// While a tag is dragged, the row under the cursor becomes current to show where it will
        /// land; e.X and e.Y are screen coordinates.
        /// </summary>
        private void dvUser_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetData(typeof(Tag)) == null)
                return;
            int rowIndex = GetRowFromPoint(e.X, e.Y);
            if (rowIndex < 0)
                return;
            dvUser.CurrentCell = dvUser.Rows[rowIndex].Cells[2];
        }
        private void dvUser_DragDrop(object sender, DragEventArgs e)
        {
            // KeyState includes modifier keys, so a drop made while Shift, Ctrl or Alt is held is
            // ignored.
            if (e.KeyState > 0)
                return;
            Tag t = (Tag)e.Data.GetData(typeof(Tag));
            if (t == null)
                return;
            int rowIndex = GetRowFromPoint(e.X, e.Y);
            if (rowIndex < 0)
                return;
            string s = "";
            // Maps EventAddTag's result codes to messages; any other code shows nothing. On
            // success, the list refreshes through EventDoAfter with AddTag.
            switch (new TagSys().EventAddTag((Event)dvUser.Rows[rowIndex].Cells[0].Value, t, true))
            {

                case 0:
                     s= "添加标签失败";
                    break;
                case 1:
                    s = "添加标签成功";
                    break;
                case -2:
                     s = "只能添加普通类标签";
                    break;
                case -3:
                      s = "此事务已有此标签";
                    break;
            }
            if(s!=string.Empty)
                DisMsg(s);
            
        }

        /// <summary>
        /// Scans rows linearly for the one whose on-screen rectangle contains the screen point.
        /// Rows that are not displayed get an empty rectangle and never match, so the result is -1
        /// when the point is off every visible row.
        /// </summary>
        private int GetRowFromPoint(int x, int y)
        {
            for (int i = 0; i < dvUser.RowCount; i++)
            {
                Rectangle rec = dvUser.GetRowDisplayRectangle(i, false);
                if (dvUser.RectangleToScreen(rec).Contains(x, y))
                    return i;
            }
            return -1;

        }

        private void dvUser_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A left-button move starts dragging the row's Event. A cell in edit mode is skipped
            // so the title text can still be selected, and DoDragDrop blocks until the drag ends.
            if (e.Clicks < 2 && e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (e.RowIndex<0)
                    return;
                if (dvUser.Rows[e.RowIndex].Cells[e.ColumnIndex].IsInEditMode)
                    return;

                dvUser.DoDragDrop((Event)dvUser.Rows[e.RowIndex].Cells[0].Value, DragDropEffects.All);
            }
        }
        #endregion

       

        #region 最下面的工具条事件处理
        /// <summary>
        /// 添加到桌面窗口
        /// </summary>
       
        private void tsItmAddDesk_Click(object sender, EventArgs e)
        {
            // Builds the desktop window key from the term: a tag view stores the tag's UId, other
            // views the term's string. The name defaults to the tag label, and an unknown type
            // adds nothing.
            emEventDisType type = _disTerm.DisType;
            string val =_disTerm.Term.ToString();
            string name="标签";
            switch (_disTerm.DisType)
            {
                case emEventDisType.Tag:
                    val = ((Tag)_disTerm.Term).UId;
                    break;
                case emEventDisType.Date:
                    name = "日期";
                    break;
                case emEventDisType.Search:
                    name = "搜索";
                    break;
                case emEventDisType.OutTime:
                    name = "超时待办";
                    break;
                case emEventDisType.AllEvent:
                    name = "所有事务";
                    break;
                default:
                    return;
            }
            new WinUIConfig().AddDeskWin(this.FindForm(), val, name, type);
        }
        
        /// <summary>
        /// Maps the toolbar's print or export choice to printing or a file extension, the same
        /// mapping the context menu uses through item Tag strings.
        /// </summary>
        void ucListScript_PrintOutClick(object sender, EventArgs e)
        {
           
            switch (ucListScript.PrintOutType)
            {
                case UcListToolScript.emPrintOutType.print:
                    ToPrint();
                    break;
                case UcListToolScript.emPrintOutType.excel:
                    OutFile("xls");
                    break;
                case UcListToolScript.emPrintOutType.htm:
                    OutFile("html");
                    break;
                case UcListToolScript.emPrintOutType.word:
                    OutFile("doc");
                    break;

            }

        }
        /// <summary>
        /// 导出到文件
        /// </summary>
        /// <param name="ext">扩展名，不带点。比如xls</param>
        private void OutFile(string ext)
        {
              // The user picks a folder; cancelling exports nothing. The grid is rendered to HTML
              // under the title label, then written to the chosen folder under a timestamped name.
              // On failure, msg holds the reason shown to the user.
              if (this.fbdOut.ShowDialog() != DialogResult.OK)
                        return;
                    string filename= GetOutFileName()+"."+ext;
                    string msg;
                    Common com = new  Common();
                    
                    if (com.OutFile(fbdOut.SelectedPath + "\\" +filename, com.GetHtml(this.lblName.Text, dvUser), out msg))
                          {
                        DisMsg("导出成功");
                              }
                                   else
                        {
                         DisMsg("导出失败：" + msg);
                        }
            
        }
        /// <summary>
        /// 在浏览器中打印
        /// </summary>
        private void ToPrint()
        {
            // Renders the same HTML as the exports and hands it to the browser for printing.
            Common c = new Common();
            c.ToBrowser(GetOutFileName(), c.GetHtml(this.lblName.Text, dvUser));


        }
        /// <summary>
        /// File names combine the product name, a fixed label and the current time, so repeated
        /// exports normally get distinct names.
        /// </summary>
        private string GetOutFileName()
        {
          return this.ProductName + "事务列表" + DateTime.Now.ToString("yyyyMMdd-HHmms");
        }


       

        private void 打印ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Dispatches on the Tag strings set on the menu items in InitializeComponent; an
            // unknown Tag does nothing.
            switch (((ToolStripMenuItem)sender).Tag.ToString())
            {
                case "print":
                    this.ToPrint();
                    break;
                case "excel":
                    OutFile("xls");
                    break;
                case "htm":
                    OutFile("html");
                    break;
                case "word":
                    OutFile("doc");
                    break;
                
               

            }
           
        }
        #endregion
    }
}
