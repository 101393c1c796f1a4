namespace Chuletas.Update
{
    using System;
    using System.Xml;

    /// <summary>
    /// What the update manifest tells: the latest version, the lowest version still allowed to
    /// run, the name of the latest and where its installer is.
    /// &lt;update&gt;&lt;version/&gt;&lt;minimumVersion/&gt;&lt;versionName/&gt;&lt;downloadUrl/&gt;&lt;/update&gt;
    /// </summary>
    class UpdateInformation
    {
        public Version Version { get; set; }

        public string MinimumVersion { get; set; }

        public string VersionName { get; set; }

        public string DownloadUrl { get; set; }

        /// <summary>
        /// Reads a manifest; throws when it is not XML, lacks a field or holds a version that is not one.
        /// </summary>
        public static UpdateInformation Deserialize(string data)
        {
            XmlDocument xml = new XmlDocument();
            xml.XmlResolver = null;
            xml.LoadXml(data);
            Func<string, string> get = name =>
            {
                XmlNode node = xml.SelectSingleNode("/update/" + name);
                if (node == null || node.InnerText.Trim().Length == 0)
                    throw new FormatException("The update manifest lacks <" + name + ">");
                return node.InnerText.Trim();
            };
            return new UpdateInformation
            {
                Version = new Version(get("version")),
                MinimumVersion = new Version(get("minimumVersion")).ToString(),
                VersionName = get("versionName"),
                DownloadUrl = get("downloadUrl")
            };
        }
    }

    /// <summary>
    /// The outcome of an update check.
    /// </summary>
    enum UpdateCheckResult
    {
        NewVersionAvailable,
        CurrentVersionIsUpdated,
        Error
    }

    /// <summary>
    /// Provides data for the <see cref="UpdateManager.UpdateCheckCompleted"/> event.
    /// </summary>
    class UpdateCheckCompletedEventArgs : EventArgs
    {
        private readonly UpdateManager _manager;

        public UpdateCheckCompletedEventArgs(UpdateManager manager)
        {
            _manager = manager;
        }

        public UpdateInformation Information { get; set; }

        public Exception Error { get; set; }

        public UpdateCheckResult ResultType
        {
            get
            {
                if (Error != null)
                    return UpdateCheckResult.Error;
                return Information.Version > _manager.CurrentVersion ? UpdateCheckResult.NewVersionAvailable : UpdateCheckResult.CurrentVersionIsUpdated;
            }
        }
    }
}
