/*
 * One navigation-site row: title, address and domain, sort and grouping numbers, ICP fields, a
 * Visual flag, a Times count, creation time, icon bytes, and an error code with its message.
 * SearchEngines reads FavIcon from this table by ID.
 */
using System;

namespace FerretBrowser.entity
{
    public class NaviStationEntity
    {
        /// <summary>
        /// entity对应表的主键
        /// </summary>
        public long ID;
        public string Title;
        public string NetAddr;
        public string domain;
        public long SortNo;
        public int BlockID;
        public int TypeID;
        public string ICP;
        public string ICP_record;
        public bool Visual;
        public long Times;
        public DateTime CreateTime;
        public string Infos;
        public byte[] FavIcon;
        public int ErrorCode;
        public string Error;
    }
}
