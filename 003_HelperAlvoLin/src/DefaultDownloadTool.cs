namespace Helper.AlvoLin
{
    /// <summary>
    /// DefaultDownloadTool Class.
    /// </summary>
    public class DefaultDownloadTool
    {
        /// <summary>
        /// disabled .
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// value .
        /// </summary>
        public int value { get; set; }
    }
}
