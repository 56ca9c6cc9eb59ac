namespace Helper.AlvoLin
{
    /// <summary>
    /// DefaultBrowserProtect Class.
    /// </summary>
    public class DefaultBrowserProtect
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
