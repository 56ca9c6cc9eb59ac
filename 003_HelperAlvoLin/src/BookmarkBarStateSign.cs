namespace Helper.AlvoLin
{
    /// <summary>
    /// BookmarkBarStateSign Class.
    /// </summary>
    public class BookmarkBarStateSign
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
