using System;
using System.IO;
using System.Linq;
using Selvetix.PearlTodo.Sys;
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

            public override void Before(System.Reflection.MethodInfo test) { _settings = File.ReadAllText(Config); }

            public override void After(System.Reflection.MethodInfo test)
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
            var levels = new System.Windows.Forms.ImageList();
            for (int i = 1; i < 6; i++)
                levels.Images.Add(System.Drawing.Image.FromFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "img", "lev" + i + ".gif")));
            SetField(typeof(Selvetix.PearlTodo.WinUI.Comm.EventHelper), "levelImgLs", levels);
            return dir;
        }

        /// <summary>
        /// The main window as Program.Main builds and shows it. The program has one main window, so
        /// the screen an earlier test's window left as the inner form is let go first.
        /// </summary>
        public static Selvetix.PearlTodo.WinUI.FrmMain ShowMain()
        {
            SetField(typeof(Selvetix.PearlTodo.WinUI.Comm.WinUIConfig), "_innerForm", null);
            Selvetix.PearlTodo.WinUI.Comm.WinUIConfig.MainForm = new Selvetix.PearlTodo.WinUI.FrmMain();
            Selvetix.PearlTodo.WinUI.Comm.WinUIConfig.MainForm.Show();
            System.Windows.Forms.Application.DoEvents();
            return Selvetix.PearlTodo.WinUI.Comm.WinUIConfig.MainForm;
        }

        const System.Reflection.BindingFlags Any = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;

        /// <summary>A field of the program's own, read as the tests need it; o is the type for a static one.</summary>
        public static T Field<T>(object o, string name) { return (T)(o as Type ?? o.GetType()).GetField(name, Any).GetValue(o); }

        public static void SetField(object o, string name, object v) { (o as Type ?? o.GetType()).GetField(name, Any).SetValue(o, v); }

        /// <summary>Calls a method of the program's own, such as an event handler.</summary>
        public static object Call(object o, string name, params object[] args) { return o.GetType().GetMethod(name, Any).Invoke(o, args); }

        /// <summary>Runs a click handler as a click on its control does.</summary>
        public static void Click(object o, string handler) { Call(o, handler, null, EventArgs.Empty); }

        /// <summary>Answers the next confirmation (FrmMessage) once its modal loop runs.</summary>
        public static void Answer(System.Windows.Forms.DialogResult r)
        {
            EventHandler h = null;
            h = (s, e) => { foreach (var f in System.Windows.Forms.Application.OpenForms.OfType<Selvetix.PearlTodo.WinUI.Controls.FrmMessage>().Take(1)) { System.Windows.Forms.Application.Idle -= h; f.DialogResult = r; } };
            System.Windows.Forms.Application.Idle += h;
        }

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
