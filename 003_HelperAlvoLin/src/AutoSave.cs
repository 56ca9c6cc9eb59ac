namespace Helper.AlvoLin
{
    /// <summary>
    /// AutoSave Class.
    /// </summary>
    public class AutoSave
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
