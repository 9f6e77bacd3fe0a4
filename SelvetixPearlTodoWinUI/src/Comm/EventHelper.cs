/*
 * Turns task data into display text and icons for the UI. It builds repeat-rule sentences by
 * writing "每", then a frequency part, then an ending part. It formats dates relative to today and
 * maps statuses, ranges and repeat types to labels or images. It also provides the lists that pair
 * a description with a code, built lazily and shared for repeat choices.
 */
namespace Selvetix.PearlTodo.WinUI.Comm
{
	using System;
	using System.Collections.Generic;
	using Selvetix.PearlTodo.Entity;
	using Selvetix.PearlTodo.Sys;
	using SysProperties = Selvetix.PearlTodo.WinUI.Properties.Resources;

	using System.Text;
	using System.Windows.Forms;
	using System.Drawing;

	/// <summary>
	/// 帮助类
	/// </summary>
	public sealed class EventHelper
	{
		private static ImageList levelImgLs;
		/// <summary>
		/// 等级图标
		/// </summary>
		public static ImageList LevelImgLs
		{
			get
			{
				if (levelImgLs == null)
				{
					// Loaded once on first use. Files lev1 to lev5 become image indexes 0 to 4.
					levelImgLs = new ImageList();
					levelImgLs.ImageSize = new Size(10, 10);
					for (int i = 1; i < 6; i++)
					{
						levelImgLs.Images.Add(Image.FromFile(Application.StartupPath + "/img/lev" + i + ".gif"));
					}
				}
				return levelImgLs;
			}

		}

		private static IList<EventEncoding> _repeatDescEncoding;
		/// <summary>
		/// 重复描述
		/// </summary>
		public static IList<EventEncoding> RepeatDescEncoding
		{
			get
			{
				if (_repeatDescEncoding == null)
				{
					_repeatDescEncoding = new List<EventEncoding>();
					_repeatDescEncoding.Add(new EventEncoding("一次性", "one"));
					_repeatDescEncoding.Add(new EventEncoding("每*天(重复1年)", "day"));
					_repeatDescEncoding.Add(new EventEncoding("每周工作日(重复2年)", "work"));
					_repeatDescEncoding.Add(new EventEncoding("每*周(重复2年)", "week"));
					_repeatDescEncoding.Add(new EventEncoding("每*月(重复3年)", "month"));
					_repeatDescEncoding.Add(new EventEncoding("每*年(重复100年)", "year"));
				}
				return _repeatDescEncoding;
			}
		}

		/// <summary>
		/// 时间描述
		/// </summary>
		public IList<EventEncoding> TimeDescEncoding
		{
			get
			{
				DateTime d = DateTime.Now;
				string format = @"MM-ddTHH:00";
				// Each code is a start~end range. "今天" covers the next two whole hours without a
				// year. The others run from 08:00 on the first day to 23:00 n days later.
				IList<EventEncoding> ls = new List<EventEncoding>() { 
					new EventEncoding("今天", d.AddHours(1).ToString(format) + "~" + d.AddHours(2).ToString(format)),
					new EventEncoding("明天", GetTimeEncoding(d.AddDays(1),0)),
					new EventEncoding("后天", GetTimeEncoding(d.AddDays(2),0)),
					new EventEncoding("大后天", GetTimeEncoding(d.AddDays(3),0)), 
					new EventEncoding("本周", GetTimeEncoding(d,(ConfigSys.GetWeekOne(d).AddDays(7)-d).Days)),
					new EventEncoding("下周", GetTimeEncoding(ConfigSys.GetWeekOne(d).AddDays(7),6)),
					new EventEncoding("下月", GetTimeEncoding(d.AddDays(-d.Day + 1).AddMonths(1),3)),
					new EventEncoding("明年", GetTimeEncoding(d.AddDays(-d.DayOfYear + 1).AddYears(1),10))
				};
				return ls;
			}
		}
		private string GetTimeEncoding(DateTime d, int n)
		{
			// For example, a d of 15 March with n=3 gives 15 March 08:00 to 18 March 23:00.
			return d.ToString("yyyy-MM-ddT08:00") + "~" + d.AddDays(n).ToString("yyyy-MM-ddT23:00");
		}

		/// <summary>
		/// 获得Rrule的文字描述
		/// </summary>
		public static string GetRRuleDescription(RRule r)
		{
			if (r == null)
			{
				return "";
			}
			StringBuilder s = new StringBuilder();
			s.Append("每");
			switch (r.FreqType)
			{
				case RRule.emFreqType.DAILY:
					// An interval of 1 is left out, so daily with interval 1 gives "每天" and
					// interval 3 gives "每3天".
					s.Append((r.Interval > 1 ? r.Interval.ToString() : "") + "天");
					break;
				case RRule.emFreqType.WEEKLY:
					SetWeekDesc(r, ref s);
					break;
				case RRule.emFreqType.MONTHLY:
					s.Append((r.Interval > 1 ? r.Interval.ToString() : "") + "月:");
					SetMonthDesc(r, ref s);
					break;
				case RRule.emFreqType.YEARLY:
					SetYearDesc(r, ref s);
					break;
			}
			s.Append(",");
			// Count takes priority over UntilDate. With neither, the rule reads "永远", for example
			// "每天,永远".
			if (r.Count > 0)
			{
				s.Append(r.Count.ToString() + "次");
			}
			else if (r.UntilDate != null)
			{
				s.Append(r.UntilDate.Value.ToString(@"yyyy-MM-dd") + "结束");
			}
			else
			{
				s.Append("永远");
			}
			return s.ToString();
		}

