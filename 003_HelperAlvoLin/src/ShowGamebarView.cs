namespace Helper.AlvoLin
{
    /// <summary>
    /// ShowGamebarView Class.
    /// </summary>
    public class ShowGamebarView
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
