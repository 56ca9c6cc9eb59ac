namespace Helper.AlvoLin
{
    /// <summary>
    /// ProactiveDefense Class.
    /// </summary>
    public class ProactiveDefense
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
