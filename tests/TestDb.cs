using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Selvetix.PearlTodo.Sys;
using Selvetix.PearlTodo.WinUI;
using Selvetix.PearlTodo.WinUI.Comm;
using Xunit;
using Xunit.Sdk;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: Selvetix.PearlTodo.Tests.TestDb.CleanUp]

namespace Selvetix.PearlTodo.Tests
{
    /// <summary>
    /// Gives each test a fresh copy of the shipped database in a new program folder, opened the
    /// way the program opens it (ConfigSys.Init first).
    /// </summary>
    internal static class TestDb
    {
        /// <summary>The program folder of the running test, removed when it ends.</summary>
        static string _dir;

        /// <summary>After each test: its folder goes, and the settings it saved are put back.</summary>
        [AttributeUsage(AttributeTargets.Assembly)]
        internal sealed class CleanUpAttribute : BeforeAfterTestAttribute
        {
            static readonly string Config = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            string _settings;

            public override void Before(MethodInfo test) { _settings = File.ReadAllText(Config); }

            public override void After(MethodInfo test)
            {
                File.WriteAllText(Config, _settings);
                if (_dir != null) Directory.Delete(_dir, true);
                _dir = null;
            }
        }

        public static string Fresh()
        {
            string dir = _dir = Path.Combine(Path.GetTempPath(), "pearltodo-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "data"));
            Directory.CreateDirectory(Path.Combine(dir, "log"));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "PearlTodo.db"), Path.Combine(dir, "data", "PearlTodo.db"));
            Assert.True(new ConfigSys().Init(dir));
            TagSys.TagAllCache = null;
            // The level icons load from img/ under Application.StartupPath, which here is the test
            // host's folder; the program's copies beside the tests stand in.
            var levels = new ImageList();
            for (int i = 1; i < 6; i++)
                levels.Images.Add(System.Drawing.Image.FromFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "img", "lev" + i + ".gif")));
            SetField(typeof(EventHelper), "levelImgLs", levels);
            return dir;
        }

        /// <summary>
        /// The main window as Program.Main builds and shows it. The program has one main window, so
        /// the screen an earlier test's window left as the inner form is let go first.
        /// </summary>
        public static FrmMain ShowMain()
        {
            SetField(typeof(WinUIConfig), "_innerForm", null);
            WinUIConfig.MainForm = new FrmMain();
            WinUIConfig.MainForm.Show();
            Application.DoEvents();
            return WinUIConfig.MainForm;
        }

        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>A field of the program's own, read as the tests need it; o is the type for a static one.</summary>
        public static T Field<T>(object o, string name) { return (T)(o as Type ?? o.GetType()).GetField(name, Any).GetValue(o); }

        public static void SetField(object o, string name, object v) { (o as Type ?? o.GetType()).GetField(name, Any).SetValue(o, v); }

        /// <summary>Calls a method of the program's own, such as an event handler.</summary>
        public static object Call(object o, string name, params object[] args) { return o.GetType().GetMethod(name, Any).Invoke(o, args); }

        /// <summary>Runs a click handler as a click on its control does.</summary>
        public static void Click(object o, string handler) { Call(o, handler, null, EventArgs.Empty); }

        /// <summary>Runs act on the next dialog that opens modal, from inside its modal loop.</summary>
        public static void Answer(Action<Form> act)
        {
            EventHandler h = null;
            h = (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Modal).Take(1)) { Application.Idle -= h; act(f); } };
            Application.Idle += h;
        }

        public static void Answer(DialogResult r) { Answer(f => f.DialogResult = r); }

        /// <summary>Adds a quick-entry line as the program stores it.</summary>
        public static void AddLine(string line) { Assert.True(new EventSys().Add(null, new EventTextParse().Parse(line, null, null), null)); }

        /// <summary>Reads one value from the test's database; args fill @p0, @p1...</summary>
        public static object Scalar(string sql, params object[] args)
        {
            using (var conn = new System.Data.SQLite.SQLiteConnection(Selvetix.PearlTodo.DBAccess.DAHelper.ConnStr))
            using (var cmd = new System.Data.SQLite.SQLiteCommand(sql, conn))
            {
                for (int i = 0; i < args.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, args[i]);
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }
    }
}
