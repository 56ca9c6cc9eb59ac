namespace Helper.AlvoLin
{
    /// <summary>
    /// Core Class.
    /// </summary>
    public class Core
    {
        /// <summary>
        /// switch_core_mode .
        /// </summary>
        public Switch_core_mode switch_core_mode { get; set; }
    }
}
