/*
 * Pairs a month calendar with an hours-and-minutes spinner so a popup can yield one nullable
 * date-time, or set it to the current moment, or clear it. Value takes the day from the calendar
 * and the time from the spinner, and _value is both the cached result and the empty flag, which a
 * day picked in the calendar clears. Calendar and spinner changes raise DateChanged. Picking a day
 * or pressing the now button raises DateSelected, and the clear button raises both events.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Selvetix.PearlTodo.WinUI.Controls
{
    [ToolboxItem(false), DefaultEvent("DateChanged")]
    public sealed partial class UcDateTimePopup : UserControl
    {
        #region 成员及事件
        /// <summary>
        /// Null means no value, and the getter then ignores whatever the calendar and spinner show.
        /// </summary>
        private DateTime? _value;

        private bool allowDel = true;

        public event EventHandler DateChanged;

        public event EventHandler DateSelected;
        #endregion

        #region 构造函数
        public UcDateTimePopup()
        {
            InitializeComponent();

            datePick.Format = DateTimePickerFormat.Custom;
            // Only hours and minutes are shown, on a 24-hour clock; Value never reads the
            // spinner's date part.
            datePick.CustomFormat = "HH:mm";
        }
        #endregion
        private void monthCal_SizeChanged(object sender, EventArgs e)
        {
            // Resizes only when the parent's type name is AutoPopupControlHost. The control takes
            // the calendar's width and the calendar's height plus 25 pixels for the button row,
            // and the host is made 2 pixels wider than the control.
            if (Parent != null && Parent.GetType().Name == "AutoPopupControlHost")
            {
                Width = monthCal.Width;
                Height = monthCal.Height + 25;

                Parent.Width = Width + 2;
                Parent.Height = Height;
            }
        }

        #region 属性成员
        public DateTime? Value
        {
            get
            {
                if (_value == null)
                    return _value;

                var dP = datePick.Value;
                // Rebuilds the result on every read and stores it back into _value. For example, a
                // selected day with the spinner at 14:30 gives that day at 14:30 with zero
                // seconds.
                return this._value = monthCal.SelectionStart.Date.AddHours(dP.Hour).AddMinutes(dP.Minute);
            }
            set
            {
                _value = value;
                // Setting null only marks the value empty; the calendar and spinner keep showing
                // their last value.
                if (value == null)
                    return;

                monthCal.SelectionRange = new SelectionRange(value.Value, value.Value);
                datePick.Value = value.Value;
            }
        }

        public DateTime MaxDate
        {
            get { return monthCal.MaxDate; }
            set { monthCal.MaxDate = value; }
        }

        public DateTime MinDate
        {
            get { return monthCal.MinDate; }
            set { monthCal.MinDate = value; }
        }

        public bool AllowDel
        {
            get { return allowDel; }
            set
            {
                allowDel = value;
                btnDel.Visible = value;
            }
        }
        #endregion

        private void btnNow_Click(object sender, EventArgs e)
        {
            this.Value = DateTime.Now;
            SetDateSelected();
        }

        private void datePick_ValueChanged(object sender, EventArgs e)
        {
            SetDateChanged();
        }

        private void SetDateChanged()
        {
            if (this.DateChanged != null)
                DateChanged(this, new EventArgs());
        }

        private void SetDateSelected()
        {
            if (DateSelected != null)
                DateSelected(this, new EventArgs());
        }

        private void monthCal_DateChanged(object sender, DateRangeEventArgs e)
        {
            // A day picked in the calendar gives an empty popup a value again.
            _value = e.Start;
            SetDateChanged();
        }

        private void monthCal_DateSelected(object sender, DateRangeEventArgs e)
        {
            _value = e.Start;
            SetDateSelected();
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            Value = null;
            // DateSelected fires before DateChanged, and both handlers already see Value as null.
            SetDateSelected();
            SetDateChanged();
        }

        private void btnNow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                btnNow_Click(sender, EventArgs.Empty);
        }

        private void btnDel_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                btnDel_Click(sender, EventArgs.Empty);
        }
    }
}
