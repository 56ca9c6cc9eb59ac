namespace Helper.AlvoLin
{
    /// <summary>
    /// Down_up Class.
    /// </summary>
    public class Down_up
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
