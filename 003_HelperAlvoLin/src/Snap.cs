namespace Helper.AlvoLin
{
    /// <summary>
    /// Snap Class.
    /// </summary>
    public class Snap
    {
        /// <summary>
        /// AutoSave .
        /// </summary>
        public AutoSave AutoSave { get; set; }
        /// <summary>
        /// AutoSaveFormat .
        /// </summary>
        public AutoSaveFormat AutoSaveFormat { get; set; }
        /// <summary>
        /// PictureSavePath .
        /// </summary>
        public PictureSavePath PictureSavePath { get; set; }
    }
}
