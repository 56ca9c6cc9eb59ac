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
        public static string UrlDecode(this string str)
        {
            return HttpUtility.UrlDecode(str);
        }
    }
}
