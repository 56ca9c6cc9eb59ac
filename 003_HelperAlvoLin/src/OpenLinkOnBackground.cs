namespace Helper.AlvoLin
{
    /// <summary>
    /// OpenLinkOnBackground Class.
    /// </summary>
    public class OpenLinkOnBackground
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
