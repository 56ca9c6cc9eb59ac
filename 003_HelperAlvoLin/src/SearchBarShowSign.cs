namespace Helper.AlvoLin
{
    /// <summary>
    /// SearchBarShowSign Class.
    /// </summary>
    public class SearchBarShowSign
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
