namespace Helper.AlvoLin
{
    /// <summary>
    /// Autofill Class.
    /// </summary>
    public class Autofill
    {
        /// <summary>
        /// enabled .
        /// </summary>
        public Enabled enabled { get; set; }
    }
}
