namespace Helper.AlvoLin
{
    /// <summary>
    /// HighDangerPluginIsolation Class.
    /// </summary>
    public class HighDangerPluginIsolation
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
