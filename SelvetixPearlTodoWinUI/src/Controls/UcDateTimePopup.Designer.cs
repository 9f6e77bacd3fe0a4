namespace Selvetix.PearlTodo.WinUI.Controls
{
    partial class UcDateTimePopup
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
            this.monthCal = new System.Windows.Forms.MonthCalendar();
            this.datePick = new System.Windows.Forms.DateTimePicker();
            this.btnNow = new System.Windows.Forms.Button();
            this.btnDel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // monthCal
            // 
            this.monthCal.Dock = System.Windows.Forms.DockStyle.Top;
            this.monthCal.Location = new System.Drawing.Point(0, 0);
            this.monthCal.Margin = new System.Windows.Forms.Padding(0);
            this.monthCal.MaxSelectionCount = 1;
            this.monthCal.Name = "monthCal";
            this.monthCal.ShowToday = false;
            this.monthCal.TabIndex = 0;
            this.monthCal.DateChanged += new System.Windows.Forms.DateRangeEventHandler(this.monthCal_DateChanged);
            this.monthCal.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.monthCal_DateSelected);
            this.monthCal.SizeChanged += new System.EventHandler(this.monthCal_SizeChanged);
            // 
            // datePick
            // 
            this.datePick.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.datePick.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.datePick.Location = new System.Drawing.Point(5, 172);
            this.datePick.Name = "datePick";
            this.datePick.ShowUpDown = true;
            this.datePick.Size = new System.Drawing.Size(59, 21);
            this.datePick.TabIndex = 1;
            this.datePick.ValueChanged += new System.EventHandler(this.datePick_ValueChanged);
            // 
            // btnNow
            // 
            this.btnNow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnNow.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            this.btnNow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNow.Location = new System.Drawing.Point(142, 171);
            this.btnNow.Name = "btnNow";
            this.btnNow.Size = new System.Drawing.Size(54, 22);
            this.btnNow.TabIndex = 2;
            this.btnNow.Text = "当前";
            this.btnNow.UseVisualStyleBackColor = true;
            this.btnNow.Click += new System.EventHandler(this.btnNow_Click);
            this.btnNow.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnNow_KeyDown);
            // 
            // btnDel
            // 
            this.btnDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDel.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            this.btnDel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDel.Location = new System.Drawing.Point(81, 171);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(54, 22);
            this.btnDel.TabIndex = 3;
            this.btnDel.Text = "删除";
            this.btnDel.UseVisualStyleBackColor = true;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            this.btnDel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnDel_KeyDown);
            // 
            // UcDateTimePopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btnDel);
            this.Controls.Add(this.btnNow);
            this.Controls.Add(this.datePick);
            this.Controls.Add(this.monthCal);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Name = "UcDateTimePopup";
            this.Size = new System.Drawing.Size(206, 198);
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.MonthCalendar monthCal;
        private System.Windows.Forms.DateTimePicker datePick;
        private System.Windows.Forms.Button btnNow;
        private System.Windows.Forms.Button btnDel;
    }
}
