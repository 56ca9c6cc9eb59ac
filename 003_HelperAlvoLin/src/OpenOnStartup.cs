namespace Helper.AlvoLin
{
    /// <summary>
    /// OpenOnStartup Class.
    /// </summary>
    public class OpenOnStartup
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
