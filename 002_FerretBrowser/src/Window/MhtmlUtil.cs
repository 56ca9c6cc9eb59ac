/*
 * Saves a page to disk. PDF is printed by the CEF host. MHTML is assembled in memory: the page is
 * downloaded and added as the first part, then its text is scanned for image, style and script
 * references, each resolved address is downloaded once and added as a part, and the closing
 * boundary is appended before the file is written. Any resource that fails is skipped, and any
 * other failure is logged without calling back.
 */
using CefSharp;
using FerretBrowser.Common;
using Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace FerretBrowser
{
    public static class MhtmlUtil
    {
        /// <summary>
        /// 网页存为 PDF(由浏览器内核打印)。
        /// </summary>
        public static Task<bool> SavePdfFile(IBrowser browser, string fileName)
        {
            // The task result comes from CEF's PrintToPdfAsync.
            return browser.GetHost().PrintToPdfAsync(fileName);
        }

        /// <summary>
        /// 网页存为 MHTML: 页面本身和它引用的图片、样式、脚本各为一段 base64 的 multipart/related,
        /// Content-Location 为原地址。取不到的资源跳过; 存好后 onSaved(fileName, false)。
        /// </summary>
        public static async void SaveMhtmlAsync(string url, string fileName, Action<string, bool> onSaved)
        {
            try
            {
                // Normalizes the address. An invalid url throws here, which is logged below, and
                // onSaved is not called.
                url = new Uri(url).AbsoluteUri;
                // The GUID suffix makes the boundary unlikely to appear inside the base64 parts.
                var boundary = "----=_NextPart_" + Guid.NewGuid().ToString("N");
                var sb = new StringBuilder("MIME-Version: 1.0\r\nContent-Type: multipart/related; type=\"text/html\"; boundary=\"" + boundary + "\"\r\n\r\n");
                using (var client = new WebClient())
                {
                    client.Headers[HttpRequestHeader.UserAgent] = Constants.UserAgent;
                    var page = await client.DownloadDataTaskAsync(url);
                    // The page's Content-Type comes from the response header and falls back to
                    // text/html.
                    AddPart(sb, boundary, client.ResponseHeaders?[HttpResponseHeader.ContentType] ?? "text/html", url, page);
                    var seen = new HashSet<string>();
                    // Matches only quoted src or href values that end in one of the listed
                    // extensions, with an optional query. For example, src="img/a.png?v=2"
                    // matches, while href="a.css#x" does not, because '#' is excluded.
                    var refs = @"(?:src|href)\s*=\s*[""']([^""'#]+?\.(?:png|jpe?g|gif|bmp|webp|svg|ico|css|js)(?:\?[^""'#]*)?)[""']";
                    // The page is decoded as UTF-8 only for scanning; the stored part keeps the
                    // original bytes.
                    foreach (Match m in Regex.Matches(Encoding.UTF8.GetString(page), refs, RegexOptions.IgnoreCase))
                    {
                        try
                        {
                            var res = new Uri(new Uri(url), WebUtility.HtmlDecode(m.Groups[1].Value)).AbsoluteUri;
                            // seen keeps each address to one part. The MIME type is taken from the
                            // path extension, not from the response.
                            if (seen.Add(res))
                                AddPart(sb, boundary, ResourceHandler.GetMimeType(Path.GetExtension(new Uri(res).AbsolutePath)), res, await client.DownloadDataTaskAsync(res));
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                // The closing delimiter is the boundary with a trailing "--".
                sb.Append("--" + boundary + "--\r\n");
                // The part bodies are base64, so ASCII encoding stores them unchanged.
                File.WriteAllText(fileName, sb.ToString(), Encoding.ASCII);
                onSaved?.Invoke(fileName, false);
            }
            catch (Exception ex)
            {
                // On failure nothing is written after the error point and onSaved is not called.
                LogUtil.WriteExcption(ex);
            }
        }

        private static void AddPart(StringBuilder sb, string boundary, string contentType, string location, byte[] data)
        {
            sb.Append("--" + boundary + "\r\nContent-Type: " + contentType + "\r\nContent-Transfer-Encoding: base64\r\nContent-Location: " + location + "\r\n\r\n");
            // InsertLineBreaks wraps the base64 text every 76 characters.
            sb.Append(Convert.ToBase64String(data, Base64FormattingOptions.InsertLineBreaks) + "\r\n\r\n");
        }
    }
}
