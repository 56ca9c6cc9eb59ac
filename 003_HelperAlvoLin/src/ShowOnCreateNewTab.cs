namespace Helper.AlvoLin
{
    /// <summary>
    /// ShowOnCreateNewTab Class.
    /// </summary>
    public class ShowOnCreateNewTab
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
