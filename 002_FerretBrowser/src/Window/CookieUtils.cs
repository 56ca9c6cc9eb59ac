/*
 * Reads a URL's cookies from the global cookie manager asynchronously and passes them to the
 * callback as one string, for example "a=1; b=2".
 */
using CefSharp;
using System;
using System.Linq;

namespace FerretBrowser
{
    public static class CookieUtils
    {
        /// <summary>
        /// 浏览器里 url 的 Cookie(含 HttpOnly), 拼成 "name=value; ..." 交给 callback; 取不到时为 ""。
        /// </summary>
        public static async void GetCookies(string url, Action<string> callback)
        {
            string cookies = "";
            // If the lookup fails, the string stays empty and the callback still runs.
            try
            {
                var list = await Cef.GetGlobalCookieManager().VisitUrlCookiesAsync(url, true);
                cookies = string.Join("; ", list.Select(c => c.Name + "=" + c.Value));
            }
            catch (Exception)
            {
            }
            callback?.Invoke(cookies);
        }
    }
}
