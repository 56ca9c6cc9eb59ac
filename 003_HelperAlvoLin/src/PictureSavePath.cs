namespace Helper.AlvoLin
{
    /// <summary>
    /// PictureSavePath Class.
    /// </summary>
    public class PictureSavePath
    {
        /// <summary>
        /// disabled .
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// value .
        /// </summary>
        public string value { get; set; }
    }
}
