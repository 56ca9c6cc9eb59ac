/*
 * Extracts a file's associated icon, scales it to a 16- or 32-pixel square and returns it as a
 * stream from FavIconHelper.ImageToStream. Any exception yields null.
 */
using FerretBrowser.MyHelper;
using System;
using System.Drawing;
using System.IO;

namespace FerretBrowser
{
    public static class FileIconUtils
    {
        /// <summary>
        /// 文件关联的图标(Large 32, Small 16 像素), PNG 流; 文件不存在或取不到时为 null。
        /// </summary>
        public static Stream GetFileIcon(string fileName, FileIconSize size)
        {
            try
            {
                // Any size other than Small gets 32 pixels.
                int n = size == FileIconSize.Small ? 16 : 32;
                using (var icon = Icon.ExtractAssociatedIcon(fileName))
                using (var bmp = new Bitmap(icon.ToBitmap(), n, n))
                    return FavIconHelper.ImageToStream(bmp);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
