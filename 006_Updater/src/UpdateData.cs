/*
 * Data carriers for the update exchange. UpdateData is serialized to JSON and posted to the
 * server. ServerInfo holds the base URL and the endpoint paths joined onto it. InstallerData is
 * deserialized from the server's reply.
 */
namespace Updater {
    public class UpdateData {
        public int ID { get; set; }
        public string member { get; set; }
        public string password { get; set; }
        public FileVersion[] versions { get; set; }
        public string[] datafiles { get; set; }
        public string callerName { get; set; }
        public string installDir { get; set; }
        public string appdataDir { get; set; }

        public UpdateData() { }

        public UpdateData(int id, string member, string password, FileVersion[] versions, string[] datafileVersion, string installDir, string appdataDir) {
            this.ID = id;
            this.member = member;
            this.password = password;
            this.datafiles = datafileVersion;
            this.versions = versions;
            // callerName is read from the running process rather than passed in, so it holds the
            // executable name of whichever process builds this object.
            this.callerName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
            this.installDir = installDir;
            this.appdataDir = appdataDir;
        }
    }

    public class ServerInfo
    {
        /// <summary>
        /// Each endpoint path is appended to serverUrl by plain string concatenation, so any
        /// separating slash must be part of one of the two values.
        /// </summary>
        public string serverUrl;
        public string requireUpdate;
        public string requireInstaller;
        public string deleteInstaller;
        public string requireMD5;

        public ServerInfo(string serverUrl, string requireUpdate, string requireInstaller, string deleteInstaller, string requireMD5)
        {
            this.serverUrl = serverUrl;
            this.requireUpdate = requireUpdate;
            this.requireInstaller = requireInstaller;
            this.deleteInstaller = deleteInstaller;
            this.requireMD5 = requireMD5;
        }
    }
    /// <summary>
    /// enabled set to false is treated as an authentication failure, and updatable set to true
    /// means an installer can be downloaded. file only supplies the name used for the temp download
    /// path.
    /// </summary>
    public class InstallerData
    {
        public bool enabled { get; set; }
        public bool updatable { get; set; }
        public string file { get; set; }

        public InstallerData() { }
    }
}
