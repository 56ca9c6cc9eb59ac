namespace Helper.AlvoLin
{
    /// <summary>
    /// EnableInputTip Class.
    /// </summary>
    public class EnableInputTip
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
