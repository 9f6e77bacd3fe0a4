/*
 * The program's user settings.
 */
using System.Configuration;

namespace Selvetix.PearlTodo.WinUI.Properties
{
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default { get { return defaultInstance; } }

        /// <summary>
        /// How many times the events screen has been opened, counted up to 3.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int StartOne
        {
            get { return (int)this["StartOne"]; }
            set { this["StartOne"] = value; }
        }
    }
}
