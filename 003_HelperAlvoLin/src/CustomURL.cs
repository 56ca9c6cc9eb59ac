namespace Helper.AlvoLin
{
    /// <summary>
    /// CustomURL Class.
    /// </summary>
    public class CustomURL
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
