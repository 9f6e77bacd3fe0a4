/*
 * Holds a row of tag boxes in a flow panel and always keeps a blank box at the end as the place to
 * type the next tag. Finishing a box either adds a new blank box or, when the finished box is
 * empty or the row is nearly full, passes focus on through Common.ToNextControl. The TagsName
 * setter rebuilds the panel with a flag set, so the removal handler does not add boxes during the
 * rebuild. Reading TagsName returns only the non-empty names.
 */
namespace Selvetix.PearlTodo.WinUI.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using Comm;

    /// <summary>
    /// 标签输入控件
    /// </summary>
    public sealed class UcTagsTextBox : UserControl
    {
        private IContainer components;
        private FlowLayoutPanel flowPlan;
        /// <summary>
        /// True only while the TagsName setter rebuilds the panel, so that removals caused by its
        /// Clear do not add blank boxes.
        /// </summary>
        private bool isSet;

        public UcTagsTextBox()
        {
            this.InitializeComponent();
            // Starts with a single blank box, so there is an input slot before TagsName is ever
            // set.
            this.AddUcEdit(string.Empty);
        }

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
            this.flowPlan = new FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // flowPlan
            // 
            this.flowPlan.Dock = DockStyle.Fill;
            this.flowPlan.Location = new Point(0, 0);
            this.flowPlan.Name = "flowPlan";
            this.flowPlan.Size = new Size(220, 22);
            this.flowPlan.TabIndex = 0;
            this.flowPlan.ControlRemoved += new ControlEventHandler(this.flowPlan_ControlRemoved);
            this.flowPlan.Enter += new EventHandler(this.flowPlan_Enter);
            // 
            // UcTagsTextBox
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.flowPlan);
            this.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.Name = "UcTagsTextBox";
            this.Size = new Size(220, 22);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 获取或设置当前集合中的标签
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IList<string> TagsName
        {
            get
            {
                // With fewer than two boxes, which is normally just the blank slot, the result is
                // null rather than an empty list.
                if (flowPlan.Controls.Count < 2)
                {
                    return null;
                }

                var arr = new List<string>();
                
                // Every child is cast to UcTagTextBox, so the panel must hold nothing else.
                foreach (Control control in flowPlan.Controls)
                {
                    var value = ((UcTagTextBox)control).TagName;
                    if (!string.IsNullOrEmpty(value))
                    {
                        arr.Add(value);
                    }
                }

                return arr;
            }

            set
            {
                isSet = true;
                
                flowPlan.SuspendLayout();
                // Clear raises ControlRemoved for each box, and isSet keeps that handler from
                // reacting; the old boxes are disposed.
                Common.ClearAndDispose(flowPlan.Controls);
                
                if (value != null)
                {
                    foreach (var str in value)
                    {
                        this.AddUcEdit(str);
                    }
                }

                // 确保有一个可输入键
                this.AddUcEdit(string.Empty);

                flowPlan.ResumeLayout();

                isSet = false;
            }
        }

        /// <summary>
        /// Subscribes to the new box's SetComplete, adds the box at the end of the row and returns
        /// it so that callers can focus it.
        /// </summary>
        private UcTagTextBox AddUcEdit(string s)
        {
            var ck = new UcTagTextBox();
            ck.TagName = s;
            ck.SetComplete += this.tagBox_SetComplete;
            flowPlan.Controls.Add(ck);
            
            return ck;
        }

        private void tagBox_SetComplete(object sender, EventArgs e)
        {
            // Estimates the used row width as each box's width plus 5 for spacing. For example,
            // three 50-wide boxes give 165, and 165 + 100 is more than the default width of 220,
            // so focus moves on and no box is added.
            int i = 0;
            foreach (Control ck in flowPlan.Controls)
            {
                i += (ck.Width + 5);
            }

            if (((UcTagTextBox)sender).TagName == string.Empty || i + 100 > flowPlan.Width)
            {
                Common.ToNextControl(this, true);
            }
            else
            {
                // A blank box already at the end takes the focus instead of a new one.
                var last = (UcTagTextBox)flowPlan.Controls[flowPlan.Controls.Count - 1];
                (last.TagName == string.Empty ? last : this.AddUcEdit(string.Empty)).Focus();
            }
        }

        private void flowPlan_ControlRemoved(object sender, ControlEventArgs e)
        {
            if (isSet)
                return;
            
            int index = flowPlan.Controls.Count;
            if (index > 0)
            {
                // After a removal, a blank box is added only if the last remaining box holds text,
                // which keeps a trailing input slot. When no boxes remain, nothing is added.
                if (((UcTagTextBox)flowPlan.Controls[index - 1]).TagName != string.Empty)
                {
                    this.AddUcEdit(string.Empty).Focus();
                }
            }
        }

        private void flowPlan_Enter(object sender, EventArgs e)
        {
            foreach (Control ck in flowPlan.Controls)
            {
                // Entering the panel focuses the first blank box, which need not be the last box.
                if (((UcTagTextBox)ck).TagName == string.Empty)
                {
                    ck.Focus();
                    break;
                }
            }
        }
    }
}
