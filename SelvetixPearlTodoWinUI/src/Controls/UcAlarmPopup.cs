/*
 * Lists up to five reminder editors in a flow panel and reads or writes them as a list of Alarm
 * values. The Add button appends a blank editor and is disabled once five are present. Every
 * removal and every set recomputes that limit. Clear removes all editors and then confirms, so
 * Clear and OK both end by raising SetComplete. After a clear, a caller that reads Alarms gets
 * null, meaning no reminders.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Selvetix.PearlTodo.Entity;
using Selvetix.PearlTodo.WinUI.Comm;

namespace Selvetix.PearlTodo.WinUI.Controls
{
    /// <summary>
    /// 任务栏闹钟设置与查看
    /// </summary>
    [ToolboxItem(false)]
    public sealed class UcAlarmPopup : UserControl
    {
        private IContainer components;
        private Button btnAdd;
        private Button btnClear;
        private FlowLayoutPanel flowPlan;
        private Button btnOk;

        public event EventHandler SetComplete;

        public UcAlarmPopup()
        {
            this.InitializeComponent();
        }

        #region 提醒设置与获取

        public IList<Alarm> Alarms
        {
            get
            {
                // An empty panel gives null, not an empty list.
                if (flowPlan.Controls.Count < 1)
                {
                    return null;
                }

                var list = new List<Alarm>();
                foreach (Control control in flowPlan.Controls)
                {
                    // Keeps the panel order, and casts every child to UcAlarmOne.
                    list.Add(((UcAlarmOne)control).Alarm);
                }

                return list;
            }
            set
            {
                // Clear raises ControlRemoved, so the removal handler runs before the new editors
                // are added; the old editors are disposed.
                Common.ClearAndDispose(flowPlan.Controls);
                if (value == null)
                {
                    return;
                }

                UcAlarmOne uc;
                foreach (var alarm in value)
                {
                    uc = new UcAlarmOne();
                    uc.Alarm = alarm;
                    flowPlan.Controls.Add(uc);
                }

                // For example, a list of five disables Add, while a list of four leaves it
                // enabled.
                btnAdd.Enabled = value.Count < 5;
            }
        }

        #endregion

        #region 事件

        private void btnClear_Click(object sender, EventArgs e)
        {
            Common.ClearAndDispose(flowPlan.Controls);
            // Reuses the confirm path, so clearing also raises SetComplete, with the panel now
            // empty.
            this.btnOk_Click(sender, e);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            flowPlan.Controls.Add(new UcAlarmOne());
            // Four editors plus this one make five, which disables Add.
            btnAdd.Enabled = flowPlan.Controls.Count < 5;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (SetComplete != null)
            {
                SetComplete(this, EventArgs.Empty);
            }
        }

        private void flowPlan_ControlRemoved(object sender, ControlEventArgs e)
        {
            // Runs for each removed editor, including during Clear, so Add becomes available again
            // once the count drops below five.
            btnAdd.Enabled = flowPlan.Controls.Count < 5;
        }

        private void btnAdd_KeyDown(object sender, KeyEventArgs e)
        {
            // Return on the focused button runs the same handler as a click.
            if (e.KeyCode == Keys.Return)
            {
                this.btnAdd_Click(sender, EventArgs.Empty);
            }
        }

        private void btnOk_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.btnOk_Click(sender, EventArgs.Empty);
            }
        }

        private void btnClear_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.btnClear_Click(sender, EventArgs.Empty);
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnOk = new Button();
            this.btnAdd = new Button();
            this.btnClear = new Button();
            this.flowPlan = new FlowLayoutPanel();
            Panel panel1 = new Panel();
            panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(this.btnOk);
            panel1.Controls.Add(this.btnAdd);
            panel1.Controls.Add(this.btnClear);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new Point(0, 163);
            panel1.Name = "panel1";
            panel1.Size = new Size(280, 31);
            panel1.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.FlatAppearance.BorderColor = Color.Teal;
            this.btnOk.FlatStyle = FlatStyle.Flat;
            this.btnOk.Location = new Point(109, 4);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(70, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "完 成(&C)";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnOk.KeyDown += new KeyEventHandler(this.btnOk_KeyDown);
            // 
            // btnAdd
            // 
            this.btnAdd.FlatAppearance.BorderColor = Color.Teal;
            this.btnAdd.FlatStyle = FlatStyle.Flat;
            this.btnAdd.Image = Selvetix.PearlTodo.WinUI.Properties.Resources.add;
            this.btnAdd.ImageAlign = ContentAlignment.BottomLeft;
            this.btnAdd.Location = new Point(188, 4);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(79, 23);
            this.btnAdd.TabIndex = 0;
            this.btnAdd.Text = "  添 加(&A)";
            this.btnAdd.TextAlign = ContentAlignment.MiddleRight;
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.btnAdd.KeyDown += new KeyEventHandler(this.btnAdd_KeyDown);
            // 
            // btnClear
            // 
            this.btnClear.FlatAppearance.BorderColor = Color.Teal;
            this.btnClear.FlatStyle = FlatStyle.Flat;
            this.btnClear.Location = new Point(11, 4);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new Size(70, 23);
            this.btnClear.TabIndex = 2;
            this.btnClear.Text = "无提醒(&N)";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new EventHandler(this.btnClear_Click);
            this.btnClear.KeyDown += new KeyEventHandler(this.btnClear_KeyDown);
            // 
            // flowPlan
            // 
            this.flowPlan.BackColor = Color.White;
            this.flowPlan.Dock = DockStyle.Fill;
            this.flowPlan.Location = new Point(0, 0);
            this.flowPlan.Name = "flowPlan";
            this.flowPlan.Size = new Size(280, 163);
            this.flowPlan.TabIndex = 1;
            this.flowPlan.ControlRemoved += new ControlEventHandler(this.flowPlan_ControlRemoved);
            // 
            // UcAlarmPopup
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.flowPlan);
            this.Controls.Add(panel1);
            this.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.Name = "UcAlarmPopup";
            this.Size = new Size(280, 194);
            panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
