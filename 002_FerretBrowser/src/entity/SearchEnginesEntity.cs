using System;

namespace FerretBrowser.entity
{
    /// <summary>
    /// Field names must equal the SearchEngines column names, because parameters are bound by field
    /// name. FavIcon is filled from the NaviStation join.
    /// </summary>
    public class SearchEnginesEntity
    {
        /// <summary>
        /// entity对应表的主键
        /// </summary>
        public long ID;
        public string title;
        public string netaddr;
        public DateTime CreateTime;
        /// <summary>
        /// 是否是默认搜索引擎
        /// </summary>
        public bool IsDefault;
        /// <summary>
        /// 图标ID
        /// </summary>
        public long IconID;
        /// <summary>
        /// 图标的二进制流
        /// </summary>
        public byte[] FavIcon;
    }
}
