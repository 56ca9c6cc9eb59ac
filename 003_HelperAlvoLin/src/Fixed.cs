namespace Helper.AlvoLin
{
    /// <summary>
    /// Fixed class.
    /// </summary>
    public class Fixed
    {
        /// <summary>
        /// Zyyy .
        /// </summary>
        public Zyyy Zyyy { get; set; }
    }
}
