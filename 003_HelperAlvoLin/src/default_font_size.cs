namespace Helper.AlvoLin
{
    /// <summary>
    /// Default_font_size Class.
    /// </summary>
    public class Default_font_size
    {
        /// <summary>
        /// disabled .
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// value .
        /// </summary>
        public int value { get; set; }
    }
}
