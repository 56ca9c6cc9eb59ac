namespace Helper.AlvoLin
{
    /// <summary>
    /// ShowCloseBtn Class.
    /// </summary>
    public class ShowCloseBtn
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
