namespace Helper.AlvoLin
{
    /// <summary>
    /// Left Class.
    /// </summary>
    public class Left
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
