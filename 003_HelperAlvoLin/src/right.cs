namespace Helper.AlvoLin
{
    /// <summary>
    /// Right Class.
    /// </summary>
    public class Right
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
