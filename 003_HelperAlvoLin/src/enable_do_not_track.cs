namespace Helper.AlvoLin
{
    /// <summary>
    /// Enable_do_not_track Class.
    /// </summary>
    public class Enable_do_not_track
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
