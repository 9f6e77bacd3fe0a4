/*
 * Shows one saved desk-window configuration as a borderless form parented to the desktop. The
 * constructor runs InitWin, which sets the title and field visibility through InitTitle, then
 * applies the saved size, position and colour, and shows the form without activating it unless it
 * was saved as hidden. ShowNoActivate then runs InitList to build the list filter from the
 * config's Type and Factor. The form shares one config object with ConfigSys and
 * WinUIConfig.DeskFrmLs. GetConfig writes the current layout back into that object, and the delete
 * button removes the config and the form from both.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Selvetix.PearlTodo.Sys;
using Selvetix.PearlTodo.WinUI.Comm;
using Selvetix.PearlTodo.Entity;

namespace Selvetix.PearlTodo.WinUI.EventList
{
    public partial class FrmDesk : Form
    {
        /// <summary>
        /// Created on the first skin-button click and reused after that, so ColorSelected is
        /// subscribed only once.
        /// </summary>
        private CmsDeskWinSkin _cmsSkin;
        /// <summary>
        /// The same instance held in ConfigSys.DeskWinConfig. GetConfig changes it in place, and
        /// btnDel_Click finds and removes it by reference.
        /// </summary>
        private ToolBtnDeskWinConfig _thisConfig;

        /// <summary>
        /// With a null config the form keeps its designer layout and is never parented, sized or
        /// shown.
        /// </summary>
        public FrmDesk(ToolBtnDeskWinConfig config)
        {
            InitializeComponent();
            // Padding leaves a 2-pixel band that panel1 does not cover. Only there does the form
            // itself get the mouse events that OnMouseDown and OnMouseMove use for resizing.
            Padding = new Padding(2);
            _thisConfig = config;
            if (_thisConfig == null) return;
            InitWin();
        }

        /// <summary>
        /// Routes the form's Text to the title label. The null guard covers calls made before
        /// InitializeComponent has created lblTitle.
        /// </summary>
        public override string Text
        {
            get 
            {
                if (lblTitle == null) return "";
                return this.lblTitle.Text;
            }
            set 
            {
                if (lblTitle == null) return;
                this.lblTitle.Text = value; 
            }
        }

        public ToolBtnDeskWinConfig ThisConfig
        {
            get { return _thisConfig; }
        }

        private void InitWin()
        {
            // A tag missing from the cache makes InitTitle close the form, so sizing and parenting
            // are skipped.
            if (!InitTitle()) return;
            this.Size = new Size(_thisConfig.DeskWinProp.w, _thisConfig.DeskWinProp.h);
            SetLocation();
            this.BackColor = _thisConfig.DeskWinProp.backColor;
            // Makes the window a child of the desktop's Progman window, so it sits on the desktop
            // instead of floating as a top-level window.
            IntPtr hwnd = WinAPI.FindWindow("Progman", null);
            WinAPI.SetParent(Handle, hwnd);
            // A hidden window also skips InitList, so its list is built only when ShowNoActivate
            // is called later.
            if (_thisConfig.DeskWinProp.hide)
                return;
            ShowNoActivate();
        }

        internal void ShowNoActivate()
        {
            // SW_SHOWNOACTIVATE is the one this method is named for. InitList runs on every call
            // and rebuilds the filter term each time.
            WinAPI.ShowWindow(Handle, WinAPI.SW_SHOWNOACTIVATE);
            // On Windows the call has shown the form; under Mono, user32's stand-in shows nothing.
            if (!Visible) Visible = true;
            InitList();
        }

        /// <summary>
        /// Returns false only for a tag that is no longer cached. Every other type, or a type
        /// without a case, returns true.
        /// </summary>
        private bool InitTitle()
        {
            if (_thisConfig == null) return false;

            switch (_thisConfig.Type)
            {
                case emEventDisType.Search:
                    txtEvent.Visible = false;
                    this.lblTitle.Text = "搜索:" + _thisConfig.Factor;
                    break;
                case emEventDisType.Date:
                    // Factor holds "start&end". If the '&' part is missing or a date fails to
                    // parse, indexing or DateTime.Parse throws.
                    string[] str = _thisConfig.Factor.Split('&');
                    var dtb = DateTime.Parse(str[0]).Date;
                    // Drops the time, adds a day, then subtracts a second, so the range runs to
                    // the last second of the end day, 23:59:59.
                    var dte = DateTime.Parse(str[1]).Date.AddDays(1).AddSeconds(-1);
                    this.lblTitle.Text = "日期："+dtb.ToShortDateStr()+" 至 "+dte.ToShortDateStr();
                    break;
                case emEventDisType.OutTime:
                    txtEvent.Visible = false;
                    this.lblTitle.Text = "超期待办";
                    break;
                case emEventDisType.AllEvent:
                    txtEvent.Visible = false;
                    this.lblTitle.Text = "所有事务";
                    break;
                case emEventDisType.Tag:
                    Tag t = TagSys.GetFromCache(_thisConfig.Factor);
                    if (notHaveTag(t))
                        return false;
                    this.lblTitle.Text = "标签:" + t.Name;
                    break;
            }
            return true;
        }

        private void InitList()
        {
            if (_thisConfig == null) return;

            switch (_thisConfig.Type)
            {
                case emEventDisType.Date:
                    string[] str = _thisConfig.Factor.Split('&');
                    DateTime dtb = DateTime.Parse(str[0]).Date;
                    InitLs(emEventDisType.Date);
                    // New items typed into this window default to the range's start date.
                    txtEvent.DefDTStart = dtb;
                    break;
                case emEventDisType.Search:
                case emEventDisType.OutTime:
                case emEventDisType.AllEvent:
                case emEventDisType.Tag:
                    InitLs(_thisConfig.Type);
                    break;
            }
        }

        private void InitLs(emEventDisType t)
        {
            panLs.Visible = true;
            panLs.Dock = DockStyle.Fill;
            var term = new EventListDisTerm();
            term.DisType = t;
            if (t == emEventDisType.Tag)
            {
                var tag = TagSys.GetFromCache(_thisConfig.Factor);
                // Repeats the cache check, since the tag may have been removed between InitTitle
                // and a later ShowNoActivate.
                if (this.notHaveTag(tag)) return;
                term.Term = tag;
                // New items added here get this window's tag by default.
                txtEvent.DefTag = tag;
            }
            else
                term.Term = _thisConfig.Factor;
            ucEventLs.DisTerm = term;           
        }

        /// <summary>
        /// Uses the right edge of the last entry in Screen.AllScreens and caps Y at working-area
        /// height minus 30. Example: right edge 1920, working height 1040, width 300, saved (1917,
        /// 1200). 1917 &gt; 1915, so the window lands at (1620, 1010).
        /// </summary>
        private void SetLocation()
        {
            int x,y;
            var ss = Screen.AllScreens;
            var lastScreen = ss[ss.Length - 1];
            Rectangle rect = lastScreen.Bounds;
            x = rect.Right;
            y = SystemInformation.WorkingArea.Height-30;
            if (_thisConfig.DeskWinProp.x > x - 5)
            {
                Location = new Point(x-this.Width, _thisConfig.DeskWinProp.y > y ? y : _thisConfig.DeskWinProp.y);
            }
            else
                Location = new Point(_thisConfig.DeskWinProp.x, _thisConfig.DeskWinProp.y > y ? y : _thisConfig.DeskWinProp.y);
        }

        private bool notHaveTag(Tag t)
        {
            // Removes the form from the shared list before closing, so nothing else tries to use a
            // window whose tag is gone.
            if (t == null)
            {
                WinUIConfig.DeskFrmLs.Remove(this);
                Close();
                return true;
            }
            return false;
        }

        #region 调整窗体尺寸

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (DesignMode)
                return;

            if (FormBorderStyle != FormBorderStyle.None ||
                e.Button != MouseButtons.Left)
            {
                return;
            }

            // Releases the mouse capture that the click started, so the message sent below can
            // take over the drag.
            WinAPI.ReleaseCapture();

            // Corners are tested before edges, so a point near both gets the corner code. Example:
            // Width 230, Height 300, click at (225, 290) gives SIZE_BOTTOM_RIGHT, so 0xf008 is sent.
            int hit = 0;
            if (e.X < 20 & e.Y < 20)
            {
                hit = WinAPI.SIZE_TOP_LEFT;
            }
            else if (e.X > Width - 20 & e.Y > Height - 20)
            {
                hit = WinAPI.SIZE_BOTTOM_RIGHT;
            }
            else if (e.X < 20 & e.Y > Height - 20)
            {
                hit = WinAPI.SIZE_BOTTOM_LEFT;
            }
            else if (e.X > Width - 20 & e.Y < 20)
            {
                hit = WinAPI.SIZE_TOP_RIGHT;
            }
            else if (e.X < 10)
            {
                hit = WinAPI.SIZE_LEFT;
            }
            else if (e.X > Width - 10)
            {
                hit = WinAPI.SIZE_RIGHT;
            }
            else if (e.Y < 10)
            {
                hit = WinAPI.SIZE_TOP;
            }
            else if (e.Y > Height - 10)
            {
                hit = WinAPI.SIZE_BOTTOM;
            }
            else { return; }
            // The code for the grabbed edge or corner is added to SC_SIZE and sent with
            // WM_SYSCOMMAND.
            hit = WinAPI.SC_SIZE + hit;
            WinAPI.SendMessage(Handle, WinAPI.WM_SYSCOMMAND, hit, 0);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (DesignMode)
                return;

            if (FormBorderStyle != FormBorderStyle.None)
            {
                return;
            }
            // Uses a 20-pixel band on every side to choose the cursor. Corners are checked first,
            // as in OnMouseDown.
            if (e.X < 20 & e.Y < 20)
            {
                Cursor = Cursors.SizeNWSE;
                return;
            }
            if (e.X > Width - 20 & e.Y > Height - 20)
            {
                Cursor = Cursors.SizeNWSE;
                return;
            }
            if (e.X < 20 & e.Y > Height - 20)
            {
                Cursor = Cursors.SizeNESW;
                return;
            }
            if (e.X > Width - 20 & e.Y < 20)
            {
                Cursor = Cursors.SizeNESW;
                return;
            }
            if (e.X < 20 | e.X > Width - 20)
            {
                Cursor = Cursors.SizeWE;
                return;
            }
            if (e.Y < 20 | e.Y > Height - 20)
            {
                Cursor = Cursors.SizeNS;
                return;
            }
            Cursor = Cursors.Default;
        }
        #endregion

        /// <summary>
        /// Changes the shared config in place and returns that same object. Hidden is saved as the
        /// opposite of the current Visible value.
        /// </summary>
        public ToolBtnDeskWinConfig GetConfig()
        {
            _thisConfig.DeskWinProp.x = Location.X;
            _thisConfig.DeskWinProp.y = Location.Y;
            _thisConfig.DeskWinProp.w = Size.Width;
            _thisConfig.DeskWinProp.h = Size.Height;
            _thisConfig.DeskWinProp.hide = !Visible;
            _thisConfig.DeskWinProp.backColor = this.BackColor;

            return _thisConfig;
        }

        private void panelMoveFrm1_MouseEnter(object sender, EventArgs e)
        {
            btnDel.Visible = btnSkin.Visible = true;
        }

        private void panelMoveFrm1_MouseLeave(object sender, EventArgs e)
        {
            // This handler is also attached to the form's MouseLeave. Moving onto a title button
            // fires MouseLeave on the panel, so the buttons are hidden only when the pointer has
            // really left the title area.
            var rect = this.RectangleToScreen(panTitle.ClientRectangle);
            if (!rect.Contains(Control.MousePosition))
                btnDel.Visible = btnSkin.Visible = false;
        }

        private void btnSkin_Click(object sender, EventArgs e)
        {
            if (_cmsSkin == null)
            {
                _cmsSkin = new CmsDeskWinSkin();
                _cmsSkin.ColorSelected += new EventHandler(_cmsSkin_ColorSelected);
            }
            // Opens the skin menu 15 pixels below the top-left corner of the button.
            _cmsSkin.Show(this.btnSkin, new Point(0, 15));
        }

        private void _cmsSkin_ColorSelected(object sender, EventArgs e)
        {
            btnDel.Visible = btnSkin.Visible = false;
            // Only the live BackColor changes here. It is saved when GetConfig is next called.
            this.BackColor = _cmsSkin.CurrColor;
        }

        private void txtEvent_BtnClick(object sender, EventArgs e)
        {
            txtEvent.OpenAddFrm();
        }

        private void btnHide_Click(object sender, EventArgs e)
        {
            // Hide runs before GetConfig so that the saved hide flag comes out true.
            Hide();
            GetConfig();
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            if (MessageBoxMy.MsgBoxMy(this, "确定删除此桌面窗口？删除后您可以在主窗口再添加") != DialogResult.OK)
                return;

            // Removes the form and its config from both shared lists before closing. Reassigning
            // DeskWinConfig to itself runs the property setter again after the in-place removal.
            var fs = new WinUIConfig().FindDeskWin(_thisConfig);
            WinUIConfig.DeskFrmLs.Remove(fs);
            ConfigSys.DeskWinConfig.Remove(_thisConfig);
            ConfigSys.DeskWinConfig = ConfigSys.DeskWinConfig;

            Close();
        }

        private void FrmDesk_Activated(object sender, EventArgs e)
        {
            new WinUIConfig().SetDeskWinLast(this);

        }

        private void FrmDesk_Move(object sender, EventArgs e)
        {
            // Keeps Y between 0 and working-area height minus 30 so the title bar stays reachable.
            // Setting Location raises Move again, but the new value is already in range, so the
            // loop stops.
            int y = SystemInformation.WorkingArea.Height;
            int tbh = 30;
            if (Location.Y < 0)
            {
                Location = new Point(Location.X, 0);
            }
            if (Location.Y > y - tbh)
            {
                Location = new Point(Location.X, y - tbh);
            }
        }
    }
}
