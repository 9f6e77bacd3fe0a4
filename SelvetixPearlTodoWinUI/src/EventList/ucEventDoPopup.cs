/*
 * Shows one Event in a small popup and turns the user's clicks into EventDoSelected notifications.
 * Assigning CurrEvent fills the labels and decides whether the reschedule button shows. Each
 * toolbar or priority click raises EventDoSelected with the current event and an action kind.
 * While the popup is visible, a timer polls the pointer and raises MouseOut whenever the pointer
 * is outside the control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Selvetix.PearlTodo.Entity;
using Selvetix.PearlTodo.Sys;
using Selvetix.PearlTodo.WinUI.Comm;

namespace Selvetix.PearlTodo.WinUI.EventList
{
    [ToolboxItem(false)]
    public sealed partial class ucEventDoPopup : UserControl
    {
        public event EventDoHandler EventDoSelected;
        public event EventHandler MouseOut;

        public ucEventDoPopup()
        {
            InitializeComponent();
        }

        private void ucEventDoPopup_Load(object sender, EventArgs e)
        {
            // Replaces the designer image on all five priority buttons, so LevelImgLs must hold at
            // least five images.
            this.btnLev1.Image = EventHelper.LevelImgLs.Images[0];
            this.btnLev2.Image = EventHelper.LevelImgLs.Images[1];
            this.btnLev3.Image = EventHelper.LevelImgLs.Images[2];
            this.btnLev4.Image = EventHelper.LevelImgLs.Images[3];
            this.btnLev5.Image = EventHelper.LevelImgLs.Images[4];
        }

        private Event _currEvent;
        public Event CurrEvent
        {
            get { return _currEvent; }
            set
            {
                // Bind runs at once, so assigning null throws there because Bind reads the event's
                // fields.
                _currEvent = value;
                this.Bind();
            }
        }

        private void Bind()
        {
            string start = this.GStr(_currEvent.DTStart);
            // With no start time, spaces take its place so the end time stays in the same
            // position.
            lblTime.Text = (start == string.Empty ? "                " : start) +
                " 至 " + this.GStr(_currEvent.DTEnd);
            lblStatus.Text = EventHelper.GetStatusStr(_currEvent.Status);
            lblComp.Text = _currEvent.Completed == null ? "" : "完成 " + this.GStr(_currEvent.Completed);
            lblTimeOut.Visible = _currEvent.IsTimeout();
            tsbtnDate.Visible = _currEvent.RecuType != emEventRecuType.metaRecu;
        }

        private string GStr(Nullable<DateTime> d)
        {
            // Null gives the empty string that Bind checks for the start time.
            return d == null ? "" : DateTimeExt.ToShortDateTimeStr(d.Value);
        }

        private void ucEventDoPopup_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                // Overrides the designer's 1000 ms, so the pointer is checked five times a second
                // while the popup is shown.
                this.timer1.Interval = 200;
                this.timer1.Start();
            }
            else
            {
                this.timer1.Stop();
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // MouseOut is raised on every tick while the pointer stays outside, not just once,
            // until the popup is hidden.
            if (!this.RectangleToScreen(this.ClientRectangle).Contains(Control.MousePosition))
            {
                EventHandler eh = MouseOut;
                if (eh != null)
                {
                    eh(this, EventArgs.Empty);
                }
            }
        }

        private void tsbtnEdit_Click(object sender, EventArgs e)
        {
            // The handler is copied to a local before the null test, so a handler removed in
            // between cannot lead to a null call.
            EventDoHandler ed = EventDoSelected;
            if (ed != null)
            {
                ed(new EventDoArgs(_currEvent, emEventDoType.edit));
            }
        }

        private void tsbtnDel_Click(object sender, EventArgs e)
        {
            EventDoHandler ed = EventDoSelected;
            if (ed != null)
            {
                ed(new EventDoArgs(_currEvent, emEventDoType.toRecycle));
            }
        }

        private void tsbtnDate_Click(object sender, EventArgs e)
        {
            EventDoHandler ed = EventDoSelected;
            if (ed != null)
            {
                ed(new EventDoArgs(_currEvent, emEventDoType.setTime));
            }
        }

        private void tsbtnAlarm_Click(object sender, EventArgs e)
        {
            EventDoHandler ed = EventDoSelected;
            if (ed != null)
            {
                ed(new EventDoArgs(_currEvent, emEventDoType.setAlarm));
            }
        }

        /// <summary>
        /// Handles all five priority buttons, and each button's Tag, "1" to "5", becomes the
        /// priority.
        /// </summary>
        private void btnLev1_Click(object sender, EventArgs e)
        {
            EventDoHandler ed = EventDoSelected;
            if (ed == null)
            {
                return;
            }

            // The event is changed in place, and only when there is a subscriber. For btnLev3,
            // Priority becomes 3 before the setLev notification.
            _currEvent.Priority = int.Parse(((Button)sender).Tag.ToString());
            ed(new EventDoArgs(_currEvent, emEventDoType.setLev));
        }
    }
}
