namespace Helper.AlvoLin
{
    /// <summary>
    /// AddressbarOpenShowVisitedUrls Class.
    /// </summary>
    public class AddressbarOpenShowVisitedUrls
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
