namespace Helper.AlvoLin
{
    /// <summary>
    /// SystemFileProtect Class.
    /// </summary>
    public class SystemFileProtect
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
