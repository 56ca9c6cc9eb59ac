namespace Helper.AlvoLin
{
    /// <summary>
    /// DoubleClickCloseTab Class.
    /// </summary>
    public class DoubleClickCloseTab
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
