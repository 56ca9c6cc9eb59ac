namespace Helper.AlvoLin
{
    /// <summary>
    /// AddressbarOpenShowPersonalCollections Class.
    /// </summary>
    public class AddressbarOpenShowPersonalCollections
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
