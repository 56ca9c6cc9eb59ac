namespace Helper.AlvoLin
{
    /// <summary>
    /// Use_mouse_gesture Class.
    /// </summary>
    public class Use_mouse_gesture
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
