namespace Helper.AlvoLin
{
    /// <summary>
    /// Standard Class.
    /// </summary>
    public class Standard
    {
        /// <summary>
        /// Zyyy .
        /// </summary>
        public Zyyy Zyyy { get; set; }
    }
}
