namespace Helper.AlvoLin
{
    /// <summary>
    /// Right_up Class.
    /// </summary>
    public class Right_up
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
