namespace Helper.AlvoLin
{
    /// <summary>
    /// Minimum_font_size Class.
    /// </summary>
    public class Minimum_font_size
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
