namespace Helper.AlvoLin
{
    /// <summary>
    /// EnableSearchDirectArrival Class.
    /// </summary>
    public class EnableSearchDirectArrival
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
