namespace Helper.AlvoLin
{
    /// <summary>
    /// Right_left Class.
    /// </summary>
    public class Right_left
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
