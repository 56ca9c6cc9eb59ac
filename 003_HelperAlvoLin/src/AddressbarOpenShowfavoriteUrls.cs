namespace Helper.AlvoLin
{
    /// <summary>
    /// AddressbarOpenShowfavoriteUrls Class.
    /// </summary>
    public class AddressbarOpenShowfavoriteUrls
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
