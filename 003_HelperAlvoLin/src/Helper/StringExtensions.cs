using System;
using System.Text.RegularExpressions;
using System.Web;

namespace Helper
{
    /// <summary>
    /// String checks and conversions. bTrim=false counts a blank string as not empty; the
    /// conversions give defaultValue when the text does not parse.
    /// </summary>
    public static class StringExtensions
    {
        public static bool isEmpty(this string str, bool bTrim = true)
        {
            return bTrim ? string.IsNullOrWhiteSpace(str) : string.IsNullOrEmpty(str);
        }
        public static bool NoEmpty(this string str, bool bTrim = true)
        {
            return !str.isEmpty(bTrim);
        }
        public static bool CheckIfValid(this string str, bool bTrim = true)
        {
            return !str.isEmpty(bTrim);
        }
        public static int toInt(this string str, int defaultValue = 0)
        {
            return int.TryParse(str?.Trim(), out int v) ? v : defaultValue;
        }
        public static long ToLong(this string str, long defaultValue = 0)
        {
            return long.TryParse(str?.Trim(), out long v) ? v : defaultValue;
        }
        public static double ToDouble(this string str, double defaultValue = 0)
        {
            return double.TryParse(str?.Trim(), out double v) ? v : defaultValue;
        }
        /// <summary>
        /// Digits only: "123" is a number, "1.5", "-1" and "" are not.
        /// </summary>
        public static bool isNumber(this string str)
        {
            return str != null && Regex.IsMatch(str, @"^[0-9]+$");
        }
        /// <summary>
        /// An absolute http, https or ftp address.
        /// </summary>
        public static bool isUrl(this string str)
        {
            return Uri.TryCreate(str?.Trim(), UriKind.Absolute, out Uri uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeFtp);
        }
        public static bool BeginsWith(this string str, string prefix, bool ignoreCase = false)
        {
            return str != null && str.StartsWith(prefix, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
        }
        public static string RemovePrefix(this string str, string prefix, bool ignoreCase = false)
        {
            return str.BeginsWith(prefix, ignoreCase) ? str.Substring(prefix.Length) : str;
        }
        /// <summary>
        /// From the first start to the last end, both included: all the tables of a page with
        /// ("&lt;table", "&lt;/table&gt;"). "" when either is missing.
        /// </summary>
        public static string GetCenter(this string str, string start, string end)
        {
            int i = str?.IndexOf(start, StringComparison.OrdinalIgnoreCase) ?? -1;
            int j = i < 0 ? -1 : str.LastIndexOf(end, StringComparison.OrdinalIgnoreCase);
            return i < 0 || j < i ? "" : str.Substring(i, j + end.Length - i);
        }
        public static bool IsAboutBlank(this string url)
        {
            return string.Equals(url?.Trim(), "about:blank", StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// A mainland mobile number: 11 digits starting 13-19.
        /// </summary>
        public static bool IsPhoneNumber(this string str)
        {
            return str != null && Regex.IsMatch(str, @"^1[3-9][0-9]{9}$");
        }
        public static string UrlDecode(this string str)
        {
            return HttpUtility.UrlDecode(str);
        }
    }
}
