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

        /// <summary>Set when the settings were reset, so the next start shows the welcome dialog.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ConfigReset
        {
            get { return (bool)this["ConfigReset"]; }
            set { this["ConfigReset"] = value; }
        }

        /// <summary>Course of new documents (WebCourse id; 0 = none).</summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int DefaultCourse
        {
            get { return (int)this["DefaultCourse"]; }
            set { this["DefaultCourse"] = value; }
        }

        /// <summary>Language code of new documents ("" = not chosen yet).</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string DefaultLanguage
        {
            get { return (string)this["DefaultLanguage"]; }
            set { this["DefaultLanguage"] = value; }
        }

        /// <summary>Layout of the main window, as (int)LayoutType.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int LastLayout
        {
            get { return (int)this["LastLayout"]; }
            set { this["LastLayout"] = value; }
        }

        /// <summary>Language code of the interface ("" = the system's).</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ProgramLanguage
        {
            get { return (string)this["ProgramLanguage"]; }
            set { this["ProgramLanguage"] = value; }
        }

        /// <summary>Whether documents are uploaded to the sharing site when saved or printed.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UploadDocuments
        {
            get { return (bool)this["UploadDocuments"]; }
            set { this["UploadDocuments"] = value; }
        }

        /// <summary>Whether the quality of a document is checked strictly before uploading it.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UseDocumentAnalyzer
        {
            get { return (bool)this["UseDocumentAnalyzer"]; }
            set { this["UseDocumentAnalyzer"] = value; }
        }
    }
}
