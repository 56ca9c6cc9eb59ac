namespace Helper.AlvoLin
{
    /// <summary>
    /// Liveup Class.
    /// </summary>
    public class Liveup
    {
        /// <summary>
        /// UserCheckAutoUpdate .
        /// </summary>
        public UserCheckAutoUpdate UserCheckAutoUpdate { get; set; }
    }
}
