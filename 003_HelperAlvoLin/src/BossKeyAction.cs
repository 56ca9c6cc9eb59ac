namespace Helper.AlvoLin
{
    /// <summary>
    /// BossKeyAction Class.
    /// </summary>
    public class BossKeyAction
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
