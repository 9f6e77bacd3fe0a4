namespace Selvetix.PearlTodo.WinUI.EventList
{
    partial class FrmReview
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
        /// The grid's column order is the order of the values BindData adds per row: level image,
        /// completed check, title, tags, start, end, completion time.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.Panel panTop = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label lblTime = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lblRange = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lblTag = new System.Windows.Forms.Label();
            System.Windows.Forms.DataGridViewImageColumn colLev = new System.Windows.Forms.DataGridViewImageColumn();
            System.Windows.Forms.DataGridViewCheckBoxColumn colChk = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            System.Windows.Forms.DataGridViewTextBoxColumn colTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            System.Windows.Forms.DataGridViewTextBoxColumn colTag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            System.Windows.Forms.DataGridViewTextBoxColumn colStart = new System.Windows.Forms.DataGridViewTextBoxColumn();
            System.Windows.Forms.DataGridViewTextBoxColumn colEnd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            System.Windows.Forms.DataGridViewTextBoxColumn colCompleted = new System.Windows.Forms.DataGridViewTextBoxColumn();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.cbxTime = new System.Windows.Forms.ComboBox();
            this.cbxRange = new System.Windows.Forms.ComboBox();
            this.cbxTag = new System.Windows.Forms.ComboBox();
            this.lblCount = new System.Windows.Forms.Label();
            this.dvEvent = new Selvetix.PearlTodo.WinUI.Controls.DataGridViewMy();
            panTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dvEvent)).BeginInit();
            this.SuspendLayout();
            // 
            // panTop
            // 
            panTop.BackgroundImage = Selvetix.PearlTodo.WinUI.Properties.Resources.bg1;
            panTop.Controls.Add(lblTime);
            panTop.Controls.Add(this.cbxTime);
            panTop.Controls.Add(lblRange);
            panTop.Controls.Add(this.cbxRange);
            panTop.Controls.Add(lblTag);
            panTop.Controls.Add(this.cbxTag);
            panTop.Controls.Add(this.lblCount);
            panTop.Dock = System.Windows.Forms.DockStyle.Top;
            panTop.Location = new System.Drawing.Point(0, 0);
            panTop.Name = "panTop";
            panTop.Size = new System.Drawing.Size(789, 30);
            panTop.TabIndex = 0;
            // 
            // lblTime
            // 
            lblTime.AutoSize = true;
            lblTime.BackColor = System.Drawing.Color.Transparent;
            lblTime.Location = new System.Drawing.Point(8, 9);
            lblTime.Name = "lblTime";
            lblTime.TabIndex = 0;
            lblTime.Text = "时间&T：";
            // 
            // cbxTime
            // 
            this.cbxTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxTime.Location = new System.Drawing.Point(70, 5);
            this.cbxTime.MaxDropDownItems = 10;
            this.cbxTime.Name = "cbxTime";
            this.cbxTime.Size = new System.Drawing.Size(80, 20);
            this.cbxTime.TabIndex = 1;
            // 
            // lblRange
            // 
            lblRange.AutoSize = true;
            lblRange.BackColor = System.Drawing.Color.Transparent;
            lblRange.Location = new System.Drawing.Point(166, 9);
            lblRange.Name = "lblRange";
            lblRange.TabIndex = 2;
            lblRange.Text = "回顾&G：";
            // 
            // cbxRange
            // 
            this.cbxRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxRange.Items.AddRange(new object[] {
            "已完成的",
            "已结束的",
            "已开始的"});
            this.cbxRange.Location = new System.Drawing.Point(228, 5);
            this.cbxRange.Name = "cbxRange";
            this.cbxRange.Size = new System.Drawing.Size(80, 20);
            this.cbxRange.TabIndex = 3;
            // 
            // lblTag
            // 
            lblTag.AutoSize = true;
            lblTag.BackColor = System.Drawing.Color.Transparent;
            lblTag.Location = new System.Drawing.Point(324, 9);
            lblTag.Name = "lblTag";
            lblTag.TabIndex = 4;
            lblTag.Text = "标签&L：";
            // 
            // cbxTag
            // 
            this.cbxTag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxTag.Location = new System.Drawing.Point(386, 5);
            this.cbxTag.MaxDropDownItems = 20;
            this.cbxTag.Name = "cbxTag";
            this.cbxTag.Size = new System.Drawing.Size(150, 20);
            this.cbxTag.TabIndex = 5;
            // 
            // lblCount
            // 
            this.lblCount.AutoSize = true;
            this.lblCount.BackColor = System.Drawing.Color.Transparent;
            this.lblCount.Location = new System.Drawing.Point(552, 9);
            this.lblCount.Name = "lblCount";
            this.lblCount.TabIndex = 6;
            // 
            // dvEvent
            // 
            this.dvEvent.AllowUserToResizeColumns = false;
            this.dvEvent.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(228)))), ((int)(((byte)(228)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(2, 3, 2, 2);
            this.dvEvent.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dvEvent.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dvEvent.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            colLev,
            colChk,
            colTitle,
            colTag,
            colStart,
            colEnd,
            colCompleted});
            this.dvEvent.DefaultCellStyle.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dvEvent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dvEvent.Location = new System.Drawing.Point(0, 30);
            this.dvEvent.Name = "dvEvent";
            this.dvEvent.ReadOnly = true;
            this.dvEvent.RowTemplate.Height = 30;
            this.dvEvent.Size = new System.Drawing.Size(789, 419);
            this.dvEvent.TabIndex = 1;
            // 
            // colLev
            // 
            colLev.HeaderText = "";
            colLev.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            colLev.MinimumWidth = 3;
            colLev.Name = "colLev";
            colLev.Width = 3;
            // 
            // colChk
            // 
            colChk.HeaderText = "完成";
            colChk.Name = "colChk";
            colChk.Width = 35;
            // 
            // colTitle
            // 
            colTitle.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            colTitle.HeaderText = "事务";
            colTitle.Name = "colTitle";
            // 
            // colTag
            // 
            colTag.HeaderText = "标签";
            colTag.Name = "colTag";
            colTag.Width = 120;
            // 
            // colStart
            // 
            colStart.HeaderText = "起始时间";
            colStart.Name = "colStart";
            colStart.Width = 90;
            // 
            // colEnd
            // 
            colEnd.HeaderText = "结束时间";
            colEnd.Name = "colEnd";
            colEnd.Width = 90;
            // 
            // colCompleted
            // 
            colCompleted.HeaderText = "完成时间";
            colCompleted.Name = "colCompleted";
            colCompleted.Width = 90;
            // 
            // FrmReview
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(789, 449);
            this.Controls.Add(this.dvEvent);
            this.Controls.Add(panTop);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmReview";
            this.ShowInTaskbar = false;
            this.Text = "回顾、总结";
            this.Load += new System.EventHandler(this.FrmReview_Load);
            panTop.ResumeLayout(false);
            panTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dvEvent)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox cbxTime;
        private System.Windows.Forms.ComboBox cbxRange;
        private System.Windows.Forms.ComboBox cbxTag;
        private System.Windows.Forms.Label lblCount;
        private Selvetix.PearlTodo.WinUI.Controls.DataGridViewMy dvEvent;
    }
}
