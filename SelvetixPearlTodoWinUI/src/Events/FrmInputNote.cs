/*
 * A borderless help window, kept off the taskbar, that lists the prefixes for typing a new task
 * inside a one-pixel steel-blue frame. Its single close button is both AcceptButton and
 * CancelButton, so Enter or Esc closes the window.
 */
using Selvetix.PearlTodo.WinUI.Controls;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Selvetix.PearlTodo.WinUI.Events
{
    public class FrmInputNote : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Button button1;

        public FrmInputNote()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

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
            this.button1 = new Button();
            PanelMoveFrm panelMoveFrm1 = new PanelMoveFrm();
            Label label4 = new Label();
            Label label9 = new Label();
            Label label8 = new Label();
            Label label7 = new Label();
            Label label6 = new Label();
            Label label5 = new Label();
            Label label3 = new Label();
            Label label2 = new Label();
            Label label1 = new Label();
            panelMoveFrm1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMoveFrm1
            // 
            panelMoveFrm1.BackColor = Color.White;
            panelMoveFrm1.Controls.Add(label4);
            panelMoveFrm1.Controls.Add(label9);
            panelMoveFrm1.Controls.Add(label8);
            panelMoveFrm1.Controls.Add(label7);
            panelMoveFrm1.Controls.Add(label6);
            panelMoveFrm1.Controls.Add(label5);
            panelMoveFrm1.Controls.Add(label3);
            panelMoveFrm1.Controls.Add(label2);
            panelMoveFrm1.Controls.Add(this.button1);
            panelMoveFrm1.Controls.Add(label1);
            panelMoveFrm1.Dock = DockStyle.Fill;
            panelMoveFrm1.Location = new Point(1, 1);
            panelMoveFrm1.Name = "panelMoveFrm1";
            panelMoveFrm1.Size = new Size(268, 143);
            panelMoveFrm1.TabIndex = 0;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(30, 123);
            label4.Name = "label4";
            label4.Size = new Size(95, 12);
            label4.TabIndex = 10;
            label4.Text = "F6 打开添加窗口";
            // 
            // label9
            // 
            label9.Font = new Font("微软雅黑", 10F);
            label9.Location = new Point(14, 104);
            label9.Name = "label9";
            label9.Size = new Size(15, 12);
            label9.TabIndex = 9;
            label9.Text = "^";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new Point(31, 106);
            label8.Name = "label8";
            label8.Size = new Size(77, 12);
            label8.TabIndex = 8;
            label8.Text = "或 /l.  级别";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new Point(18, 89);
            label7.Name = "label7";
            label7.Size = new Size(221, 12);
            label7.TabIndex = 7;
            label7.Text = "! 或 /a.  提醒 (可多个，‘,’号分隔)";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new Point(18, 72);
            label6.Name = "label6";
            label6.Size = new Size(113, 12);
            label6.TabIndex = 6;
            label6.Text = "* 或 /r.  循环重复";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(18, 55);
            label5.Name = "label5";
            label5.Size = new Size(95, 12);
            label5.TabIndex = 5;
            label5.Text = "&& 或 /d.  时间 ";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(18, 38);
            label3.Name = "label3";
            label3.Size = new Size(233, 12);
            label3.TabIndex = 3;
            label3.Text = "# 或 /t.  标签 (可多个，如：#工作，家)";
            // 
            // label2
            // 
            label2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            label2.BackColor = Color.Gainsboro;
            label2.Location = new Point(11, 30);
            label2.Name = "label2";
            label2.Size = new Size(247, 1);
            label2.TabIndex = 2;
            // 
            // button1
            // 
            this.button1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.button1.DialogResult = DialogResult.Cancel;
            this.button1.FlatAppearance.BorderColor = Color.White;
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatStyle = FlatStyle.Flat;
            this.button1.Image = Properties.Resources.close;
            this.button1.Location = new Point(237, 3);
            this.button1.Name = "button1";
            this.button1.Size = new Size(25, 25);
            this.button1.TabIndex = 1;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(11, 12);
            label1.Name = "label1";
            label1.Size = new Size(221, 12);
            label1.TabIndex = 0;
            label1.Text = "事务输入快捷键 (Esc关闭，F1更多帮助)";
            // 
            // FrmInputNote
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.SteelBlue;
            this.CancelButton = this.button1;
            this.ClientSize = new Size(270, 145);
            this.Controls.Add(panelMoveFrm1);
            this.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmInputNote";
            this.Padding = new Padding(1);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "FrmInputNote";
            panelMoveFrm1.ResumeLayout(false);
            panelMoveFrm1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
