namespace Helper.AlvoLin
{
    /// <summary>
    /// MaxTablayout Class.
    /// </summary>
    public class MaxTablayout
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
