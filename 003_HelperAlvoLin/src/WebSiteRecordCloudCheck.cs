namespace Helper.AlvoLin
{
    /// <summary>
    /// WebSiteRecordCloudCheck Class.
    /// </summary>
    public class WebSiteRecordCloudCheck
    {
        /// <summary>
        /// disabled .
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// value .
        /// </summary>
        public bool value { get; set; }
    }
}
