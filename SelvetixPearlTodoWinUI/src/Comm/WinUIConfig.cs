/*
 * Holds the client's runtime settings and window management. Init brings up ConfigSys, the desk
 * tool, the pinned desk windows and alarms, then arms a timer that may launch the updater.
 * Settings are read through ConfigurationManager.AppSettings and written back to the exe's .config
 * file by the two SaveAppConfig overloads. The main form, the form embedded in its panel and the
 * list of pinned FrmDesk windows are static, so any new WinUIConfig() sees the same windows. Each
 * pinned window has a ToolBtnDeskWinConfig, and ConfigSys.DeskWinConfig is the list of those
 * configs that the windows are rebuilt from.
 */
using Selvetix.PearlTodo.Entity;
using Selvetix.PearlTodo.Sys;
using Selvetix.PearlTodo.WinUI.EventList;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Selvetix.PearlTodo.WinUI.Comm
{
    /// <summary>
    /// PearlToDo的客户端System
    /// </summary>
    internal sealed class WinUIConfig
    {
        /// <summary>
        /// One-shot timer: the tick handler stops, disposes and clears it, so the update check runs
        /// at most once per Init.
        /// </summary>
        private Timer _sysUpdateTimer;

        /// <summary>
        /// 初始化
        /// </summary>
        internal bool Init()
        {
            // Runs first because InitDeskWin below reads ConfigSys.DeskWinConfig; its result is
            // returned only after the windows, alarms and update timer have been started
            // regardless.
            bool isSuc = new ConfigSys().Init(Application.StartupPath);//初始化工具

            new FrmDeskTool().Show();
            InitDeskWin();
            new AlarmHelper().StartAlarm();

            BeginUpdateSys();

            return isSuc;
        }

        private void _sysUpdateTimer_Tick(object sender, EventArgs e)
        {
            // Stopping and releasing the timer before the date check means a run that returns
            // early is not retried until the next start.
            _sysUpdateTimer.Stop();
            _sysUpdateTimer.Dispose();
            _sysUpdateTimer = null;

            DateTime d = DateTime.Now;
            // On a missing or unparsable value TryParse sets d to DateTime.MinValue, so the
            // ten-day test below passes and the updater runs.
            DateTime.TryParse(System.Configuration.ConfigurationManager.AppSettings["SysUpLastDate"], out d);
            // If the stored date is three days old, AddDays(10) is still in the future and the
            // tick returns; once eleven days have passed the updater starts.
            if (d.AddDays(10) > DateTime.Now) return;   //10天执行一次

            // The date is stored before the launch, so a launch that throws still counts as this
            // period's check.
            SaveAppConfig("SysUpLastDate", DateTime.Now.ToShortDateTimeStr());

            try { RunAutoUpdate(false); }
            catch (Exception ex) { LogSys.WriteLog("SysUpdate error:" + ex.Message); }
        }

        private void BeginUpdateSys()
        {
            _sysUpdateTimer = new Timer();
            // 120000 ms: the check happens two minutes after Init.
            _sysUpdateTimer.Interval = 120000;
            _sysUpdateTimer.Tick += new EventHandler(_sysUpdateTimer_Tick);
            _sysUpdateTimer.Start();
        }

        public void RunAutoUpdate(bool isDisNoUpMsg)
        {
            // The flag is passed as its string form, "True" or "False", as the updater's only
            // argument; the timer path always passes false.
            System.Diagnostics.Process.Start(Application.StartupPath + "\\AutoUpdate.exe", isDisNoUpMsg.ToString());
        }

        internal void SaveMainFrmConfig(Size s, Point location, bool isMax)
        {
            // All three keys go through one open-and-save of the config file; a 1024 by 768 window
            // is stored as "1024,768".
            System.Collections.Specialized.NameValueCollection nc = new System.Collections.Specialized.NameValueCollection();
            nc.Add("WinSize", s.Width.ToString() + "," + s.Height.ToString());
            nc.Add("WinLocation", location.X.ToString() + "," + location.Y.ToString());
            nc.Add("IsWinMax", isMax.ToString());
            SaveAppConfig(nc);
        }

        internal void SaveBakConfig(string bakPath)
        {
            SaveAppConfig("BakPath", bakPath);
        }

        internal void SaveIsExitConfig(bool isExit)
        {
            SaveAppConfig("IsExit", isExit.ToString());
        }

        public string BakPath
        {
            get
            {
                string p = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None).AppSettings.Settings["BakPath"]?.Value;
                // A blank setting is replaced by the dataBak folder under ConfigSys.AppPath, and
                // that path is written back so later reads return it directly.
                if (string.IsNullOrWhiteSpace(p))
                {
                    p = ConfigSys.AppPath + "\\dataBak";
                    new WinUIConfig().SaveAppConfig("BakPath", p);
                }
                return p;
            }
        }
        public bool IsExit
        {
            get
            {
                string p = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None).AppSettings.Settings["IsExit"]?.Value;
                // Blank or missing means false; otherwise only the exact text of bool.TrueString,
                // "True", counts, which is what SaveIsExitConfig writes via ToString.
                if (string.IsNullOrWhiteSpace(p)) return false;
                return p == bool.TrueString;
            }
        }

        /// <summary>
        /// lockConfig is per instance, so it serialises the writes made through this same object.
        /// </summary>
        private object lockConfig = new object();
        private void SaveAppConfig(string key, string value)
        {
            lock (lockConfig)
            {
                System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
                // Removing an existing key before Add makes the new value replace the old one.
                if (config.AppSettings.Settings[key] != null)
                {
                    config.AppSettings.Settings.Remove(key);
                }
                config.AppSettings.Settings.Add(key, value);
                config.Save(System.Configuration.ConfigurationSaveMode.Modified);
                // ConfigurationManager caches appSettings; refreshing the section makes the next
                // AppSettings read return the value just saved. Mono's refresh does nothing, so
                // BakPath and IsExit, which change while the program runs, read the file itself.
                System.Configuration.ConfigurationManager.RefreshSection("appSettings");
            }
        }
        public void SaveAppConfig(System.Collections.Specialized.NameValueCollection v)
        {
            lock (lockConfig)
            {
                System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);

                // Same remove-then-add per key as the single-value overload, but the file is saved
                // once for the whole collection.
                foreach (string key in v.AllKeys)
                {
                    if (config.AppSettings.Settings[key] != null)
                    {
                        config.AppSettings.Settings.Remove(key);
                    }
                    config.AppSettings.Settings.Add(key, v[key]);
                }
                config.Save(System.Configuration.ConfigurationSaveMode.Modified);
                System.Configuration.ConfigurationManager.RefreshSection("appSettings");
            }
        }

        
        /// <summary>
        /// Must be set before SetInnerForm, DisMainWin and the toolbar and search helpers are
        /// called, since they all use it without a null check.
        /// </summary>
        public static FrmMain MainForm { get; set; }

        private static Form _innerForm;
        /// <summary>
        /// 取得Inner的窗体
        /// </summary>
        public static Form InnerForm { get { return _innerForm; } }
        
        
            
        /// <summary>
        /// 设置内部窗体
        /// </summary>
        /// <param name="frmClassName">窗体的类名或窗体的Name</param>
        public static void SetInnerForm(string frmClassName)
        {
            if (string.IsNullOrEmpty(frmClassName)) return;

            if (InnerForm != null)
            {
                // Only the full type name is compared, so asking again for the form already shown
                // leaves it untouched.
                if (InnerForm.GetType().FullName.Equals(frmClassName)) return;
            }


            // The new form is built and shown before the old one is closed, so the panel is never
            // left empty if creation throws.
            Form newF = CreateForm(frmClassName);
            newF.Size = MainForm.panMain.Size;
            // A form must stop being top-level before it can be parented to a control such as
            // panMain.
            newF.TopLevel = false;
            newF.Parent = MainForm.panMain;
            newF.Dock = DockStyle.Fill;//将新窗体填充父容器
            newF.Show();

            if (InnerForm != null)
            {
                InnerForm.Close();
                InnerForm.Dispose();
            }
            _innerForm = newF;
        }
        /// <summary>
        /// 得到窗体的实例
        /// </summary>
        /// <param name="formType">窗体类名</param>
        public static Form CreateForm(string formType)
        {
            if (string.IsNullOrEmpty(formType)) return null;
            try
            {
                // Type.GetType needs a namespace-qualified name; when it returns null,
                // CreateInstance throws and the error is rethrown with the form name in its
                // message.
                Type type = Type.GetType(formType);
                return System.Activator.CreateInstance(type) as Form;
            }
            catch (Exception e) { throw new Exception(string.Format("创建窗体{0}失败! {1}", formType, e.Message)); }
        }

        /// <summary>
        /// 显示并将窗插入置前
        /// </summary>
        internal void DisMainWin()
        {
            // Restores from minimised first so Show brings the window back at normal size.
            MainForm.WindowState = FormWindowState.Normal;
            MainForm.Show();
            WinAPI.SetForegroundWindow(MainForm.Handle);//将焦点

            // Lets pending window messages run before focusing InnerForm, which must already have
            // been set by SetInnerForm.
            Application.DoEvents();
            InnerForm.Focus();
        }
        internal void AddToolBtn(ToolBtnDeskWinConfig ts)
        {
            MainForm.AddToolBtn(ts);
        }
        internal void ClearAllToolBtn()
        {
            // Assigns an empty list through the ToolBtnConfig setter, then has the main form
            // rebuild its buttons from it.
            ConfigSys.ToolBtnConfig = new List<ToolBtnDeskWinConfig>();
            MainForm.InitToolBtn();
        }
        internal static void ClearSearch()
        {
            MainForm.ClearSearch();
        }
        internal void DisAllDeskWin(bool isHide)
        {
            foreach (EventList.FrmDesk item in DeskFrmLs)
            {
                if (isHide)
                    item.Hide();
                else
                    item.ShowNoActivate();
            }
        }
        internal void SaveDeskConfig()
        {
            SaveDeskWinConfig();//保存窗体
            // Assigning the property to itself runs its setter without changing the value.
            ConfigSys.DeskTool = ConfigSys.DeskTool;//保存工具按钮
        }


        private static IList<FrmDesk> _deskFrmLs;
        /// <summary>
        /// Created lazily on first access and shared by all instances; its order is the order
        /// configs are saved in by SaveDeskWinConfig.
        /// </summary>
        public static IList<FrmDesk> DeskFrmLs { get { if (_deskFrmLs == null) _deskFrmLs = new List<FrmDesk>(); return _deskFrmLs; } }

        private void InitDeskWin()
        {
            // Clearing first keeps repeated calls from leaving duplicate windows in the list.
            DeskFrmLs.Clear();
            foreach (ToolBtnDeskWinConfig item in ConfigSys.DeskWinConfig)
            {
                DeskFrmLs.Add(new FrmDesk(item));
            }
        }

        public void ReDeskWin()
        {
            // Every open window is closed and recreated from ConfigSys.DeskWinConfig.
            foreach (FrmDesk item in DeskFrmLs)
            {
                item.Close();
            }
            InitDeskWin();
        }

        public void ClearAllDeskWin()
        {
            ConfigSys.DeskWinConfig = new List<ToolBtnDeskWinConfig>();
            ReDeskWin();
        }

        internal FrmDesk FindDeskWin(ToolBtnDeskWinConfig t)
        {

            foreach (FrmDesk item in DeskFrmLs)
            {
                // Matching relies on ToolBtnDeskWinConfig.Equals; the first window whose config
                // matches is returned, or null.
                if (item.ThisConfig.Equals(t))
                    return item;
            }
            return null;
        }

        internal void SaveDeskWinConfig()
        {
            // Collects each window's current config in list order and assigns the list as
            // ConfigSys.DeskWinConfig.
            List<ToolBtnDeskWinConfig> ls = new List<ToolBtnDeskWinConfig>();
            foreach (FrmDesk item in DeskFrmLs)
            {
                ls.Add(item.GetConfig());
            }
            ConfigSys.DeskWinConfig = ls;
        }

        internal void SetDeskWinLast(FrmDesk f)
        {
            // Moves f to the end of the list; a window not in the list is not added.
            if (DeskFrmLs.Remove(f))
            {
                DeskFrmLs.Add(f);
            }
        }

        /// <summary>
        /// 添加桌面窗体
        /// </summary>
        internal void AddDeskWin(Form frm, string factor, string text, emEventDisType t)
        {
            ToolBtnDeskWinConfig build = new ToolBtnDeskWinConfig();
            build.Factor = factor;
            build.Type = t;
            build.Text = text;
            build.DeskWinProp = new ToolBtnDeskWinConfig.DeskWinPara();
            // The position must be set before the duplicate check and before the window is created
            // from build.
            SetDeskWinLocation(build);


            // When a matching toolbar button or desk window already exists, the existing window is
            // reshown and focused instead of a new one being added; one rebuilt hidden gets its
            // list built then.
            if (new ConfigSys().IsHaveToolBtnOrMinWin(build, false))
            {
                Common.DisFrmMsg("已有此桌面窗口", frm);

                // A fresh instance works here because DeskFrmLs is static.
                FrmDesk f = new WinUIConfig().FindDeskWin(build);
                if (f != null)
                {
                    if (!f.Visible)
                    {
                        f.Visible = true;
                        f.ShowNoActivate();
                    }
                    f.Focus();
                }
                return;
            }


            FrmDesk fDesk = new FrmDesk(build);
            DeskFrmLs.Add(fDesk);

            ConfigSys.DeskWinConfig.Add(build);
            // The list was changed in place; reassigning it runs the setter.
            ConfigSys.DeskWinConfig = ConfigSys.DeskWinConfig;

            fDesk.Focus();
            Common.DisFrmMsg("添加桌面窗口成功", frm);
        }

        private void SetDeskWinLocation(ToolBtnDeskWinConfig ts)
        {
            // Right-aligns the window 20 px from the work area's right edge: a 1366 px wide area
            // and a 200 px wide window give x = 1146.
            ts.DeskWinProp.x = System.Windows.Forms.SystemInformation.WorkingArea.Width - ts.DeskWinProp.w - 20;
            int maxH = System.Windows.Forms.SystemInformation.WorkingArea.Height - ts.DeskWinProp.h;
            // Steps down 30 px at a time while another desk window sits at exactly this point,
            // wrapping back to y = 10 once the window would pass the bottom of the work area.
            while (IsHaveLocationDeskWin(ts.DeskWinProp.x, ts.DeskWinProp.y))
            {
                ts.DeskWinProp.y = ts.DeskWinProp.y + 30;
                if (ts.DeskWinProp.y > maxH) ts.DeskWinProp.y = 10;//防止工作格子大时超出屏幕
            }
        }

        /// <summary>
        /// 判断坐标是否有窗体
        /// </summary>
        private bool IsHaveLocationDeskWin(int x, int y)
        {
            foreach (FrmDesk f in DeskFrmLs)
            {
                // Only an exact match of both X and Y counts as occupied; overlapping windows at
                // other points do not.
                if (f.Location.X == x)
                    if (f.Location.Y == y)
                        return true;
            }
            return false;
        }

        internal void SetDeskWinAfterTagDo(Tag t, bool isDel)
        {
            // A probe config carrying just the tag's UId and the by-tag type, used to find that
            // tag's window through Equals.
            ToolBtnDeskWinConfig tt = new ToolBtnDeskWinConfig();
            tt.Factor = t.UId;
            tt.Type = emEventDisType.Tag;

            FrmDesk f = FindDeskWin(tt);
            if (f == null) return;

            // On delete the window is closed and dropped from both DeskFrmLs and the saved config
            // list; on rename only its title changes.
            if (isDel)
            {
                f.Close();
                DeskFrmLs.Remove(f);
                ConfigSys.DeskWinConfig.Remove(f.ThisConfig);
                ConfigSys.DeskWinConfig = ConfigSys.DeskWinConfig;
            }
            else
            {
                f.Text = "标签:" + t.Name;
            }
        }
    }
}
