namespace Helper.AlvoLin
{
    /// <summary>
    /// Left_down Class.
    /// </summary>
    public class Left_down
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
