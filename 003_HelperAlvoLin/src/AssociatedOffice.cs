namespace Helper.AlvoLin
{
    /// <summary>
    /// AssociatedOffice Class.
    /// </summary>
    public class AssociatedOffice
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
