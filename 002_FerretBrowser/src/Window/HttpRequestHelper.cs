/*
 * Small wrappers for HTTP work: one posts a JSON string with a new HttpClient and returns the
 * response body as text, the other passes an image download straight to HttpUtil.DownloadImage.
 */
using Ferret.HttpLib.Download;
using System;
using System.Drawing;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace FerretBrowser
{
    public static class HttpRequestHelper
    {
        /// <summary>
        /// POST data(JSON) 到 url, 返回应答文字。
        /// </summary>
        public static async Task<string> HttpPostRequestAsync(string url, string data)
        {
            // A new client is created and disposed on every call. A null data is sent as an empty
            // body, and the body is read whatever the response status.
            using (var client = new HttpClient())
            using (var res = await client.PostAsync(url, new StringContent(data ?? "", Encoding.UTF8, "application/json")))
                return await res.Content.ReadAsStringAsync();
        }
    }

    public static class HttpUtilAsync
    {
        /// <summary>
        /// 后台下载图片, 成功时在后台线程回调; 失败不回调。
        /// </summary>
        public static void DownloadImage(string url, Action<Image> onCompleted, string referer = null)
        {
            // Passes url, callback and referer on unchanged; this method adds no threading or
            // error handling of its own.
            HttpUtil.DownloadImage(url, onCompleted, referer);
        }
    }
}
