namespace Helper.AlvoLin
{
    /// <summary>
    /// Plugins Class.
    /// </summary>
    public class Plugins
    {
        /// <summary>
        /// always_open_pdf_externally .
        /// </summary>
        public Always_open_pdf_externally always_open_pdf_externally { get; set; }
    }
}
