namespace Helper.AlvoLin
{
    /// <summary>
    /// NewTabCustomURL Class.
    /// </summary>
    public class NewTabCustomURL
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
