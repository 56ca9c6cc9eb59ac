/*
 * Downloads files without the external manager, using WebClientEx clients that carry the shared
 * user agent and an optional referer. DownloadAsync forwards each client's completion to this
 * object's event. DownloadAllAsync awaits each url in turn, so its files are fetched one after
 * another and are never reported through that event.
 */
using Helper;
using System;
using System.ComponentModel;
using System.Net;

namespace FerretBrowser.Common
{
    /// <summary>
    /// 不经下载管理器直接保存网址: 单个文件(完成时 sender 是 WebClientEx), 或一组图片存到一个目录。
    /// </summary>
    public class HttpDldFileUtil
    {
        public event AsyncCompletedEventHandler DownloadFileCompleted;

        private static WebClientEx CreateClient(string fileName, string referer, bool isImage)
        {
            var client = new WebClientEx { FileName = fileName, IsImage = isImage };
            client.Headers[HttpRequestHeader.UserAgent] = Constants.UserAgent;
            if (referer.NoEmpty())
                client.Headers[HttpRequestHeader.Referer] = referer;
            return client;
        }

        public void DownloadAsync(string url, string fileName, string referer = null, bool isImage = false)
        {
            var client = CreateClient(fileName, referer, isImage);
            client.DownloadFileCompleted += (s, e) => DownloadFileCompleted?.Invoke(s, e);
            // new Uri throws right away on an invalid url, before any download starts.
            client.DownloadFileAsync(new Uri(url), fileName);
        }

        /// <summary>
        /// 逐个下载到 folder, 文件名取自网址, 重名时加序号; 空行和下载失败的跳过。
        /// </summary>
        public async void DownloadAllAsync(string[] urls, string folder, string referer = null, bool isImage = true)
        {
            foreach (var url in urls)
            {
                if (url.isEmpty())
                    continue;
                // Each target path is chosen before its download starts, and if the download fails
                // only that path is deleted.
                var fileName = FileHelper.GetFileSavaPathAutoPlusOne(FileHelper.GetFullPath(folder, UrlUtil.GetFileName(url.Trim())));
                try
                {
                    using (var client = CreateClient(fileName, referer, isImage))
                        await client.DownloadFileTaskAsync(new Uri(url.Trim()), fileName);
                }
                catch (Exception)
                {
                    FileHelper.TryDeleteFile(fileName);
                }
            }
        }
    }
}
