using System.Configuration;

namespace FerretBrowser.Properties
{
    /// <summary>
    /// The user's settings of the program, saved by Settings.Default.Save.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string NoPwdDbPath
        {
            get { return (string)this["NoPwdDbPath"]; }
            set { this["NoPwdDbPath"] = value; }
        }
    }
}
