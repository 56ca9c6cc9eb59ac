namespace Helper.AlvoLin
{
    /// <summary>
    /// TabUp Class.
    /// </summary>
    public class TabUp
    {
        /// <summary>
        /// disabled .
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// value .
        /// </summary>
        public bool value { get; set; }
    }
}
