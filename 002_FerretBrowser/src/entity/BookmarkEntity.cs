/*
 * Holds one stored bookmark or folder row and turns it into the node form that the bookmark tree
 * uses.
 */
using Helper;
using System;

namespace FerretBrowser.entity
{
    public class BookmarkEntity
    {
        /// <summary>
        /// entity对应表的主键
        /// </summary>
        public long ID;
        public long FatherID;
        public String Guid;
        public Boolean IsFolder;
        public string Title;
        public string NetAddr;
        public DateTime CreateTime;
        public Boolean IsHomePage;
        public long ClickNum;
        public long IconID;
        public byte[] FavIcon;
        public Boolean IsSystem;
        public Boolean isUpload;

        /// <summary>
        /// Builds a BookmarkNode for a bookmark and a FolderNode for a folder. Both time fields get
        /// the UTC CreateTime passed through DateHelper.Timestamp, and index is 0. The url is set
        /// only for bookmarks. Children, Guid, FavIcon, ClickNum and the flags are not copied.
        /// </summary>
        public FolderNode toBookmarkNode()
        {
            FolderNode node = null;
            if(IsFolder)
            {
                node = new FolderNode();               
            }
            else
            {
               node = new BookmarkNode();
            }
            node.dateAdded = DateHelper.Timestamp(this.CreateTime.ToUniversalTime());
            node.dateGroupModified = node.dateAdded;
            node.id = ID.ToString();
            node.IconId = IconID.ToString();
            node.index = 0;
            node.parentId = FatherID.ToString();
            node.title = Title;
            if (!IsFolder)
            {
                ((BookmarkNode)node).url = NetAddr;
            }
            return node;
        }
    }
}
