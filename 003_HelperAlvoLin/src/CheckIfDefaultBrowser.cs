namespace Helper.AlvoLin
{
    /// <summary>
    /// CheckIfDefaultBrowser Class.
    /// </summary>
    public class CheckIfDefaultBrowser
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
