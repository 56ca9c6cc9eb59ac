namespace Helper.AlvoLin
{
    /// <summary>
    /// Security Class.
    /// </summary>
    public class Security
    {
        /// <summary>
        /// DefaultBrowserProtect .
        /// </summary>
        public DefaultBrowserProtect DefaultBrowserProtect { get; set; }
        /// <summary>
        /// DownloadCloudSecurity .
        /// </summary>
        public DownloadCloudSecurity DownloadCloudSecurity { get; set; }
        /// <summary>
        /// EvilURLIntercept .
        /// </summary>
        public EvilURLIntercept EvilURLIntercept { get; set; }
        /// <summary>
        /// HighDangerPluginIsolation .
        /// </summary>
        public HighDangerPluginIsolation HighDangerPluginIsolation { get; set; }
        /// <summary>
        /// LeakIntercept .
        /// </summary>
        public LeakIntercept LeakIntercept { get; set; }
        /// <summary>
        /// ProactiveDefense .
        /// </summary>
        public ProactiveDefense ProactiveDefense { get; set; }
        /// <summary>
        /// SystemFileProtect .
        /// </summary>
        public SystemFileProtect SystemFileProtect { get; set; }
        /// <summary>
        /// WebSiteRecordCloudCheck .
        /// </summary>
        public WebSiteRecordCloudCheck WebSiteRecordCloudCheck { get; set; }
        /// <summary>
        /// WebSiteSecurityCloudCheck .
        /// </summary>
        public WebSiteSecurityCloudCheck WebSiteSecurityCloudCheck { get; set; }
    }
}
