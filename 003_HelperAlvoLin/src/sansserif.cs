namespace Helper.AlvoLin
{
    /// <summary>
    /// Sansserif Class.
    /// </summary>
    public class Sansserif
    {
        /// <summary>
        /// Zyyy .
        /// </summary>
        public Zyyy Zyyy { get; set; }
    }
}
