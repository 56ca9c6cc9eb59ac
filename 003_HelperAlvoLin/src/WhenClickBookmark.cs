namespace Helper.AlvoLin
{
    /// <summary>
    /// WhenClickBookmark Class.
    /// </summary>
    public class WhenClickBookmark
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
