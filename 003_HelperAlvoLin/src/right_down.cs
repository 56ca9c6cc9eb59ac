namespace Helper.AlvoLin
{
    /// <summary>
    /// Right_down Class.
    /// </summary>
    public class Right_down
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
