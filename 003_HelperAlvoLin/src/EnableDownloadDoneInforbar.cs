namespace Helper.AlvoLin
{
    /// <summary>
    /// EnableDownloadDoneInforbar Class.
    /// </summary>
    public class EnableDownloadDoneInforbar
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
