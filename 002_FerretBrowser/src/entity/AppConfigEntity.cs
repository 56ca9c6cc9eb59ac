namespace FerretBrowser.entity
{
    /// <summary>
    /// Page zoom settings, where PageZoomPercentage holds the zoom ratio.
    /// </summary>
    public class AppConfigEntity
    {
        /// <summary>
        /// ID
        /// </summary>
        public long ID;

        /// <summary>
        /// 整站缩放
        /// </summary>
        public bool PageZoomAll;
        /// <summary>
        /// 缩放比例
        /// </summary>
        public double PageZoomPercentage;
    }
}
