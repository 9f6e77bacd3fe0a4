/*
 * Stand-in for the Windows Script Host COM library (IWshRuntimeLibrary), which Mono lacks. It
 * holds just what FrmSet uses to make the start-with-system shortcut: WshShell.CreateShortcut
 * and the shortcut's fields. Save writes, at the shortcut's path, what Linux desktops start at
 * login: a desktop entry running the target under Mono with its arguments, in its folder.
 */
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string Arguments { get; set; }
        string TargetPath { get; set; }
        string WorkingDirectory { get; set; }
        int WindowStyle { get; set; }
        string Description { get; set; }
        string IconLocation { get; set; }
        void Save();
    }

    public class WshShell
    {
        public object CreateShortcut(string pathLink)
        {
            return new Shortcut(pathLink);
        }

        private class Shortcut : IWshShortcut
        {
            private readonly string _path;

            public Shortcut(string path)
            {
                _path = path;
            }

            public string Arguments { get; set; }
            public string TargetPath { get; set; }
            public string WorkingDirectory { get; set; }
            public int WindowStyle { get; set; }
            public string Description { get; set; }
            public string IconLocation { get; set; }

            public void Save()
            {
                Directory.CreateDirectory(Path.GetDirectoryName(_path));
                File.WriteAllLines(_path, new[]
                {
                    "[Desktop Entry]",
                    "Type=Application",
                    "Name=" + Description,
                    "Exec=env MONO_IOMAP=all mono \"" + TargetPath + "\" " + Arguments,
                    "Path=" + WorkingDirectory
                });
            }
        }
    }
}
