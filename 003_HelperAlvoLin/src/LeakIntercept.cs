namespace Helper.AlvoLin
{
    /// <summary>
    /// LeakIntercept Class.
    /// </summary>
    public class LeakIntercept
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
