namespace Helper.AlvoLin
{
    /// <summary>
    /// QuickSavePicDialogDirectory Class.
    /// </summary>
    public class QuickSavePicDialogDirectory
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
