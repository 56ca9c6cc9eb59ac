namespace Helper.AlvoLin
{
    /// <summary>
    /// ShowTipsOnCloseWindow Class.
    /// </summary>
    public class ShowTipsOnCloseWindow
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
