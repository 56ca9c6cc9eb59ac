namespace Helper.AlvoLin
{
    /// <summary>
    /// EvilURLIntercept Class.
    /// </summary>
    public class EvilURLIntercept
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
