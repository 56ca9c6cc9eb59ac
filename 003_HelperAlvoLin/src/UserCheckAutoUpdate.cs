namespace Helper.AlvoLin
{
    /// <summary>
    /// UserCheckAutoUpdate Class.
    /// </summary>
    public class UserCheckAutoUpdate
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
