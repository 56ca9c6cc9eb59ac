namespace Helper.AlvoLin
{
    /// <summary>
    /// LocationOfOpenedTab Class.
    /// </summary>
    public class LocationOfOpenedTab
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
