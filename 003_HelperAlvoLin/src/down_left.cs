namespace Helper.AlvoLin
{
    /// <summary>
    /// Down_left Class.
    /// </summary>
    public class Down_left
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