		private static void SetWeekDesc(RRule r, ref StringBuilder s)
		{
			// For example, interval 2 with Monday and Wednesday gives "每2周周一三", and a work-day
			// rule gives "每2周工作日".
			s.Append((r.Interval > 1 ? r.Interval.ToString() : "") + "周");
			if (r.IsWorkDay)
			{
				s.Append("工作日");
			}
			else
			{
				s.Append("周");
				foreach (RRule.ByDayData dayOfWeek in r.ByDay)
				{
					s.Append(EventHelper.GetWeekString(dayOfWeek.TheDayOfWeek));
				}
			}
		}
		private static void SetMonthDesc(RRule r, ref StringBuilder s)
		{
			if (r.ByMonthDay != null)
			{
				foreach (int d in r.ByMonthDay)
				{
					if (d < 0)
					{
						// Negative numbers count from the month's end: -1 becomes "倒数第1天,".
						s.Append("倒数第" + Math.Abs(d) + "天,");
					}
					else
					{
						s.Append(d + "日,");
					}
				}
			}
			if (r.ByDay != null)
			{
				foreach (RRule.ByDayData d in r.ByDay)
				{
					if (d.Offset < 0)
					{
						s.Append("倒数第" + Math.Abs(d.Offset) + "个周" + EventHelper.GetWeekString(d.TheDayOfWeek) + ",");
					}
					else
					{
						s.Append("第" + d.Offset + "个周" + EventHelper.GetWeekString(d.TheDayOfWeek) + ",");
					}
				}
			}
			// Drops the last character, normally the trailing comma. With no day lists, it instead
			// drops the ":" written before. For example, days {1,-1} give "每月:1日,倒数第1天".
			s.Remove(s.Length - 1, 1);
		}

		private static void SetYearDesc(RRule r, ref StringBuilder s)
		{
			s.Append((r.Interval > 1 ? r.Interval.ToString() : "") + "年:");
			if (r.ByMonth != null)
			{
				foreach (int m in r.ByMonth)
				{
					s.Append(m + "月,");
				}
			}
			SetMonthDesc(r, ref s);
		}

		private static string GetWeekString(DayOfWeek d)
		{
			string[] ss = { "日", "一", "二", "三", "四", "五", "六" };
			// Indexed by the DayOfWeek value, where Sunday is 0.
			return ss[(int)d];
		}

		/// <summary>
		/// 获得开始时间描述(循环源事务返回"循环源")
		/// </summary>
		public static string GetDtStartStr(Event ev)
		{
			// A repeat source has no single start time of its own to show.
			if (ev.RecuType == emEventRecuType.metaRecu) return ("循环源");
			return GetDateStr(ev.DTStart);
		}

		/// <summary>
		/// 获得时间描述
		/// </summary>
		/// <param name="d">可为null</param>
		public static string GetDateStr(DateTime? d)
		{
			if (d == null) return "";
			DateTime dnull = d.Value;
			DateTime now = DateTime.Now;
			if (dnull.Date == now.Date)
			{
				return dnull.ToString("今天 HH:mm");
			}
			else if (dnull.Date.AddDays(-1) == now.Date)
			{
				return dnull.ToString("明天 HH:mm");
			}
			else if (dnull.Date.AddDays(-2) == now.Date)
			{
				return dnull.ToString("后天 HH:mm");
			}
			else if (dnull.Date.AddDays(1) == now.Date)
			{
				return dnull.ToString("昨天 HH:mm");
			}
			else if (dnull.Year == now.Year)
			{
				return dnull.ToString("MM-dd HH:mm");
			}
			else
			{
				return dnull.ToString("yyyy-MM-dd");
			}
		}

		/// <summary>
		/// 获得循环图标
		/// </summary>
		/// <param name="ev"></param>
		/// <returns></returns>
		public static Image GetRecuImg(Event ev)
		{
			switch (ev.RecuType)
			{
				case emEventRecuType.evRecu:
					return SysProperties.loop12;
				case emEventRecuType.metaRecu:
					return SysProperties.loop_h10;
			}
			// Any repeat type other than source or sub gets the null_1 placeholder image.
			return SysProperties.null_1;
		}

		/// <summary>
		/// 获得状态字符串
		/// </summary>
		public static string GetStatusStr(emEventStatus e)
		{
			switch (e)
			{
				case emEventStatus.todo: return "办理中";
				case emEventStatus.finish: return "已完成";
				default: return "";
			}
		}

		/// <summary>
		/// 取得范围描述
		/// </summary>
		public string GetRangeStr(emEventDoRange r)
		{
			switch (r)
			{
				case emEventDoRange.all:
					return "修改全部";
				case emEventDoRange.next:
					return "修改此事务及未来事务";
				case emEventDoRange.one:
					return "仅修改此事务";
				default:
					return "";
			}
		}

	}
}
