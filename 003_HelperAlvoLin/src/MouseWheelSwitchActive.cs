namespace Helper.AlvoLin
{
    /// <summary>
    /// MouseWheelSwitchActive Class.
    /// </summary>
    public class MouseWheelSwitchActive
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
