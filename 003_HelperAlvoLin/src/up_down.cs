namespace Helper.AlvoLin
{
    /// <summary>
    /// Up_down Class.
    /// </summary>
    public class Up_down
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
