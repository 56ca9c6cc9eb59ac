namespace Helper.AlvoLin
{
    /// <summary>
    /// Drm_enabled Class.
    /// </summary>
    public class Drm_enabled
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
