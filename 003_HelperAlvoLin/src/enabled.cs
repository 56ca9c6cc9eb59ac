namespace Helper.AlvoLin
{
    /// <summary>
    /// Enabled Class.
    /// </summary>
    public class Enabled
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
