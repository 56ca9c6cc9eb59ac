namespace Helper.AlvoLin
{
    /// <summary>
    /// DownloadCloudSecurity Class.
    /// </summary>
    public class DownloadCloudSecurity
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
