namespace Helper.AlvoLin
{
    /// <summary>
    /// Block_third_party_cookies Class.
    /// </summary>
    public class Block_third_party_cookies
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
