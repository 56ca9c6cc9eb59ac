/*
 * Holds one browsing-history row and converts it into a HistoryNode.
 */
using Helper;
using System;

namespace FerretBrowser.entity
{
    public class HistoryEntity
    {
        /// <summary>
        /// entity对应表的主键
        /// </summary>
        public long ID;
        public String Title;
        public String Guid;
        public String NetAddr;
        public DateTime CreateTime;
        public String FavIconKey;
        public long IconID;
        public byte[] FavIcon;
        /// <summary>
        /// lastVisitTime is the UTC CreateTime run through DateHelper.Timestamp. typedCount and
        /// visitCount are set to 0. Guid, FavIconKey, IconID and FavIcon are not carried over.
        /// </summary>
        public HistoryNode ToHistoryNode()
        {
            HistoryNode entity = new HistoryNode
            {
                id = ID.ToString(),
                lastVisitTime = DateHelper.Timestamp(this.CreateTime.ToUniversalTime()),
                title = Title,
                typedCount = 0,
                visitCount = 0,
                url = NetAddr
            };
            return entity;

        }
    }
}
