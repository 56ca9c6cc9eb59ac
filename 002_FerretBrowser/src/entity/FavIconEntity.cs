/*
 * One cached site icon: its lookup key, source URL, image bytes and creation time.
 */
using System;

namespace FerretBrowser.entity
{
    public class FavIconEntity
    {
        /// <summary>
        /// entity对应表的主键
        /// </summary>
        public long ID;
        public String FavIconKey;
        public String FavIconUrl;
        public byte[] FavIcon;
        public DateTime CreateTime;
    }
}
