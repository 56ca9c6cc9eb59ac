namespace Helper.AlvoLin
{
    /// <summary>
    /// ShowReadingModelButton Class.
    /// </summary>
    public class ShowReadingModelButton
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
