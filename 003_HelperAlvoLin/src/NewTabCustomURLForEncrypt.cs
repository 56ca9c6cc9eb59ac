namespace Helper.AlvoLin
{
    /// <summary>
    /// NewTabCustomURLForEncrypt Class.
    /// </summary>
    public class NewTabCustomURLForEncrypt
    {
        /// <summary>
        /// disabled .
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// value .
        /// </summary>
        public string value { get; set; }
    }
}
