using System;

namespace FerretBrowser
{
    public static class UrlExtensions
    {
        /// <summary>
        /// The host of url, e.g. "www.baidu.com" for "https://www.baidu.com/s?wd=1"; a url without
        /// a scheme is read as http. Text that is no url comes back as it is.
        /// </summary>
        public static string domain(string url)
        {
            Uri uri;
            if (Uri.TryCreate(url?.Contains("://") == true ? url : "http://" + url, UriKind.Absolute, out uri))
                return uri.Host;
            return url;
        }

        /// <summary>
        /// The last two labels of the host, e.g. "baidu.com" for "https://news.baidu.com/".
        /// </summary>
        public static string topleveldomain(string url)
        {
            var parts = (domain(url) ?? "").Split('.');
            return parts.Length <= 2 ? string.Join(".", parts) : parts[parts.Length - 2] + "." + parts[parts.Length - 1];
        }
    }
}
