namespace Helper.AlvoLin
{
    /// <summary>
    /// Always_open_pdf_externally Class.
    /// </summary>
    public class Always_open_pdf_externally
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
