namespace Helper.AlvoLin
{
    /// <summary>
    /// Left_right Class.
    /// </summary>
    public class Left_right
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
