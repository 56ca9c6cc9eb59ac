namespace Helper.AlvoLin
{
    /// <summary>
    /// EnableDownloadSound Class.
    /// </summary>
    public class EnableDownloadSound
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
