namespace Helper.AlvoLin
{
    /// <summary>
    /// WebSiteSecurityCloudCheck Class.
    /// </summary>
    public class WebSiteSecurityCloudCheck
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
