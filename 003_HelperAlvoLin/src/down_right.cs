namespace Helper.AlvoLin
{
    /// <summary>
    /// Down_right Class.
    /// </summary>
    public class Down_right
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
