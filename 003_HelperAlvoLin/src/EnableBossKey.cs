namespace Helper.AlvoLin
{
    /// <summary>
    /// EnableBossKey Class.
    /// </summary>
    public class EnableBossKey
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
