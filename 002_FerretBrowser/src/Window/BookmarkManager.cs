/*
 * Backs a script-facing bookmark object. removeTrees parses string ids and deletes whole subtrees.
 * importBookmarks walks a Netscape bookmark file with one regex, tracks the current folder on a
 * stack, and writes each folder and each new link to the database through Add. Imported link ids
 * are collected so that one add event and one sync follow the whole import, and listeners of the
 * two events then refresh the page.
 */
using FerretBrowser.entity;
using FerretBrowser.SyncData;
using Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace FerretBrowser
{
    /// <summary>
    /// 书签页的JS对象 "bookmarkManagerPrivate"：删除整棵子树、从书签 HTML 文件导入。
    /// 完成后发出事件，主窗体据此刷新书签页。
    /// </summary>
    public class BookmarkManager
    {
        public delegate void DeleteBookmarkTreeEventHandler(List<long> ids);
        public delegate void ImportBookmarksEventHandler();
        public event DeleteBookmarkTreeEventHandler DeleteBookmarkTreeEvent;
        public event ImportBookmarksEventHandler ImportBookmarksEvent;

        private readonly JsBookmarks mBookmarks;

        public BookmarkManager(JsBookmarks bookmarks)
        {
            mBookmarks = bookmarks;
        }

        /// <summary>
        /// 删除这些节点及其下所有节点。ids: ["12","15"]
        /// </summary>
        public bool removeTrees(List<object> ids)
        {
            // Null entries become -1. Any id at or below 0 after conversion is dropped, and an
            // empty result returns false without deleting anything.
            var list = (ids ?? new List<object>()).Select(id => id?.ToString().ToLong(-1) ?? -1).Where(id => id > 0).ToList();
            if (list.Count == 0) return false;
            mBookmarks.bm.DeleteTree(list.ToArray());
            DeleteBookmarkTreeEvent?.Invoke(list);
            return true;
        }

        /// <summary>
        /// 从浏览器导出的书签 HTML 文件(Netscape 格式)导入到根目录下，已有的网址跳过。
        /// path 为空时弹出选择文件的对话框。返回导入的条数。
        /// </summary>
        public int importBookmarks(string path = null)
        {
            if (path.isEmpty())
            {
                // The dialog is shown through the main form's InvokeEx. With no main form
                // instance, path stays empty and the import returns 0.
                MainForm.Instance?.InvokeEx(() => path = FileHelper.GetPathByOpenFileDialog("书签文件|*.html;*.htm"));
            }
            if (path.isEmpty() || !File.Exists(path)) return 0;
            var ids = new List<long>();
            // Stack of folder ids whose top is the folder that new entries go into. The 0 at the
            // bottom stands for the root and is never popped.
            var fathers = new Stack<long>();
            // Id of the most recent folder, which the next <DL> pushes as the new parent.
            long last = 0;
            fathers.Push(0);
            var html = File.ReadAllText(path);
            // Group 1 is a folder title, and groups 2 and 3 are a link's HREF and text. A bare
            // <DL> or </DL> opens or closes a level. For example, <H3>News</H3> creates folder 7,
            // <DL> pushes 7, a following link goes under 7, and </DL> returns to the root.
            foreach (Match m in Regex.Matches(html, @"<DT><H3[^>]*>(.*?)</H3>|<DT><A[^>]*?HREF=""([^""]*)""[^>]*>(.*?)</A>|<DL>|</DL>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                if (m.Groups[1].Success)
                {
                    last = Add(fathers.Peek(), WebUtility.HtmlDecode(m.Groups[1].Value), null, ids);
                }
                else if (m.Groups[2].Success)
                {
                    var url = WebUtility.HtmlDecode(m.Groups[2].Value);
                    // Links whose url is already bookmarked are skipped, but folders are always
                    // created.
                    if (!mBookmarks.bm.IsExist(url))
                        Add(fathers.Peek(), WebUtility.HtmlDecode(m.Groups[3].Value), url, ids);
                }
                else if (m.Value.StartsWith("<DL", StringComparison.OrdinalIgnoreCase))
                {
                    fathers.Push(last);
                }
                else if (fathers.Count > 1)
                {
                    fathers.Pop();
                }
            }
            if (ids.Count > 0)
            {
                // 逐条写库不发事件，最后统一通知一次
                Bookmark.RaiseAddBookmarkEvent(ids.ToArray());
                BookmarkSync.SendBookmark();
            }
            // Raised even when nothing was added, so the page refreshes after every attempt that
            // reaches the file.
            ImportBookmarksEvent?.Invoke();
            return ids.Count;
        }

        private long Add(long father, string title, string url, List<long> ids)
        {
            // Folders get icon id -1, while links get the navigation station's icon id for their
            // domain.
            var entity = new BookmarkEntity
            {
                FatherID = father,
                IsFolder = url == null,
                Title = title,
                NetAddr = url,
                Guid = Guid.NewGuid().ToString("N"),
                CreateTime = DateTime.Now,
                IconID = url == null ? -1 : NaviStation.getIconID(MyHelper.FavIconHelper.GetDomainByUrl(url))
            };
            long id = MyHelper.SQLiteHelper.AddEntity(entity, null, true);
            // Only link ids are collected, so the count returned by importBookmarks excludes
            // folders.
            if (id >= 0 && url != null) ids.Add(id);
            // 文件夹写库失败时，其下的书签放到上一级
            return id >= 0 ? id : father;
        }
    }
}
