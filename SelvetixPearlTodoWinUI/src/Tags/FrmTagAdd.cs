/*
 * Builds a new Tag under the parent tag given to the constructor and passes it to TagSys.Add. Load
 * sets the default control values and fills both tag lists from the whole cached tag tree. The
 * three type radio buttons share one handler, which swaps the visible group box and resizes the
 * form to fit it. Time tags are encoded by GetDateValue as "A:start+end" or "R:start+end" strings,
 * and SetTimeSummary reuses the same string to preview the range. The result code from Add decides
 * whether the dialog closes with OK or shows a failure message.
 */
using Selvetix.PearlTodo.Entity;
using Selvetix.PearlTodo.Sys;
using Selvetix.PearlTodo.WinUI.Comm;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Selvetix.PearlTodo.WinUI.Tags
{
	public sealed class FrmTagAdd : Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblParent;
		private System.Windows.Forms.GroupBox gbxDate;
		private System.Windows.Forms.RadioButton rbtnAbs;
		private System.Windows.Forms.RadioButton rbtnRe;
		private System.Windows.Forms.ComboBox cbxTStart;
		private System.Windows.Forms.ComboBox cbxDayStart;
		private Selvetix.PearlTodo.WinUI.Controls.MyNumericUpDown numStart;
		private Selvetix.PearlTodo.WinUI.Controls.MyNumericUpDown numEnd;
		private System.Windows.Forms.Panel panDateR;
		private System.Windows.Forms.ComboBox cbxDayEnd;
		private System.Windows.Forms.ComboBox cbxTEnd;
		private System.Windows.Forms.Panel panDateAbs;
		private Selvetix.PearlTodo.WinUI.Controls.MyDateTimePicker dtpEnd;
		private Selvetix.PearlTodo.WinUI.Controls.MyDateTimePicker dtpStart;
		private System.Windows.Forms.RadioButton rbtnGre;
		private System.Windows.Forms.RadioButton rbtnTime;
		private System.Windows.Forms.RadioButton rbtnComp;
		private System.Windows.Forms.GroupBox gbxComp;
		private System.Windows.Forms.ComboBox cbxTagComp;
		private System.Windows.Forms.ComboBox cbxTag2;
		private System.Windows.Forms.ComboBox cbxTag1;
		private System.Windows.Forms.Label lblTL1;

		/// <summary>
		/// Set once by the constructor. Load reads it for the label, and it is passed to TagSys.Add
		/// as the new tag's parent.
		/// </summary>
		private Tag _parentTag;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.txtName = new System.Windows.Forms.TextBox();
			this.lblParent = new System.Windows.Forms.Label();
			this.gbxDate = new System.Windows.Forms.GroupBox();
			this.panDateR = new System.Windows.Forms.Panel();
			this.lblTL1 = new System.Windows.Forms.Label();
			this.cbxTEnd = new System.Windows.Forms.ComboBox();
			this.cbxDayEnd = new System.Windows.Forms.ComboBox();
			this.numEnd = new Selvetix.PearlTodo.WinUI.Controls.MyNumericUpDown();
			this.numStart = new Selvetix.PearlTodo.WinUI.Controls.MyNumericUpDown();
			this.cbxDayStart = new System.Windows.Forms.ComboBox();
			this.cbxTStart = new System.Windows.Forms.ComboBox();
			this.panDateAbs = new System.Windows.Forms.Panel();
			this.dtpEnd = new Selvetix.PearlTodo.WinUI.Controls.MyDateTimePicker();
			this.dtpStart = new Selvetix.PearlTodo.WinUI.Controls.MyDateTimePicker();
			this.rbtnAbs = new System.Windows.Forms.RadioButton();
			this.rbtnRe = new System.Windows.Forms.RadioButton();
			this.rbtnGre = new System.Windows.Forms.RadioButton();
			this.rbtnTime = new System.Windows.Forms.RadioButton();
			this.rbtnComp = new System.Windows.Forms.RadioButton();
			this.gbxComp = new System.Windows.Forms.GroupBox();
			this.cbxTagComp = new System.Windows.Forms.ComboBox();
			this.cbxTag2 = new System.Windows.Forms.ComboBox();
			this.cbxTag1 = new System.Windows.Forms.ComboBox();
			System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
			this.gbxDate.SuspendLayout();
			this.panDateR.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numEnd)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numStart)).BeginInit();
			this.panDateAbs.SuspendLayout();
			this.gbxComp.SuspendLayout();
			this.SuspendLayout();
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(12, 9);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(65, 12);
			label2.TabIndex = 5;
			label2.Text = "上级标签：";
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(25, 8);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(59, 12);
			label3.TabIndex = 0;
			label3.Text = "起始时间&S";
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Location = new System.Drawing.Point(25, 34);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(59, 12);
			label4.TabIndex = 2;
			label4.Text = "截止时间&E";
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.Location = new System.Drawing.Point(14, 38);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(59, 12);
			label5.TabIndex = 4;
			label5.Text = "截止时间&E";
			// 
			// label6
			// 
			label6.AutoSize = true;
			label6.Location = new System.Drawing.Point(13, 12);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(59, 12);
			label6.TabIndex = 0;
			label6.Text = "起始时间&S";
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(25, 32);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(53, 12);
			label1.TabIndex = 0;
			label1.Text = "名称 &N：";
			// 
			// label7
			// 
			label7.AutoSize = true;
			label7.Location = new System.Drawing.Point(7, 23);
			label7.Name = "label7";
			label7.Size = new System.Drawing.Size(59, 12);
			label7.TabIndex = 0;
			label7.Text = "组合标签&T";
			// 
			// btnAdd
			// 
			this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnAdd.Location = new System.Drawing.Point(22, 202);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(75, 23);
			this.btnAdd.TabIndex = 2;
			this.btnAdd.Text = "添 加 &A";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(167, 202);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "取 消 &C";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(83, 28);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(170, 21);
			this.txtName.TabIndex = 1;
			// 
			// lblParent
			// 
			this.lblParent.AutoSize = true;
			this.lblParent.Location = new System.Drawing.Point(83, 9);
			this.lblParent.Name = "lblParent";
			this.lblParent.Size = new System.Drawing.Size(65, 12);
			this.lblParent.TabIndex = 6;
			this.lblParent.Text = "上级标签：";
			// 
			// gbxDate
			// 
			this.gbxDate.Controls.Add(this.panDateR);
			this.gbxDate.Controls.Add(this.panDateAbs);
			this.gbxDate.Controls.Add(this.rbtnAbs);
			this.gbxDate.Controls.Add(this.rbtnRe);
			this.gbxDate.Location = new System.Drawing.Point(5, 75);
			this.gbxDate.Name = "gbxDate";
			this.gbxDate.Size = new System.Drawing.Size(254, 121);
			this.gbxDate.TabIndex = 8;
			this.gbxDate.TabStop = false;
			// 
			// panDateR
			// 
			this.panDateR.Controls.Add(this.lblTL1);
			this.panDateR.Controls.Add(label5);
			this.panDateR.Controls.Add(this.cbxTEnd);
			this.panDateR.Controls.Add(label6);
			this.panDateR.Controls.Add(this.cbxDayEnd);
			this.panDateR.Controls.Add(this.numEnd);
			this.panDateR.Controls.Add(this.numStart);
			this.panDateR.Controls.Add(this.cbxDayStart);
			this.panDateR.Controls.Add(this.cbxTStart);
			this.panDateR.Location = new System.Drawing.Point(3, 28);
			this.panDateR.Name = "panDateR";
			this.panDateR.Size = new System.Drawing.Size(245, 85);
			this.panDateR.TabIndex = 9;
			// 
			// lblTL1
			// 
			this.lblTL1.AutoSize = true;
			this.lblTL1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.lblTL1.Location = new System.Drawing.Point(15, 63);
			this.lblTL1.Name = "lblTL1";
			this.lblTL1.Size = new System.Drawing.Size(41, 12);
			this.lblTL1.TabIndex = 8;
			this.lblTL1.Text = "label8";
			// 
			// cbxTEnd
			// 
			this.cbxTEnd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxTEnd.FormattingEnabled = true;
			this.cbxTEnd.Items.AddRange(new object[] {
            "前",
            "后",
            "当前"});
			this.cbxTEnd.Location = new System.Drawing.Point(182, 34);
			this.cbxTEnd.Name = "cbxTEnd";
			this.cbxTEnd.Size = new System.Drawing.Size(51, 20);
			this.cbxTEnd.TabIndex = 7;
			this.cbxTEnd.SelectedIndexChanged += new System.EventHandler(this.cbxTEnd_SelectedIndexChanged);
			// 
			// cbxDayEnd
			// 
			this.cbxDayEnd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxDayEnd.FormattingEnabled = true;
			this.cbxDayEnd.Items.AddRange(new object[] {
            "年",
            "月",
            "周",
            "天",
            "小时",
            "分"});
			this.cbxDayEnd.Location = new System.Drawing.Point(126, 34);
			this.cbxDayEnd.Name = "cbxDayEnd";
			this.cbxDayEnd.Size = new System.Drawing.Size(50, 20);
			this.cbxDayEnd.TabIndex = 6;
			this.cbxDayEnd.SelectedIndexChanged += new System.EventHandler(this.cbxDayEnd_SelectedIndexChanged);
			// 
			// numEnd
			// 
			this.numEnd.Location = new System.Drawing.Point(77, 35);
			this.numEnd.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
			this.numEnd.Name = "numEnd";
			this.numEnd.Size = new System.Drawing.Size(43, 21);
			this.numEnd.TabIndex = 5;
			this.numEnd.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
			this.numEnd.ValueChanged += new System.EventHandler(this.numStart_ValueChanged);
			// 
			// numStart
			// 
			this.numStart.Location = new System.Drawing.Point(77, 8);
			this.numStart.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
			this.numStart.Name = "numStart";
			this.numStart.Size = new System.Drawing.Size(43, 21);
			this.numStart.TabIndex = 1;
			this.numStart.ValueChanged += new System.EventHandler(this.numStart_ValueChanged);
			// 
			// cbxDayStart
			// 
			this.cbxDayStart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxDayStart.FormattingEnabled = true;
			this.cbxDayStart.Items.AddRange(new object[] {
            "年",
            "月",
            "周",
            "天",
            "小时",
            "分"});
			this.cbxDayStart.Location = new System.Drawing.Point(126, 8);
			this.cbxDayStart.Name = "cbxDayStart";
			this.cbxDayStart.Size = new System.Drawing.Size(50, 20);
			this.cbxDayStart.TabIndex = 2;
			this.cbxDayStart.SelectedIndexChanged += new System.EventHandler(this.cbxDayStart_SelectedIndexChanged);
			// 
			// cbxTStart
			// 
			this.cbxTStart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxTStart.FormattingEnabled = true;
			this.cbxTStart.Items.AddRange(new object[] {
            "前",
            "后",
            "当前"});
			this.cbxTStart.Location = new System.Drawing.Point(182, 9);
			this.cbxTStart.Name = "cbxTStart";
			this.cbxTStart.Size = new System.Drawing.Size(51, 20);
			this.cbxTStart.TabIndex = 3;
			this.cbxTStart.SelectedIndexChanged += new System.EventHandler(this.cbxTStart_SelectedIndexChanged);
			// 
			// panDateAbs
			// 
			this.panDateAbs.Controls.Add(this.dtpEnd);
			this.panDateAbs.Controls.Add(this.dtpStart);
			this.panDateAbs.Controls.Add(label3);
			this.panDateAbs.Controls.Add(label4);
			this.panDateAbs.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panDateAbs.Location = new System.Drawing.Point(3, 41);
			this.panDateAbs.Name = "panDateAbs";
			this.panDateAbs.Size = new System.Drawing.Size(248, 77);
			this.panDateAbs.TabIndex = 16;
			this.panDateAbs.Visible = false;
			// 
			// dtpEnd
			// 
			this.dtpEnd.AllowNull = false;
			this.dtpEnd.BackColor = System.Drawing.Color.White;
			this.dtpEnd.BorderColor = System.Drawing.Color.Gray;
			this.dtpEnd.BorderColorHover = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(200)))), ((int)(((byte)(239)))));
			this.dtpEnd.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.dtpEnd.Location = new System.Drawing.Point(94, 30);
			this.dtpEnd.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
			this.dtpEnd.MinDate = new System.DateTime(((long)(0)));
			this.dtpEnd.Name = "dtpEnd";
			this.dtpEnd.Padding = new System.Windows.Forms.Padding(1);
			this.dtpEnd.Size = new System.Drawing.Size(128, 22);
			this.dtpEnd.TabIndex = 3;
			this.dtpEnd.Value = null;
			// 
			// dtpStart
			// 
			this.dtpStart.AllowNull = false;
			this.dtpStart.BackColor = System.Drawing.Color.White;
			this.dtpStart.BorderColor = System.Drawing.Color.Gray;
			this.dtpStart.BorderColorHover = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(200)))), ((int)(((byte)(239)))));
			this.dtpStart.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.dtpStart.Location = new System.Drawing.Point(94, 3);
			this.dtpStart.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
			this.dtpStart.MinDate = new System.DateTime(((long)(0)));
			this.dtpStart.Name = "dtpStart";
			this.dtpStart.Padding = new System.Windows.Forms.Padding(1);
			this.dtpStart.Size = new System.Drawing.Size(128, 22);
			this.dtpStart.TabIndex = 1;
			this.dtpStart.Value = null;
			// 
			// rbtnAbs
			// 
			this.rbtnAbs.AutoSize = true;
			this.rbtnAbs.Location = new System.Drawing.Point(134, 12);
			this.rbtnAbs.Name = "rbtnAbs";
			this.rbtnAbs.Size = new System.Drawing.Size(122, 22);
			this.rbtnAbs.TabIndex = 15;
			this.rbtnAbs.Text = "绝对时间 &A";
			this.rbtnAbs.UseVisualStyleBackColor = true;
			// 
			// rbtnRe
			// 
			this.rbtnRe.AutoSize = true;
			this.rbtnRe.Checked = true;
			this.rbtnRe.Location = new System.Drawing.Point(14, 12);
			this.rbtnRe.Name = "rbtnRe";
			this.rbtnRe.Size = new System.Drawing.Size(122, 22);
			this.rbtnRe.TabIndex = 14;
			this.rbtnRe.TabStop = true;
			this.rbtnRe.Text = "相对时间 &R";
			this.rbtnRe.UseVisualStyleBackColor = true;
			this.rbtnRe.CheckedChanged += new System.EventHandler(this.rbtnRe_CheckedChanged);
			// 
			// rbtnGre
			// 
			this.rbtnGre.AutoSize = true;
			this.rbtnGre.Checked = true;
			this.rbtnGre.Location = new System.Drawing.Point(13, 57);
			this.rbtnGre.Name = "rbtnGre";
			this.rbtnGre.Size = new System.Drawing.Size(59, 19);
			this.rbtnGre.TabIndex = 9;
			this.rbtnGre.TabStop = true;
			this.rbtnGre.Text = "普通&G";
			this.rbtnGre.UseVisualStyleBackColor = true;
			this.rbtnGre.CheckedChanged += new System.EventHandler(this.rbtnGre_CheckedChanged);
			// 
			// rbtnTime
			// 
			this.rbtnTime.AutoSize = true;
			this.rbtnTime.Location = new System.Drawing.Point(82, 57);
			this.rbtnTime.Name = "rbtnTime";
			this.rbtnTime.Size = new System.Drawing.Size(83, 19);
			this.rbtnTime.TabIndex = 10;
			this.rbtnTime.Text = "时间类型&D";
			this.rbtnTime.UseVisualStyleBackColor = true;
			this.rbtnTime.CheckedChanged += new System.EventHandler(this.rbtnGre_CheckedChanged);
			// 
			// rbtnComp
			// 
			this.rbtnComp.AutoSize = true;
			this.rbtnComp.Location = new System.Drawing.Point(171, 57);
			this.rbtnComp.Name = "rbtnComp";
			this.rbtnComp.Size = new System.Drawing.Size(83, 19);
			this.rbtnComp.TabIndex = 11;
			this.rbtnComp.Text = "组合类型&C";
			this.rbtnComp.UseVisualStyleBackColor = true;
			this.rbtnComp.CheckedChanged += new System.EventHandler(this.rbtnGre_CheckedChanged);
			// 
			// gbxComp
			// 
			this.gbxComp.Controls.Add(this.cbxTagComp);
			this.gbxComp.Controls.Add(this.cbxTag2);
			this.gbxComp.Controls.Add(this.cbxTag1);
			this.gbxComp.Controls.Add(label7);
			this.gbxComp.Location = new System.Drawing.Point(5, 75);
			this.gbxComp.Name = "gbxComp";
			this.gbxComp.Size = new System.Drawing.Size(254, 88);
			this.gbxComp.TabIndex = 17;
			this.gbxComp.TabStop = false;
			// 
			// cbxTagComp
			// 
			this.cbxTagComp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxTagComp.DropDownWidth = 65;
			this.cbxTagComp.FormattingEnabled = true;
			this.cbxTagComp.Items.AddRange(new object[] {
            "并且(交集)",
            "或者(并集)"});
			this.cbxTagComp.Location = new System.Drawing.Point(9, 49);
			this.cbxTagComp.Name = "cbxTagComp";
			this.cbxTagComp.Size = new System.Drawing.Size(54, 20);
			this.cbxTagComp.TabIndex = 2;
			// 
			// cbxTag2
			// 
			this.cbxTag2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxTag2.FormattingEnabled = true;
			this.cbxTag2.Location = new System.Drawing.Point(69, 50);
			this.cbxTag2.Name = "cbxTag2";
			this.cbxTag2.Size = new System.Drawing.Size(179, 20);
			this.cbxTag2.TabIndex = 3;
			// 
			// cbxTag1
			// 
			this.cbxTag1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxTag1.FormattingEnabled = true;
			this.cbxTag1.Location = new System.Drawing.Point(70, 20);
			this.cbxTag1.Name = "cbxTag1";
			this.cbxTag1.Size = new System.Drawing.Size(179, 20);
			this.cbxTag1.TabIndex = 1;
			// 
			// FrmTagAdd
			// 
			this.AcceptButton = this.btnAdd;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(264, 230);
			this.Controls.Add(this.gbxComp);
			this.Controls.Add(this.rbtnComp);
			this.Controls.Add(this.rbtnTime);
			this.Controls.Add(this.rbtnGre);
			this.Controls.Add(this.gbxDate);
			this.Controls.Add(this.lblParent);
			this.Controls.Add(label2);
			this.Controls.Add(label1);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnAdd);
			this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmTagAdd";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "添加标签(Esc关闭)";
			this.Load += new System.EventHandler(this.FrmTagAdd_Load);
			this.gbxDate.ResumeLayout(false);
			this.gbxDate.PerformLayout();
			this.panDateR.ResumeLayout(false);
			this.panDateR.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numEnd)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numStart)).EndInit();
			this.panDateAbs.ResumeLayout(false);
			this.panDateAbs.PerformLayout();
			this.gbxComp.ResumeLayout(false);
			this.gbxComp.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public FrmTagAdd(Tag parentTag)
		{
			InitializeComponent();
			_parentTag = parentTag;
		}

		private void FrmTagAdd_Load(object sender, EventArgs e)
		{
			// A parent whose UId is "0" is shown with fixed text instead of its FullName.
			this.lblParent.Text = _parentTag.UId == "0" ? "无" : _parentTag.FullName;
			this.dtpStart.Value = DateTime.Now;
			this.dtpEnd.Value = DateTime.Now.AddDays(1);
			// Setting these texts fires the combo handlers, which call SetTimeSummary.
			// GetDateValue returns false while the time type is unchecked, so the preview label
			// starts empty.
			this.cbxDayEnd.Text = this.cbxDayStart.Text ="天";
			this.cbxTStart.Text = "前";
			this.cbxTEnd.Text = "后";
			this.gbxDate.Visible = this.gbxComp.Visible = false;
			// A height of 140 hides the lower area, which matches rbtnGre being checked by
			// default.
			this.Height = 140;
			cbxTag1.DisplayMember = cbxTag2.DisplayMember = "FullName";
			BindTag(TagSys.TagAllCache.ChildTags);
			// Setting index 0 requires at least one item in each list, so the tree must hold at
			// least one tag that is not a combination tag.
			cbxTagComp.SelectedIndex = cbxTag2.SelectedIndex = cbxTag1.SelectedIndex = 0;
		}

		/// <summary>
		/// Walks the tree depth-first and adds each tag before its children, so both lists get the
		/// same order. Combination tags are left out, but their children are still visited.
		/// </summary>
		private void BindTag(IList<Tag> ls)
		{
			foreach (Tag t in ls)
			{
				if (t.TagType != emTagType.complex)
				{
					cbxTag1.Items.Add(t);
					cbxTag2.Items.Add(t);
				}
				BindTag(t.ChildTags);
			}
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			string name = this.txtName.Text.Trim();
			if (name == string.Empty)
			{
				Common.DisFrmMsg("请填写名称", this);
				txtName.Focus();
				return;
			}
			Tag tag = new Tag();
			tag.Name = name;
			// The combination type is chosen whenever neither the time nor the plain button is
			// checked.
			tag.TagType = this.rbtnTime.Checked ? emTagType.date : (this.rbtnGre.Checked ? emTagType.general : emTagType.complex);
			switch (tag.TagType)
			{
				case emTagType.date:
					string tv;
					// On failure GetDateValue has already shown any message and set focus, so this
					// just returns.
					if (!GetDateValue(out tv)) { return; }
					tag.TagValue = tv;
					break;
				case emTagType.complex:
					// The value is the two UIds joined by "&" for the first operator item or "|"
					// for the second, e.g. "5&9". Both lists may point to the same tag.
					tag.TagValue = ((Tag)cbxTag1.SelectedItem).UId + (cbxTagComp.SelectedIndex == 0 ? "&" : "|") + ((Tag)cbxTag2.SelectedItem).UId;
					break;
				default:
					break;
			}

			TagSys ts = new TagSys();
			// Return 1 closes the dialog with OK. Return -1 means the name already exists at this
			// level. Any other value is a general failure.
			switch (ts.Add(ref tag, _parentTag))
			{
				case 1:
					this.DialogResult = System.Windows.Forms.DialogResult.OK;
					Close();
					break;
				case -1:
					Common.DisFrmMsg("添加失败，本层已有此名称标签", this);
					txtName.SelectAll();
					break;
				case 0:
				default:
					Common.DisFrmMsg("添加失败", this);
					break;
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Returns false for non-time types, which is how SetTimeSummary knows to clear the
		/// preview. Relative values are parsed here so that the start and end order can be checked.
		/// </summary>
		private bool GetDateValue(out string s)
		{
			s = "";
			if (!rbtnTime.Checked) { return false; }
			if (rbtnAbs.Checked)
			{
				DateTime dts = this.dtpStart.Value.Value;
				DateTime dte = this.dtpEnd.Value.Value;
				if (dte < dts)
				{
					Common.DisFrmMsg("截止时间不应早于开始时间", this);
					dtpEnd.Focus();
					return false;
				}
				// The two nullable picker values are unwrapped directly, since both pickers have
				// AllowNull set to false.
				s = "A:" + dts.ToISOString() + "+" + dte.ToISOString();
			}
			else
			{
				// Example: start set to 3 days before and end set to the third item gives
				// "R:-3d+0".
				s = "R:" + GetDtValue(true) + "+" + GetDtValue(false);
				DateTime[] dts;
				if (!TagSys.ParseTagDateValue(s, out dts)) { return false; }
				if (dts[0] > dts[1])
				{
					Common.DisFrmMsg("截止时间不应早于开始时间", this);
					numEnd.Focus();
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Index 2 yields "0" and ignores the number and unit. Index 0 adds a minus sign. Index 1
		/// stays positive, e.g. 2, weeks gives "2w".
		/// </summary>
		private string GetDtValue(bool isStart)
		{
			if (isStart)
			{
				if (cbxTStart.SelectedIndex == 2) { return "0"; }
				else
				{
					return (cbxTStart.SelectedIndex == 0 ? "-" : "") + numStart.Value.ToString() + GetCbxDateValue(cbxDayStart);
				}
			}
			else
			{
				if (cbxTEnd.SelectedIndex == 2) { return "0"; }
				else
				{
					return (cbxTEnd.SelectedIndex == 0 ? "-" : "") + numEnd.Value.ToString() + GetCbxDateValue(cbxDayEnd);
				}
			}
		}

		/// <summary>
		/// No selection yields an empty unit letter.
		/// </summary>
		private string GetCbxDateValue(ComboBox c)
		{
			switch (c.SelectedIndex)
			{
				case 0:
					return "y";
				case 1:
					return "M";
				case 2:
					return "w";
				case 3:
					return "d";
				case 4:
					return "h";
				case 5:
					return "m";
				default:
					return "";
			}
		}

		/// <summary>
		/// Caps the count by unit: 10 for years, 100 for months and weeks, and 500 otherwise.
		/// </summary>
		private void cbxDayStart_SelectedIndexChanged(object sender, EventArgs e)
		{
			switch (cbxDayStart.SelectedIndex)
			{
				case 0:
					numStart.Maximum = 10;
					break;
				case 1:
				case 2:
					numStart.Maximum = 100;
					break;
				default:
					numStart.Maximum = 500;
					break;
			}
			SetTimeSummary();
		}

		private void cbxDayEnd_SelectedIndexChanged(object sender, EventArgs e)
		{
			switch (cbxDayEnd.SelectedIndex)
			{
				case 0:
					numEnd.Maximum = 10;
					break;
				case 1:
				case 2:
					numEnd.Maximum = 100;
					break;
				default:
					numEnd.Maximum = 500;
					break;
			}
			SetTimeSummary();
		}

		#region UI

		/// <summary>
		/// Wired to all three type buttons, so it runs for both the button being unchecked and the
		/// one being checked. It reads only the Checked flags, so the order of those calls does not
		/// matter.
		/// </summary>
		private void rbtnGre_CheckedChanged(object sender, EventArgs e)
		{
			if (rbtnGre.Checked)
			{
				this.Height = 140;
				this.gbxComp.Visible = this.gbxDate.Visible = false;
			}
			else if (rbtnTime.Checked)
			{
				gbxDate.Visible = true;
				gbxComp.Visible = false;
				this.Height = 255;
				SetTimeSummary();
			}
			else
			{
				this.gbxDate.Visible = false;
				this.gbxComp.Visible = true;
				this.Height = 230;
			}
		}

		/// <summary>
		/// Only rbtnRe is wired. Because rbtnAbs shares its group box, switching in either
		/// direction fires this handler.
		/// </summary>
		private void rbtnRe_CheckedChanged(object sender, EventArgs e)
		{
			if (rbtnAbs.Checked)
			{
				panDateAbs.Visible = true;
				panDateR.Visible = false;
				panDateAbs.Dock = System.Windows.Forms.DockStyle.Bottom;
			}
			else
			{
				panDateAbs.Visible = false;
				panDateR.Visible = true;
				panDateR.Dock = System.Windows.Forms.DockStyle.Bottom;
			}
		}

		private void cbxTStart_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetTimeSummary();
			// The number and unit are disabled for the third item, since GetDtValue ignores them
			// in that case.
			numStart.Enabled = cbxDayStart.Enabled = cbxTStart.Text != "当前";
		}

		private void cbxTEnd_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetTimeSummary();
			numEnd.Enabled = cbxDayEnd.Enabled = cbxTEnd.Text != "当前";
		}

		private void numStart_ValueChanged(object sender, EventArgs e)
		{
			SetTimeSummary();
		}

		private void SetTimeSummary()
		{
			string s;
			if (GetDateValue(out s))
			{
				DateTime[] dts;
				// The result is not checked because GetDateValue has just parsed the same string
				// successfully.
				TagSys.ParseTagDateValue(s, out dts);
				lblTL1.Text = "例:" + dts[0].ToShortDateTimeStr() + "~" + dts[1].ToShortDateTimeStr();
			}
			else
			{
				lblTL1.Text = "";
			}
		}

		#endregion
	}
}
