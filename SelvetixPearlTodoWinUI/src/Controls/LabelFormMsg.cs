/*
 * Shows a short yellow notice centred at the top of a form and removes it after a few seconds. The
 * constructor adds the label to the form, replacing any earlier notice with the same name. It then
 * starts a one-shot System.Timers timer. That timer fires on a pool thread, so hiding is
 * marshalled back to the form's thread before the label is removed and disposed.
 */
namespace Selvetix.PearlTodo.WinUI.Controls
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Timers;
	using System.Windows.Forms;

	/// <summary>
	/// 显示某个Form的消息Label
	/// </summary>
	[ToolboxItem(false)]
	public sealed class LabelFormMsg : Label
	{
		const string thisName = "selvetixFormMsgLabel";

		/// <summary>
		/// 显示消息的秒数
		/// </summary>
		[Description("显示秒数")]
		public int DisSec
		{
			get
			{
				return this._disSec;
			}
			set
			{
				this._disSec = value;
				if (this._timer != null)
					this._timer.Interval = value * 1000;
			}
		}
		/// <summary>
		/// The timer starts with this value and DisSec set later restarts it with the new one: 3
		/// gives a 3000 ms delay.
		/// </summary>
		private int _disSec = 3;
		private System.Timers.Timer _timer;
		/// <summary>
		/// 构造函数 
		/// </summary>
		/// <param name="parent">要显示的Form</param>
		/// <param name="msg">要显示的消息</param>
		public LabelFormMsg(Form parent, string msg)
		{
			// With no form or a blank message, the label disposes itself and is never shown.
			if (parent == null || string.IsNullOrWhiteSpace(msg))
			{
				this.Dispose(true);
				return;
			}
			if (parent.Controls.ContainsKey(LabelFormMsg.thisName))
			{
				parent.Controls.RemoveByKey(LabelFormMsg.thisName);
			}
			this.Name = LabelFormMsg.thisName;
			this.AutoEllipsis = false;
			this.AutoSize = true;
			this.BackColor = Color.Yellow;
			this.Padding = new Padding(10, 5, 10, 5);
			this.TextAlign = ContentAlignment.BottomCenter;
			this.Text = msg;
			parent.Controls.Add(this);
			// Width is read after Add, when AutoSize has sized the label to its text. X is half
			// the form width minus half the label width, and Y sits 2 px from the top.
			this.Location = new Point(parent.Width / 2 - this.Width / 2, 2);
			this.BringToFront();

			System.Timers.Timer t = this._timer = new System.Timers.Timer(this._disSec * 1000);
			t.AutoReset = false;
			t.Elapsed += new ElapsedEventHandler(this.OnMsgTimedEvent);
			t.Start();
		}


		/// <summary>
		/// Any exception from hiding is swallowed, for example when the form has already closed
		/// before the timer fires.
		/// </summary>
		private void OnMsgTimedEvent(object source, ElapsedEventArgs e)
		{
			((System.Timers.Timer)source).Dispose();
			try
			{
				this.HideThis();
			}
			catch
			{
			}
		}
		private delegate void SetThisHide();
		/// <summary>
		/// 隐藏
		/// </summary>
		private void HideThis()
		{
			if (this.InvokeRequired)
			{
				SetThisHide d = new SetThisHide(this.HideThis);
				this.Invoke(d);
				return;
			}
			this.Hide();
			if (this.Parent != null && this.Parent.Controls.ContainsKey(LabelFormMsg.thisName))
			{
				// Removal is checked by name because another notice may already have replaced this
				// one.
				this.Parent.Controls.Remove(this);
			}
			this.Dispose(true);
		}

	}
}
