namespace Helper.AlvoLin
{
    /// <summary>
    /// EnableHotword Class.
    /// </summary>
    public class EnableHotword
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
