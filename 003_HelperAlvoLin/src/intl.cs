namespace Helper.AlvoLin
{
    /// <summary>
    /// Intl Class.
    /// </summary>
    public class Intl
    {
        /// <summary>
        /// charset_default .
        /// </summary>
        public Charset_default charset_default { get; set; }
    }
}
