namespace Helper.AlvoLin
{
    /// <summary>
    /// Webprefs Class.
    /// </summary>
    public class Webprefs
    {
        /// <summary>
        /// default_font_size .
        /// </summary>
        public Default_font_size default_font_size { get; set; }
        /// <summary>
        /// fonts .
        /// </summary>
        public Fonts fonts { get; set; }
        /// <summary>
        /// minimum_font_size .
        /// </summary>
        public Minimum_font_size minimum_font_size { get; set; }
    }
}
