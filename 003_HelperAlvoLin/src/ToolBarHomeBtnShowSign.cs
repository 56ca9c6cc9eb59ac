namespace Helper.AlvoLin
{
    /// <summary>
    /// ToolBarHomeBtnShowSign Class.
    /// </summary>
    public class ToolBarHomeBtnShowSign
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
