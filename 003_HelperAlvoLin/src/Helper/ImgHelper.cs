using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Helper
{
    /// <summary>
    /// Image format names, conversion to bytes, and images from base64 or data: URLs.
    /// </summary>
    public static class ImgHelper
    {
        static readonly ImageFormat[] formats = { ImageFormat.Jpeg, ImageFormat.Png, ImageFormat.Gif, ImageFormat.Bmp, ImageFormat.Icon, ImageFormat.Tiff };
        static readonly string[] exts = { "jpg", "png", "gif", "bmp", "ico", "tiff" };

        /// <summary>
        /// Extension without dot for the image's own format; "png" when the format is not one of
        /// these.
        /// </summary>
        public static string GetImgExtName(Image img)
        {
            int i = Array.FindIndex(formats, f => f.Guid == img.RawFormat.Guid);
            return i < 0 ? "png" : exts[i];
        }
        /// <summary>
        /// Format for an extension with or without dot ("jpeg" counts as jpg); Png otherwise.
        /// </summary>
        public static ImageFormat GetImgFormat(string ext)
        {
            ext = (ext ?? "").TrimStart('.').ToLower();
            int i = Array.IndexOf(exts, ext == "jpeg" ? "jpg" : ext);
            return i < 0 ? ImageFormat.Png : formats[i];
        }
        public static byte[] ImageToBytes(Image img)
        {
            using (var ms = new MemoryStream())
            {
                img.Save(ms, img.RawFormat.Guid == ImageFormat.MemoryBmp.Guid ? ImageFormat.Png : img.RawFormat);
                return ms.ToArray();
            }
        }
        /// <summary>
        /// Takes plain base64 or a data: URL ("data:image/png;base64,..."); null when it holds no
        /// image.
        /// </summary>
        public static Image Base64StringToImage(string base64)
        {
            try
            {
                return BytesToImage(Convert.FromBase64String(base64.Substring(base64.IndexOf(',') + 1)));
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Scaled to width x height when both are above 0; null for null or unreadable bytes.
        /// </summary>
        public static Image BytesToImage(byte[] bytes, int width = 0, int height = 0)
        {
            try
            {
                var img = bytes == null ? null : Image.FromStream(new MemoryStream(bytes));
                return img != null && width > 0 && height > 0 ? new Bitmap(img, width, height) : img;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
