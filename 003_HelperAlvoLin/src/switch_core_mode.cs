namespace Helper.AlvoLin
{
    /// <summary>
    /// Switch_core_mode Class.
    /// </summary>
    public class Switch_core_mode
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
