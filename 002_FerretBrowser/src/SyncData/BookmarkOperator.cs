/*
 * Stores and reads Bookmark rows through LxDbContext. Each call opens a fresh context and catches
 * exceptions instead of letting them escape. The single insert and Delete return 200 on success
 * and 300 on failure, the batch insert returns a bool, and the readers return null on failure. The
 * batch insert is how bookmarks fetched from the server enter the local table. It drops entries
 * that share a NetAddr, skips rows whose Guid or ID already exists, and sets isUpload so the
 * sender in BookmarkSync knows whether to post them again.
 */
using FerretBrowser.LxModals;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace FerretBrowser.SyncData
{
    public class BookmarkOperator
    {
        /// <summary>
        /// 添加书签
        /// </summary>
        /// <returns></returns>
        public static int addbookmark(Bookmark bmark)
        {
            try
            {
                using (LxDbContext context = new LxDbContext())
                {
                    // Unlike the list overload, nothing here checks for an existing Guid, ID or
                    // NetAddr, and whatever SaveChanges rejects is reported as 300.
                    context.Bookmark.Add(bmark);
                    context.SaveChanges();
                }
                return 200;
            }
            catch (Exception)
            {
                return 300;
            }
        }
        /// <summary>
        /// Inserts the whole batch with one SaveChanges, so on any failure nothing is written and
        /// false is returned. isUploadFlag is copied onto each inserted row, and its default of
        /// true marks rows that came from the server as already uploaded.
        /// </summary>
        public static bool addbookmark(List<Bookmark> bookmarks, bool isUploadFlag = true)
        {
            try
            {
                // Distinct keeps the first bookmark for each NetAddr. For example, three entries
                // where two share an address leave two, and the earlier one of the pair wins.
                bookmarks = bookmarks.Distinct(new Compare()).ToList();
                using (var context = new LxDbContext())
                {
                    foreach (Bookmark bmark in bookmarks)
                    {
                        // Bookmarks with a negative ID are skipped entirely.
                        if (bmark.ID >= 0)
                        {
                            // A row counts as already present if either its Guid or its ID
                            // matches. An incoming bookmark with a new Guid but an ID that is
                            // already taken is therefore dropped, not renumbered.
                            var ret = context.Bookmark.Where(bm => bm.Guid == bmark.Guid || bm.ID == bmark.ID).FirstOrDefault();
                            if (ret == null)
                            {
                                bmark.isUpload = isUploadFlag;
                                context.Bookmark.Add(bmark);
                            }
                        }
                    }
                    context.SaveChanges();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Equality used by the batch insert: two bookmarks are the same when their NetAddr strings
        /// are equal, whatever their Guid or ID. A null NetAddr hashes to 0.
        /// </summary>
        public class Compare : IEqualityComparer<Bookmark>
        {
            public bool Equals(Bookmark x, Bookmark y)
            {
                return x.NetAddr == y.NetAddr;
            }
            public int GetHashCode(Bookmark obj)
            {
                return obj.NetAddr?.GetHashCode() ?? 0;
            }
        }

        /// <summary>
        /// Copies every row into memory. It returns an empty list when the table is empty but null
        /// when the query throws, so callers must handle both.
        /// </summary>
        public static List<Bookmark> Get()
        {
            try
            {
                using (LxDbContext context = new LxDbContext())
                {
                    var table = context.Bookmark;
                    List<Bookmark> list = new List<Bookmark>();
                    foreach (var item in table)
                    {
                        list.Add(item);
                    }
                    return list;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static Bookmark Get(int id)
        {
            try
            {
                using (LxDbContext context = new LxDbContext())
                {
                    // Find gives null when no row has that key, and callers cannot tell that apart
                    // from the null returned on an exception.
                    var data = context.Bookmark.Find(id);
                    return data;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
        public static List<Bookmark> Get(long[] ids)
        {
            try
            {
                using (LxDbContext context = new LxDbContext())
                {
                    // A null ids array makes this constructor throw inside the try, so the method
                    // returns null rather than an empty list.
                    var Ids = new List<long>(ids);
                    var data = context.Bookmark.Where(bm => Ids.Contains(bm.ID)).ToList();
                    return data;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// 删除本地书签
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static int Delete(int id)
        {
            try
            {
                using (LxDbContext context = new LxDbContext())
                {
                    // Removes by key alone, using a new Bookmark that carries only the ID, without
                    // loading the row first. Any exception during removal or save yields 300.
                    context.Bookmark.Remove(new Bookmark() { ID = id });
                    context.SaveChanges();
                    return 200;
                }
            }
            catch (Exception)
            {
                return 300;
            }
        }

        /// <summary>
        /// 将<paramref name="source"/>的所有公共属性复制到<paramref name="target"/>
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="target">进行赋值的实体</param>
        /// <param name="source">值的来源</param>
        private static void EntityCopy<T>(ref T target, T source)
        {
            // A null target or source makes the copy a no-op.
            if (target == null || source == null)
            {
                return;
            }
            try
            {
                // Only the public instance properties of T are copied, each read from source and
                // written to target. An exception ends the loop silently, leaving earlier
                // properties copied and later ones untouched.
                PropertyInfo[] PropertyList = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);
                foreach (PropertyInfo item in PropertyList)
                {
                    object value = item.GetValue(source, null);
                    item.SetValue(target, value, null);
                }
            }
            catch (Exception)
            {
            }
        }
    }

}
