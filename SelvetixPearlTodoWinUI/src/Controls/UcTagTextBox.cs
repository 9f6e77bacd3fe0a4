/*
 * Lets the user type a tag with suggestions in a drop-down, then shows the chosen tag as a label
 * with a delete button. Typing, a double-click, arrow keys or the mouse wheel open a popup that is
 * built on first use and filtered by the trimmed text; keys and the wheel then move its highlight.
 * Return, Tab, leaving the box or clicking a row all go through SetSelect, which copies the
 * highlight into the text, sets TagName and raises SetComplete. WndProc redraws a rounded border
 * whose colour follows focus and content.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Selvetix.PearlTodo.WinUI.Comm;
using Selvetix.PearlTodo.WinUI.Properties;

namespace Selvetix.PearlTodo.WinUI.Controls
{
	[DefaultEvent("SetComplete")]
	public partial class UcTagTextBox : UserControl
	{
		/// <summary>
		/// Used for the border while the text box has focus and for the drop-down's border.
		/// </summary>
		private Color _borderColorHover = Color.FromArgb(164, 200, 239);
		private const int WM_NCPAINT = 0x85;
		private const int WM_ERASEBKGND = 0x14;
		private const int WM_PAINT = 0xF;
		private AutoPopupControlHost _host = null;
		private IAutoPopup _tagPopup;
		/// <summary>
		/// True after a non-empty TagName is set; the next TextChanged clears it instead of opening
		/// the drop-down.
		/// </summary>
		private bool _isSet = false;

		/// <summary>
		/// 构造函数
		/// </summary>
		public UcTagTextBox()
		{
			this.InitializeComponent();
			this.txtMain.MouseWheel+=new MouseEventHandler(txtMain_MouseWheel);
		}

		/// <summary>
		/// 选择完成后触发的事件，数据从 TagName获取
		/// </summary>
		public event EventHandler SetComplete;
		private string _tagName;
		/// <summary>
		/// 设置名称（返回名称）
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string TagName {
			get { return _tagName; }
			set {
				_tagName = value;
				_isSet = value != string.Empty;
				if (_isSet) {
					// Once a tag is set, leaving the hidden text box no longer calls SetSelect.
					txtMain.Leave-=new EventHandler(txtMain_Leave);
					TabStop=false;
					txtMain.Visible = false;
					lblMain.Visible = true;
					lblMain.Text = value;
				} else {
					TabStop=true;
					lblMain.Visible = false;
					txtMain.Visible = true;
				}
				if (_isSet) {
					SetSize();
				}
			}
		}
		
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			SetBtnVis();
		}
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			SetBtnVis();
		}
		private void Set_MouseLeave(object sender, EventArgs e)
		{
			SetBtnVis();
		}
		private void SetBtnVis()
		{
			// The delete button stays hidden while typing or while the visible box is blank.
			// Otherwise it shows only while the pointer is inside the control, checked in screen
			// coordinates so that moving onto a child control does not hide it.
			if (txtMain.Focused || (txtMain.Visible && txtMain.Text.Trim()==string.Empty)) {
				btnMain.Visible = false;
				return;
			}
			btnMain.Visible = RectangleToScreen(ClientRectangle).Contains(Cursor.Position);
		}
		private void btnMain_Click(object sender, EventArgs e)
		{
			// Removing the control from its parent deletes the tag.
			Parent.Controls.Remove(this);
		}

		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			if (m.Msg == WM_NCPAINT || m.Msg == WM_ERASEBKGND || m.Msg == WM_PAINT)
			{
				// After the base paint, this fills a rounded rectangle with 4-pixel corner arcs
				// and draws its edge: no edge for an empty text box, silver otherwise, and the
				// hover colour when focused.
				using (Graphics g = this.CreateGraphics())
				{
					int a=4;
					g.SmoothingMode = SmoothingMode.AntiAlias;
					using (GraphicsPath path=new GraphicsPath())
					{
						path.AddArc(0,0,a,a,180,90);
						path.AddArc(this.Width-a-1,0,a,a,270,90);
						path.AddArc(this.Width-a-1,this.Height-a-1,a,a,0,90);
						path.AddArc(0,this.Height-a-1,a,a,90,90);
						path.CloseFigure();
						g.FillPath(Brushes.White, path);
						Color c=txtMain.Visible&&txtMain.Text==string.Empty ? Color.Transparent : Color.Silver;
						if (txtMain.Focused) {
							c=_borderColorHover;
						}
						using (Pen pen=new Pen(c))
						{
							g.DrawPath(pen, path);
						}
					}
				}
			}
		}
		private void txtMain_Enter(object sender, EventArgs e)
		{
			Invalidate();
			btnMain.Visible = txtMain.Text!=string.Empty;
		}
		private void txtMain_Leave(object sender, EventArgs e)
		{
			Invalidate();
			if (txtMain.Text.Trim() != string.Empty) {
				SetSelect();
				return;
			}
			CloseDropDown();
		}
		private void txtMain_TextChanged(object sender, EventArgs e)
		{
			if (_isSet) {
				_isSet=false;
				return;
			}
			ShowDropDown();
		}
		private void txtMain_DoubleClick(object sender, EventArgs e)
		{
			ShowDropDown();
		}

		private void _tagPopup_Selected(object sender, EventArgs e)
		{
			SetSelect();
		}
		private void txtMain_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode) {
				case Keys.Return:
					SetSelect();
					e.Handled = true;
					break;
				case Keys.Escape:
				case Keys.F4:
					CloseDropDown();
					e.Handled = true;
					break;
				case Keys.Down:
					ToNext(1);
					e.Handled = true;
					break;
				case Keys.Up:
					ToNext(-1);
					e.Handled = true;
					break;
				case Keys.Next:
					ToNext(5);
					e.Handled = true;
					break;
				case Keys.Prior:
					ToNext(-5);
					e.Handled = true;
					break;
				case Keys.Home:
					ToHome(true);
					e.Handled = true;
					break;
				case Keys.End:
					ToHome(false);
					e.Handled = true;
					break;
				case Keys.Left:
				case Keys.Right:
				default:
					break;
			}
		}
		/// <summary>
		/// 上下翻页
		/// </summary>
		/// <param name="n">显示的条数，可以是负数</param>
		private void ToNext(int n)
		{
			// When the drop-down is hidden, the first key only opens it; the highlight moves from
			// the next press onward.
			if (_host == null || !_host.Visible) {
				this.ShowDropDown();
				return;
			}
			if (_host != null && _host.Visible) {
				_tagPopup.Next(n);
			}
		}
		/// <summary>
		/// 跳到首尾行
		/// </summary>
		/// <param name="isHome">是否首行</param>
		private void ToHome(bool isHome){
			if (_host != null && _host.Visible) {
				_tagPopup.ToHomeEnd(isHome);
			}
		}
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			switch (keyData) {
				// Tab commits the tag and returns true, so the key is consumed here.
				case Keys.Tab:
					this.SetSelect();
					return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		private void txtMain_MouseWheel(object sender, MouseEventArgs e)
		{
			if (_host == null || !_host.Visible) {
				this.ShowDropDown();
				return;
			}
			// A positive delta (wheel turned forward) moves the highlight up one row.
			_tagPopup.Next( e.Delta > 0 ? -1 : 1);
		}
		/// <summary>
		/// 设置控件大小
		/// </summary>
		private void SetSize()
		{
			if (DesignMode) {
				return;
			}
			Graphics g=lblMain.CreateGraphics();
			SizeF size=g.MeasureString(_tagName, lblMain.Font);
			g.Dispose();
			// Width is the text width plus 25, capped at 140: a 60.4-pixel tag gives 85, and a
			// 130-pixel tag gives 140.
			int w=(int)size.Width+25;
			this.Width= w>140 ? 140 : w;
		}
		
		private void ShowDropDown()
		{
			if (DesignMode) {
				return;
			}
			// The host and popup are built once and reused, so Selected is subscribed only once.
			if (_host == null) {
				this._host = new AutoPopupControlHost(this);
				this._host.AutoClose = false;
				this._host.BorderColor=this._borderColorHover;
				this._tagPopup = new UcTagSimplePopup();
				this._host.SetPopupControl((Control)this._tagPopup);
				this._tagPopup.Selected+=new EventHandler(_tagPopup_Selected);
			}
			// The caret position is saved and restored around Focus so that typing continues where
			// it was.
			int si=this.txtMain.SelectionStart;
			string key=this.txtMain.Text.Trim();
			this._tagPopup.BindData(key);
			// An empty SelectStr means no tag matched, so the drop-down closes instead of showing
			// an empty list.
			if (this._tagPopup.SelectStr == string.Empty) {
				this.CloseDropDown();
				return;
			}
			this._host.Show();
			this.txtMain.Focus();
			this.txtMain.SelectionLength = 0;
			this.txtMain.SelectionStart = si;
		}
		/// <summary>
		/// 设置Tag
		/// </summary>
		private void SetSelect()
		{
			btnMain.Visible = false;
			if (this._host != null && this._host.Visible) {
				// With the drop-down open, the highlighted tag replaces what was typed.
				this.txtMain.Text = this._tagPopup.SelectStr;
				this.CloseDropDown();
			}

			// Blank text gives an empty TagName, which shows the text box again instead of a
			// label.
			this.TagName=txtMain.Text.Trim();

			if (SetComplete != null) {
				SetComplete(this, EventArgs.Empty);
			}
		}
		/// <summary>
		/// 关闭下拉
		/// </summary>
		private void CloseDropDown()
		{
			if (this._host != null && this._host.Visible) {
				this._host.Close();
			}
		}
	}
}
