/*
 * Settings form whose controls each save one setting as soon as they change. Load reads the stored
 * values into the controls. Setting a control in code raises the same change event a user would,
 * so each handler either returns when the value is already stored or skips one event through a
 * flag. Time zone, week start and close behaviour go to the config classes. Backup folder saves
 * only on button press. Autorun is a shortcut file in the Startup folder rather than a stored
 * value.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Common;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Windows.Forms;

namespace Selvetix.PearlTodo.WinUI.Admin {
    public sealed partial class FrmSet : Form {
        /// <summary>
        /// Set in Load; whether this file exists decides the autorun checkbox's initial state.
        /// </summary>
        string _lnkPath;
        /// <summary>
        /// Checking the box in Load raises CheckedChanged, so this flag swallows that one event and
        /// avoids rebuilding the shortcut.
        /// </summary>
        bool _isAutoInit = false;
        /// <summary>
        /// Same guard for the close choice; only rbtnExit is wired to the handler, so checking it
        /// in Load raises exactly one event.
        /// </summary>
        bool _isExitInit = false;

        public FrmSet() {
            InitializeComponent();
        }

        #region void FrmSet_Load(object sender, EventArgs e)
        void FrmSet_Load(object sender, EventArgs e) {
            // Items run Sunday to Saturday, so the stored value is used directly as the index. The
            // change handler fires here but returns, since the value matches the stored one.
            cbxWeekOneDay.SelectedIndex = Sys.ConfigSys.WeekOneDay;
            // If only the offset matched, the selected name differs from the stored one, so the
            // change handler saves that zone and shows a message during Load.
            InitZoneCbx();

            Comm.WinUIConfig winUIConfig = new Comm.WinUIConfig();
            this.txtBakPath.Text = winUIConfig.BakPath;
            string startup = Environment.GetFolderPath(Environment.SpecialFolder.Startup);
            _lnkPath = startup + "\\PearlTodo.lnk";
            // Mono has no Startup folder; Linux desktops start the entries of ~/.config/autostart.
            if (startup == "")
                _lnkPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "autostart", "PearlTodo.desktop");

            if (System.IO.File.Exists(_lnkPath)) {
                _isAutoInit = true;
                chkAutoRun.Checked = true;
            }

            if (winUIConfig.IsExit) {
                _isExitInit = true;
                rbtnExit.Checked = true;
            }
        }
        #endregion

        #region void InitZoneCbx()
        /// <summary>
        /// A display name match wins; otherwise the last zone with the same base offset is used.
        /// For example, with no name match and two zones at +08:00, the later one is chosen; with
        /// no offset match the index stays -1.
        /// </summary>
        void InitZoneCbx() {
            // Makes cbxZone.Text the zone's DisplayName, which the change handler compares by.
            cbxZone.DisplayMember = "DisplayName";
            ReadOnlyCollection<TimeZoneInfo> tzs = TimeZoneInfo.GetSystemTimeZones();
            int nUtcDefaultIndex = -1;
            int nindexTmp;

            foreach (TimeZoneInfo entryTmp in tzs) {
                nindexTmp = cbxZone.Items.Add(entryTmp);

                if (entryTmp.DisplayName == Entity.DateTimeSys.TodoZoneName) { //第1优先级
                    cbxZone.SelectedIndex = nindexTmp;
                }

                if (entryTmp.BaseUtcOffset == Entity.DateTimeSys.TodoUtcOffset) {
                    nUtcDefaultIndex = nindexTmp; //第2优先级
                }
            }

            if (cbxZone.SelectedIndex == -1) {
                cbxZone.SelectedIndex = nUtcDefaultIndex;
            }
        }
        #endregion

        #region void cbxZone_SelectedIndexChanged(object sender, EventArgs e)
        void cbxZone_SelectedIndexChanged(object sender, EventArgs e) {
            string sZoneName = this.cbxZone.Text;
            if (sZoneName == Entity.DateTimeSys.TodoZoneName) { return; }

            TimeZoneInfo tZoneInfoTmp = (TimeZoneInfo)this.cbxZone.SelectedItem;

            Sys.ConfigSys configSys = new Sys.ConfigSys();
            if (configSys.SaveTimeZoneConfig(tZoneInfoTmp.DisplayName, tZoneInfoTmp.BaseUtcOffset)) {
                Comm.Common.DisFrmMsg("更改时区成功", this);
            } else {
                Comm.Common.DisFrmMsg("更改时区失败", this);
            }
        }
        #endregion

        #region void cbxWeekOneDay_SelectedIndexChanged(object sender, EventArgs e)
        void cbxWeekOneDay_SelectedIndexChanged(object sender, EventArgs e) {
            int nWeekOneDay = this.cbxWeekOneDay.SelectedIndex;
            // Returns when unchanged, including the event raised by Load.
            if (nWeekOneDay == Sys.ConfigSys.WeekOneDay) { return; }

            Sys.ConfigSys configSys = new Sys.ConfigSys();
            if (configSys.SaveWeekOneConfig(nWeekOneDay)) {
                Comm.Common.DisFrmMsg("更改每周第一日成功", this);
            } else {
                Comm.Common.DisFrmMsg("更改每周第一日失败", this);
            }
        }
        #endregion

        #region void btnBakPathSelect_Click(object sender, EventArgs e)
        void btnBakPathSelect_Click(object sender, EventArgs e) {
            OpenBakPathSelect();
        }

        void OpenBakPathSelect() {
            DialogResult r = this.folderDg.ShowDialog();
            if (r != System.Windows.Forms.DialogResult.OK) { return; }

            this.txtBakPath.Text = this.folderDg.SelectedPath;
        }
        #endregion

        #region void btnDataBak_Click(object sender, EventArgs e)
        void btnDataBak_Click(object sender, EventArgs e) {
            string sBakPath = this.txtBakPath.Text.Trim();

            // An empty or missing folder opens the picker instead of saving, and the user must
            // press save again.
            if (!System.IO.Directory.Exists(sBakPath)) {
                OpenBakPathSelect();
                return;
            }

            Comm.WinUIConfig winUIConfig = new Comm.WinUIConfig();
            winUIConfig.SaveBakConfig(sBakPath);
            Comm.Common.DisFrmMsg("保存成功", this);
        }
        #endregion
         
        #region void chkAutoRun_CheckedChanged(object sender, EventArgs e)
        void chkAutoRun_CheckedChanged(object sender, EventArgs e) {
            if (_isAutoInit) {
                _isAutoInit = false;
                return;
            }

            if (this.chkAutoRun.Checked) { //增加启动项
                BuildAutoRunLnk();
            } else {
                // File.Delete does not throw when the file is already gone.
                System.IO.File.Delete(_lnkPath);
            }

            Comm.Common.DisFrmMsg("设置开机启动成功", this);
        }
        #endregion

        #region BuildAutoRunLnk()
        void BuildAutoRunLnk() {
            IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShell();
            IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(_lnkPath);
            // The "autorun" argument lets the program tell a logon start from a manual one.
            shortcut.Arguments = "autorun";
            shortcut.TargetPath = Application.ExecutablePath;
            shortcut.WorkingDirectory = Application.StartupPath;
            shortcut.WindowStyle = 1;
            shortcut.Description = "水滴事务-效能工具";
            shortcut.IconLocation = Application.ExecutablePath;
            shortcut.Save();
        }
        #endregion

        #region void rbtnExit_CheckedChanged(object sender, EventArgs e)
        void rbtnExit_CheckedChanged(object sender, EventArgs e) {
            // This handler is wired to rbtnExit, so it runs on both checking and unchecking it and
            // stores its new state.
            if (_isExitInit) {
                _isExitInit = false;
                return;
            }

            Comm.WinUIConfig winUIConfig = new Comm.WinUIConfig();
            winUIConfig.SaveIsExitConfig(this.rbtnExit.Checked);
            Comm.Common.DisFrmMsg("设置成功", this);
        }
        #endregion

        #region void btnClearEvent_Click(object sender, EventArgs e)
        void btnClearEvent_Click(object sender, EventArgs e) {
            if (Comm.MessageBoxMy.MsgBoxMy(this, "将彻底删除所有事物，桌面窗口、快捷按钮，不可恢复。不影响标签。确定删除？", false) != DialogResult.OK) { return; }

            Sys.EventSys eventSys = new Sys.EventSys();
            // Desk windows and toolbar buttons are cleared only after the task wipe reports
            // success.
            if (eventSys.ClearAll()) {
                Comm.WinUIConfig winUIConfig = new Comm.WinUIConfig();
                winUIConfig.ClearAllDeskWin();
                winUIConfig.ClearAllToolBtn();

                Comm.Common.DisFrmMsg("清空事务...成功", this);
            } else {
                Comm.Common.DisFrmMsg("清空事务...失败", this);
            }
        }
        #endregion
    }
}
