namespace Helper.AlvoLin
{
    /// <summary>
    /// SkinButtonShowSign Class.
    /// </summary>
    public class SkinButtonShowSign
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
