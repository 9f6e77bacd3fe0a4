/*
 * Builds the application's main window: a top bar of fixed screen buttons and search, a second
 * strip of user-arranged shortcut buttons, and a fill panel for whichever inner screen is loaded.
 * Loading reads the saved size and place from app settings, rebuilds the shortcut strip from
 * ConfigSys.ToolBtnConfig and subscribes to static tag, event and time-zone notifications, which
 * are dropped again on disposal. Shortcut buttons carry their ToolBtnDeskWinConfig in Tag, and
 * every change to them (tag edits, drag reordering, drag-off removal) is written back to
 * ConfigSys.ToolBtnConfig in strip order. Closing by the user either hides to the tray or runs
 * Exit, which saves layout, unregisters hotkeys and ends the application.
 */
namespace Selvetix.PearlTodo.WinUI
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Selvetix.PearlTodo.Sys;
    using Selvetix.PearlTodo.WinUI.Admin;
    using System.Configuration;
    using System.Drawing;
    using Selvetix.PearlTodo.WinUI.Comm;
    using System.Collections.Specialized;
    using Selvetix.PearlTodo.WinUI.EventList;
    using Selvetix.PearlTodo.Entity;
    using Selvetix.PearlTodo.WinUI.Events;
    using System.Diagnostics;
    using Selvetix.PearlTodo.WinUI.Controls;
    using Selvetix.PearlTodo.WinUI.Properties;

    public sealed class FrmMain : Form
    {
        #region 窗体设计器生成的代码

        /// <summary>
        /// Owns the tray icon and its context menu, so disposing it in Dispose also removes them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private BtnTextbox txtSearch;
        /// <summary>
        /// Items 0 and 1 are always the fixed tsbtnEventAll and tsbtnTodo buttons; every item from
        /// index 2 on is a shortcut built by BuildToolBtn, and several loops below rely on this
        /// split.
        /// </summary>
        private ToolStripEx tsTool;
        /// <summary>
        /// Its text and colour are rewritten by SetOutTimeBtn to show the current overdue count.
        /// </summary>
        private ToolStripButton tsbtnTodo;
        /// <summary>
        /// Fill-docked host area below the two top strips; it is internal so other classes in the
        /// assembly can reach it.
        /// </summary>
        internal Panel panMain;
        private NotifyIcon nfiMain;
        private ContextMenuStrip cmsNfi;
        private ToolStripButton tsbtnExit;
        private ToolStripButton tsbtnEventAll;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, not from the finalizer
            // path.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides layout, this wiring matters: each screen button's Tag holds the full type name
        /// that tsbtnMenu_Click passes to SetFrm; the 1x1 label's "&amp;S" mnemonic moves focus to
        /// the next control in tab order, txtSearch, giving the Alt+S shown in its tooltip; and
        /// tsTool has AllowDrop set so the drag handlers fire.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ToolStripMenuItem 显示主窗口ToolStripMenuItem;
            ToolStripSeparator toolStripSeparator1;
            ToolStripMenuItem 关闭程序ToolStripMenuItem;
            ToolStripMenuItem 添加事务ToolStripMenuItem;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.panMain = new Panel();
            this.nfiMain = new NotifyIcon(this.components);
            this.cmsNfi = new ContextMenuStrip(this.components);
            this.tsTool = new ToolStripEx();
            this.tsbtnEventAll = new ToolStripButton();
            this.tsbtnTodo = new ToolStripButton();
            this.txtSearch = new BtnTextbox();
            this.tsbtnExit = new ToolStripButton();
            显示主窗口ToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            关闭程序ToolStripMenuItem = new ToolStripMenuItem();
            添加事务ToolStripMenuItem = new ToolStripMenuItem();
            PanelMoveFrm panTopTool = new PanelMoveFrm();
            PanelMoveFrm panTop = new PanelMoveFrm();
            Label label1 = new Label();
            LinkLabel lnkYj = new LinkLabel();
            ToolStripEx tsMain = new ToolStripEx();
            ToolStripButton tsbtnEvent = new ToolStripButton();
            ToolStripButton tsbtnReView = new ToolStripButton();
            ToolStripButton tsbtnBak = new ToolStripButton();
            ToolStripButton tsbtnSet = new ToolStripButton();
            ToolStripButton tsbtnAdd = new ToolStripButton();
            ToolStripButton tsbtnRecy = new ToolStripButton();
            ToolStripSplitButton tsbtnHelp = new ToolStripSplitButton();
            ToolStripMenuItem 关于我们ToolStripMenuItem = new ToolStripMenuItem();
            this.cmsNfi.SuspendLayout();
            panTopTool.SuspendLayout();
            this.tsTool.SuspendLayout();
            panTop.SuspendLayout();
            tsMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // 显示主窗口ToolStripMenuItem
            // 
            显示主窗口ToolStripMenuItem.Name = "显示主窗口ToolStripMenuItem";
            显示主窗口ToolStripMenuItem.Size = new Size(202, 22);
            显示主窗口ToolStripMenuItem.Text = "显示主窗口  Ctrl+D";
            显示主窗口ToolStripMenuItem.Click += new EventHandler(this.ShowMainToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(199, 6);
            // 
            // 关闭程序ToolStripMenuItem
            // 
            关闭程序ToolStripMenuItem.Name = "关闭程序ToolStripMenuItem";
            关闭程序ToolStripMenuItem.Size = new Size(202, 22);
            关闭程序ToolStripMenuItem.Text = "退出";
            关闭程序ToolStripMenuItem.Click += new EventHandler(this.tsbtnExit_Click);
            // 
            // 添加事务ToolStripMenuItem
            // 
            添加事务ToolStripMenuItem.Name = "添加事务ToolStripMenuItem";
            添加事务ToolStripMenuItem.Size = new Size(202, 22);
            添加事务ToolStripMenuItem.Text = "添加事务    Ctrl+Alt+N";
            添加事务ToolStripMenuItem.Click += new EventHandler(this.tsbtnAdd_Click);
            // 
            // panMain
            // 
            this.panMain.Dock = DockStyle.Fill;
            this.panMain.Location = new Point(1, 51);
            this.panMain.Name = "panMain";
            this.panMain.Size = new Size(920, 382);
            this.panMain.TabIndex = 1;
            // 
            // nfiMain
            // 
            this.nfiMain.ContextMenuStrip = this.cmsNfi;
            this.nfiMain.Icon = (Icon)resources.GetObject("nfiMain.Icon");
            this.nfiMain.Visible = true;
            this.nfiMain.MouseClick += new MouseEventHandler(this.nfiMain_MouseClick);
            // 
            // cmsNfi
            // 
            this.cmsNfi.Font = new Font("宋体", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.cmsNfi.Items.AddRange(new ToolStripItem[] { 添加事务ToolStripMenuItem, 显示主窗口ToolStripMenuItem, toolStripSeparator1, 关闭程序ToolStripMenuItem });
            this.cmsNfi.Name = "cmsNfi";
            this.cmsNfi.Size = new Size(203, 76);
            // 
            // panTopTool
            // 
            panTopTool.Controls.Add(this.tsTool);
            panTopTool.Dock = DockStyle.Top;
            panTopTool.Location = new Point(1, 26);
            panTopTool.Name = "panTopTool";
            panTopTool.Size = new Size(920, 25);
            panTopTool.TabIndex = 0;
            // 
            // tsTool
            // 
            this.tsTool.AllowDrop = true;
            this.tsTool.BackColor = Color.Transparent;
            this.tsTool.ClickThrough = true;
            this.tsTool.Dock = DockStyle.Fill;
            this.tsTool.Font = new Font("宋体", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.tsTool.GripStyle = ToolStripGripStyle.Hidden;
            this.tsTool.Items.AddRange(new ToolStripItem[] { this.tsbtnEventAll, this.tsbtnTodo });
            this.tsTool.Location = new Point(0, 0);
            this.tsTool.Name = "tsTool";
            this.tsTool.Size = new Size(920, 25);
            this.tsTool.TabIndex = 3;
            this.tsTool.Text = "toolStrip1";
            this.tsTool.DragDrop += new DragEventHandler(this.tsTool_DragDrop);
            this.tsTool.DragEnter += new DragEventHandler(this.tsTool_DragEnter);
            this.tsTool.DragOver += new DragEventHandler(this.tsTool_DragOver);
            this.tsTool.DragLeave += new EventHandler(this.tsTool_DragLeave);
            // 
            // tsbtnEventAll
            // 
            this.tsbtnEventAll.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsbtnEventAll.Image = (Image)resources.GetObject("tsbtnEventAll.Image");
            this.tsbtnEventAll.ImageTransparentColor = Color.Magenta;
            this.tsbtnEventAll.Margin = new Padding(10, 1, 0, 2);
            this.tsbtnEventAll.Name = "tsbtnEventAll";
            this.tsbtnEventAll.Size = new Size(57, 22);
            this.tsbtnEventAll.Text = "所有事务";
            this.tsbtnEventAll.Click += new EventHandler(this.tsbtnEventAll_Click);
            // 
            // tsbtnTodo
            // 
            this.tsbtnTodo.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsbtnTodo.ForeColor = Color.OrangeRed;
            this.tsbtnTodo.Image = (Image)resources.GetObject("tsbtnTodo.Image");
            this.tsbtnTodo.ImageTransparentColor = Color.Magenta;
            this.tsbtnTodo.Name = "tsbtnTodo";
            this.tsbtnTodo.Size = new Size(69, 22);
            this.tsbtnTodo.Text = "超期待办 0";
            this.tsbtnTodo.Click += new EventHandler(this.tsbtnTodo_Click);
            // 
            // panTop
            // 
            panTop.BackgroundImageLayout = ImageLayout.Stretch;
            panTop.Controls.Add(label1);
            panTop.Controls.Add(lnkYj);
            panTop.Controls.Add(this.txtSearch);
            panTop.Controls.Add(tsMain);
            panTop.Dock = DockStyle.Top;
            panTop.Location = new Point(1, 1);
            panTop.Name = "panTop";
            panTop.Size = new Size(920, 25);
            panTop.TabIndex = 0;
            // 
            // label1
            // 
            label1.Location = new Point(485, 0);
            label1.Name = "label1";
            label1.Size = new Size(1, 1);
            label1.TabIndex = 1;
            label1.Text = "&S";
            // 
            // lnkYj
            // 
            lnkYj.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lnkYj.AutoSize = true;
            lnkYj.Font = new Font("宋体", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            lnkYj.Location = new Point(853, 7);
            lnkYj.Name = "lnkYj";
            lnkYj.Size = new Size(65, 12);
            lnkYj.TabIndex = 3;
            lnkYj.TabStop = true;
            lnkYj.Text = "意见与建议";
            lnkYj.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkYj_LinkClicked);
            // 
            // txtSearch
            // 
            this.txtSearch.BackColor = Color.White;
            this.txtSearch.BorderColor = Color.Silver;
            this.txtSearch.BorderColorHover = Color.FromArgb(164, 200, 239);
            this.txtSearch.BtnFont = new Font("宋体", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.txtSearch.BtnForeColor = SystemColors.ControlText;
            this.txtSearch.BtnHoverImg = null;
            this.txtSearch.BtnImg = Resources.search16;
            this.txtSearch.BtnText = "";
            this.txtSearch.BtnToolTip = "快捷键 Alt+S";
            this.txtSearch.BtnVisible = true;
            this.txtSearch.Font = new Font("宋体", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.txtSearch.IsDisBtnAll = true;
            this.txtSearch.Location = new Point(500, 2);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Padding = new Padding(1);
            this.txtSearch.PromptText = "搜索";
            this.txtSearch.PromptFont = new Font("宋体", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.txtSearch.PromptForeColor = SystemColors.GrayText;
            this.txtSearch.Size = new Size(160, 21);
            this.txtSearch.TabIndex = 2;
            this.txtSearch.BtnClick += new EventHandler(this.txtSearch_BtnClick);
            this.txtSearch.EnterKeyUp += new EventHandler(this.txtSearch_BtnClick);
            // 
            // tsMain
            // 
            tsMain.BackColor = Color.Transparent;
            tsMain.ClickThrough = true;
            tsMain.Dock = DockStyle.None;
            tsMain.Font = new Font("宋体", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            tsMain.GripStyle = ToolStripGripStyle.Hidden;
            tsMain.Items.AddRange(new ToolStripItem[] { tsbtnEvent, tsbtnReView, tsbtnBak, tsbtnSet, tsbtnAdd, tsbtnRecy, tsbtnHelp, this.tsbtnExit });
            tsMain.Location = new Point(0, 1);
            tsMain.Name = "tsMain";
            tsMain.Padding = new Padding(3, 0, 1, 3);
            tsMain.RenderMode = ToolStripRenderMode.System;
            // Mono paints a transparent strip of system rendering black; the form's colour looks the same.
            if (Type.GetType("Mono.Runtime") != null) tsMain.BackColor = Color.FromArgb(234, 234, 234);
            tsMain.Size = new Size(467, 26);
            tsMain.TabIndex = 0;
            tsMain.Text = "toolStrip1";
            // 
            // tsbtnEvent
            // 
            tsbtnEvent.Image = Resources.view_list;
            tsbtnEvent.ImageScaling = ToolStripItemImageScaling.None;
            tsbtnEvent.ImageTransparentColor = Color.Magenta;
            tsbtnEvent.Name = "tsbtnEvent";
            tsbtnEvent.Size = new Size(55, 20);
            tsbtnEvent.Tag = "Selvetix.PearlTodo.WinUI.EventList.FrmEventMain";
            tsbtnEvent.Text = "事务&E";
            tsbtnEvent.ToolTipText = "事务列表";
            tsbtnEvent.Click += new EventHandler(this.tsbtnMenu_Click);
            // 
            // tsbtnReView
            // 
            tsbtnReView.Image = Resources.s16;
            tsbtnReView.ImageScaling = ToolStripItemImageScaling.None;
            tsbtnReView.ImageTransparentColor = Color.Magenta;
            tsbtnReView.Name = "tsbtnReView";
            tsbtnReView.Size = new Size(55, 20);
            tsbtnReView.Tag = "Selvetix.PearlTodo.WinUI.EventList.FrmReview";
            tsbtnReView.Text = "回顾&R";
            tsbtnReView.ToolTipText = "回顾、总结";
            tsbtnReView.Click += new EventHandler(this.tsbtnMenu_Click);
            // 
            // tsbtnBak
            // 
            tsbtnBak.Image = Resources.bak;
            tsbtnBak.ImageScaling = ToolStripItemImageScaling.None;
            tsbtnBak.ImageTransparentColor = Color.Magenta;
            tsbtnBak.Name = "tsbtnBak";
            tsbtnBak.Size = new Size(55, 20);
            tsbtnBak.Tag = "Selvetix.PearlTodo.WinUI.Admin.FrmBak";
            tsbtnBak.Text = "备份&B";
            tsbtnBak.ToolTipText = "备份、恢复";
            tsbtnBak.Click += new EventHandler(this.tsbtnMenu_Click);
            // 
            // tsbtnSet
            // 
            tsbtnSet.Image = Resources.@set;
            tsbtnSet.ImageScaling = ToolStripItemImageScaling.None;
            tsbtnSet.ImageTransparentColor = Color.Magenta;
            tsbtnSet.Name = "tsbtnSet";
            tsbtnSet.Size = new Size(55, 20);
            tsbtnSet.Tag = "Selvetix.PearlTodo.WinUI.Admin.FrmSet";
            tsbtnSet.Text = "设置&C";
            tsbtnSet.ToolTipText = "系统设置、选项";
            tsbtnSet.Click += new EventHandler(this.tsbtnMenu_Click);
            // 
            // tsbtnAdd
            // 
            tsbtnAdd.Image = Resources.@add;
            tsbtnAdd.ImageScaling = ToolStripItemImageScaling.None;
            tsbtnAdd.ImageTransparentColor = Color.Magenta;
            tsbtnAdd.Name = "tsbtnAdd";
            tsbtnAdd.Size = new Size(53, 20);
            tsbtnAdd.Text = "添加&N";
            tsbtnAdd.ToolTipText = "添加新事物";
            tsbtnAdd.Click += new EventHandler(this.tsbtnAdd_Click);
            // 
            // tsbtnRecy
            // 
            tsbtnRecy.Image = Resources.trash;
            tsbtnRecy.ImageTransparentColor = Color.Magenta;
            tsbtnRecy.Name = "tsbtnRecy";
            tsbtnRecy.Size = new Size(67, 20);
            tsbtnRecy.Text = "回收站&Y";
            tsbtnRecy.ToolTipText = "回收站";
            tsbtnRecy.Click += new EventHandler(this.tsbtnRecy_Click);
            // 
            // tsbtnHelp
            // 
            tsbtnHelp.DropDownItems.AddRange(new ToolStripItem[] { 关于我们ToolStripMenuItem });
            tsbtnHelp.Image = Resources.help1;
            tsbtnHelp.ImageScaling = ToolStripItemImageScaling.None;
            tsbtnHelp.ImageTransparentColor = Color.Magenta;
            tsbtnHelp.Name = "tsbtnHelp";
            tsbtnHelp.Size = new Size(73, 20);
            tsbtnHelp.Text = "帮助F1";
            tsbtnHelp.ToolTipText = "帮助、关于";
            tsbtnHelp.ButtonClick += new EventHandler(this.tsbtnHelp_ButtonClick);
            // 
            // 关于我们ToolStripMenuItem
            // 
            关于我们ToolStripMenuItem.Name = "关于我们ToolStripMenuItem";
            关于我们ToolStripMenuItem.ShortcutKeyDisplayString = "Alt+A";
            关于我们ToolStripMenuItem.Size = new Size(129, 22);
            关于我们ToolStripMenuItem.Text = "关于";
            关于我们ToolStripMenuItem.Click += new EventHandler(this.关于我们ToolStripMenuItem_Click);
            // 
            // tsbtnExit
            // 
            this.tsbtnExit.Image = Resources.x;
            this.tsbtnExit.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbtnExit.ImageTransparentColor = Color.Magenta;
            this.tsbtnExit.Name = "tsbtnExit";
            this.tsbtnExit.Size = new Size(48, 20);
            this.tsbtnExit.Text = "退出&Q";
            this.tsbtnExit.ToolTipText = "退出系统";
            this.tsbtnExit.Click += new EventHandler(this.tsbtnExit_Click);
            // 
            // FrmMain
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(234, 234, 234);
            this.ClientSize = new Size(922, 434);
            this.Controls.Add(this.panMain);
            this.Controls.Add(panTopTool);
            this.Controls.Add(panTop);
            this.Font = new Font("宋体", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "FrmMain";
            this.Padding = new Padding(1);
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "水滴事务管理";
            this.FormClosing += new FormClosingEventHandler(this.FrmMain_FormClosing);
            this.Load += new EventHandler(this.FrmMain_Load);
            this.HelpRequested += new HelpEventHandler(this.FrmMain_HelpRequested);
            this.cmsNfi.ResumeLayout(false);
            panTopTool.ResumeLayout(false);
            panTopTool.PerformLayout();
            this.tsTool.ResumeLayout(false);
            this.tsTool.PerformLayout();
            panTop.ResumeLayout(false);
            panTop.PerformLayout();
            tsMain.ResumeLayout(false);
            tsMain.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region 初始化

        /// <summary>
        /// 创建一个新的实例。
        /// </summary>
        public FrmMain()
        {
            // Accessing this.Handle inside RegHotkey creates the window handle, so hotkeys work
            // before the form is first shown.
            this.InitializeComponent();
            this.RegHotkey();
            
            this.nfiMain.Text = this.ProductName;
        }

        /// <summary>
        /// 窗体载入
        /// </summary>
        private void FrmMain_Load(object sender, EventArgs e)
        {
            // Same title format that ConfigSys_TimeZoneChanged rebuilds when the zone changes.
            this.Text = this.ProductName + " " + DateTimeSys.TodoZoneName;
            nfiMain.Text = nfiMain.BalloonTipTitle = this.ProductName;

            // Runs before the first display; with StartPosition Manual the Location set here is
            // used as is.
            this.SetFrmDis();
            this.InitToolBtn();

            // These static events would otherwise keep calling into this form after it is gone;
            // FrmMain_Disposed removes the same handlers.
            this.Disposed += new EventHandler(this.FrmMain_Disposed);
            TagSys.TagDoAfter += new TagDoAfter(this.TagSys_TagAfterDo);
            EventSys.EventDoAfter += new EventDoHandler(this.EventSys_EventDoAfter);
            ConfigSys.TimeZoneChanged += new EventHandler(this.ConfigSys_TimeZoneChanged);
            // Opens the event list screen as the initial inner form.
            SetFrm(typeof(FrmEventMain).FullName);
        }
        /// <summary>
        /// 设置窗体位置、大小
        /// </summary>
        private void SetFrmDis()
        {
            // Reads "w,h" and "x,y" strings; a missing key, a non-number or a value without a
            // comma throws, and the catch falls back to a 1000x550 centered window.
            NameValueCollection appconfig = ConfigurationManager.AppSettings;
            System.Drawing.Rectangle ret = Screen.PrimaryScreen.WorkingArea;
            try
            {
                //窗体大小：
                string[] winSize = appconfig["WinSize"].Split(',');
                int w = int.Parse(winSize[0]);
                int h = int.Parse(winSize[1]);
                // Each side under 100 is replaced, so "80,600" gives 500 by 600.
                this.Size = new System.Drawing.Size(w < 100 ? 500 : w, h < 100 ? 300 : h);
                //窗体位置：
                string[] winPoint = appconfig["WinLocation"].Split(',');
                int x = int.Parse(winPoint[0]);
                int y = int.Parse(winPoint[1]);
                // A negative y or an x beyond the last screen's right edge minus 5 recenters the
                // window in the primary working area; for a 1920x1040 area and a 1000x550 window
                // that is (460, 245).
                if (y < 0 || x > Screen.AllScreens[Screen.AllScreens.Length - 1].Bounds.Right - 5)//防止窗体到出屏幕以下
                {
                    this.Location = new System.Drawing.Point((ret.Width - this.Width) / 2, (ret.Height - this.Height) / 2);
                }
                else
                {
                    this.Location = new System.Drawing.Point(x, y);
                }
                // Exact, case-sensitive match, so only the string "True" maximizes.
                if (appconfig["IsWinMax"] == "True")
                {
                    this.WindowState = FormWindowState.Maximized;
                }
            }
            catch
            {
                this.Size = new System.Drawing.Size(1000, 550);
                this.Location = new System.Drawing.Point((ret.Width - this.Width) / 2, (ret.Height - this.Height) / 2);
            }
        }
        
        /// <summary>
        /// Mirrors the subscriptions made in FrmMain_Load; a removal of an equal delegate drops the
        /// earlier handler.
        /// </summary>
        private void FrmMain_Disposed(object sender, EventArgs e)
        {
            TagSys.TagDoAfter -= new TagDoAfter(this.TagSys_TagAfterDo);
            EventSys.EventDoAfter -= new EventDoHandler(this.EventSys_EventDoAfter);
            ConfigSys.TimeZoneChanged -= new EventHandler(ConfigSys_TimeZoneChanged);
        }
        
        #endregion 


        #region 外部事件处理

        /// <summary>
        /// 加载新窗体
        /// </summary>
        private void SetFrm(string className)
        {
            // The inner screen is chosen by full class name; WinUIConfig decides how it is created
            // and shown.
            WinUIConfig.SetInnerForm(className);
        }
        /// <summary>
        /// 标签处理后，刷新窗口
        /// </summary>
        /// <param name="arg"></param>
        private void TagSys_TagAfterDo(TagDoArgs arg)
        {
            // The static event can still fire after disposal, so the handler removes itself and
            // touches no controls.
            if (this.IsDisposed)
            {
                TagSys.TagDoAfter -= new TagDoAfter(this.TagSys_TagAfterDo);
                return;
            }
            // edit updates text, del removes, and setParnet rebuilds the whole strip from saved config;
            // other types are ignored.
            switch (arg.doType)
            {
                case emTagDoType.edit:
                    this.SetDeskWinAfterTagDo(arg.theTag, false);
                    this.SetToolBtnDeskWinAfterTagDo(arg.theTag, false);
                    break;
                case emTagDoType.del:
                    this.SetDeskWinAfterTagDo(arg.theTag, true);
                    this.SetToolBtnDeskWinAfterTagDo(arg.theTag, true);
                    break;
                case emTagDoType.setParnet:
                    this.InitToolBtn();
                    break;
            }
        }
        /// <summary>
        /// 设置后台管理窗口
        /// </summary>
        /// <param name="t"></param>
        /// <param name="isDel"></param>
        private void SetDeskWinAfterTagDo(Tag t, bool isDel)
        {
            WinUIConfig cfg = new WinUIConfig();
            cfg.SetDeskWinAfterTagDo(t, isDel);
        }

        /// <summary>
        /// 时区变更事件
        /// </summary>
        private void ConfigSys_TimeZoneChanged(object sender, EventArgs e)
        {
            this.Text = this.ProductName + " " + DateTimeSys.TodoZoneName;
        }
        /// <summary>
        /// 修改快捷方式按钮
        /// </summary>
        /// <param name="t"></param>
        /// <param name="isDel"></param>
        private void SetToolBtnDeskWinAfterTagDo(Tag t, bool isDel)
        {
            // Starts at 2 to skip the two fixed buttons, whose Tag is not a ToolBtnDeskWinConfig;
            // only the first matching tag shortcut is changed.
            for (int i = 2; i < this.tsTool.Items.Count; i++)
            {
                ToolBtnDeskWinConfig ts = (ToolBtnDeskWinConfig)this.tsTool.Items[i].Tag;
                if (ts.Type == emEventDisType.Tag && ts.Factor == t.UId)
                {
                    if (isDel)
                    {
                        this.tsTool.Items.RemoveAt(i);
                        break;
                    }
                    this.tsTool.Items[i].Text = t.Name;
                    break;
                }
            }
            // Breaking right after the change keeps the enumeration from continuing over the
            // collection it just changed.
            foreach (ToolBtnDeskWinConfig ts in ConfigSys.ToolBtnConfig)
            {
                if (ts.Type == emEventDisType.Tag && ts.Factor == t.UId)
                {
                    if (isDel)
                    {
                        ConfigSys.ToolBtnConfig.Remove(ts);
                    }
                    else
                    {
                        ts.Text = t.Name;
                    }
                    // Assigning the property to itself runs its setter after the in-place edit,
                    // the same way SaveToolBtnConfig stores a new list.
                    ConfigSys.ToolBtnConfig = ConfigSys.ToolBtnConfig;
                    break;
                }
            }
        }
        /// <summary>
        /// 事务改变后，刷新超期代办按钮
        /// </summary>
        private void EventSys_EventDoAfter(EventDoArgs arg)
        {
            // Only these handle types can change the overdue count, so others skip the recount
            // query.
            switch (arg.handleType)
            {
                case emEventDoType.add:
                case emEventDoType.edit:
                case emEventDoType.toRecycle:
                case emEventDoType.setCompleted:
                case emEventDoType.setTime:
                case emEventDoType.关闭:
                case emEventDoType.revert:
                    this.SetOutTimeBtn();
                    break;
            }
        }
        #endregion 


        #region 页面事件

        #region 工具栏
        /// <summary>
        /// 刷新工具栏
        /// </summary>
        internal void InitToolBtn()
        {
            // Refreshes the overdue count, then removes from the end down to index 2 so remaining
            // indices stay valid; with 5 items it removes 4, 3, 2 and re-adds shortcuts in saved
            // order.
            this.SetOutTimeBtn();
            int rmCount = this.tsTool.Items.Count - 1;
            for (int i = rmCount; i > 1; i--)
            {
                this.tsTool.Items.RemoveAt(i);
            }
            foreach (ToolBtnDeskWinConfig ts in ConfigSys.ToolBtnConfig)
            {
                this.tsTool.Items.Add(this.BuildToolBtn(ts));
            }
        }

        /// <summary>
        /// 生成工具栏按钮
        /// </summary>
        private ToolStripButton BuildToolBtn(ToolBtnDeskWinConfig t)
        {
            // The config in Tag is what toolBtn_Click, SaveToolBtnConfig and the tag-change loop
            // read back; the mouse handlers drive drag reordering.
            ToolStripButton tsbtn = new ToolStripButton(t.Text);
            tsbtn.Tag = t;
            tsbtn.DisplayStyle = ToolStripItemDisplayStyle.Text;
            tsbtn.MouseDown += new MouseEventHandler(this.toolBtn_MouseDown);
            tsbtn.Click += new EventHandler(this.toolBtn_Click);
            tsbtn.MouseMove += new MouseEventHandler(this.toolBtn_MouseMove);
            tsbtn.MouseUp += new MouseEventHandler(this.toolBtn_MouseUp);
            tsbtn.Padding = new Padding(5, 0, 0, 0);
            return tsbtn;
        }
        /// <summary>
        /// 工具栏按钮事件，显示对应事务列表
        /// </summary>
        private void toolBtn_Click(object sender, EventArgs e)
        {
            // A null config does nothing; of the display types, only the three below open a list,
            // and any other does nothing.
            ToolBtnDeskWinConfig t = (ToolBtnDeskWinConfig)((ToolStripButton)sender).Tag;
            if (t == null)
            {
                return;
            }

            switch (t.Type)
            {
                case emEventDisType.Tag:
                case emEventDisType.Search:
                case emEventDisType.以某个人为主:
                    this.SetEventList(t.Factor, t.Type);
                    break;
            }
        }
        #endregion 

        #region 操作栏

        #region tssOpration

        /// <summary>
        /// 关闭程序
        /// </summary>
        private void tsbtnExit_Click(object sender, EventArgs e)
        {
            this.Exit();
        }
        /// <summary>
        /// 添加事务
        /// </summary>
        private void tsbtnAdd_Click(object sender, EventArgs e)
        {
            this.OpenAdd();
        }

        /// <summary>
        /// 回收站
        /// </summary>
        private void tsbtnRecy_Click(object sender, EventArgs e)
        {
            // Modal, so the main window waits until the trash screen closes.
            FrmRecy recy = new FrmRecy();
            recy.ShowDialog();
        }


        #endregion 

        /// <summary>
        /// 设置超期代办按钮
        /// </summary>
        private void SetOutTimeBtn()
        {
            // Queries the count afresh against the current time on every call; zero shows normal
            // text colour, anything above shows OrangeRed.
            int outTime = new EventSys().GetOutTimeCount(DateTime.Now);
            this.tsbtnTodo.Text = "超期待办 " + outTime.ToString();
            this.tsbtnTodo.ForeColor = outTime > 0 ? Color.OrangeRed : SystemColors.ControlText;
        }
        /// <summary>
        /// 显示代办事务
        /// </summary>
        private void tsbtnTodo_Click(object sender, EventArgs e)
        {
            this.SetEventList("", emEventDisType.OutTime);
        }
        /// <summary>
        /// 全部事务
        /// </summary>
        private void tsbtnEventAll_Click(object sender, EventArgs e)
        {
            this.SetEventList("", emEventDisType.AllEvent);
        }
        /// <summary>
        /// 设置对应的事务列表
        /// </summary>
        private void SetEventList(string term, emEventDisType t)
        {
            // Only a search keeps the typed text; every other list clears the box so it does not
            // look like a filter.
            if (t != emEventDisType.Search)
            {
                this.txtSearch.txtMain.Text = "";
            }
            // SetFrm must run first: the cast below expects WinUIConfig.InnerForm to be the
            // FrmEventMain just loaded.
            this.SetFrm(typeof(FrmEventMain).FullName);
            ((FrmEventMain)WinUIConfig.InnerForm).SetList(term, t);
        }

        #region 操作

        #region tsbtnEvent\tsbtnOption

        /// <summary>
        /// 事务\操作按钮
        /// </summary>
        private void tsbtnMenu_Click(object sender, EventArgs e)
        {
            // Tag holds a full type name such as "Selvetix.PearlTodo.WinUI.Admin.FrmBak", set for
            // each screen button in InitializeComponent.
            this.txtSearch.txtMain.Text = "";
            this.SetFrm(((ToolStripButton)sender).Tag.ToString());
        }
        #endregion 
        #endregion 

        #region 执行

        /// <summary>
        /// 添加快捷按钮
        /// </summary>
        /// <param name="ts"></param>
        internal void AddToolBtn(ToolBtnDeskWinConfig ts)
        {
            // Appends at the end of the strip; ConfigSys.ToolBtnConfig is not changed here.
            this.tsTool.Items.Add(this.BuildToolBtn(ts));
        }
        #endregion
        #endregion

        #region 显示栏
        #region 搜索框

        /// <summary>
        /// 清空搜索框
        /// </summary>
        internal void ClearSearch()
        {
            this.txtSearch.txtMain.Text = "";
        }
        /// <summary>
        /// 搜索
        /// </summary>
        private void txtSearch_BtnClick(object sender, EventArgs e)
        {
            // Bound to both the button and the Enter key; text that trims to empty starts no
            // search.
            string txt = this.txtSearch.txtMain.Text.Trim();
            if (txt == string.Empty)
            {
                return;
            }
            this.SetEventList(txt, emEventDisType.Search);
        }
        #endregion 
        #endregion 




        #region 状态栏


        /// <summary>
        /// 设置后台管理窗口
        /// </summary>
        private void tsbtnSetFrm_ButtonClick(object sender, EventArgs e)
        {
            this.SetFrm(((ToolStripItem)sender).Tag.ToString());
        }

        #endregion 



        /// <summary>
        /// 主窗口关闭时动作
        /// </summary>
        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only closes started by the user are intercepted; other reasons let the form close
            // normally.
            if (e.CloseReason != CloseReason.UserClosing)
            {
                return;
            }
            // The close is always cancelled; the window is either hidden to the tray or the
            // application ends through Exit.
            e.Cancel = true;

            WinUIConfig ui = new WinUIConfig();
            if (ui.IsExit)
            {
                this.Exit();
            }
            else
            {
                this.Hide();
            }
        }
        /// <summary>
        /// 关闭程序
        /// </summary>
        private void Exit()
        {
            // The window and tray icon go away first so the user sees an immediate exit while
            // settings are saved.
            this.Hide();
            this.nfiMain.Visible = false;
            try
            {
                WinUIConfig ui = new WinUIConfig();
                ui.SaveDeskConfig();
                // Stores the current size, location and maximized flag for SetFrmDis to read next
                // time. A window never shown (started with autorun) has not run Load, which opens
                // the inner screen, so it has no size or place of its own to store.
                if (WinUIConfig.InnerForm != null)
                    ui.SaveMainFrmConfig(this.Size, this.Location, this.WindowState == FormWindowState.Maximized);

                // Any failure while saving is swallowed so hotkeys are still released and the
                // application still exits.
                new Common().DoAtExit();
            }
            catch
            {
            }
            this.UnRegHotkey();
            Application.Exit();
        }
        #endregion



        #region 工具栏事件

        #region var
        /// <summary>
        /// 鼠标是否按下
        /// </summary>
        private bool bMouseDown;
        /// <summary>
        /// 鼠标按下时光标横相坐标
        /// </summary>
        private int tx;
        /// <summary>
        /// 鼠标按下时光标横相纵坐标
        /// </summary>
        private int ty;
        #endregion 

        private void toolBtn_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a left press arms a drag; the point is in the button's own coordinates.
            this.bMouseDown = e.Button == MouseButtons.Left;
            this.tx = e.X;
            this.ty = e.Y;
        }
        private void toolBtn_MouseUp(object sender, MouseEventArgs e)
        {
            // Clears the armed state so a later move without a press starts no drag.
            this.bMouseDown = false;
            this.tx = 0;
            this.ty = 0;
        }
        private void toolBtn_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.bMouseDown && e.Button == MouseButtons.Left)
            {
                // Movement under 2 pixels on both axes is treated as a click; a press at (10,5)
                // then a move to (11,6) starts nothing, a move to (12,5) starts the drag.
                if (Math.Abs(e.X - tx) < 2 && Math.Abs(e.Y - ty) < 2)
                {
                    return;
                }
                this._dragToolBtn = (ToolStripButton)sender;
                // Passes the button itself as drag data, which tsTool_DragEnter recognises by its
                // ToolStripButton type.
                this.tsTool.DoDragDrop(this._dragToolBtn, DragDropEffects.Move);
            }
        }

        #region 拖拽
        /// <summary>
        /// The button being placed during a drag: set from MouseMove for an existing shortcut or
        /// built in DragEnter for a dropped tag; null means the drag is rejected.
        /// </summary>
        private ToolStripButton _dragToolBtn;

        private void tsTool_DragEnter(object sender, DragEventArgs e)
        {
            // A dragged Tag becomes a new tag shortcut unless ConfigSys reports it already exists;
            // the new button is only inserted once DragOver finds a target.
            Tag t = (Tag)e.Data.GetData(typeof(Tag));
            if (t != null)//目录树拖拽过来
            {
                ToolBtnDeskWinConfig ts = new ToolBtnDeskWinConfig();
                ts.Text = t.Name;
                ts.Type = emEventDisType.Tag;
                ts.Factor = t.UId;
                ConfigSys cfg = new ConfigSys();
                if (cfg.IsHaveToolBtnOrMinWin(ts, true))
                {
                    this._dragToolBtn = null;
                    e.Effect = DragDropEffects.None;
                }
                else
                {
                    e.Effect = e.AllowedEffect;
                    this._dragToolBtn = this.BuildToolBtn(ts);
                }
                return;
            }
            else if (e.Data.GetData(typeof(ToolStripButton)) != null)//工具栏按钮拖拽过来
            {
                // An existing shortcut is accepted; _dragToolBtn was already set when the drag
                // began.
                e.Effect = e.AllowedEffect;
                return;
            }
            // Anything else, such as text from another program, leaves no shortcut to move.
            this._dragToolBtn = null;
            e.Effect = DragDropEffects.None;
            return;
        }

        /// <summary>
        /// Screen X of the last insertion; DragOver ignores moves under 10 pixels from it, so with
        /// a last insert at 300 a move to 305 is skipped and one to 312 is handled.
        /// </summary>
        private int _overX;
        private void tsTool_DragOver(object sender, DragEventArgs e)
        {
            if (this._dragToolBtn == null || Math.Abs(_overX - e.X) < 10)
            {
                return;
            }
            // Drag coordinates are screen based, so they are converted to strip coordinates before
            // finding the button under the cursor.
            ToolStripButton curBtn = (ToolStripButton)this.tsTool.GetItemAt(this.tsTool.PointToClient(new Point(e.X, e.Y)));
            if (curBtn == null || curBtn == this._dragToolBtn)
            {
                return;
            }
            int i = this.tsTool.Items.IndexOf(curBtn);
            // Indexes 0 and 1 map to 2, so a shortcut is never placed before the two fixed
            // buttons.
            this.tsTool.Items.Insert(i > 1 ? i : 2, this._dragToolBtn);
            this._dragToolBtn.Select();
            this._overX = e.X;
        }
        private void tsTool_DragDrop(object sender, DragEventArgs e)
        {
            // The order is saved only when KeyState is 0, that is with no mouse button or modifier
            // key reported at drop.
            if (e.KeyState > 0)
            {
                return;
            }
            this.SaveToolBtnConfig();
        }

        private void tsTool_DragLeave(object sender, EventArgs e)
        {
            // Dragging a shortcut off the strip removes it and saves the shorter list, so leaving
            // the strip deletes the shortcut.
            if (this._dragToolBtn == null)
            {
                return;
            }
            this.tsTool.Items.Remove(this._dragToolBtn);
            this.SaveToolBtnConfig();
        }

        private void SaveToolBtnConfig()
        {
            // Rebuilds the saved list from the strip's visible order, skipping the two fixed
            // buttons, and replaces the whole config.
            List<ToolBtnDeskWinConfig> ts = new List<ToolBtnDeskWinConfig>();
            for (int i = 2; i < this.tsTool.Items.Count; i++)
            {
                ts.Add((ToolBtnDeskWinConfig)(this.tsTool.Items[i].Tag));
            }
            ConfigSys.ToolBtnConfig = ts;
        }


        #endregion 

        #endregion



        #region 全局事件


        #region 添加任务事件

        private void RegHotkey()
        {
            try
            {
                // Ctrl+Alt+N opens the add window and Ctrl+D shows the main window, matching the
                // tray menu texts; a failed registration is ignored so construction still
                // finishes.
                Hotkey.Regist(this.Handle, HotkeyModifiers.MOD_ALT | HotkeyModifiers.MOD_CONTROL,
                    Keys.N, new Hotkey.HotKeyCallBackHandler(this.OpenAdd));
                Hotkey.Regist(this.Handle, HotkeyModifiers.MOD_CONTROL, Keys.D, new Hotkey.HotKeyCallBackHandler(this.DisMain));
            }
            catch { }
        }
        private void UnRegHotkey()
        {
            // Called from Exit before Application.Exit, using the same handle and callbacks as
            // RegHotkey.
            Hotkey.UnRegist(this.Handle, new Hotkey.HotKeyCallBackHandler(this.OpenAdd));
            Hotkey.UnRegist(this.Handle, new Hotkey.HotKeyCallBackHandler(this.DisMain));
        }

        protected override void WndProc(ref Message m)
        {
            // Normal processing runs first; every message is then handed to Hotkey.ProcessHotKey,
            // which dispatches the registered callbacks.
            base.WndProc(ref m);
            Hotkey.ProcessHotKey(m);
        }

        private void OpenAdd()
        {
            // Shown modeless and owned by the main window, so several add windows can be open at
            // once.
            FrmAdd f = new FrmAdd(this);
            f.Show(this);
        }

        private void DisMain()
        {
            new WinUIConfig().DisMainWin();
        }

        #endregion

        #region 托盘

        private void nfiMain_MouseClick(object sender, MouseEventArgs e)
        {
            // Only a left click restores the window; a right click opens the context menu from
            // ContextMenuStrip.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            new WinUIConfig().DisMainWin();
        }
        #region 托盘菜单
        private void ShowMainToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new WinUIConfig().DisMainWin();
        }
        
        #endregion 

        #endregion

        #region 帮助


        private void FrmMain_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Raised by F1, so the key and the help button open the same page.
            this.ShowHelp();
        }

        private void 关于我们ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new FrmAbout().ShowDialog();
        }

        /// <summary>
        /// Alt+A opens the About box. It is not the menu item's ShortcutKeys, because under Mono any
        /// menu shortcut makes every key typed in a drop-down popup's fields throw.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Alt | Keys.A))
            {
                this.关于我们ToolStripMenuItem_Click(this, EventArgs.Empty);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void tsbtnHelp_ButtonClick(object sender, EventArgs e)
        {
            this.ShowHelp();
        }
        private void ShowHelp()
        {
            // Opens help\help.htm under the startup folder with the system's default handler.
            Process.Start(Application.StartupPath + "\\help\\help.htm");
        }


        private void lnkYj_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            new Common().ToYj();
        }

        #endregion



        #endregion

    }
}
