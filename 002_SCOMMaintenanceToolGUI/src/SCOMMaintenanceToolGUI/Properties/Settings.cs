using System.Configuration;

namespace SCOMMaintenanceToolGUI.Properties
{
    /// <summary>
    /// The user's settings, kept between runs.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings m_Default = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return m_Default; }
        }

        /// <summary>
        /// Whether the License Agreement is shown when the program starts.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShowOnStartUp
        {
            get { return (bool)this["ShowOnStartUp"]; }
            set { this["ShowOnStartUp"] = value; }
        }
    }
}
