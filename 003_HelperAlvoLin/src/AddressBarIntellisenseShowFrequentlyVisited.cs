namespace Helper.AlvoLin
{
    /// <summary>
    /// AddressBarIntellisenseShowFrequentlyVisited Class.
    /// </summary>
    public class AddressBarIntellisenseShowFrequentlyVisited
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
