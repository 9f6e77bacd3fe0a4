namespace Selvetix.PearlTodo.WinUI.Admin
{
    partial class FrmSet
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
            this.btnClearEvent = new System.Windows.Forms.Button();
            this.rbtnExit = new System.Windows.Forms.RadioButton();
            this.rbtnExitNo = new System.Windows.Forms.RadioButton();
            this.chkAutoRun = new System.Windows.Forms.CheckBox();
            this.cbxWeekOneDay = new System.Windows.Forms.ComboBox();
            this.cbxZone = new System.Windows.Forms.ComboBox();
            this.btnBakPathSelect = new System.Windows.Forms.Button();
            this.btnDataBak = new System.Windows.Forms.Button();
            this.txtBakPath = new System.Windows.Forms.TextBox();
            this.folderDg = new System.Windows.Forms.FolderBrowserDialog();
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Panel panel1;
            System.Windows.Forms.Panel panTop;
            System.Windows.Forms.Label label15;
            System.Windows.Forms.Label label14;
            System.Windows.Forms.Label label13;
            System.Windows.Forms.Label label12;
            System.Windows.Forms.Label label11;
            System.Windows.Forms.Label label9;
            System.Windows.Forms.Label label8;
            System.Windows.Forms.Label label7;
            System.Windows.Forms.Label label5;
            System.Windows.Forms.Label label4;
            System.Windows.Forms.Label label3;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label6;
            System.Windows.Forms.Label label10;
            System.Windows.Forms.Label lbltitle;
            lbltitle = new System.Windows.Forms.Label();
            panTop = new System.Windows.Forms.Panel();
            panel1 = new System.Windows.Forms.Panel();
            label15 = new System.Windows.Forms.Label();
            label14 = new System.Windows.Forms.Label();
            label13 = new System.Windows.Forms.Label();
            label12 = new System.Windows.Forms.Label();
            label11 = new System.Windows.Forms.Label();
            label9 = new System.Windows.Forms.Label();
            label8 = new System.Windows.Forms.Label();
            label7 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            label10 = new System.Windows.Forms.Label();
            panTop.SuspendLayout();
            panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbltitle
            // 
            lbltitle.Image = global::Selvetix.PearlTodo.WinUI.Properties.Resources.skin;
            lbltitle.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            lbltitle.Location = new System.Drawing.Point(8, 5);
            lbltitle.Name = "lbltitle";
            lbltitle.Size = new System.Drawing.Size(74, 20);
            lbltitle.TabIndex = 0;
            lbltitle.Text = "系统设置";
            lbltitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panTop
            // 
            panTop.AllowDrop = true;
            panTop.BackColor = System.Drawing.Color.WhiteSmoke;
            panTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            panTop.Controls.Add(lbltitle);
            panTop.Cursor = System.Windows.Forms.Cursors.Default;
            panTop.Dock = System.Windows.Forms.DockStyle.Top;
            panTop.Location = new System.Drawing.Point(0, 0);
            panTop.Name = "panTop";
            panTop.Size = new System.Drawing.Size(700, 30);
            panTop.TabIndex = 1;
            // 
            // panel1
            // 
            panel1.AutoScroll = true;
            panel1.Controls.Add(label15);
            panel1.Controls.Add(label14);
            panel1.Controls.Add(this.btnClearEvent);
            panel1.Controls.Add(label13);
            panel1.Controls.Add(label12);
            panel1.Controls.Add(label11);
            panel1.Controls.Add(label9);
            panel1.Controls.Add(this.rbtnExit);
            panel1.Controls.Add(this.rbtnExitNo);
            panel1.Controls.Add(label8);
            panel1.Controls.Add(label7);
            panel1.Controls.Add(this.chkAutoRun);
            panel1.Controls.Add(label5);
            panel1.Controls.Add(label4);
            panel1.Controls.Add(label3);
            panel1.Controls.Add(this.cbxWeekOneDay);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(this.cbxZone);
            panel1.Controls.Add(label6);
            panel1.Controls.Add(this.btnBakPathSelect);
            panel1.Controls.Add(label10);
            panel1.Controls.Add(this.btnDataBak);
            panel1.Controls.Add(this.txtBakPath);
            panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(0, 30);
            panel1.Name = "panel1";
            panel1.Padding = new System.Windows.Forms.Padding(10);
            panel1.Size = new System.Drawing.Size(700, 397);
            panel1.TabIndex = 11;
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.ForeColor = System.Drawing.Color.DimGray;
            label15.Location = new System.Drawing.Point(305, 201);
            label15.Name = "label15";
            label15.Size = new System.Drawing.Size(245, 12);
            label15.TabIndex = 25;
            label15.Text = "如杀毒软件提示，请允许设置系统开机启动项";
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.ForeColor = System.Drawing.Color.DimGray;
            label14.Location = new System.Drawing.Point(140, 263);
            label14.Name = "label14";
            label14.Size = new System.Drawing.Size(425, 12);
            label14.TabIndex = 24;
            label14.Text = "彻底删除所有事务、桌面窗口、快捷按钮，不影响标签，不可恢复！建议先备份";
            // 
            // btnClearEvent
            // 
            this.btnClearEvent.BackColor = System.Drawing.SystemColors.Control;
            this.btnClearEvent.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClearEvent.Location = new System.Drawing.Point(580, 252);
            this.btnClearEvent.Name = "btnClearEvent";
            this.btnClearEvent.Size = new System.Drawing.Size(96, 24);
            this.btnClearEvent.TabIndex = 14;
            this.btnClearEvent.Text = "清空事务";
            this.btnClearEvent.UseVisualStyleBackColor = false;
            this.btnClearEvent.Click += new System.EventHandler(this.btnClearEvent_Click);
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Location = new System.Drawing.Point(30, 263);
            label13.Name = "label13";
            label13.Size = new System.Drawing.Size(89, 12);
            label13.TabIndex = 13;
            label13.Text = "清空事务...(&A)";
            // 
            // rbtnExit
            // 
            this.rbtnExit.AutoSize = true;
            this.rbtnExit.Location = new System.Drawing.Point(372, 231);
            this.rbtnExit.Name = "rbtnExit";
            this.rbtnExit.Size = new System.Drawing.Size(71, 16);
            this.rbtnExit.TabIndex = 12;
            this.rbtnExit.Text = "退出程序";
            this.rbtnExit.UseVisualStyleBackColor = true;
            this.rbtnExit.CheckedChanged += new System.EventHandler(this.rbtnExit_CheckedChanged);
            // 
            // rbtnExitNo
            // 
            this.rbtnExitNo.AutoSize = true;
            this.rbtnExitNo.Checked = true;
            this.rbtnExitNo.Location = new System.Drawing.Point(142, 230);
            this.rbtnExitNo.Name = "rbtnExitNo";
            this.rbtnExitNo.Size = new System.Drawing.Size(215, 16);
            this.rbtnExitNo.TabIndex = 11;
            this.rbtnExitNo.TabStop = true;
            this.rbtnExitNo.Text = "隐藏到任务栏通知区域，不退出程序";
            this.rbtnExitNo.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.ForeColor = System.Drawing.Color.DimGray;
            label12.Location = new System.Drawing.Point(140, 335);
            label12.Name = "label12";
            label12.Size = new System.Drawing.Size(77, 12);
            label12.TabIndex = 17;
            label12.Text = "显示主窗口：";
            label12.Visible = false;
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.ForeColor = System.Drawing.Color.DimGray;
            label11.Location = new System.Drawing.Point(140, 312);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(65, 12);
            label11.TabIndex = 16;
            label11.Text = "添加事务：";
            label11.Visible = false;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(30, 312);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(95, 12);
            label9.TabIndex = 15;
            label9.Text = "全局快捷键(&K)：";
            label9.Visible = false;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(30, 231);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(107, 12);
            label8.TabIndex = 10;
            label8.Text = "关闭主窗口时(&H)：";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(30, 199);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(59, 12);
            label7.TabIndex = 8;
            label7.Text = "开机(&T)：";
            // 
            // chkAutoRun
            // 
            this.chkAutoRun.AutoSize = true;
            this.chkAutoRun.Location = new System.Drawing.Point(143, 199);
            this.chkAutoRun.Name = "chkAutoRun";
            this.chkAutoRun.Size = new System.Drawing.Size(156, 16);
            this.chkAutoRun.TabIndex = 9;
            this.chkAutoRun.Text = "Windows登录后自动启动 ";
            this.chkAutoRun.UseVisualStyleBackColor = true;
            this.chkAutoRun.CheckedChanged += new System.EventHandler(this.chkAutoRun_CheckedChanged);
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.ForeColor = System.Drawing.Color.DimGray;
            label5.Location = new System.Drawing.Point(144, 168);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(365, 12);
            label5.TabIndex = 23;
            label5.Text = "为加强备份数据安全，备份目录建议设置到非系统盘、非水滴安装盘";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.ForeColor = System.Drawing.Color.DimGray;
            label4.Location = new System.Drawing.Point(140, 59);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(401, 12);
            label4.TabIndex = 22;
            label4.Text = "如事务需按其它时区时间记录、显示，可以暂时更改时区，完毕后建议改回\r\n";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.ForeColor = System.Drawing.Color.DimGray;
            label3.Location = new System.Drawing.Point(140, 41);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(389, 12);
            label3.TabIndex = 21;
            label3.Text = "此软件使用独立的时区记录、显示事务，一般应与计算机时区保持一致。\r\n";
            // 
            // cbxWeekOneDay
            // 
            this.cbxWeekOneDay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxWeekOneDay.FormattingEnabled = true;
            this.cbxWeekOneDay.Items.AddRange(new object[] {
            "周日",
            "周一",
            "周二",
            "周三",
            "周四",
            "周五",
            "周六"});
            this.cbxWeekOneDay.Location = new System.Drawing.Point(142, 87);
            this.cbxWeekOneDay.Name = "cbxWeekOneDay";
            this.cbxWeekOneDay.Size = new System.Drawing.Size(84, 20);
            this.cbxWeekOneDay.TabIndex = 3;
            this.cbxWeekOneDay.SelectedIndexChanged += new System.EventHandler(this.cbxWeekOneDay_SelectedIndexChanged);
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(30, 91);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(95, 12);
            label2.TabIndex = 2;
            label2.Text = "每周第一日(&O)：";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(30, 21);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(59, 12);
            label1.TabIndex = 0;
            label1.Text = "时区(&D)：";
            // 
            // cbxZone
            // 
            this.cbxZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxZone.FormattingEnabled = true;
            this.cbxZone.Location = new System.Drawing.Point(142, 18);
            this.cbxZone.Name = "cbxZone";
            this.cbxZone.Size = new System.Drawing.Size(329, 20);
            this.cbxZone.TabIndex = 1;
            this.cbxZone.SelectedIndexChanged += new System.EventHandler(this.cbxZone_SelectedIndexChanged);
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.ForeColor = System.Drawing.Color.DimGray;
            label6.Location = new System.Drawing.Point(144, 150);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(299, 12);
            label6.TabIndex = 16;
            label6.Text = "软件关闭时自动备份，在以上文件夹保存最近3次的备份";
            // 
            // btnBakPathSelect
            // 
            this.btnBakPathSelect.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.btnBakPathSelect.BackColor = System.Drawing.SystemColors.Control;
            this.btnBakPathSelect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBakPathSelect.Location = new System.Drawing.Point(507, 122);
            this.btnBakPathSelect.Name = "btnBakPathSelect";
            this.btnBakPathSelect.Size = new System.Drawing.Size(58, 24);
            this.btnBakPathSelect.TabIndex = 6;
            this.btnBakPathSelect.Text = "选择(L)";
            this.btnBakPathSelect.UseVisualStyleBackColor = false;
            this.btnBakPathSelect.Click += new System.EventHandler(this.btnBakPathSelect_Click);
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new System.Drawing.Point(30, 130);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(107, 12);
            label10.TabIndex = 4;
            label10.Text = "备份保存目录(&P)：";
            // 
            // btnDataBak
            // 
            this.btnDataBak.BackColor = System.Drawing.SystemColors.Control;
            this.btnDataBak.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDataBak.Location = new System.Drawing.Point(580, 122);
            this.btnDataBak.Name = "btnDataBak";
            this.btnDataBak.Size = new System.Drawing.Size(73, 24);
            this.btnDataBak.TabIndex = 7;
            this.btnDataBak.Text = "保 存(&S)";
            this.btnDataBak.UseVisualStyleBackColor = false;
            this.btnDataBak.Click += new System.EventHandler(this.btnDataBak_Click);
            // 
            // txtBakPath
            // 
            this.txtBakPath.Location = new System.Drawing.Point(142, 125);
            this.txtBakPath.Name = "txtBakPath";
            this.txtBakPath.Size = new System.Drawing.Size(359, 21);
            this.txtBakPath.TabIndex = 5;
            // 
            // folderDg
            // 
            this.folderDg.Description = "选择备份保存目录";
            // 
            // FrmSet
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(700, 427);
            this.Controls.Add(panel1);
            this.Controls.Add(panTop);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmSet";
            this.Text = "FrmSet";
            this.Load += new System.EventHandler(this.FrmSet_Load);
            panTop.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FolderBrowserDialog folderDg;
        private System.Windows.Forms.ComboBox cbxWeekOneDay;
        private System.Windows.Forms.ComboBox cbxZone;
        private System.Windows.Forms.Button btnBakPathSelect;
        private System.Windows.Forms.Button btnDataBak;
        private System.Windows.Forms.TextBox txtBakPath;
        private System.Windows.Forms.CheckBox chkAutoRun;
        private System.Windows.Forms.RadioButton rbtnExit;
        private System.Windows.Forms.RadioButton rbtnExitNo;
        private System.Windows.Forms.Button btnClearEvent;


    }
}
