/*
 * Derives a file name from a URL. It takes the last path segment, or, when the query contains
 * "filename=", the value after it, which is URL-decoded, has forward slashes turned into
 * backslashes, and is cut at semicolons and quotes. Any exception is swallowed.
 */
using System;
using System.Web;

namespace LandaVex.App.Helper
{
    public static class UrlHelper
    {
        public static string GetFileName(string url)
        {
            // Stays null when the Uri constructor throws, such as on a relative or malformed url.
            string fileName = null;
            try
            {
                Uri uri = new Uri(url);

                fileName = uri.Segments[uri.Segments.Length - 1];

                if (uri.Query != null && uri.Query.Contains("filename="))
                {
                    fileName = uri.Query.Substring(uri.Query.IndexOf("filename=") + "filename=".Length);
                    if (fileName.Contains("&"))
                    {
                        fileName = fileName.Substring(0, fileName.IndexOf("&"));
                    }

                    fileName = HttpUtility.UrlDecode(fileName).Replace("/", "\\");

                    if (fileName.Contains(";"))
                    {
                        fileName = fileName.Substring(0, fileName.IndexOf(";"));
                    }

                    // Drops everything up to the first quote, so the check below cuts at the
                    // closing one: "x.pdf" in quotes becomes x.pdf.
                    if (fileName.Contains("\""))
                    {
                        fileName = fileName.Substring(fileName.IndexOf("\"") + 1);
                    }

                    if (fileName.Contains("\""))
                    {
                        fileName = fileName.Substring(0, fileName.IndexOf("\""));
                    }

                    if (fileName.Contains(";"))
                    {
                        fileName = fileName.Substring(0, fileName.IndexOf(";"));
                    }

                    fileName = fileName.Trim();
                }
                else
                    fileName = HttpUtility.UrlDecode(fileName).Replace("/", "\\");
            }
            catch (Exception)
            {
            }
            // Returns whatever fileName held when any exception was caught.
            return fileName;
        }
    }
}
