namespace Helper.AlvoLin
{
    /// <summary>
    /// Background_mode Class.
    /// </summary>
    public class Background_mode
    {
        /// <summary>
        /// enabled .
        /// </summary>
        public Enabled enabled { get; set; }
    }
}
