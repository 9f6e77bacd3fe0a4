/*
 * Keeps the month calendar's bold days in step with stored tasks. SetBold asks EventSys for the
 * tasks in the visible date range and bolds each day that falls inside one of them. It caches the
 * range it last queried in oldDate and the resulting days in dLs. Later task edits, time-zone
 * changes and month navigation all refresh through SetBold. Task edits arrive from other code, so
 * they go through a thread-pool pause and are then marshalled back to the UI thread.
 */
namespace Selvetix.PearlTodo.WinUI.Controls
{
	using System;
	using System.Collections.Generic;
	using System.Security.Permissions;
	using System.Threading;
	using System.Windows.Forms;
	using Selvetix.PearlTodo.Entity;
	using Selvetix.PearlTodo.Sys;

	/// <summary>
	/// 事务日期定义控件
	/// </summary>
	public sealed class EventMonthCalendar : MonthCalendar
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		public EventMonthCalendar()
		{
		}

		/// <summary>
		/// Set on the first real creation, so the static event handlers are attached only once even
		/// if OnCreateControl runs again.
		/// </summary>
		private bool noCreate;

		/// <summary>
		/// OnCreateControl
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			if (this.DesignMode || this.noCreate)
			{
				return;
			}
			this.noCreate = true;
			// ConfigSys.WeekOneDay 0 maps to Sunday; any other value n maps to (Day)(n-1), which
			// counts from Monday = 0. For example, 2 gives Day.Tuesday.
			this.FirstDayOfWeek = (ConfigSys.WeekOneDay == 0 ? Day.Sunday : (Day)(ConfigSys.WeekOneDay - 1));
			this.SetBold(true);
			EventSys.EventDoAfter += this.EventSys_EventDoAfter;
			ConfigSys.TimeZoneChanged += this.ConfigSys_TimeZoneChanged;
			ConfigSys.WeekOneDayChanged += this.ConfigSys_WeekOneDayChanged;
			this.Disposed += EventMonthCalendar_Disposed;
		}

		/// <summary>
		/// Detaches from the static EventSys and ConfigSys events, so a disposed calendar is no
		/// longer called or kept reachable by them.
		/// </summary>
		private void EventMonthCalendar_Disposed(object sender, EventArgs e)
		{
			EventSys.EventDoAfter -= this.EventSys_EventDoAfter;
			ConfigSys.TimeZoneChanged -= this.ConfigSys_TimeZoneChanged;
			ConfigSys.WeekOneDayChanged -= this.ConfigSys_WeekOneDayChanged;
		}

		private void ConfigSys_WeekOneDayChanged(object sender, EventArgs e)
		{
			this.FirstDayOfWeek = (ConfigSys.WeekOneDay == 0 ? Day.Sunday : (Day)(ConfigSys.WeekOneDay - 1));
		}

		private void ConfigSys_TimeZoneChanged(object sender, EventArgs e)
		{
			this.SetBold(true);
		}

		/// <summary>
		/// 事务变化
		/// </summary>
		/// <param name="arg"></param>
		private void EventSys_EventDoAfter(EventDoArgs arg)
		{
			// Only changes that add, remove, edit or move tasks queue a full re-query. Status
			// changes and clearAll leave the bold days as they are.
			switch (arg.handleType)
			{
				case emEventDoType.add:
				case emEventDoType.EventDown:
				case emEventDoType.edit:
				case emEventDoType.toRecycle:
				case emEventDoType.revert:
				case emEventDoType.EventUp:
				case emEventDoType.AddReturnSub:
				case emEventDoType.EventMove:
					ThreadPool.QueueUserWorkItem(this.DoEventAfter);
					break;
				case emEventDoType.clearAll:
					break;
				case emEventDoType.SetNotDo:
					break;
				case emEventDoType.SetDo:
					break;
				case emEventDoType.SetNone:
					break;
				case emEventDoType.setCompleted:
					break;
			}
		}
		/// <summary>
		/// 处理事务改变
		/// </summary>
		private void DoEventAfter(Object obj)
		{
			// Runs on a thread-pool thread, so this delay never blocks the UI before the refresh
			// is marshalled over; a calendar whose form closed meanwhile is left alone.
			Thread.Sleep(200);
			if (!this.IsDisposed)
				this.DoEventAfter();
		}
		private delegate void dgDoEventAfter();
		/// <summary>
		/// 处理事务改变
		/// </summary>
		private void DoEventAfter()
		{
			// SetBold touches the control, so calls from the worker thread are re-run on the UI
			// thread through Invoke.
			if (this.InvokeRequired)
			{
				this.Invoke(new dgDoEventAfter(this.DoEventAfter));
				return;
			}
			this.SetBold(true);
		}

		/// <summary>
		/// 事务日期变化
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDateChanged(DateRangeEventArgs e)
		{
			base.OnDateChanged(e);
			Thread.Sleep(150);
			Application.DoEvents();
			// On Windows versions above major 5, an unchanged display range (for example, a click
			// inside the same month) returns without touching the bold dates.
			if (Environment.OSVersion.Version.Major > 5)
			{ 
				SelectionRange range = this.GetDisplayRange(false);
				if (range.Start == this.oldDate.Start && range.End == this.oldDate.End)
				{
					return;
				}
			}
			this.SetBold(false);
		}
		/// <summary>
		/// Starts at MinValue so the first real range always differs and triggers a query.
		/// </summary>
		private SelectionRange oldDate = new SelectionRange(DateTime.MinValue, DateTime.MinValue);
		//设置标记为黑体
		private void SetBold(bool isGetDate)
		{
			// Passing false includes the partly shown days of the neighbouring months, so those
			// days can be bolded too.
			SelectionRange range = this.GetDisplayRange(false);
			// A forced call always re-queries. Otherwise a query runs only when the range moved,
			// and the cached dLs is reapplied.
			if (isGetDate || range.Start != this.oldDate.Start || range.End != this.oldDate.End)
			{
				this.oldDate = range;
				IList<Event> eventLs = new EventSys().GetEventListDate(range.Start, range.End);
				this.dLs = new List<DateTime>();
				for (DateTime day = range.Start; day <= range.End; day = day.AddDays(1))
				{
					if (this.IsInEventLs(day, eventLs))
					{
						this.dLs.Add(day);
					}
				}
			}
			// dLs stays null only until the first query has run.
			if (this.dLs != null)
			{
				this.BoldedDates = this.dLs.ToArray();
			}
			else
			{
				this.RemoveAllBoldedDates();
			}
		}

		private List<DateTime> dLs;

		private bool IsInEventLs(DateTime d, IList<Event> ls)
		{
			foreach (Event ev in ls)
			{
				// A day matches when it is on or after the task's start date, and the task either
				// has no end or the day is not past DTEnd.
				if (d >= ev.DTStart.Value.Date && (ev.DTEnd == null || d <= ev.DTEnd.Value))
				{
					return true;
				}
			}
			return false;
		}

	}
}
