namespace Selvetix.PearlTodo.WinUI.Controls
{
    partial class UcAlarmOne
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

        private void InitializeComponent()
        {
            this.numMain = new Selvetix.PearlTodo.WinUI.Controls.MyNumericUpDown();
            this.cbxType = new System.Windows.Forms.ComboBox();
            this.cbxDo = new System.Windows.Forms.ComboBox();
            this.btnMain = new System.Windows.Forms.Button();
            this.dtMain = new Selvetix.PearlTodo.WinUI.Controls.MyDateTimePicker();
            ((System.ComponentModel.ISupportInitialize)(this.numMain)).BeginInit();
            this.SuspendLayout();
            // 
            // numMain
            // 
            this.numMain.Location = new System.Drawing.Point(3, 2);
            this.numMain.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numMain.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numMain.Name = "numMain";
            this.numMain.Size = new System.Drawing.Size(54, 21);
            this.numMain.TabIndex = 0;
            this.numMain.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // cbxType
            // 
            this.cbxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxType.FormattingEnabled = true;
            this.cbxType.Items.AddRange(new object[] {
            "分钟前",
            "小时前",
            "天前",
            "周前",
            "月前",
            "具体时间"});
            this.cbxType.Location = new System.Drawing.Point(60, 2);
            this.cbxType.Name = "cbxType";
            this.cbxType.Size = new System.Drawing.Size(136, 20);
            this.cbxType.TabIndex = 1;
            this.cbxType.SelectedIndexChanged += new System.EventHandler(this.cbxType_SelectedIndexChanged);
            // 
            // cbxDo
            // 
            this.cbxDo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxDo.Enabled = false;
            this.cbxDo.FormattingEnabled = true;
            this.cbxDo.Items.AddRange(new object[] {
            "窗口",
            "Email"});
            this.cbxDo.Location = new System.Drawing.Point(200, 2);
            this.cbxDo.Name = "cbxDo";
            this.cbxDo.Size = new System.Drawing.Size(53, 20);
            this.cbxDo.TabIndex = 2;
            // 
            // btnMain
            // 
            this.btnMain.BackColor = System.Drawing.Color.Transparent;
            this.btnMain.FlatAppearance.BorderSize = 0;
            this.btnMain.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMain.Image = global::Selvetix.PearlTodo.WinUI.Properties.Resources.close;
            this.btnMain.Location = new System.Drawing.Point(253, 2);
            this.btnMain.Name = "btnMain";
            this.btnMain.Size = new System.Drawing.Size(20, 20);
            this.btnMain.TabIndex = 3;
            this.btnMain.UseVisualStyleBackColor = false;
            this.btnMain.Click += new System.EventHandler(this.btnMain_Click);
            this.btnMain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMain_KeyDown);
            // 
            // dtMain
            // 
            this.dtMain.AllowNull = true;
            this.dtMain.BackColor = System.Drawing.Color.Transparent;
            this.dtMain.BorderColor = System.Drawing.Color.Transparent;
            this.dtMain.BorderColorHover = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(200)))), ((int)(((byte)(239)))));
            this.dtMain.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dtMain.Location = new System.Drawing.Point(78, 2);
            this.dtMain.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dtMain.MinDate = new System.DateTime(((long)(0)));
            this.dtMain.Name = "dtMain";
            this.dtMain.Padding = new System.Windows.Forms.Padding(1);
            this.dtMain.Size = new System.Drawing.Size(120, 20);
            this.dtMain.TabIndex = 4;
            this.dtMain.Value = null;
            this.dtMain.Visible = false;
            // 
            // UcAlarmOne
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.dtMain);
            this.Controls.Add(this.btnMain);
            this.Controls.Add(this.cbxDo);
            this.Controls.Add(this.cbxType);
            this.Controls.Add(this.numMain);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Name = "UcAlarmOne";
            this.Size = new System.Drawing.Size(275, 25);
            ((System.ComponentModel.ISupportInitialize)(this.numMain)).EndInit();
            this.ResumeLayout(false);

        }

        private MyNumericUpDown numMain;
        private System.Windows.Forms.ComboBox cbxType;
        private System.Windows.Forms.ComboBox cbxDo;
        private System.Windows.Forms.Button btnMain;
        private MyDateTimePicker dtMain;
    }
}
