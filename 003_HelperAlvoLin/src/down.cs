namespace Helper.AlvoLin
{
    /// <summary>
    /// Down Class.
    /// </summary>
    public class Down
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
