namespace Helper.AlvoLin
{
    /// <summary>
    /// MouseHoverSwitchActive Class.
    /// </summary>
    public class MouseHoverSwitchActive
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
