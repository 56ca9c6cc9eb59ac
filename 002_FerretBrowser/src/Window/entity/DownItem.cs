using CefSharp;

namespace FerretBrowser.entity
{
    /// <summary>
    /// 交给下载管理器的下载项(JSON): 浏览器的 DownloadItem 加上 guid、Cookie、Referer 和是否由浏览器自己下载。
    /// </summary>
    public class DownItem
    {
        public int Id { get; set; }
        public string Url { get; set; }
        public string OriginalUrl { get; set; }
        public string SuggestedFileName { get; set; }
        public string FullPath { get; set; }
        public string MimeType { get; set; }
        public long TotalBytes { get; set; }
        public long ReceivedBytes { get; set; }
        public int PercentComplete { get; set; }
        public bool IsComplete { get; set; }
        public bool IsInProgress { get; set; }
        public bool IsCancelled { get; set; }
        public string guid { get; set; }
        public bool IsChrome { get; set; }
        public string Cookie { get; set; }
        public string Referer { get; set; }

        public static explicit operator DownItem(DownloadItem it)
        {
            return new DownItem
            {
                Id = it.Id, Url = it.Url, OriginalUrl = it.OriginalUrl, SuggestedFileName = it.SuggestedFileName, FullPath = it.FullPath,
                MimeType = it.MimeType, TotalBytes = it.TotalBytes, ReceivedBytes = it.ReceivedBytes, PercentComplete = it.PercentComplete,
                IsComplete = it.IsComplete, IsInProgress = it.IsInProgress, IsCancelled = it.IsCancelled,
            };
        }
    }
}
