namespace Helper.AlvoLin
{
    /// <summary>
    /// AutoShowDownloadDialog Class.
    /// </summary>
    public class AutoShowDownloadDialog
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
