namespace Helper.AlvoLin
{
    /// <summary>
    /// Up_right Class.
    /// </summary>
    public class Up_right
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
