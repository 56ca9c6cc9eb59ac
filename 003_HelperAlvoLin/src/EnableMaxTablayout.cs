namespace Helper.AlvoLin
{
    /// <summary>
    /// EnableMaxTablayout Class.
    /// </summary>
    public class EnableMaxTablayout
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
