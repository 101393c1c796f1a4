namespace Chuletas.Properties
{
    using System;
    using System.Collections.Specialized;
    using System.Configuration;
    using ComponentFactory.Krypton.Toolkit;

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

        /// <summary>Set after the user reset the settings, so the next start does not upgrade old ones.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ConfigReset
        {
            get { return (bool)this["ConfigReset"]; }
            set { this["ConfigReset"] = value; }
        }

        /// <summary>Course given to new documents (a WebCourse value; 0 = none).</summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int DefaultCourse
        {
            get { return (int)this["DefaultCourse"]; }
            set { this["DefaultCourse"] = value; }
        }

        /// <summary>Language code given to new documents ("" = not chosen yet).</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string DefaultLanguage
        {
            get { return (string)this["DefaultLanguage"]; }
            set { this["DefaultLanguage"] = value; }
        }

        /// <summary>Start of the last run; the default marks the first run.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime LastExecution
        {
            get { return (DateTime)this["LastExecution"]; }
            set { this["LastExecution"] = value; }
        }

        /// <summary>The LayoutType of the last layout chosen.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int LastLayout
        {
            get { return (int)this["LastLayout"]; }
            set { this["LastLayout"] = value; }
        }

        /// <summary>Last update check that found the program up to date.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("0001-01-01T00:00:00")]
        public DateTime LastUpdateCheck
        {
            get { return (DateTime)this["LastUpdateCheck"]; }
            set { this["LastUpdateCheck"] = value; }
        }

        /// <summary>Set once the user accepted the print warning.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool PrintWarningShowed
        {
            get { return (bool)this["PrintWarningShowed"]; }
            set { this["PrintWarningShowed"] = value; }
        }

        /// <summary>Code of the interface language ("" = not chosen yet).</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ProgramLanguage
        {
            get { return (string)this["ProgramLanguage"]; }
            set { this["ProgramLanguage"] = value; }
        }

        /// <summary>Paths of the recently opened files, most recent first (null = none).</summary>
        [UserScopedSetting]
        public StringCollection RecentDocuments
        {
            get { return (StringCollection)this["RecentDocuments"]; }
            set { this["RecentDocuments"] = value; }
        }

        /// <summary>Share saved and printed documents on the community site.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UploadDocuments
        {
            get { return (bool)this["UploadDocuments"]; }
            set { this["UploadDocuments"] = value; }
        }

        /// <summary>Check the document's quality strictly before it is shared.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UseDocumentAnalyzer
        {
            get { return (bool)this["UseDocumentAnalyzer"]; }
            set { this["UseDocumentAnalyzer"] = value; }
        }

        /// <summary>Colour theme of the windows.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("Office2007Blue")]
        public PaletteModeManager UserTheme
        {
            get { return (PaletteModeManager)this["UserTheme"]; }
            set { this["UserTheme"] = value; }
        }
    }
}
