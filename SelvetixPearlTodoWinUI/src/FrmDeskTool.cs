/*
 * The small floating desk tool: a single BtnMoveFrm that a click uses to hide or show all desk
 * windows and a drag uses to move the tool. It opens at the place kept in ConfigSys.DeskTool and
 * stays hidden when that is saved as hidden. Each move writes the new place into that same object,
 * which WinUIConfig.SaveDeskConfig stores at exit, so the next start opens there.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Selvetix.PearlTodo.Sys;
using Selvetix.PearlTodo.WinUI.Comm;
using Selvetix.PearlTodo.WinUI.Controls;

namespace Selvetix.PearlTodo.WinUI
{
    public class FrmDeskTool : Form
    {
        private System.ComponentModel.IContainer components = null;
        private BtnMoveFrm btnDesk;
        private ToolTip toolTip1;

        /// <summary>
        /// 桌面窗口当前是否已被隐藏
        /// </summary>
        private bool _isHideDesk;
        /// <summary>
        /// 按下按钮时窗体的位置，拖动后松开的单击不切换
        /// </summary>
        private Point _downLocation;

        public FrmDeskTool()
        {
            InitializeComponent();
            Location = new Point(ConfigSys.DeskTool.DeskWinProp.x, ConfigSys.DeskTool.DeskWinProp.y);
        }

        /// <summary>
        /// 保存为隐藏时，启动时的Show不显示工具
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(value && !ConfigSys.DeskTool.DeskWinProp.hide);
        }

        private void btnDesk_MouseDown(object sender, MouseEventArgs e)
        {
            _downLocation = Location;
        }

        private void btnDesk_Click(object sender, EventArgs e)
        {
            // BtnMoveFrm moves the form with the cursor, so a drag also ends in a click on the
            // button; only a click that left the tool in place switches the desk windows.
            if (Location != _downLocation) return;
            _isHideDesk = !_isHideDesk;
            new WinUIConfig().DisAllDeskWin(_isHideDesk);
        }

        private void FrmDeskTool_Move(object sender, EventArgs e)
        {
            // Only the shared object changes here; SaveDeskConfig writes it at exit.
            ConfigSys.DeskTool.DeskWinProp.x = Location.X;
            ConfigSys.DeskTool.DeskWinProp.y = Location.Y;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnDesk = new BtnMoveFrm();
            this.toolTip1 = new ToolTip(this.components);
            this.SuspendLayout();
            // 
            // btnDesk
            // 
            this.btnDesk.BackColor = Color.FromArgb(234, 234, 234);
            this.btnDesk.Dock = DockStyle.Fill;
            this.btnDesk.FlatAppearance.BorderColor = Color.SteelBlue;
            this.btnDesk.FlatStyle = FlatStyle.Flat;
            this.btnDesk.Location = new Point(0, 0);
            this.btnDesk.Name = "btnDesk";
            this.btnDesk.Size = new Size(48, 24);
            this.btnDesk.TabIndex = 0;
            this.btnDesk.Text = "桌面";
            this.toolTip1.SetToolTip(this.btnDesk, "单击隐藏或显示桌面窗口，拖动可移动");
            this.btnDesk.UseVisualStyleBackColor = false;
            this.btnDesk.Click += new EventHandler(this.btnDesk_Click);
            this.btnDesk.MouseDown += new MouseEventHandler(this.btnDesk_MouseDown);
            // 
            // FrmDeskTool
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(48, 24);
            this.ControlBox = false;
            this.Controls.Add(this.btnDesk);
            this.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmDeskTool";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "FrmDeskTool";
            this.TopMost = true;
            this.Move += new EventHandler(this.FrmDeskTool_Move);
            this.ResumeLayout(false);
        }
    }
}
