namespace Helper.AlvoLin
{
    /// <summary>
    /// Fonts Class.
    /// </summary>
    public class Fonts
    {
        /// <summary>
        /// fixed .
        /// </summary>
        public Fixed Fixed { get; set; }
        /// <summary>
        /// sansserif .
        /// </summary>
        public Sansserif sansserif { get; set; }
        /// <summary>
        /// serif .
        /// </summary>
        public Serif serif { get; set; }
        /// <summary>
        /// standard .
        /// </summary>
        public Standard standard { get; set; }
    }
}
