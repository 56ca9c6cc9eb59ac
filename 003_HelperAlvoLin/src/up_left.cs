namespace Helper.AlvoLin
{
    /// <summary>
    /// Up_left Class.
    /// </summary>
    public class Up_left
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
