namespace Helper.AlvoLin
{
    /// <summary>
    /// RightClickCloseTab Class.
    /// </summary>
    public class RightClickCloseTab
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
