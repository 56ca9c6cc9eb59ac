namespace Helper.AlvoLin
{
    /// <summary>
    /// Left_up Class.
    /// </summary>
    public class Left_up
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
