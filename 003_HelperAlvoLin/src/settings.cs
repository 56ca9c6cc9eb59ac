namespace Helper.AlvoLin
{
    /// <summary>
    /// Settings Class.
    /// </summary>
    public class Settings
    {
        /// <summary>
        /// privacy .
        /// </summary>
        public Privacy privacy { get; set; }
    }
}
