namespace Helper.AlvoLin
{
    /// <summary>
    /// ShareButtonShowSign Class.
    /// </summary>
    public class ShareButtonShowSign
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
