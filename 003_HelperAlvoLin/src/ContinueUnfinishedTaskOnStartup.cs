namespace Helper.AlvoLin
{
    /// <summary>
    /// ContinueUnfinishedTaskOnStartup Class.
    /// </summary>
    public class ContinueUnfinishedTaskOnStartup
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
