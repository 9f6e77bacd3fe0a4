/*
 * Stand-in for AutoUpdate.exe, the updater the program starts (WinUIConfig.RunAutoUpdate) two
 * minutes after start when its last check is over ten days old, or from the About box. The real
 * one asks the maker's update server, which can't be had; this one never finds an update. Its only
 * argument is "True" or "False": with True it tells the user that no update is available, with
 * False it ends silently. The program's build puts it beside the program.
 */
using System.Windows.Forms;

namespace AutoUpdate
{
    static class Program
    {
        static void Main(string[] args)
        {
            if (args.Length > 0 && args[0] == bool.TrueString)
            {
                MessageBox.Show("当前已是最新版本，没有可用的更新。", "自动更新", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
