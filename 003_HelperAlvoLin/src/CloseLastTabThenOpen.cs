namespace Helper.AlvoLin
{
    /// <summary>
    /// CloseLastTabThenOpen Class.
    /// </summary>
    public class CloseLastTabThenOpen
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
