namespace Helper.AlvoLin
{
    /// <summary>
    /// MouseHoverTime Class.
    /// </summary>
    public class MouseHoverTime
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
