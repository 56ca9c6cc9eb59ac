namespace Helper.AlvoLin
{
    /// <summary>
    /// Serif Class.
    /// </summary>
    public class Serif
    {
        /// <summary>
        /// Zyyy .
        /// </summary>
        public Zyyy Zyyy { get; set; }
    }
}
