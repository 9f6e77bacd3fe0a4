/*
 * Runs the reminder check and holds the shared list of reminder choices. StartAlarm starts a
 * one-minute WinForms timer whose tick runs on the UI thread. Each tick queries AlarmSys for due
 * alarms on a BackgroundWorker and opens one FrmAlarm per result when the worker completes.
 */
namespace Selvetix.PearlTodo.WinUI.Comm
{
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Selvetix.PearlTodo.Sys;
	using Selvetix.PearlTodo.WinUI.Alarms;

	/// <summary>
	/// 提醒帮助类
	/// </summary>
	public sealed class AlarmHelper
	{
		private static IList<EventEncoding> _alarmDescEncoding;
		/// <summary>
		/// 提醒描述
		/// </summary>
		public static IList<EventEncoding> AlarmDescEncoding
		{
			get
			{
				if (_alarmDescEncoding == null)
				{
					_alarmDescEncoding = new List<EventEncoding>();
					_alarmDescEncoding.Add(new EventEncoding("提前*分钟(<100)", "minute"));
					_alarmDescEncoding.Add(new EventEncoding("提前*小时(<100)", "hour"));
					_alarmDescEncoding.Add(new EventEncoding("提前*天(<100)", "day"));
				}
				return _alarmDescEncoding;
			}
		}

		/// <summary>
		/// A single static timer held for the whole application.
		/// </summary>
		private static Timer _alarmTimer;
		/// <summary>
		/// 开始提醒
		/// </summary>
		public void StartAlarm()
		{
			_alarmTimer = new Timer();
			_alarmTimer.Interval = 60000;
			_alarmTimer.Tick += new System.EventHandler(this._alarmTimer_Tick);
			_alarmTimer.Start();
		}

		private void _alarmTimer_Tick(object sender, System.EventArgs e)
		{
			// The query runs off the UI thread. The BackgroundWorker is started from the UI-thread
			// tick, so completion returns to that thread, where the forms can be shown.
			BackgroundWorker bgw = new BackgroundWorker();
			bgw.DoWork += new DoWorkEventHandler(this.GetDueAlarm);
			bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.DoAlarm);
			bgw.RunWorkerAsync();
		}
		private void GetDueAlarm(object sender, DoWorkEventArgs e)
		{
			e.Result = new AlarmSys().GetDueAlarm(System.DateTime.Now);
		}
		private void DoAlarm(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Cancelled || e.Error != null) return;
            IList<Entity.Alarm> ls = (IList<Entity.Alarm>)e.Result;
			// Nothing is shown when the worker was cancelled or failed, or the query returned
			// null. A reminder whose event is gone closes itself while it is made.
			if (ls == null) return;
			foreach (Entity.Alarm a in ls)
			{
				FrmAlarm f = new FrmAlarm(a);
				if (!f.IsDisposed) f.Show();
			}
		}

	}
}
