namespace Helper.AlvoLin
{
    /// <summary>
    /// UseOnHomepage Class.
    /// </summary>
    public class UseOnHomepage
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
