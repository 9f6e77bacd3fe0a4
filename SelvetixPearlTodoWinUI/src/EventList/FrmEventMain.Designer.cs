namespace Selvetix.PearlTodo.WinUI.EventList
{
    partial class FrmEventMain
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.Label lblTxtEvent = new System.Windows.Forms.Label();
            this.spcRight = new System.Windows.Forms.SplitContainer();
            System.Windows.Forms.Panel panMain = new System.Windows.Forms.Panel();
            this.ucEvList = new Selvetix.PearlTodo.WinUI.EventList.UcEvList();
            this.txtEvent = new Selvetix.PearlTodo.WinUI.Controls.UcEventTextBox();
            System.Windows.Forms.SplitContainer spcMain = new System.Windows.Forms.SplitContainer();
            this.tagListUser = new Selvetix.PearlTodo.WinUI.Tags.UcTagList();
            this.tagLsGtd = new Selvetix.PearlTodo.WinUI.Tags.UcTagList();
            this.mth = new Selvetix.PearlTodo.WinUI.Controls.EventMonthCalendar();
            ((System.ComponentModel.ISupportInitialize)(this.spcRight)).BeginInit();
            this.spcRight.Panel1.SuspendLayout();
            this.spcRight.Panel2.SuspendLayout();
            this.spcRight.SuspendLayout();
            panMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(spcMain)).BeginInit();
            spcMain.Panel1.SuspendLayout();
            spcMain.Panel2.SuspendLayout();
            spcMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTxtEvent
            // 
            lblTxtEvent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            lblTxtEvent.Location = new System.Drawing.Point(0, 428);
            lblTxtEvent.Name = "lblTxtEvent";
            lblTxtEvent.Size = new System.Drawing.Size(1, 1);
            lblTxtEvent.TabIndex = 0;
            lblTxtEvent.Text = "&I";
            // 
            // spcRight
            // 
            this.spcRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spcRight.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.spcRight.IsSplitterFixed = true;
            this.spcRight.Location = new System.Drawing.Point(0, 0);
            this.spcRight.Name = "spcRight";
            // 
            // spcRight.Panel1
            // 
            this.spcRight.Panel1.BackColor = System.Drawing.Color.White;
            this.spcRight.Panel1.Controls.Add(lblTxtEvent);
            this.spcRight.Panel1.Controls.Add(panMain);
            this.spcRight.Panel1.Controls.Add(this.txtEvent);
            // 
            // spcRight.Panel2
            // 
            this.spcRight.Panel2.BackColor = System.Drawing.Color.White;
            this.spcRight.Panel2.Controls.Add(this.tagLsGtd);
            this.spcRight.Panel2.Controls.Add(this.mth);
            this.spcRight.Size = new System.Drawing.Size(789, 449);
            this.spcRight.SplitterDistance = 600;
            this.spcRight.SplitterWidth = 2;
            this.spcRight.TabIndex = 1;
            // 
            // panMain
            // 
            panMain.Controls.Add(this.ucEvList);
            panMain.Dock = System.Windows.Forms.DockStyle.Fill;
            panMain.Location = new System.Drawing.Point(0, 0);
            panMain.Name = "panMain";
            panMain.Size = new System.Drawing.Size(600, 424);
            panMain.TabIndex = 6;
            // 
            // ucEvList
            // 
            this.ucEvList.BackColor = System.Drawing.Color.Transparent;
            this.ucEvList.DisTitle = true;
            this.ucEvList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucEvList.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ucEvList.Location = new System.Drawing.Point(0, 0);
            this.ucEvList.Name = "ucEvList";
            this.ucEvList.Size = new System.Drawing.Size(600, 424);
            this.ucEvList.TabIndex = 5;
            // 
            // txtEvent
            // 
            this.txtEvent.BackColor = System.Drawing.Color.Transparent;
            this.txtEvent.BorderColor = System.Drawing.Color.Silver;
            this.txtEvent.BorderColorHover = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(200)))), ((int)(((byte)(239)))));
            this.txtEvent.BtnFont = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Pixel);
            this.txtEvent.BtnForeColor = System.Drawing.SystemColors.ControlText;
            this.txtEvent.BtnHoverImg = null;
            this.txtEvent.BtnImg = null;
            this.txtEvent.BtnText = "I";
            this.txtEvent.BtnToolTip = "快捷键Alt+I，点击/F6打开添加窗口";
            this.txtEvent.BtnVisible = true;
            this.txtEvent.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.txtEvent.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtEvent.IsDisBtnAll = true;
            this.txtEvent.Location = new System.Drawing.Point(0, 424);
            this.txtEvent.Name = "txtEvent";
            this.txtEvent.Padding = new System.Windows.Forms.Padding(1);
            this.txtEvent.PromptText = "在这里输入事务后，Enter键添加。F5 显示快捷输入说明。";
            this.txtEvent.PromptFont = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtEvent.PromptForeColor = System.Drawing.SystemColors.GrayText;
            this.txtEvent.Size = new System.Drawing.Size(600, 25);
            this.txtEvent.TabIndex = 1;
            this.txtEvent.BtnClick += new System.EventHandler(this.txtEvent_BtnClick);
            // 
            // spcMain
            // 
            spcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            spcMain.Location = new System.Drawing.Point(0, 0);
            spcMain.Name = "spcMain";
            // 
            // spcMain.Panel1
            // 
            spcMain.Panel1.BackColor = System.Drawing.Color.White;
            spcMain.Panel1.Controls.Add(this.tagListUser);
            // 
            // spcMain.Panel2
            // 
            spcMain.Panel2.BackColor = System.Drawing.Color.Transparent;
            spcMain.Panel2.Controls.Add(this.spcRight);
            spcMain.Size = new System.Drawing.Size(925, 449);
            spcMain.SplitterDistance = 134;
            spcMain.SplitterWidth = 2;
            spcMain.TabIndex = 3;
            // 
            // tagListUser
            // 
            this.tagListUser.BackColor = System.Drawing.Color.Transparent;
            this.tagListUser.DisRange = Selvetix.PearlTodo.Entity.emTagStatus.all;
            this.tagListUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tagListUser.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tagListUser.Location = new System.Drawing.Point(0, 0);
            this.tagListUser.Name = "tagListUser";
            this.tagListUser.SelectedTag = null;
            this.tagListUser.Size = new System.Drawing.Size(134, 449);
            this.tagListUser.TabIndex = 0;
            this.tagListUser.Title = "所有标签";
            this.tagListUser.AfterSelect += new System.EventHandler(this.tagListUser_AfterSelect);
            // 
            // tagLsGtd
            // 
            this.tagLsGtd.BackColor = System.Drawing.Color.Transparent;
            this.tagLsGtd.DisRange = Selvetix.PearlTodo.Entity.emTagStatus.all;
            this.tagLsGtd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tagLsGtd.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tagLsGtd.Location = new System.Drawing.Point(0, 155);
            this.tagLsGtd.Name = "tagLsGtd";
            this.tagLsGtd.SelectedTag = null;
            this.tagLsGtd.Size = new System.Drawing.Size(187, 294);
            this.tagLsGtd.TabIndex = 3;
            this.tagLsGtd.TagId = "GTD";
            this.tagLsGtd.Title = "GTD 模式";
            this.tagLsGtd.AfterSelect += new System.EventHandler(this.tagLsGtd_AfterSelect);
            // 
            // mth
            // 
            this.mth.Dock = System.Windows.Forms.DockStyle.Top;
            this.mth.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.mth.Location = new System.Drawing.Point(0, 0);
            this.mth.Margin = new System.Windows.Forms.Padding(0);
            this.mth.MaxSelectionCount = 365;
            this.mth.Name = "mth";
            this.mth.TabIndex = 2;
            this.mth.TitleBackColor = System.Drawing.Color.DarkGray;
            this.mth.TrailingForeColor = System.Drawing.Color.Gray;
            this.mth.DateChanged += new System.Windows.Forms.DateRangeEventHandler(this.mth_DateChange);
            // 
            // FrmEventMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.ClientSize = new System.Drawing.Size(925, 449);
            this.Controls.Add(spcMain);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmEventMain";
            this.ShowInTaskbar = false;
            this.Text = "FrmEventMain";
            this.Load += new System.EventHandler(this.FrmEventMain_Load);
            this.Shown += new System.EventHandler(this.FrmEventMain_Shown);
            this.spcRight.Panel1.ResumeLayout(false);
            this.spcRight.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spcRight)).EndInit();
            this.spcRight.ResumeLayout(false);
            panMain.ResumeLayout(false);
            spcMain.Panel1.ResumeLayout(false);
            spcMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(spcMain)).EndInit();
            spcMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private UcEvList ucEvList;
        private WinUI.Controls.UcEventTextBox txtEvent;
        private Tags.UcTagList tagListUser;
        private Tags.UcTagList tagLsGtd;
        private WinUI.Controls.EventMonthCalendar mth;
        private System.Windows.Forms.SplitContainer spcRight;
    }
}
