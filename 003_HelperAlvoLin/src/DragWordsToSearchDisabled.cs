namespace Helper.AlvoLin
{
    /// <summary>
    /// DragWordsToSearchDisabled Class.
    /// </summary>
    public class DragWordsToSearchDisabled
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
