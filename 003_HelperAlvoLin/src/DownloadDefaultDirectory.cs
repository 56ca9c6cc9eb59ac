namespace Helper.AlvoLin
{
    /// <summary>
    /// DownloadDefaultDirectory Class.
    /// </summary>
    public class DownloadDefaultDirectory
    {
        /// <summary>
        /// disabled .
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// value .
        /// </summary>
        public string value { get; set; }
    }
}
