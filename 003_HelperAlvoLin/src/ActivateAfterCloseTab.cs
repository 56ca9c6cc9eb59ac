namespace Helper.AlvoLin
{
    /// <summary>
    /// ActivateAfterCloseTab Class.
    /// </summary>
    public class ActivateAfterCloseTab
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
