namespace Selvetix.PearlTodo.WinUI.EventList
{
    partial class UcListToolScript
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UcListToolScript));
            this.按截止时间排序ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbtnOrder = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsbPrint = new System.Windows.Forms.ToolStripSplitButton();
            this.tsMain = new Selvetix.PearlTodo.WinUI.Controls.ToolStripEx();
            this.tsbtnStatus = new System.Windows.Forms.ToolStripSplitButton();
            this.tsbtnOrderDesc = new System.Windows.Forms.ToolStripButton();
            System.Windows.Forms.ToolStripMenuItem 按起始时间排序ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            System.Windows.Forms.ToolStripMenuItem 按完成时间排序ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            System.Windows.Forms.ToolStripMenuItem 按级别排序ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            System.Windows.Forms.ToolStripMenuItem 按标题排序ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            System.Windows.Forms.ContextMenuStrip cmsOrderField = new System.Windows.Forms.ContextMenuStrip(this.components);
            System.Windows.Forms.ContextMenuStrip cmsOut = new System.Windows.Forms.ContextMenuStrip(this.components);
            System.Windows.Forms.ToolStripMenuItem 导出到ExcelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            System.Windows.Forms.ToolStripMenuItem 导出到Word文件ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            System.Windows.Forms.ToolStripMenuItem 导出到Html文件ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            cmsOrderField.SuspendLayout();
            cmsOut.SuspendLayout();
            this.tsMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // 按起始时间排序ToolStripMenuItem
            // 
            按起始时间排序ToolStripMenuItem.Name = "按起始时间排序ToolStripMenuItem";
            按起始时间排序ToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            按起始时间排序ToolStripMenuItem.Text = "按起始时间排序";
            按起始时间排序ToolStripMenuItem.Click += new System.EventHandler(this.按起始时间排序ToolStripMenuItem_Click);
            // 
            // 按完成时间排序ToolStripMenuItem
            // 
            按完成时间排序ToolStripMenuItem.Name = "按完成时间排序ToolStripMenuItem";
            按完成时间排序ToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            按完成时间排序ToolStripMenuItem.Text = "按完成时间排序";
            按完成时间排序ToolStripMenuItem.Click += new System.EventHandler(this.按完成时间排序ToolStripMenuItem_Click);
            // 
            // 按级别排序ToolStripMenuItem
            // 
            按级别排序ToolStripMenuItem.Name = "按级别排序ToolStripMenuItem";
            按级别排序ToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            按级别排序ToolStripMenuItem.Text = "按级别排序";
            按级别排序ToolStripMenuItem.Click += new System.EventHandler(this.按级别排序ToolStripMenuItem_Click);
            // 
            // 按标题排序ToolStripMenuItem
            // 
            按标题排序ToolStripMenuItem.Name = "按标题排序ToolStripMenuItem";
            按标题排序ToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            按标题排序ToolStripMenuItem.Text = "按标题排序";
            按标题排序ToolStripMenuItem.Click += new System.EventHandler(this.按标题排序ToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            toolStripMenuItem1.Name = "toolStripMenuItem1";
            toolStripMenuItem1.Size = new System.Drawing.Size(154, 22);
            toolStripMenuItem1.Text = "按起始时间排序";
            toolStripMenuItem1.Click += new System.EventHandler(this.按起始时间排序ToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            toolStripMenuItem2.Name = "toolStripMenuItem2";
            toolStripMenuItem2.Size = new System.Drawing.Size(154, 22);
            toolStripMenuItem2.Text = "按完成时间排序";
            toolStripMenuItem2.Click += new System.EventHandler(this.按完成时间排序ToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            toolStripMenuItem3.Name = "toolStripMenuItem3";
            toolStripMenuItem3.Size = new System.Drawing.Size(154, 22);
            toolStripMenuItem3.Text = "按级别排序";
            toolStripMenuItem3.Click += new System.EventHandler(this.按级别排序ToolStripMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            toolStripMenuItem4.Name = "toolStripMenuItem4";
            toolStripMenuItem4.Size = new System.Drawing.Size(154, 22);
            toolStripMenuItem4.Text = "按标题排序";
            toolStripMenuItem4.Click += new System.EventHandler(this.按标题排序ToolStripMenuItem_Click);
            // 
            // cmsOrderField
            // 
            cmsOrderField.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            cmsOrderField.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            按起始时间排序ToolStripMenuItem,
            this.按截止时间排序ToolStripMenuItem,
            按完成时间排序ToolStripMenuItem,
            按级别排序ToolStripMenuItem,
            按标题排序ToolStripMenuItem});
            cmsOrderField.Name = "cmsOrderField";
            cmsOrderField.ShowImageMargin = false;
            cmsOrderField.Size = new System.Drawing.Size(130, 114);
            // 
            // 按截止时间排序ToolStripMenuItem
            // 
            this.按截止时间排序ToolStripMenuItem.Name = "按截止时间排序ToolStripMenuItem";
            this.按截止时间排序ToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.按截止时间排序ToolStripMenuItem.Text = "按截止时间排序";
            this.按截止时间排序ToolStripMenuItem.Click += new System.EventHandler(this.按截止时间排序ToolStripMenuItem_Click);
            // 
            // tsbtnOrder
            // 
            this.tsbtnOrder.AutoSize = false;
            this.tsbtnOrder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbtnOrder.DropDown = cmsOrderField;
            this.tsbtnOrder.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnOrder.Image")));
            this.tsbtnOrder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnOrder.Name = "tsbtnOrder";
            this.tsbtnOrder.Size = new System.Drawing.Size(102, 25);
            this.tsbtnOrder.Text = "按起始日期排序";
            this.tsbtnOrder.ToolTipText = "选择排序类型";
            // 
            // cmsOut
            // 
            cmsOut.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            cmsOut.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            导出到ExcelToolStripMenuItem,
            导出到Word文件ToolStripMenuItem,
            导出到Html文件ToolStripMenuItem});
            cmsOut.Name = "cmsOut";
            cmsOut.ShowImageMargin = false;
            cmsOut.Size = new System.Drawing.Size(128, 92);
            // 
            // 导出到ExcelToolStripMenuItem
            // 
            导出到ExcelToolStripMenuItem.Name = "导出到ExcelToolStripMenuItem";
            导出到ExcelToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            导出到ExcelToolStripMenuItem.Text = "导出到 Excel";
            导出到ExcelToolStripMenuItem.Click += new System.EventHandler(this.导出到ExcelToolStripMenuItem_Click);
            // 
            // 导出到Word文件ToolStripMenuItem
            // 
            导出到Word文件ToolStripMenuItem.Name = "导出到Word文件ToolStripMenuItem";
            导出到Word文件ToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            导出到Word文件ToolStripMenuItem.Text = "导出到 Word";
            导出到Word文件ToolStripMenuItem.Click += new System.EventHandler(this.导出到Word文件ToolStripMenuItem_Click);
            // 
            // 导出到Html文件ToolStripMenuItem
            // 
            导出到Html文件ToolStripMenuItem.Name = "导出到Html文件ToolStripMenuItem";
            导出到Html文件ToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            导出到Html文件ToolStripMenuItem.Text = "导出到 html";
            导出到Html文件ToolStripMenuItem.Click += new System.EventHandler(this.导出到Html文件ToolStripMenuItem_Click);
            // 
            // tsbPrint
            // 
            this.tsbPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPrint.DropDown = cmsOut;
            this.tsbPrint.Image = global::Selvetix.PearlTodo.WinUI.Properties.Resources.print;
            this.tsbPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPrint.Name = "tsbPrint";
            this.tsbPrint.Size = new System.Drawing.Size(32, 25);
            this.tsbPrint.Text = "打印";
            this.tsbPrint.ToolTipText = "打印、导出";
            this.tsbPrint.ButtonClick += new System.EventHandler(this.tsbPrint_ButtonClick);
            // 
            // tsMain
            // 
            this.tsMain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tsMain.BackColor = System.Drawing.Color.Transparent;
            this.tsMain.CanOverflow = false;
            this.tsMain.ClickThrough = true;
            this.tsMain.Dock = System.Windows.Forms.DockStyle.None;
            this.tsMain.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tsMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbPrint,
            this.tsbtnStatus,
            this.tsbtnOrder,
            this.tsbtnOrderDesc});
            this.tsMain.Location = new System.Drawing.Point(8, 0);
            this.tsMain.Name = "tsMain";
            this.tsMain.Size = new System.Drawing.Size(220, 28);
            this.tsMain.TabIndex = 2;
            this.tsMain.Text = "toolStrip1";
            // 
            // tsbtnStatus
            // 
            this.tsbtnStatus.AutoSize = false;
            this.tsbtnStatus.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbtnStatus.ImageTransparentColor = System.Drawing.Color.White;
            this.tsbtnStatus.Name = "tsbtnStatus";
            this.tsbtnStatus.Size = new System.Drawing.Size(60, 22);
            this.tsbtnStatus.Text = "待办";
            this.tsbtnStatus.ToolTipText = "切换显示‘待办’、‘已结束’的事务";
            this.tsbtnStatus.Click += new System.EventHandler(this.tsbtnStatus_Click);
            // 
            // tsbtnOrderDesc
            // 
            this.tsbtnOrderDesc.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnOrderDesc.Image = global::Selvetix.PearlTodo.WinUI.Properties.Resources.ar_up;
            this.tsbtnOrderDesc.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbtnOrderDesc.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnOrderDesc.Name = "tsbtnOrderDesc";
            this.tsbtnOrderDesc.Size = new System.Drawing.Size(23, 25);
            this.tsbtnOrderDesc.Text = "toolStripButton1";
            this.tsbtnOrderDesc.ToolTipText = "正序/倒序切换";
            this.tsbtnOrderDesc.Click += new System.EventHandler(this.tsbtnOrderDesc_Click);
            // 
            // UcListToolScript
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tsMain);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Name = "UcListToolScript";
            this.Size = new System.Drawing.Size(227, 28);
            cmsOrderField.ResumeLayout(false);
            cmsOut.ResumeLayout(false);
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.ToolStripSplitButton tsbtnStatus;
        private System.Windows.Forms.ToolStripButton tsbtnOrderDesc;
        private System.Windows.Forms.ToolStripDropDownButton tsbtnOrder;
        private Selvetix.PearlTodo.WinUI.Controls.ToolStripEx tsMain;
        private System.Windows.Forms.ToolStripMenuItem 按截止时间排序ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSplitButton tsbPrint;
    }
}
