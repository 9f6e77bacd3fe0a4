using System.Drawing;
using System.Windows.Forms;
using System;

namespace Selvetix.PearlTodo.WinUI.Controls
{
    public sealed partial class UcEventEdit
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.Label lblTag;
            System.Windows.Forms.FlowLayoutPanel panTimes;
            System.Windows.Forms.Panel panStart;
            System.Windows.Forms.Label lblStart;
            System.Windows.Forms.Panel panEnd;
            System.Windows.Forms.Label lblEnd;
            System.Windows.Forms.Panel panAlarm;
            System.Windows.Forms.Label lblAlarm;
            System.Windows.Forms.Panel panRepeat;
            System.Windows.Forms.Label lblRepeat;
            System.Windows.Forms.Panel panLev;
            System.Windows.Forms.Label lblLevel;
            System.Windows.Forms.Label lblBakKey;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UcEventEdit));
            this.dtpStart = new Selvetix.PearlTodo.WinUI.Controls.MyDateTimePicker();
            this.dtpEnd = new Selvetix.PearlTodo.WinUI.Controls.MyDateTimePicker();
            this.alarmEdit = new Selvetix.PearlTodo.WinUI.Controls.UcAlarmSelect();
            this.repeatEdit = new Selvetix.PearlTodo.WinUI.Controls.UcRepeatSelect();
            this.levEdit = new Selvetix.PearlTodo.WinUI.Controls.UcLevelTextBox();
            this.panProTag = new System.Windows.Forms.Panel();
            this.panTag = new System.Windows.Forms.Panel();
            this.tagEdit = new Selvetix.PearlTodo.WinUI.Controls.UcTagsTextBox();
            this.htmDesc = new Selvetix.PearlTodo.WinUI.Controls.UcHtmlEdit();
            this.txtTitle = new Selvetix.PearlTodo.WinUI.Controls.UcEventTextBox();
            lblTag = new System.Windows.Forms.Label();
            panTimes = new System.Windows.Forms.FlowLayoutPanel();
            panStart = new System.Windows.Forms.Panel();
            lblStart = new System.Windows.Forms.Label();
            panEnd = new System.Windows.Forms.Panel();
            lblEnd = new System.Windows.Forms.Label();
            panAlarm = new System.Windows.Forms.Panel();
            lblAlarm = new System.Windows.Forms.Label();
            panRepeat = new System.Windows.Forms.Panel();
            lblRepeat = new System.Windows.Forms.Label();
            panLev = new System.Windows.Forms.Panel();
            lblLevel = new System.Windows.Forms.Label();
            lblBakKey = new System.Windows.Forms.Label();
            panTimes.SuspendLayout();
            panStart.SuspendLayout();
            panEnd.SuspendLayout();
            panAlarm.SuspendLayout();
            panRepeat.SuspendLayout();
            panLev.SuspendLayout();
            this.panProTag.SuspendLayout();
            this.panTag.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTag
            // 
            lblTag.AutoSize = true;
            lblTag.Location = new System.Drawing.Point(1, 7);
            lblTag.Name = "label4";
            lblTag.Size = new System.Drawing.Size(47, 12);
            lblTag.TabIndex = 0;
            lblTag.Text = "标签&T：";
            // 
            // panTimes
            // 
            panTimes.AutoSize = true;
            panTimes.Controls.Add(panStart);
            panTimes.Controls.Add(panEnd);
            panTimes.Controls.Add(panAlarm);
            panTimes.Controls.Add(panRepeat);
            panTimes.Dock = System.Windows.Forms.DockStyle.Top;
            panTimes.Location = new System.Drawing.Point(0, 47);
            panTimes.Name = "panTimes";
            panTimes.Size = new System.Drawing.Size(680, 26);
            panTimes.TabIndex = 4;
            // 
            // panStart
            // 
            panStart.AutoSize = true;
            panStart.Controls.Add(this.dtpStart);
            panStart.Controls.Add(lblStart);
            panStart.Location = new System.Drawing.Point(0, 0);
            panStart.Margin = new System.Windows.Forms.Padding(0);
            panStart.Name = "panel2";
            panStart.Size = new System.Drawing.Size(168, 25);
            panStart.TabIndex = 0;
            // 
            // dtpStart
            // 
            this.dtpStart.AllowNull = true;
            this.dtpStart.BackColor = System.Drawing.Color.Transparent;
            this.dtpStart.BorderColor = System.Drawing.Color.Transparent;
            this.dtpStart.BorderColorHover = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(200)))), ((int)(((byte)(239)))));
            this.dtpStart.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dtpStart.Location = new System.Drawing.Point(45, 2);
            this.dtpStart.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dtpStart.MinDate = new System.DateTime(0L);
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.Padding = new System.Windows.Forms.Padding(1);
            this.dtpStart.Size = new System.Drawing.Size(120, 20);
            this.dtpStart.TabIndex = 1;
            this.dtpStart.Value = null;
            this.dtpStart.ValueChanged += new System.EventHandler(this.dtpStart_ValueChanged);
            // 
            // lblStart
            // 
            lblStart.AutoSize = true;
            lblStart.Location = new System.Drawing.Point(3, 6);
            lblStart.Name = "label2";
            lblStart.Size = new System.Drawing.Size(47, 12);
            lblStart.TabIndex = 0;
            lblStart.Text = "开始&S：";
            // 
            // panEnd
            // 
            panEnd.AutoSize = true;
            panEnd.Controls.Add(this.dtpEnd);
            panEnd.Controls.Add(lblEnd);
            panEnd.Location = new System.Drawing.Point(168, 0);
            panEnd.Margin = new System.Windows.Forms.Padding(0);
            panEnd.Name = "panel3";
            panEnd.Size = new System.Drawing.Size(166, 25);
            panEnd.TabIndex = 1;
            // 
            // dtpEnd
            // 
            this.dtpEnd.AllowNull = true;
            this.dtpEnd.BackColor = System.Drawing.Color.Transparent;
            this.dtpEnd.BorderColor = System.Drawing.Color.Transparent;
            this.dtpEnd.BorderColorHover = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(200)))), ((int)(((byte)(239)))));
            this.dtpEnd.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dtpEnd.Location = new System.Drawing.Point(43, 2);
            this.dtpEnd.MaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dtpEnd.MinDate = new System.DateTime(0L);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Padding = new System.Windows.Forms.Padding(1);
            this.dtpEnd.Size = new System.Drawing.Size(120, 20);
            this.dtpEnd.TabIndex = 1;
            this.dtpEnd.Value = null;
            this.dtpEnd.ValueChanged += new System.EventHandler(this.dtpEnd_ValueChanged);
            // 
            // lblEnd
            // 
            lblEnd.AutoSize = true;
            lblEnd.Location = new System.Drawing.Point(1, 6);
            lblEnd.Name = "label3";
            lblEnd.Size = new System.Drawing.Size(47, 12);
            lblEnd.TabIndex = 0;
            lblEnd.Text = "截止&E：";
            // 
            // panAlarm
            // 
            panAlarm.AutoSize = true;
            panAlarm.Controls.Add(this.alarmEdit);
            panAlarm.Controls.Add(lblAlarm);
            panAlarm.Location = new System.Drawing.Point(334, 0);
            panAlarm.Margin = new System.Windows.Forms.Padding(0);
            panAlarm.Name = "panel5";
            panAlarm.Size = new System.Drawing.Size(121, 25);
            panAlarm.TabIndex = 3;
            // 
            // alarmEdit
            // 
            this.alarmEdit.BackColor = System.Drawing.Color.Transparent;
            this.alarmEdit.BorderColor = System.Drawing.Color.White;
            this.alarmEdit.BorderColorHover = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(200)))), ((int)(((byte)(239)))));
            this.alarmEdit.BtnFont = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.alarmEdit.BtnForeColor = System.Drawing.SystemColors.ControlText;
            this.alarmEdit.BtnHoverImg = ((System.Drawing.Image)(resources.GetObject("alarmEdit.BtnHoverImg")));
            this.alarmEdit.BtnImg = ((System.Drawing.Image)(resources.GetObject("alarmEdit.BtnImg")));
            this.alarmEdit.BtnText = "";
            this.alarmEdit.BtnToolTip = "";
            this.alarmEdit.BtnVisible = true;
            this.alarmEdit.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.alarmEdit.IsDisBtnAll = false;
            this.alarmEdit.Location = new System.Drawing.Point(43, 4);
            this.alarmEdit.Name = "alarmEdit";
            this.alarmEdit.Padding = new System.Windows.Forms.Padding(1);
            this.alarmEdit.PromptText = "无提醒";
            this.alarmEdit.PromptFont = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.alarmEdit.PromptForeColor = System.Drawing.SystemColors.GrayText;
            this.alarmEdit.Size = new System.Drawing.Size(75, 18);
            this.alarmEdit.TabIndex = 1;
            this.alarmEdit.SelectedChange += new System.EventHandler(this.alarmEdit_SelectedChange);
            // 
            // lblAlarm
            // 
            lblAlarm.AutoSize = true;
            lblAlarm.Location = new System.Drawing.Point(1, 6);
            lblAlarm.Name = "label8";
            lblAlarm.Size = new System.Drawing.Size(47, 12);
            lblAlarm.TabIndex = 0;
            lblAlarm.Text = "提醒&A：";
            // 
            // panRepeat
            // 
            panRepeat.AutoSize = true;
            panRepeat.Controls.Add(this.repeatEdit);
            panRepeat.Controls.Add(lblRepeat);
            panRepeat.Location = new System.Drawing.Point(455, 0);
            panRepeat.Margin = new System.Windows.Forms.Padding(0);
            panRepeat.Name = "panel6";
            panRepeat.Size = new System.Drawing.Size(222, 26);
            panRepeat.TabIndex = 4;
            // 
            // repeatEdit
            // 
            this.repeatEdit.BackColor = System.Drawing.Color.Transparent;
            this.repeatEdit.BorderColor = System.Drawing.Color.White;
            this.repeatEdit.BorderColorHover = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(200)))), ((int)(((byte)(239)))));
            this.repeatEdit.BtnFont = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.repeatEdit.BtnForeColor = System.Drawing.SystemColors.ControlText;
            this.repeatEdit.BtnHoverImg = ((System.Drawing.Image)(resources.GetObject("repeatEdit.BtnHoverImg")));
            this.repeatEdit.BtnImg = ((System.Drawing.Image)(resources.GetObject("repeatEdit.BtnImg")));
            this.repeatEdit.BtnText = "";
            this.repeatEdit.BtnToolTip = "";
            this.repeatEdit.BtnVisible = true;
            this.repeatEdit.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.repeatEdit.IsDisBtnAll = false;
            this.repeatEdit.Location = new System.Drawing.Point(39, 4);
            this.repeatEdit.Name = "repeatEdit";
            this.repeatEdit.Padding = new System.Windows.Forms.Padding(1);
            this.repeatEdit.PromptText = "一次性";
            this.repeatEdit.PromptFont = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.repeatEdit.PromptForeColor = System.Drawing.SystemColors.GrayText;
            this.repeatEdit.ReadOnly = false;
            this.repeatEdit.Size = new System.Drawing.Size(180, 19);
            this.repeatEdit.TabIndex = 1;
            this.repeatEdit.SetComplete += new System.EventHandler(this.repeatEdit_SetComplete);
            // 
            // lblRepeat
            // 
            lblRepeat.AutoSize = true;
            lblRepeat.Location = new System.Drawing.Point(0, 6);
            lblRepeat.Name = "label7";
            lblRepeat.Size = new System.Drawing.Size(47, 12);
            lblRepeat.TabIndex = 0;
            lblRepeat.Text = "重复&R：";
            // 
            // panLev
            // 
            panLev.AutoSize = true;
            panLev.Controls.Add(this.levEdit);
            panLev.Controls.Add(lblLevel);
            panLev.Dock = System.Windows.Forms.DockStyle.Left;
            panLev.Location = new System.Drawing.Point(0, 0);
            panLev.Margin = new System.Windows.Forms.Padding(0);
            panLev.Name = "panel4";
            panLev.Size = new System.Drawing.Size(74, 25);
            panLev.TabIndex = 2;
            // 
            // levEdit
            // 
            this.levEdit.BackColor = System.Drawing.Color.Transparent;
            this.levEdit.BorderColor = System.Drawing.Color.White;
            this.levEdit.BorderColorHover = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(200)))), ((int)(((byte)(239)))));
            this.levEdit.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.levEdit.Location = new System.Drawing.Point(41, 2);
            this.levEdit.Name = "levEdit";
            this.levEdit.Padding = new System.Windows.Forms.Padding(1);
            this.levEdit.Size = new System.Drawing.Size(30, 20);
            this.levEdit.TabIndex = 1;
            // 
            // lblLevel
            // 
            lblLevel.AutoSize = true;
            lblLevel.Location = new System.Drawing.Point(2, 7);
            lblLevel.Name = "label6";
            lblLevel.Size = new System.Drawing.Size(47, 12);
            lblLevel.TabIndex = 0;
            lblLevel.Text = "级别&L：";
            // 
            // lblBakKey
            // 
            lblBakKey.Location = new System.Drawing.Point(0, 0);
            lblBakKey.Name = "label1";
            lblBakKey.Size = new System.Drawing.Size(1, 1);
            lblBakKey.TabIndex = 0;
            lblBakKey.Text = "&I";
            // 
            // panProTag
            // 
            this.panProTag.Controls.Add(this.panTag);
            this.panProTag.Controls.Add(panLev);
            this.panProTag.Dock = System.Windows.Forms.DockStyle.Top;
            this.panProTag.Location = new System.Drawing.Point(0, 22);
            this.panProTag.Margin = new System.Windows.Forms.Padding(0);
            this.panProTag.Name = "panProTag";
            this.panProTag.Size = new System.Drawing.Size(680, 25);
            this.panProTag.TabIndex = 3;
            // 
            // panTag
            // 
            this.panTag.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panTag.Controls.Add(lblTag);
            this.panTag.Controls.Add(this.tagEdit);
            this.panTag.Location = new System.Drawing.Point(75, 0);
            this.panTag.Margin = new System.Windows.Forms.Padding(0);
            this.panTag.Name = "panTag";
            this.panTag.Size = new System.Drawing.Size(603, 25);
            this.panTag.TabIndex = 10;
            // 
            // tagEdit
            // 
            this.tagEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tagEdit.BackColor = System.Drawing.Color.Transparent;
            this.tagEdit.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tagEdit.Location = new System.Drawing.Point(45, 1);
            this.tagEdit.Name = "tagEdit";
            this.tagEdit.Size = new System.Drawing.Size(555, 22);
            this.tagEdit.TabIndex = 1;
            // 
            // htmDesc
            // 
            this.htmDesc.AllowNavigation = false;
            this.htmDesc.AllowWebBrowserDrop = false;
            this.htmDesc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.htmDesc.Location = new System.Drawing.Point(0, 73);
            this.htmDesc.MinimumSize = new System.Drawing.Size(20, 20);
            this.htmDesc.Name = "htmDesc";
            this.htmDesc.Size = new System.Drawing.Size(680, 241);
            this.htmDesc.TabIndex = 5;
            // 
            // txtTitle
            // 
            this.txtTitle.BackColor = System.Drawing.Color.Transparent;
            this.txtTitle.BorderColor = System.Drawing.Color.Silver;
            this.txtTitle.BorderColorHover = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(200)))), ((int)(((byte)(239)))));
            this.txtTitle.BtnFont = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtTitle.BtnForeColor = System.Drawing.SystemColors.ControlText;
            this.txtTitle.BtnHoverImg = null;
            this.txtTitle.BtnImg = null;
            this.txtTitle.BtnText = "I";
            this.txtTitle.BtnToolTip = "快捷键 Alt+I";
            this.txtTitle.BtnVisible = true;
            this.txtTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtTitle.EnterAdd = false;
            this.txtTitle.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtTitle.IsDisBtnAll = true;
            this.txtTitle.Location = new System.Drawing.Point(0, 0);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Padding = new System.Windows.Forms.Padding(1);
            this.txtTitle.PromptText = "输入事务标题，F5 显示快捷输入说明";
            this.txtTitle.PromptFont = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtTitle.PromptForeColor = System.Drawing.SystemColors.GrayText;
            this.txtTitle.Size = new System.Drawing.Size(680, 22);
            this.txtTitle.TabIndex = 0;
            // 
            // UcEventEdit
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(lblBakKey);
            this.Controls.Add(this.htmDesc);
            this.Controls.Add(panTimes);
            this.Controls.Add(this.panProTag);
            this.Controls.Add(this.txtTitle);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Name = "UcEventEdit";
            this.Size = new System.Drawing.Size(680, 314);
            this.Load += new System.EventHandler(this.EventEdit_Load);
            this.SizeChanged += new System.EventHandler(this.UcEventEdit_SizeChanged);
            panTimes.ResumeLayout(false);
            panTimes.PerformLayout();
            panStart.ResumeLayout(false);
            panStart.PerformLayout();
            panEnd.ResumeLayout(false);
            panEnd.PerformLayout();
            panAlarm.ResumeLayout(false);
            panAlarm.PerformLayout();
            panRepeat.ResumeLayout(false);
            panRepeat.PerformLayout();
            panLev.ResumeLayout(false);
            panLev.PerformLayout();
            this.panProTag.ResumeLayout(false);
            this.panProTag.PerformLayout();
            this.panTag.ResumeLayout(false);
            this.panTag.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private UcEventTextBox txtTitle;
        private UcTagsTextBox tagEdit;
        private MyDateTimePicker dtpStart; 
        private MyDateTimePicker dtpEnd;        
        private UcLevelTextBox levEdit; 
        private UcAlarmSelect alarmEdit; 
        private UcRepeatSelect repeatEdit;
        private System.Windows.Forms.Panel panTag; 
        private UcHtmlEdit htmDesc;
        private System.Windows.Forms.Panel panProTag;
    }
}
