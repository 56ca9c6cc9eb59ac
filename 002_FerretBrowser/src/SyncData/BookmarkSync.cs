/*
 * Keeps local bookmarks in step with the server's CommonApi endpoint. SendBookmark first gives
 * every row without a Guid a new one. It then posts pending rows in batches of ten and marks a
 * batch uploaded in the database only when its post succeeds. FetchBookmark sends the Guids of all
 * local rows and stores the bookmarks from the decrypted reply through
 * BookmarkOperator.addbookmark. DeleteBookmark posts a list for removal on the server. Each public
 * method wraps its work in a catch-all, and a failed post leaves isUpload false, so the next send
 * picks those rows up again.
 */
using FerretBrowser.Common;
using FerretBrowser.LxModals;
using FerretBrowser.MyHelper;
using Ferret.HttpLib;
using HelperBean;
using Helper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;

namespace FerretBrowser.SyncData
{
    public static class BookmarkSync
    {
        /// <summary>
        /// Request payload shared by the three calls. City and device ID are read into static
        /// fields once, when the type is first initialized, so later changes to GlobalConfig.City
        /// are not seen. The user ID and IP address are read again on each construction.
        /// </summary>
        private class BookmarkBean : BaseParamBean
        {
            public List<Bookmark> bookmarks;
            static string mCity = GlobalConfig.City;
            static string mDeviceId = HardwareInfoHelper.DeviceId;

            public BookmarkBean(bool bInfo = false) : base(bInfo, -1, mCity, mDeviceId, GlobalConfig.apiUserId, GlobalConfig.IpAddr)
            {

            }
        }

