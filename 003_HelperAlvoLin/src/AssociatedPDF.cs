namespace Helper.AlvoLin
{
    /// <summary>
    /// AssociatedPDF Class.
    /// </summary>
    public class AssociatedPDF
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
