/*
 * Static helpers that start HTTP transfers through the fluent Http builder and report results
 * through callbacks instead of return values. Each method configures a request with Get or Post,
 * attaches progress, completion and sometimes failure handlers, then calls Go to start it.
 * Downloads can go to a named file, to a temporary file read back as text, or straight to text,
 * bytes or an Image. One method wraps the callback style in a Task. Progress reports all go to
 * UpdateText.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

using Ferret.HttpLib;

using Helper;


namespace Ferret.HttpLib.Download
{
    public class HttpUtil
    {
        /// <summary>
        /// Progress sink shared by every download and upload handler, which pass it either the
        /// bytes copied or sent so far, or a status string.
        /// </summary>
        private static void UpdateText(string text)
        {
        }

        /// <summary>
        /// 直接下载文件
        /// </summary>
        /// <param name="url"></param>
        /// <param name="FileName"></param>
        public static void DownloadFile(string url, string FileName, ICallback callback = null)
        {
            var req = Http.Get(url)
                    .DownloadTo(FileName,
                        (bytesCopied, totalBytes) =>
                        {
                            UpdateText($"{bytesCopied}");
                        },
                        (headers) =>
                        {
                            UpdateText($"Download Complete");

                            if (callback != null)
                            {
                                // Only one of the two callbacks runs. If the callback also
                                // implements ICallback2, the finished file is read back as text
                                // and handed over, and FileComplete is skipped.
                                if (callback is ICallback2 tCb)
                                {
                                    string sResult = FileHelper.FileToString(FileName);
                                    tCb.DownloadTextcomplete(url, sResult);
                                }
                                else
                                    callback?.FileComplete(url, FileName);
                            }

                        });
            req.Go();
        }


        public static void DownloadFile(string url, Action<string, string> OnCompleted)
        {
            // Each call gets its own temp file, named from a new GUID in "N" form (32 hex digits,
            // no hyphens) plus ".tmp", so concurrent downloads do not share a file.
            string fileTmp = FileHelper.GetFullPath(FileHelper.TempPath, System.Guid.NewGuid().ToString("N")+".tmp");

            var req = Http.Get(url)
                    .DownloadTo(fileTmp,
                        (bytesCopied, totalBytes) =>
                        {
                            UpdateText($"{bytesCopied}");
                        },
                        (headers) =>
                        {
                            // The text must be read before the temp file is deleted. The caller
                            // gets only the text, never the path.
                            var sResult = FileHelper.FileToString(fileTmp);
                            FileHelper.DeleteFile(fileTmp);
                            OnCompleted.Invoke(url, sResult);
                        });
            req.Go();
        }


        /// <summary>
        /// 直接下载文件
        /// </summary>
        /// <param name="url"></param>
        /// <param name="FileName"></param>
        public static void DownloadFile(string url, string FileName, bool bNeedTextData = false,
            Action<string, string, string> OnCompleted = null, string referer = null,
            Action<System.Net.WebException> onException = null)
        {
            var req = Http.Get(url, referer)
                    .DownloadTo(FileName,
                        (bytesCopied, totalBytes) =>
                        {
                            UpdateText($"{bytesCopied}");
                        },
                        (headers) =>
                        {
                            string sResult = null;

                            // The file is read back only on request. Otherwise OnCompleted
                            // receives null as its third argument.
                            if (bNeedTextData)
                            {
                                sResult = FileHelper.FileToString(FileName);
                            }
                            OnCompleted?.Invoke(url, FileName, sResult);
                        },
                        (exception) => {
                            onException?.Invoke(exception);
                        });
            req.Go();
        }


        public static void DownloadToText(string url, Action<string> OnCompleted, Action<System.Net.WebException> onFailed = null, string referer = null,
            int rFrom = 0, int rTo = -1, string userAgent = null)
        {
            // A fixed desktop-browser user agent replaces any value that isEmpty(false) judges
            // empty.
            userAgent = !userAgent.isEmpty(false) ? userAgent : "Mozilla/5.0 (Windows NT 10.0; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/70.0.3538.25 Safari/537.36 Core/1.70.3861.400 QQBrowser/10.7.4313.400";
            var req = Http.Get(url, referer, rFrom, rTo, userAgent)
                    .DownloadFileText(
                        (text) =>
                        {
                            OnCompleted.Invoke(text);
                        },
                        (ex) => {
                            onFailed?.Invoke(ex);
                        });
            req.Go();
        }

        public static void DownloadToBytes(string url, Action<byte[]> OnCompleted, string referer = null,
            int rFrom = 0, int rTo = -1, string userAgent = null)
        {
            // Unlike DownloadToText, a null userAgent is passed through unchanged here.
            var req = Http.Get(url, referer, rFrom, rTo, userAgent)
                .DownloadTo((bytes) =>
                        {
                            OnCompleted.Invoke(bytes);
                        });
            req.Go();
        }

        /// <summary>
        /// 下载图片
        /// </summary>
        /// <param name="url"></param>
        /// <param name="OnCompleted"></param>
        public static void DownloadImage(string url, Action<Image> OnCompleted, string referer = null, string userAgent = null)
        {
            // The range arguments are fixed at 0 and -1, the same defaults the other methods take
            // for rFrom and rTo.
            var req = Http.Get(url, referer, 0, -1, userAgent)
                .DownloadImage((img) =>
                        {
                            OnCompleted?.Invoke(img);
                        });
            req.Go();
        }

        /// <summary>
        /// 下载图片到文件: true when the file was written and holds an image.
        /// </summary>
        public static Task<bool> DownloadImageFileAsync(string url, string FileName, string referer = null)
        {
            // TaskCompletionSource turns the callback-based DownloadFile into an awaitable result.
            // The task completes only through one of the two callbacks below. TrySetResult is used
            // so that a second signal is ignored and does not throw.
            var tcs = new TaskCompletionSource<bool>();
            // Success means the file both arrived and passes FileHelper.IsImage. A download that
            // completes with non-image content therefore yields false, as does a WebException.
            DownloadFile(url, FileName, false, (u, f, s) => tcs.TrySetResult(FileHelper.IsImage(f)), referer,
                ex => tcs.TrySetResult(false));
            return tcs.Task;
        }

        /// <summary>
        /// 获取目标文件范围数据缓冲区
        /// </summary>
        /// <param name="url"></param>
        /// <param name="OnCompleted"></param>
        /// <param name="rFrom"></param>
        /// <param name="rTo"></param>
        public static void GetFileInfo(string url, Action<System.Net.WebHeaderCollection, long> OnCompleted, int rFrom, int rTo, string referer = null)
        {
            // The rFrom and rTo range is forwarded to the request. The handler receives the
            // response headers and a length.
            var req = Http.Get(url, referer, rFrom, rTo)
                .GetFileInfo((headers, length) =>
                {
                    OnCompleted?.Invoke(headers, length);
                });

            req.Go();
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="url"></param>
        /// <param name="FileName"></param>
        public static void UploadFile(string url, string FileName, ICallback callback = null)
        {
            // File.OpenRead runs before the request is built, so a missing or locked file throws
            // here and the callback is never reached. The file goes in a field named "myfile" as
            // application/octet-stream, alongside the fixed form fields a and d.
            Http.Post(url)
                .Upload(new[] { new NamedFileStream("myfile", FileName, "application/octet-stream", File.OpenRead(FileName)) }, new { a = "b", d = "d" },
                    (bytesSent, totalBytes) =>
                    {
                        UpdateText($"{bytesSent}");
                    },
                    totalBytes =>
                    {

                    })
                    .OnSuccess(
                        result =>
                        {
                            callback?.FileComplete(url, FileName);
                        })
                    .Go();
        }

        public static void PostUrl(string url, Action<string> onComplete = null)
        {
            // Upload with no files and no form fields turns this into a plain POST. The success
            // result string is forwarded to onComplete.
            Http.Post(url)
                .Upload(null, null,
                    (bytesSent, totalBytes) =>
                    {
                        UpdateText($"{bytesSent}");
                    },
                    totalBytes =>
                    {

                    })
                    .OnSuccess(
                        result =>
                        {
                            onComplete?.Invoke(result);
                        })
                    .Go();
        }

        /// <summary>
        /// 获取ip所在省市地址信息
        /// </summary>
        /// <param name="action"></param>
        /// <param name="url"></param>
        public static void GetCityIpInfo(Action<IpChaXunCityIpAddr> action, string url = null)
        {
            // When no url is given, a built-in lookup endpoint is used.
            url = url.isEmpty(false) ? "https://2021.ipchaxun.com/" : url;
            DownloadToText(url,
            (json) => {
                try
                {
                    // A parse error is swallowed, as is a null object or a data list that is null
                    // or empty. In every such case action is simply not called, so callers get no
                    // notice of failure.
                    IpChaXunCityIpAddr obj = JsonHelper.JsonStringToObj<IpChaXunCityIpAddr>(json);
                    if (obj?.data?.Count > 0)
                    {
                        action(obj);
                    }
                }
                catch (Exception) { }
            });
        }

    }

}
