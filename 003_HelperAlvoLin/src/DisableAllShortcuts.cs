namespace Helper.AlvoLin
{
    /// <summary>
    /// DisableAllShortcuts Class.
    /// </summary>
    public class DisableAllShortcuts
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
