/*
 * Hosts one control in a borderless ToolStripDropDown and pops it up just below a reference
 * control, keeping it inside that screen's working area. SetPopupControl must run before any Show,
 * because Show, OnOpening and OnOpened all read the hosted control. Every Show overload ends in
 * Show(Rectangle,bool). That method sizes the drop-down to the control plus one pixel of padding
 * on each side, works out a position and opens it. OnSizeChanged then stretches the host item to
 * fill the inside, and OnPaint draws the border in the padding.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;

namespace Selvetix.PearlTodo.WinUI.Controls
{
	/// <summary>
	/// 自动弹出控制控件
	/// </summary>
	public sealed class AutoPopupControlHost:ToolStripDropDown
	{
		ToolStripControlHost _controlHost;
		Control _popupControl;
		Control _regionControl;//触发点击的控控件
		bool _openFocused; //弹出时是否接收焦点
		Color _borderColor=SystemColors.ScrollBar;//边框颜色
		ToolStripDropDownDirection _dropDownDirection=ToolStripDropDownDirection.Default;

		public AutoPopupControlHost(Control regionControl):base()
		{
			this.DoubleBuffered=true;
			this.ResizeRedraw=true;
			this.AutoSize=false;
			this.Padding=Padding.Empty;
			this.Margin=Padding.Empty;
			_regionControl=regionControl;
		}

		/// <summary>
		/// Reports false, so the drop-down does not open as a topmost window.
		/// </summary>
		protected override bool TopMost
		{
			get
			{
				return false;
			}
		}

		public bool OpenFocused
		{
			get
			{
				return _openFocused;
			}
			set
			{
				_openFocused = value;
			}
		}

		public Color BorderColor
		{
			get
			{
				return _borderColor;
			}
			set
			{
				_borderColor = value;
			}
		}

		public ToolStripDropDownDirection DropDownDirection
		{
			get
			{
				return _dropDownDirection;
			}
			set
			{
				_dropDownDirection = value;
			}
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			if ((keyData & Keys.KeyCode) == Keys.Escape)
				Close();

			return base.ProcessDialogKey(keyData);
		}

		protected override void OnOpening(CancelEventArgs e)
		{
			// A disposed control cannot be shown, so the opening is cancelled before the base
			// handler runs.
			if (_popupControl.IsDisposed || _popupControl.Disposing)
			{
				e.Cancel = true;
				base.OnOpening(e);
				return;
			}


			base.OnOpening(e);
		}
		protected override void OnOpened(EventArgs e)
		{
			if (_openFocused)
			{
				_popupControl.Focus();
			}
			else if (Type.GetType("Mono.Runtime") != null)
			{
				// Mono hands the keyboard to every drop-down it shows and takes it back on
				// ItemClicked, so an unfocused popup leaves the keys with the window below it.
				// On .NET an ItemClicked closes the drop-down.
				OnItemClicked(new ToolStripItemClickedEventArgs(null));
			}
			base.OnOpened(e);
		}
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			if (_controlHost != null)
			{
				// The host item fills the client area inside the padding. For example, a 202x102
				// drop-down with one-pixel padding gives a 200x100 host.
				_controlHost.Size = new Size(this.Width - this.Padding.Horizontal, this.Height - this.Padding.Vertical);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// The border covers the edge of the client rectangle, which is the one-pixel padding
			// set in Show, so it does not cover the hosted control.
			ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, _borderColor, ButtonBorderStyle.Solid);
		}

		public void SetPopupControl(Control control)
		{
			// Passing the same control again keeps the existing host. A different control gets a
			// new host item, which replaces the only item.
			if (_popupControl == null||_popupControl!=control)
			{
				_popupControl = control;
				_controlHost = new ToolStripControlHost(control, "AutoPopupControlHost");
				_controlHost.AutoSize = false;
				_controlHost.Padding = Padding.Empty;
				_controlHost.Margin = Padding.Empty;
				this.Items.Clear();
				this.Items.Add(_controlHost);
			}
		}
		/// <summary>
		/// 显示
		/// </summary>
		public void Show()
		{
			this.Show(_regionControl.ClientRectangle);
		}

		/// <summary>
		/// 显示
		/// </summary>
		/// <param name="center">显示位置是否在控件的中心,默认为左对齐</param>
		public void Show(bool center)
		{
			this.Show(_regionControl.ClientRectangle,center);
		}

		/// <summary>
		/// 显示
		/// </summary>
		/// <param name="rect">以指定区域的位置显示</param>
		public void Show(Rectangle rect)
		{
			this.Show(rect,false);
		}

		/// <summary>
		/// 显示
		/// </summary>
		/// <param name="rect">以指定区域的位置显示</param>
		/// <param name="center">显示位置是否在控件的中心,默认为左对齐</param>
		public void Show(Rectangle rect,bool center)
		{
			this.Padding=new Padding(1, 1, 1, 1);
			Size=new Size(_popupControl.Width + Padding.Horizontal, _popupControl.Height + Padding.Vertical);

			// The rectangle is in the client coordinates of _regionControl. Its bottom-left corner
			// becomes the starting point in screen coordinates, so it can be compared with the
			// working area.
			Point loc = _regionControl.PointToScreen(new Point(rect.Left, rect.Bottom));
			Rectangle workArea = Screen.FromControl(_regionControl).WorkingArea;
			if (center)
			{
				// Centred case, example: with loc.X 100, a rectangle width of 80 and a popup width
				// of 202, the right edge would be 100+(80+202)/2=241. If that is past workArea.Right,
				// the popup is pinned to the right edge. Otherwise X becomes 100-(202-80)/2=39,
				// and 39+202 is again 241.
				if (loc.X + (rect.Width + Size.Width) / 2 > workArea.Right)
				{
					loc.X =workArea.Right - Size.Width;
				}
				else
				{
					loc.X = loc.X - (Size.Width - rect.Width) / 2;
				}
			}
			else
			{
				if (loc.X + Size.Width > workArea.Left + workArea.Width)
				{
					loc.X = workArea.Left + workArea.Width - Size.Width;
				}
			}
			// If the popup would run below the working area, it moves up by its own height plus
			// the rectangle height, so its bottom meets the top of the rectangle.
			if (loc.Y + Size.Height > workArea.Top + workArea.Height)
			{
				loc.Y = loc.Y - (Size.Height + rect.Height);
			}
			// The Show overload that takes a control expects a point in that control's client
			// coordinates, so the adjusted screen point is converted back.
			loc = _regionControl.PointToClient(loc);

			this.Show(_regionControl, loc, _dropDownDirection);

			this.BringToFront();
		}
	}
}
