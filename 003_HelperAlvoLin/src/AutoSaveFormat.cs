namespace Helper.AlvoLin
{
    /// <summary>
    /// AutoSaveFormat Class.
    /// </summary>
    public class AutoSaveFormat
    {
        /// <summary>
        /// disabled .
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// value .
        /// </summary>
        public int value { get; set; }
    }
}
