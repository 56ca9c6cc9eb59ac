/*
 * Loads site icons stored as bytes in the FavIcon column of NaviStation and turns them into
 * Images. A URL is reduced to its domain, NaviStation.getIconID maps the domain to a row ID,
 * GetIconFromDB reads that row with a raw SQLite query, and ImgHelper decodes the bytes,
 * optionally at a given size. ImageToStream goes the other way, to PNG.
 */
using FerretBrowser.entity;
using Helper;
using System;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace FerretBrowser.MyHelper
{
    /// <summary>
    /// Site icons, kept in NaviStation.FavIcon and looked up by the site's domain.
    /// </summary>
    public static class FavIconHelper
    {
        /// <summary>
        /// The icon bytes of the NaviStation row IconID, or null.
        /// </summary>
        public static byte[] GetIconFromDB(long IconID)
        {
            var p = new SQLiteParameter("ID", DbType.Int64) { Value = IconID };
            var reader = SQLiteHelper.GetReader("select FavIcon from NaviStation where ID=:ID", p);
            byte[] icon = null;
            // A null reader, no matching row or a NULL column all leave icon null.
            if (reader != null && reader.Read() && !(reader["FavIcon"] is DBNull))
            {
                icon = (byte[])reader["FavIcon"];
            }
            // The reader is freed on every path, including when no row was read.
            SQLiteHelper.FreeDbMem(null, null, reader);
            return icon;
        }

        public static Image GetFaviconFromDB(string domain)
        {
            return BytesToImage(GetIconFromDB(NaviStation.getIconID(domain)));
        }

        public static Image GetFaviconByUrlFromDb(string url, int width, int height)
        {
            return BytesToImage(GetIconFromDB(NaviStation.getIconID(GetDomainByUrl(url))), width, height);
        }

        public static string GetDomainByUrl(string url)
        {
            return UrlExtensions.domain(url);
        }

        /// <summary>
        /// Null for null or unreadable bytes (Helper.ImgHelper.BytesToImage).
        /// </summary>
        public static Image BytesToImage(this byte[] bytes)
        {
            return ImgHelper.BytesToImage(bytes);
        }

        public static Image BytesToImage(this byte[] bytes, int width, int height)
        {
            return ImgHelper.BytesToImage(bytes, width, height);
        }

        public static Stream ImageToStream(Image img)
        {
            var ms = new MemoryStream();
            img.Save(ms, ImageFormat.Png);
            // Rewound so the caller reads from the first byte; the caller owns the stream and must
            // dispose it.
            ms.Position = 0;
            return ms;
        }
    }
}
