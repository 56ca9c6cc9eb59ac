namespace Helper.AlvoLin
{
    /// <summary>
    /// Privacy Class.
    /// </summary>
    public class Privacy
    {
        /// <summary>
        /// drm_enabled .
        /// </summary>
        public Drm_enabled drm_enabled { get; set; }
    }
}
