/*
 * Serves the bookmark store to the bookmark page as JSON. getTree loads every entity, puts folders
 * first, turns each into a node and attaches it to its parent by id, then returns the list of root
 * nodes. create reads a node from JSON, stores it as a new entity, triggers a bookmark sync and
 * returns the stored node.
 */
using FerretBrowser.entity;
using FerretBrowser.MyHelper;
using FerretBrowser.SyncData;
using Helper;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FerretBrowser
{
    /// <summary>
    /// 书签页(bookmark/bookmark.html)的JS对象 "bookmarks"。节点是 FolderNode/BookmarkNode 的 JSON，
    /// 文件夹带 children，书签带 url；根是 ID 0(FatherID -1)。
    /// </summary>
    public class JsBookmarks
    {
        /// <summary>
        /// Reads the shared store on each access, so every method works on the same instance.
        /// </summary>
        internal Bookmark bm
        {
            get { return (Bookmark)Bookmark.getInstanceSingle(); }
        }
        /// <summary>
        /// Null members are left out of the output, so bookmark nodes carry no children key.
        /// </summary>
        static readonly JsonSerializerSettings jsonSettings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
        internal static string ToJson(object o)
        {
            return JsonConvert.SerializeObject(o, jsonSettings);
        }

        private static List<BookmarkEntity> Entities(List<object> list)
        {
            // A null list gives an empty result. The cast throws if any item is not a
            // BookmarkEntity. OrderByDescending is stable, so folders come first and the store's
            // order is kept within each group.
            return (list ?? new List<object>()).Cast<BookmarkEntity>().OrderByDescending(e => e.IsFolder).ToList();
        }

        private static FolderNode ToNode(BookmarkEntity e)
        {
            var node = e.toBookmarkNode();
            // Only folders get a children list. getTree uses that list to tell whether a node can
            // hold children.
            if (e.IsFolder) node.children = new List<FolderNode>();
            return node;
        }

        /// <summary>
        /// 整棵树: [根节点]，文件夹在前，同级按创建时间倒序。
        /// </summary>
        public string getTree()
        {
            var nodes = Entities(bm.GetAll()).Select(ToNode).ToList();
            // When two nodes share an id, the first one is kept, so ToDictionary does not throw on
            // duplicates.
            var byId = nodes.GroupBy(n => n.id).ToDictionary(g => g.Key, g => g.First());
            var roots = new List<FolderNode>();
            foreach (var node in nodes)
            {
                // A node is attached only when its parent exists, is a folder and is not the node
                // itself. Nodes are shared references, so children added after their parent has
                // been placed still show up in the output.
                if (byId.TryGetValue(node.parentId, out FolderNode father) && father.children != null && father != node)
                {
                    // index is the position among siblings: the third child attached to a folder
                    // gets 2.
                    node.index = father.children.Count;
                    father.children.Add(node);
                }
                else if (node.parentId == "-1")
                {
                    roots.Add(node);
                }
            }
            return ToJson(roots);
        }

        /// <summary>
        /// 新建书签或文件夹(url 为空)。json: {"parentId":"0","title":"..","url":".."}；返回新节点。
        /// </summary>
        public string create(string json)
        {
            var node = JsonConvert.DeserializeObject<BookmarkNode>(json);
            // An empty url means a folder: a FolderNode is built from only the parent and title,
            // so every other field of the request is dropped.
            var entity = (node.url.isEmpty() ? new FolderNode { parentId = node.parentId, title = node.title } : node).toEntity();
            if (!entity.IsFolder) entity.IconID = NaviStation.getIconID(FavIconHelper.GetDomainByUrl(entity.NetAddr));
            // A negative result from Add returns the JSON literal null and skips the sync.
            if (bm.Add(entity) < 0) return "null";
            BookmarkSync.SendBookmark();
            // ToNode gives a new folder an empty children list, the same shape getTree returns.
            return ToJson(ToNode(entity));
        }
    }
}
