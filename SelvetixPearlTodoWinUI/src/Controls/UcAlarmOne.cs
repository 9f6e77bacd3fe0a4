/*
 * Edits one alarm as a row of controls: either a count with a unit, or an exact date and time,
 * plus an action. Reading the Alarm property builds a new Alarm from the controls each time.
 * Writing it parses the trigger text back into the controls through SetControl. The cbxType index
 * sets the count's upper bound, and at index 5 it swaps the count for the date picker. The close
 * button takes the row out of its parent and disposes it.
 */
using System;
using System.Windows.Forms;
using Selvetix.PearlTodo.Entity;
using System.ComponentModel;
using Selvetix.PearlTodo.WinUI.Properties;
using System.Drawing;
using Selvetix.PearlTodo.WinUI.Comm;

namespace Selvetix.PearlTodo.WinUI.Controls
{
    [ToolboxItem(false)]
    public partial class UcAlarmOne : UserControl
    {
        public UcAlarmOne()
        {
            InitializeComponent();
            // This is subscribed after InitializeComponent, so the designer setting the picker to
            // null does not run the handler.
            dtMain.ValueChanged += new EventHandler(dtMain_ValueChanged);

            this.numMain.Value = 5;

            // Setting cbxType's index raises its SelectedIndexChanged, which sets the count's
            // maximum to 100 before any alarm is read.
            this.cbxType.SelectedIndex = cbxDo.SelectedIndex = 0;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Alarm Alarm
        {
            get
            {
                Alarm al = new Alarm();
                // cbxDo is disabled in the designer, so the action stays Display unless SetControl
                // changes the index.
                al.Action = cbxDo.SelectedIndex == 0 ? emAlarmAction.Display : emAlarmAction.Email;

                string v = numMain.Value.ToString();

                al.Description = numMain.Value.ToString() + cbxType.Text + cbxDo.Text;
                // Relative units produce a negative iCalendar duration. Minutes and hours go after
                // "T"; days, weeks and months do not. For example, count 15 with index 0 gives
                // "TRIGGER:-PT15M", and count 2 with index 4 gives "TRIGGER:-P2M".
                switch (cbxType.SelectedIndex)
                {
                    case 0:
                        al.Trigger = "TRIGGER:-PT" + v + "M";
                        break;
                    case 1:
                        al.Trigger = "TRIGGER:-PT" + v + "H";
                        break;
                    case 2:
                        al.Trigger = "TRIGGER:-P" + v + "D";
                        break;
                    case 3:
                        al.Trigger = "TRIGGER:-P" + v + "W";
                        break;
                    case 4:
                        al.Trigger = "TRIGGER:-P" + v + "M";
                        break;
                    case 5:
                        // Index 5 is an absolute time. Value.Value needs the picker to hold a
                        // date; the selection and ValueChanged handlers set it to tomorrow
                        // whenever it is empty.
                        al.Trigger = "TRIGGER;VALUE=DATE-TIME:" + dtMain.Value.Value.ToICalString(false);
                        al.Description = dtMain.Text + cbxDo.Text;
                        break;
                }
                return al;
            }
            set
            {
                SetControl(value);
            }
        }

        private void SetControl(Alarm _alarm)
        {
            // A null alarm or a blank trigger leaves the controls unchanged.
            if (_alarm == null || string.IsNullOrWhiteSpace(_alarm.Trigger)) return;

            cbxDo.SelectedIndex = _alarm.Action == emAlarmAction.Display ? 0 : 1;

            string str = _alarm.Trigger;
            // The prefix "TRIGGER;VALUE=DATE-TIME:" is 24 characters long, so Substring(24) is
            // only the date text.
            if (str.Contains("VALUE=DATE-TIME:"))
            {
                this.dtMain.Value = str.Substring(24).ParseCaleDateStr();
                this.cbxType.SelectedIndex = 5;
                return;
            }
            // Removing the 10-character "TRIGGER:-P" leaves text such as "T15M" or "2W". A leading
            // "T" marks minutes or hours, which is how a trailing "M" for minutes is told apart
            // from "M" for months.
            str = str.Substring(10);
            if (str.StartsWith("T"))
            {
                // For "T15M" the count is the text between "T" and the unit, 15, and the trailing
                // M selects index 0.
                this.numMain.Value = int.Parse(str.Substring(1, str.Length - 2));
                this.cbxType.SelectedIndex = str.EndsWith("M") ? 0 : 1;
                return;
            }
            this.numMain.Value = int.Parse(str.Substring(0, str.Length - 1));
            // Any last letter other than D or W, including M, falls through to months.
            switch (str.Substring(str.Length - 1))
            {
                case "D":
                    this.cbxType.SelectedIndex = 2;
                    break;
                case "W":
                    this.cbxType.SelectedIndex = 3;
                    break;
                default:
                    this.cbxType.SelectedIndex = 4;
                    break;
            }
        }

        private void cbxType_SelectedIndexChanged(object sender, EventArgs e)
        {

            switch (cbxType.SelectedIndex)
            {
                case 0://分钟前
                case 1://小时前
                case 2://天前
                    // Each unit caps the count at its own maximum. The exact-time choice keeps the
                    // previous cap, because the count is hidden in that mode.
                    numMain.Maximum = 100;
                    break;

                case 3://周前
                    numMain.Maximum = 10;
                    break;
                case 4://月前
                    numMain.Maximum = 3;
                    break;
            }

            bool dMode = cbxType.SelectedIndex == 5;

            SetDateMode(dMode);
            if (dMode)
            {
                if (!dtMain.Value.HasValue)
                    dtMain.Value = DateTime.Now.AddDays(1);
            }


        }

        private void SetDateMode(bool isDateMode)
        {
            // Returns early when the layout already matches, so switching between relative units
            // does not move or resize anything.
            if (dtMain.Visible == isDateMode) return;

            numMain.Visible = !isDateMode;
            cbxType.Location = new Point(isDateMode ? 2 : 60, 2);
            cbxType.Width = isDateMode ? 70 : 135;
            dtMain.Visible = isDateMode;

        }


        void dtMain_ValueChanged(object sender, EventArgs e)
        {
            // The picker allows null; clearing it resets it to the same time tomorrow, so the
            // alarm getter always has a date.
            if (!dtMain.Value.HasValue)
                dtMain.Value = DateTime.Now.AddDays(1);
        }

        private void btnMain_Click(object sender, EventArgs e)
        {
            // Assumes the row sits inside a parent; after this the row and its alarm are gone from
            // the parent's controls.
            this.Parent.Controls.Remove(this);
            this.Dispose();
        }

        private void btnMain_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Enter on the focused close button acts like a click.
            if (e.KeyCode == Keys.Return)
                btnMain_Click(sender, EventArgs.Empty);
        }


    }
}
