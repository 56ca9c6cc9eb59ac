namespace Helper.AlvoLin
{
    /// <summary>
    /// OpenAddressBarOrKeywordOnNewTab Class.
    /// </summary>
    public class OpenAddressBarOrKeywordOnNewTab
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
