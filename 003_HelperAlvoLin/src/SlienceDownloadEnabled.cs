namespace Helper.AlvoLin
{
    /// <summary>
    /// SlienceDownloadEnabled Class.
    /// </summary>
    public class SlienceDownloadEnabled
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
