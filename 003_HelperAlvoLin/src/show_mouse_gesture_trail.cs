namespace Helper.AlvoLin
{
    /// <summary>
    /// Show_mouse_gesture_trail Class.
    /// </summary>
    public class Show_mouse_gesture_trail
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
