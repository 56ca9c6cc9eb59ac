namespace Helper.AlvoLin
{
    /// <summary>
    /// EnableGlobalZoom Class.
    /// </summary>
    public class EnableGlobalZoom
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
