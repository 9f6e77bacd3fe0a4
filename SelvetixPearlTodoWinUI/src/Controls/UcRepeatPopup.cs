/*
 * The repeat-rule editor that UcRepeatSelect drops down. Writing RecuRule fills the controls from
 * the rule, a null rule showing RRule's plain daily default (SetDef); reading it builds a new rule
 * from the controls each time. The frequency list holds daily, work days (RRule's own Monday to
 * Friday default, recognised by IsWorkDay), weekly, monthly and yearly; the row below shows the
 * week days of a weekly rule or the day (and month) of a monthly or yearly one. The end is never,
 * until a date (inclusive) or after a number of times. Done raises SetComplete; it is disabled
 * while a weekly rule has no day.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Selvetix.PearlTodo.Sys;

namespace Selvetix.PearlTodo.WinUI.Controls
{
    /// <summary>
    /// 重复规则设置
    /// </summary>
    [ToolboxItem(false)]
    public sealed class UcRepeatPopup : UserControl
    {
        private ComboBox cbxFreq;
        private MyNumericUpDown numInterval;
        private Label lblUnit;
        private FlowLayoutPanel flowWeek;
        private CheckBox[] chkWeek;
        private FlowLayoutPanel flowDay;
        private MyNumericUpDown numMonth;
        private Label lblMonth;
        private MyNumericUpDown numMonthDay;
        private RadioButton rdoNever;
        private RadioButton rdoUntil;
        private DateTimePicker dtpUntil;
        private RadioButton rdoCount;
        private MyNumericUpDown numCount;
        private Button btnOk;

        /// <summary>
        /// The frequency of each list entry; entry 1 (work days) is weekly as well.
        /// </summary>
        private static readonly RRule.emFreqType[] FREQ_TYPES = { RRule.emFreqType.DAILY, RRule.emFreqType.WEEKLY, RRule.emFreqType.WEEKLY, RRule.emFreqType.MONTHLY, RRule.emFreqType.YEARLY };
        private static readonly string[] FREQ_UNITS = { "天", "周", "周", "月", "年" };

        public event EventHandler SetComplete;

        public UcRepeatPopup()
        {
            this.InitializeComponent();
        }

        #region 规则设置与获取

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RRule RecuRule
        {
            // Each read builds a new RRule, so edits to the returned rule never reach the
            // controls. It relies on an entry being selected, which the setter always does.
            get
            {
                int freq = cbxFreq.SelectedIndex;
                // The parameterless constructor is the work-day rule; every other entry starts
                // from SetDef's plain daily rule.
                RRule r = new RRule();
                // Work days keep the constructor's rule whole, including its days and interval.
                // numInterval is disabled there and is not read.
                if (freq != 1)
                {
                    r.SetDef();
                    r.FreqType = FREQ_TYPES[freq];
                    r.Interval = (int)numInterval.Value;
                }
                switch (freq)
                {
                    // For example, ticking the boxes at indices 1 and 3 gives a ByDay of Monday
                    // and Wednesday. This works because chkWeek[i] stands for (DayOfWeek)i.
                    case 2:
                        r.ByDay = new List<RRule.ByDayData>();
                        // Sunday first, the order in which EventSys walks a week.
                        for (int i = 0; i < 7; i++)
                        {
                            if (chkWeek[i].Checked)
                                r.ByDay.Add(new RRule.ByDayData((DayOfWeek)i));
                        }
                        break;
                    case 3:
                        r.ByMonthDay = new List<int> { (int)numMonthDay.Value };
                        break;
                    // A yearly rule takes one month and one day of the month. numMonthDay allows
                    // up to 31 whatever month is chosen.
                    case 4:
                        r.ByMonth = new List<int> { (int)numMonth.Value };
                        r.ByMonthDay = new List<int> { (int)numMonthDay.Value };
                        break;
                }
                // The three end buttons are exclusive. With Never checked, neither Count nor
                // UntilDate is set here, so the rule keeps whatever it started with.
                if (rdoCount.Checked)
                    r.Count = (int)numCount.Value;
                else if (rdoUntil.Checked)
                    // The whole chosen day counts, so an occurrence later that day is kept.
                    r.UntilDate = dtpUntil.Value.Date.AddDays(1).AddSeconds(-1);
                return r;
            }
            set
            {
                RRule r = value;
                // A null rule fills the controls exactly as a daily rule from SetDef would.
                if (r == null)
                {
                    r = new RRule();
                    r.SetDef();
                }
                DateTime now = DateTime.Now;
                // Any frequency other than these three, daily included, shows as entry 0. Setting
                // SelectedIndex can raise cbxFreq_SelectedIndexChanged, which updates the visible
                // rows and Done.
                switch (r.FreqType)
                {
                    case RRule.emFreqType.WEEKLY:
                        // Entries 1 and 2 are both weekly, so only IsWorkDay tells them apart.
                        cbxFreq.SelectedIndex = r.IsWorkDay ? 1 : 2;
                        break;
                    case RRule.emFreqType.MONTHLY:
                        cbxFreq.SelectedIndex = 3;
                        break;
                    case RRule.emFreqType.YEARLY:
                        cbxFreq.SelectedIndex = 4;
                        break;
                    default:
                        cbxFreq.SelectedIndex = 0;
                        break;
                }
                numInterval.Value = r.Interval;
                // Parts the rule does not hold show today, as the quick entry's rules do.
                for (int i = 0; i < 7; i++)
                {
                    // This clears every box except today's when the rule has no days. When the
                    // rule does have days, it clears all the boxes so the loop below checks
                    // exactly those days.
                    chkWeek[i].Checked = r.ByDay == null && i == (int)now.DayOfWeek;
                }
                if (r.ByDay != null)
                {
                    foreach (RRule.ByDayData d in r.ByDay)
                    {
                        chkWeek[(int)d.TheDayOfWeek].Checked = true;
                    }
                }
                // Only the first month and the first day are shown, and the getter writes back
                // just one of each.
                numMonth.Value = r.ByMonth == null ? now.Month : r.ByMonth[0];
                numMonthDay.Value = r.ByMonthDay == null ? now.Day : r.ByMonthDay[0];
                // These defaults only fill hidden inputs, 10 times or a year from today, for when
                // the user switches the end choice. A stored UntilDate, kept by the getter as the
                // last second of its day, shows as that day.
                numCount.Value = r.Count > 0 ? r.Count : 10;
                dtpUntil.Value = r.UntilDate == null ? now.Date.AddYears(1) : r.UntilDate.Value.Date;
                // Exactly one button ends up checked; a rule with both a count and a date shows
                // the count.
                rdoCount.Checked = r.Count > 0;
                rdoUntil.Checked = r.Count == 0 && r.UntilDate != null;
                rdoNever.Checked = r.Count == 0 && r.UntilDate == null;
            }
        }

        #endregion

        #region 事件

        /// <summary>
        /// The lists FREQ_TYPES and FREQ_UNITS are indexed by this value, so the combo items must
        /// stay in the same order as they are.
        /// </summary>
        private void cbxFreq_SelectedIndexChanged(object sender, EventArgs e)
        {
            int freq = cbxFreq.SelectedIndex;
            lblUnit.Text = FREQ_UNITS[freq];
            // Work days always repeat every week.
            numInterval.Enabled = freq != 1;
            // flowWeek and flowDay share one location, so at most one is shown. Daily and work
            // days show neither.
            flowWeek.Visible = freq == 2;
            flowDay.Visible = freq > 2;
            numMonth.Visible = lblMonth.Visible = freq == 4;
            // Done's state depends on the frequency too, so it is checked again on every switch.
            this.chkWeek_CheckedChanged(sender, e);
        }

        /// <summary>
        /// This runs for every week box and on each frequency change.
        /// </summary>
        private void chkWeek_CheckedChanged(object sender, EventArgs e)
        {
            // A weekly rule without a day would give EventSys nothing to step through.
            btnOk.Enabled = cbxFreq.SelectedIndex != 2 || Array.Exists(chkWeek, c => c.Checked);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (SetComplete != null)
            {
                SetComplete(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Return on the focused Done button acts like a click and raises SetComplete.
        /// </summary>
        private void btnOk_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.btnOk_Click(sender, EventArgs.Empty);
            }
        }

        #endregion

        /// <summary>
        /// The top margin of 5 lowers the text to line up with the number boxes when placed in a
        /// flow panel.
        /// </summary>
        private static Label NewLabel(string text, Point location)
        {
            Label lbl = new Label();
            lbl.AutoSize = true;
            lbl.Location = location;
            lbl.Margin = new Padding(0, 5, 0, 0);
            lbl.Text = text;
            return lbl;
        }

        /// <summary>
        /// The value starts at the minimum, so it is always in range until the setter writes one.
        /// </summary>
        private static MyNumericUpDown NewNumber(int min, int max, Point location)
        {
            MyNumericUpDown num = new MyNumericUpDown();
            num.Minimum = min;
            num.Maximum = max;
            num.Value = min;
            num.Location = location;
            num.Size = new Size(45, 21);
            return num;
        }

        /// <summary>
        /// The week boxes are created in index order with Sunday first, matching (DayOfWeek)i in
        /// RecuRule.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbxFreq = new ComboBox();
            this.numInterval = NewNumber(1, 999, new Point(162, 8));
            this.lblUnit = NewLabel("天", new Point(210, 12));
            this.flowWeek = new FlowLayoutPanel();
            this.chkWeek = new CheckBox[7];
            this.flowDay = new FlowLayoutPanel();
            this.numMonth = NewNumber(1, 12, Point.Empty);
            this.lblMonth = NewLabel("月", Point.Empty);
            this.numMonthDay = NewNumber(1, 31, Point.Empty);
            this.rdoNever = new RadioButton();
            this.rdoUntil = new RadioButton();
            this.dtpUntil = new DateTimePicker();
            this.rdoCount = new RadioButton();
            this.numCount = NewNumber(1, 999, new Point(120, 112));
            this.btnOk = new Button();
            Panel panel1 = new Panel();
            panel1.SuspendLayout();
            this.flowWeek.SuspendLayout();
            this.flowDay.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbxFreq
            // 
            this.cbxFreq.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxFreq.Items.AddRange(new object[] { "按天", "工作日", "按周", "按月", "按年" });
            this.cbxFreq.Location = new Point(48, 8);
            this.cbxFreq.Name = "cbxFreq";
            this.cbxFreq.Size = new Size(80, 20);
            this.cbxFreq.TabIndex = 0;
            this.cbxFreq.SelectedIndexChanged += new EventHandler(this.cbxFreq_SelectedIndexChanged);
            this.numInterval.TabIndex = 1;
            // 
            // flowWeek
            // 
            for (int i = 0; i < 7; i++)
            {
                this.chkWeek[i] = new CheckBox();
                this.chkWeek[i].Margin = new Padding(3, 3, 0, 0);
                this.chkWeek[i].Size = new Size(33, 20);
                this.chkWeek[i].Text = "日一二三四五六".Substring(i, 1);
                this.chkWeek[i].CheckedChanged += new EventHandler(this.chkWeek_CheckedChanged);
                this.flowWeek.Controls.Add(this.chkWeek[i]);
            }
            this.flowWeek.Location = new Point(4, 36);
            this.flowWeek.Name = "flowWeek";
            this.flowWeek.Size = new Size(256, 26);
            this.flowWeek.TabIndex = 2;
            // 
            // flowDay
            // 
            this.flowDay.Controls.Add(NewLabel("日期:", Point.Empty));
            this.flowDay.Controls.Add(this.numMonth);
            this.flowDay.Controls.Add(this.lblMonth);
            this.flowDay.Controls.Add(this.numMonthDay);
            this.flowDay.Controls.Add(NewLabel("日", Point.Empty));
            this.flowDay.Location = new Point(4, 36);
            this.flowDay.Name = "flowDay";
            this.flowDay.Size = new Size(256, 26);
            this.flowDay.TabIndex = 3;
            // 
            // rdoNever, rdoUntil, rdoCount
            // 
            this.rdoNever.Location = new Point(48, 66);
            this.rdoNever.Name = "rdoNever";
            this.rdoNever.Size = new Size(70, 20);
            this.rdoNever.TabIndex = 4;
            this.rdoNever.Text = "永远";
            this.rdoUntil.Location = new Point(48, 90);
            this.rdoUntil.Name = "rdoUntil";
            this.rdoUntil.Size = new Size(70, 20);
            this.rdoUntil.TabIndex = 5;
            this.rdoUntil.Text = "截止到";
            this.dtpUntil.Format = DateTimePickerFormat.Short;
            this.dtpUntil.Location = new Point(120, 88);
            this.dtpUntil.Name = "dtpUntil";
            this.dtpUntil.Size = new Size(120, 21);
            this.dtpUntil.TabIndex = 6;
            this.rdoCount.Location = new Point(48, 114);
            this.rdoCount.Name = "rdoCount";
            this.rdoCount.Size = new Size(70, 20);
            this.rdoCount.TabIndex = 7;
            this.rdoCount.Text = "共";
            this.numCount.TabIndex = 8;
            // 
            // panel1
            // 
            panel1.Controls.Add(this.btnOk);
            panel1.Dock = DockStyle.Bottom;
            panel1.Name = "panel1";
            panel1.Size = new Size(264, 31);
            panel1.TabIndex = 9;
            // 
            // btnOk
            // 
            this.btnOk.FlatAppearance.BorderColor = Color.Teal;
            this.btnOk.FlatStyle = FlatStyle.Flat;
            this.btnOk.Location = new Point(97, 4);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(70, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "完 成(&C)";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnOk.KeyDown += new KeyEventHandler(this.btnOk_KeyDown);
            // 
            // UcRepeatPopup
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.Controls.Add(NewLabel("频率:", new Point(8, 12)));
            this.Controls.Add(this.cbxFreq);
            this.Controls.Add(NewLabel("每", new Point(142, 12)));
            this.Controls.Add(this.numInterval);
            this.Controls.Add(this.lblUnit);
            this.Controls.Add(this.flowWeek);
            this.Controls.Add(this.flowDay);
            this.Controls.Add(NewLabel("结束:", new Point(8, 70)));
            this.Controls.Add(this.rdoNever);
            this.Controls.Add(this.rdoUntil);
            this.Controls.Add(this.dtpUntil);
            this.Controls.Add(this.rdoCount);
            this.Controls.Add(this.numCount);
            this.Controls.Add(NewLabel("次", new Point(168, 116)));
            this.Controls.Add(panel1);
            this.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.Name = "UcRepeatPopup";
            this.Size = new Size(264, 176);
            this.flowDay.ResumeLayout(false);
            this.flowDay.PerformLayout();
            this.flowWeek.ResumeLayout(false);
            this.flowWeek.PerformLayout();
            panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
