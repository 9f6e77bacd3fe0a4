namespace Selvetix.PearlTodo.WinUI.Alarms
{
    partial class FrmAlarm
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
            this.lblStart = new System.Windows.Forms.Label();
            this.lnkEvent = new System.Windows.Forms.LinkLabel();
            this.lblEnd = new System.Windows.Forms.Label();
            this.picLev = new System.Windows.Forms.PictureBox();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picLev)).BeginInit();
            this.SuspendLayout();
            // 
            // lblStart
            // 
            this.lblStart.AutoSize = true;
            this.lblStart.Location = new System.Drawing.Point(5, 45);
            this.lblStart.Name = "lblStart";
            this.lblStart.Size = new System.Drawing.Size(41, 12);
            this.lblStart.TabIndex = 0;
            this.lblStart.Text = "label1";
            // 
            // lnkEvent
            // 
            this.lnkEvent.AutoSize = true;
            this.lnkEvent.LinkColor = System.Drawing.Color.Blue;
            this.lnkEvent.Location = new System.Drawing.Point(26, 19);
            this.lnkEvent.Name = "lnkEvent";
            this.lnkEvent.Size = new System.Drawing.Size(65, 12);
            this.lnkEvent.TabIndex = 1;
            this.lnkEvent.TabStop = true;
            this.lnkEvent.Text = "linkLabel1";
            this.lnkEvent.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkEvent_LinkClicked);
            // 
            // lblEnd
            // 
            this.lblEnd.AutoSize = true;
            this.lblEnd.Location = new System.Drawing.Point(147, 45);
            this.lblEnd.Name = "lblEnd";
            this.lblEnd.Size = new System.Drawing.Size(41, 12);
            this.lblEnd.TabIndex = 2;
            this.lblEnd.Text = "label2";
            // 
            // picLev
            // 
            this.picLev.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picLev.Location = new System.Drawing.Point(11, 20);
            this.picLev.Name = "picLev";
            this.picLev.Size = new System.Drawing.Size(10, 10);
            this.picLev.TabIndex = 3;
            this.picLev.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCancel.Location = new System.Drawing.Point(0, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(1, 1);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.TabStop = false;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FrmAlarm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(292, 76);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.picLev);
            this.Controls.Add(this.lblEnd);
            this.Controls.Add(this.lnkEvent);
            this.Controls.Add(this.lblStart);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmAlarm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "提醒";
            ((System.ComponentModel.ISupportInitialize)(this.picLev)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblStart;
        private System.Windows.Forms.LinkLabel lnkEvent;
        private System.Windows.Forms.Label lblEnd;
        private System.Windows.Forms.PictureBox picLev;
        private System.Windows.Forms.Button btnCancel;
    }
}
