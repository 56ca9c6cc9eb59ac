/*
 * One recently used save folder and the time it was used.
 */
using System;

namespace FerretBrowser.entity
{
    public class RecentSavePathEntity
    {
        /// <summary>
        /// entity对应表的主键
        /// </summary>
        public long ID;
        public string SavePath;
        public DateTime UseTime;
    }
}
