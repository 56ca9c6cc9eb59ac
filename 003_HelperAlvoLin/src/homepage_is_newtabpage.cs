namespace Helper.AlvoLin
{
    /// <summary>
    /// Homepage_is_newtabpage Class.
    /// </summary>
    public class Homepage_is_newtabpage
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