        public static void SendBookmark()
        {
            try
            {
                // 为空的时候 是 要给服务端数据库空的 Guid Info 赋值
                AddGuid();

                // One bean is reused for every batch, and only its bookmarks list is replaced.
                // This works because CreateCommonParamBean serializes the bean immediately, so a
                // later batch's list does not alter an earlier payload.
                BookmarkBean b = new BookmarkBean(true);

                using (var context = new LxDbContext())
                {
                    // The Guid condition relies on AddGuid having just run. Rows with an ID of 0
                    // or less are never sent.
                    var table = context.Bookmark.Where(bm => !bm.isUpload && bm.ID > 0 && !string.IsNullOrEmpty(bm.Guid))?.ToList();
                    if (table.Count <= 0)
                    {
                        return;
                    }

                    // UserGuid is set only for a logged-in user with a non-null AppUser; otherwise
                    // it keeps the value the base constructor gave it.
                    if (GlobalConfig.IsLogin)
                    {
                        var user = GlobalConfig.AppUser;
                        if (user != null)
                        {
                            b.UserGuid = user.Id;
                        }
                    }

                    // i steps through batch starts 0, 10, 20 while j fills up to ten rows. With 23
                    // pending rows this posts three requests of 10, 10 and 3.
                    for (var i = 0; i * 10 < table.Count; i++)
                    {
                        b.bookmarks = new List<Bookmark>();
                        for (var j = i * 10; b.bookmarks.Count < 10 && j < table.Count; j++)
                        {
                            b.bookmarks.Add(table[j]);
                            // This only changes the tracked entity. The context never calls
                            // SaveChanges, so the database changes only through SetUploadFlag in
                            // the callback, once the post succeeds.
                            table[j].isUpload = true;
                        }
                        var handler = SyncUtil.CreateHttpClient();
                        var data = SyncUtil.CreateCommonParamBean(ParamsType.Bookmark, b);
                        // The batch list is passed as the callback's state object and cast back,
                        // so each callback marks exactly the rows it sent. The post is not
                        // awaited, so the loop moves straight on to the next batch.
                        LxHttpClien.PostAsJsonAsyncExAsync(handler, "api/CommonApi", data, new Action<HttpResponseMessage, Object>((ret, bookmks) =>
                         {
                             // A failed status leaves these rows unmarked in the database, so the
                             // next SendBookmark picks them up again.
                             if (ret.IsSuccessStatusCode)
                                 SetUploadFlag(bookmks as List<Bookmark>);
                         }), b.bookmarks);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Marks rows uploaded by ID with a direct column update rather than through the EF
        /// context, and returns whatever UpdateCol reports.
        /// </summary>
        private static int SetUploadFlag(List<Bookmark> bookmarks)
        {
            var ids = new List<long>();
            foreach (var item in bookmarks)
            {
                ids.Add(item.ID);
            }
            return SQLiteHelper.UpdateCol("Bookmark", "isUpload", true, DbType.Boolean, ids.ToArray());
        }

        /// <summary>
        /// Gives each bookmark without a Guid a fresh one in 32-hex-digit "N" form and saves them
        /// all together. It must run before the pending-row query in SendBookmark, which skips rows
        /// without a Guid.
        /// </summary>
        private static void AddGuid()
        {
            try
            {
                using (var context = new LxDbContext())
                {
                    var table = context.Bookmark.Where(bm => (String.IsNullOrEmpty(bm.Guid)))?.ToList();
                    foreach (Bookmark item in table)
                    {
                        if (String.IsNullOrEmpty(item.Guid))
                        {
                            item.Guid = Guid.NewGuid().ToString("N");
                        }
                    }
                    context.SaveChanges();
                }
            }
            catch (Exception)
            {
            }
        }

        public static void FetchBookmark()
        {
            try
            {
                // Nothing is fetched unless the user is logged in.
                if (GlobalConfig.IsLogin)
                {
                    BookmarkBean b = new BookmarkBean(true);
                    using (var context = new LxDbContext())
                    {
                        // Only each local row's Guid is copied into the request; every other field
                        // stays at its default.
                        var lst = context.Bookmark.ToList();
                        b.bookmarks = new List<Bookmark>();
                        foreach (var item in lst)
                        {
                            Bookmark bm = new Bookmark();
                            bm.Guid = item.Guid;
                            b.bookmarks.Add(bm);
                        }
                    }
                    var handler = SyncUtil.CreateHttpClient();
                    var data = SyncUtil.CreateCommonParamBean(ParamsType.FetchBookmark, b);
                    // The async lambda becomes an async void delegate, so its own try/catch is the
                    // only guard around parsing the reply.
                    LxHttpClien.PostAsJsonAsyncEx(handler, "api/CommonApi", data, new Action<HttpResponseMessage>(async (ret) =>
                     {
                         try
                         {
                             if (ret.IsSuccessStatusCode)
                             {
                                 var json = await ret.Content.ReadAsStringAsync();
                                 // The reply's data field holds AES-encrypted JSON, which is
                                 // decrypted and parsed into bookmarks. Reassigning the captured
                                 // data variable does not affect the request already sent.
                                 data = JsJsonHelper.JSONToObject<CommonParamBean>(json);
                                 var bookmarks = JsJsonHelper.JSONToObject<List<Bookmark>>(AesUtils.Decrypt(data.data));
                                 if (bookmarks?.Count > 0)
                                 {
                                     // Uses the default isUploadFlag of true, so fetched bookmarks
                                     // are stored as already uploaded and are not posted back.
                                     // Rows whose Guid or ID already exists locally are skipped.
                                     BookmarkOperator.addbookmark(bookmarks);
                                 }
                             }
                         }
                         catch (Exception)
                         {
                         }
                     }));
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Posts the given bookmarks with the DeleteBookmark type. The callback does nothing with
        /// the result, so local rows are not changed here and a failed post is not retried.
        /// </summary>
        public static void DeleteBookmark(List<Bookmark> bookmarks)
        {
            try
            {
                BookmarkBean b = new BookmarkBean(true);
                b.bookmarks = bookmarks;
                var handler = SyncUtil.CreateHttpClient();
                var data = SyncUtil.CreateCommonParamBean(ParamsType.DeleteBookmark, b);
                LxHttpClien.PostAsJsonAsyncEx(handler, "api/CommonApi", data, new Action<HttpResponseMessage>((ret) =>
                 {
                     if (ret.IsSuccessStatusCode)
                     {
                     }
                 }));
            }
            catch (Exception)
            {
            }
        }
    }
}
