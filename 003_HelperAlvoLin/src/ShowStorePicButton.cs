namespace Helper.AlvoLin
{
    /// <summary>
    /// ShowStorePicButton Class.
    /// </summary>
    public class ShowStorePicButton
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
