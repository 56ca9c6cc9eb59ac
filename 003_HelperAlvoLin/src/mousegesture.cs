namespace Helper.AlvoLin
{
    /// <summary>
    /// Mousegesture Class.
    /// </summary>
    public class Mousegesture
    {
        /// <summary>
        /// Down .
        /// </summary>
        public Down down { get; set; }
        /// <summary>
        /// Down_left .
        /// </summary>
        public Down_left down_left { get; set; }
        /// <summary>
        /// Down_right .
        /// </summary>
        public Down_right down_right { get; set; }
        /// <summary>
        /// Down_up .
        /// </summary>
        public Down_up down_up { get; set; }
        /// <summary>
        /// Left .
        /// </summary>
        public Left left { get; set; }
        /// <summary>
        /// Left_down .
        /// </summary>
        public Left_down left_down { get; set; }
        /// <summary>
        /// Left_right .
        /// </summary>
        public Left_right left_right { get; set; }
        /// <summary>
        /// Left_up .
        /// </summary>
        public Left_up left_up { get; set; }
        /// <summary>
        /// Right .
        /// </summary>
        public Right right { get; set; }
        /// <summary>
        /// Right_down .
        /// </summary>
        public Right_down right_down { get; set; }
        /// <summary>
        /// Right_left .
        /// </summary>
        public Right_left right_left { get; set; }
        /// <summary>
        /// Right_up .
        /// </summary>
        public Right_up right_up { get; set; }
        /// <summary>
        /// show_mouse_gesture_trail .
        /// </summary>
        public Show_mouse_gesture_trail show_mouse_gesture_trail { get; set; }
        /// <summary>
        /// Up .
        /// </summary>
        public Up up { get; set; }
        /// <summary>
        /// Up_down .
        /// </summary>
        public Up_down up_down { get; set; }
        /// <summary>
        /// Up_left .
        /// </summary>
        public Up_left up_left { get; set; }
        /// <summary>
        /// Up_right .
        /// </summary>
        public Up_right up_right { get; set; }
        /// <summary>
        /// Use_mouse_gesture .
        /// </summary>
        public Use_mouse_gesture use_mouse_gesture { get; set; }
        /// <summary>
        /// Use_mouse_gesture_tip .
        /// </summary>
        public Use_mouse_gesture_tip use_mouse_gesture_tip { get; set; }
    }
}
