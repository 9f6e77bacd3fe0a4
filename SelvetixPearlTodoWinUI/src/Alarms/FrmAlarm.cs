/*
 * Shows a pop-up reminder for one Alarm: the constructor loads the alarm's Event, then fills in
 * the priority icon, the summary link and the start and deadline labels. It then places the window
 * at the bottom-right of the screen's working area, plays a sound and records the alarm's
 * last-alarm time. Clicking the summary hands the event to the edit form and closes the reminder,
 * and Esc closes it through the 1×1 cancel button.
 */
using Selvetix.PearlTodo.Entity;
using Selvetix.PearlTodo.Sys;
using Selvetix.PearlTodo.WinUI.Comm;
using System;
using System.Drawing;
using System.Media;
using System.Windows.Forms;

namespace Selvetix.PearlTodo.WinUI.Alarms
{
    public sealed partial class FrmAlarm : Form
    {
        private Alarm _alarm;
        private Event _thisEvent;

        public FrmAlarm(Alarm a)
        {
            // InitializeComponent must run before Init, because Init writes into the controls it
            // creates.
            InitializeComponent();
            _alarm = a;
            Init();
        }

        /// <summary>
        /// 使窗体总在最前
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle = cp.ExStyle | 0x8;    //使窗体总在最前 ws_ex_topmost = 0x8
                return cp;
            }
        }

        /// <summary>
        /// 使窗体以前弹而不是淡入的方式打开，而且弹出时不改变活动窗体
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get
            {
                return true;
            }
        }

        private void Init()
        {
            this.Text = this.ProductName + " 提醒";
            _thisEvent = new EventSys().Get(_alarm.EventUId, _alarm.EventRId);
            if (_thisEvent == null)
            {
                this.Close();
                return;
            }

            // Priority is 1-based while the image list is 0-based, so priority 1 shows image 0; a
            // priority outside the range from 1 to the image count throws.
            this.picLev.Image = EventHelper.LevelImgLs.Images[_thisEvent.Priority - 1];
            this.lnkEvent.Text = _thisEvent.Summary;
            this.lblStart.Text = !_thisEvent.DTStart.HasValue
                ? ""
                : "开始:" + _thisEvent.DTStart.ToShortDateTimeStr();
            this.lblEnd.Text = !_thisEvent.DTEnd.HasValue
                ? ""
                : "截止:" + _thisEvent.DTEnd.ToShortDateTimeStr();
            Rectangle bounds = Screen.GetWorkingArea(this);
            // Aligns the whole window to the right and bottom edges of the working area: with a
            // working area ending at (1920, 1040) and a 300×110 window, it lands at (1620, 930).
            this.Location = new Point(bounds.Right - this.Width, bounds.Bottom - this.Height);

            SoundPlayer player = new SoundPlayer(Application.StartupPath + "/wav/didi.wav");
            player.Play();

            // Reached only after the event was found, so a missing event leaves the stored time
            // unchanged.
            new AlarmSys().SetLastAlarmTime(_alarm.UId, DateTime.Now);
        }



        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void lnkEvent_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            new Events.FrmEdit(_thisEvent, emEventDoRange.one, WinUIConfig.MainForm).Show();
            this.Close();
        }

    }
}
