namespace Helper.AlvoLin
{
    /// <summary>
    /// AlwaysUseLastDownloadLocation Class.
    /// </summary>
    public class AlwaysUseLastDownloadLocation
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
