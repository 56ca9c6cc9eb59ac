/*
 * Defines the bookmark tree nodes. FolderNode holds an id, a parent id, a title, times, an icon id
 * and children, and BookmarkNode adds a url. FolderNode.toEntity converts either kind back into a
 * BookmarkEntity.
 */
using FerretBrowser.entity;
using Helper;
using System;
using System.Collections.Generic;

namespace FerretBrowser.entity
{
    public class BookmarkNode:FolderNode
    {            
        //书签地址
        public string url { get; set; }
    }

    public class FolderNode
    {
        //孩子节点
        public List <FolderNode> children { get; set; }
        //添加时间
        public long dateAdded { get; set; }
        //修改时间
        public long dateGroupModified { get; set; }
        //id
        public string id { get; set; }
        //图标id
        public String IconId;
        //索引
        public int index { get; set; }
        //父节点
        public string parentId { get; set; }
        //标题
        public string title { get; set; }

        /// <summary>
        /// The entity is built on the first call and cached in mEntity, so later calls return that
        /// same object even if the node has changed since. ToLong parses the string ids. A
        /// dateAdded of 0 or less gives the current time. The icon bytes are fetched from the
        /// database by IconId. IsFolder follows the runtime type. NetAddr and IsHomePage are set
        /// only for a BookmarkNode, and IsHomePage is false when url is null. Children are not
        /// converted.
        /// </summary>
        public BookmarkEntity toEntity()
        {
            if (mEntity == null)
            {
                mEntity = new BookmarkEntity();
                mEntity.FatherID = parentId.ToLong();
                mEntity.ID = id.ToLong();
                mEntity.ClickNum = 0;
                mEntity.CreateTime = dateAdded > 0 ? dateAdded.ToDateTime() : DateTime.Now;
                mEntity.FavIcon = MyHelper.FavIconHelper.GetIconFromDB(IconId.ToLong());
                mEntity.IsFolder = (this is BookmarkNode) ? false : true;
                if (!mEntity.IsFolder)
                {
                    mEntity.NetAddr = ((BookmarkNode)this).url;
                    mEntity.IsHomePage = mEntity.NetAddr != null && Common.UrlUtil.isHomePage(mEntity.NetAddr);
                }
                mEntity.IconID = IconId.ToLong();
                mEntity.Title = title;
            }
            return mEntity;
        }

        private BookmarkEntity mEntity = null;
    }
}
