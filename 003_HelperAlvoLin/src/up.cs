namespace Helper.AlvoLin
{
    /// <summary>
    /// Up Class.
    /// </summary>
    public class Up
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
