namespace Helper.AlvoLin
{
    /// <summary>
    /// Webkit Class.
    /// </summary>
    public class Webkit
    {
        /// <summary>
        /// webprefs .
        /// </summary>
        public Webprefs webprefs { get; set; }
    }
}
