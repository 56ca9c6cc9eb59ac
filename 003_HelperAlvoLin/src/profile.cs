namespace Helper.AlvoLin
{
    /// <summary>
    /// Profile Class.
    /// </summary>
    public class Profile
    {
        /// <summary>
        /// block_third_party_cookies .
        /// </summary>
        public Block_third_party_cookies block_third_party_cookies { get; set; }
    }
}
