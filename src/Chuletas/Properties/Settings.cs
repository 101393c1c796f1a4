namespace Chuletas.Properties
{
    using System.Configuration;

    /// <summary>
    /// The user's settings, kept in the user.config of the program.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>Mail of the user's account on the sharing site ("" = none).</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string WebUser
        {
            get { return (string)this["WebUser"]; }
            set { this["WebUser"] = value; }
        }

        /// <summary>Password of the user's account on the sharing site ("" = none).</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string WebPassword
        {
            get { return (string)this["WebPassword"]; }
            set { this["WebPassword"] = value; }
        }
    }
}
