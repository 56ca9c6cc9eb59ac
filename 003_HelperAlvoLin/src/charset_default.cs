namespace Helper.AlvoLin
{
    /// <summary>
    /// Charset_default Class.
    /// </summary>
    public class Charset_default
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
