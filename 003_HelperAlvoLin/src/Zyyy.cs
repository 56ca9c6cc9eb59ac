namespace Helper.AlvoLin
{
    /// <summary>
    /// Zyyy Class.
    /// </summary>
    public class Zyyy
    {
        /// <summary>
        /// disabled .
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// value .
        /// </summary>
        public string value { get; set; }
    }
}
