/*
 * Synchronizes local bookmarks with the remote CommonApi endpoint. SendBookmark first gives a GUID
 * to bookmarks lacking one, then posts bookmarks not yet uploaded in batches of ten and sets their
 * isUpload column through SQLite once a batch is accepted. FetchBookmark sends the GUIDs of all
 * local bookmarks and hands the decrypted reply to BookmarkOperator.addbookmark. DeleteBookmark
 * posts a given list and only logs the outcome. Each request is wrapped by
 * SyncUtil.CreateCommonParamBean and sent with a client from SyncUtil.CreateHttpClient, and
 * failures are written to debug output rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FerretBrowser.SyncData
{
    public static class BookmarkSync
    {
        /// <summary>
        /// Request payload carrying the bookmark list plus the base fields passed to the
        /// constructor.
        /// </summary>
        private class BookmarkBean : HelperBean.BaseParamBean
        {
            /// <summary>
            /// Static, so city and device id are read once when the class is first used and reused
            /// by every later instance; user id and IP address are read anew on each construction.
            /// </summary>
            static string mCity = Common.GlobalConfig.City;
            static string mDeviceId = Helper.HardwareInfoHelper.DeviceId;
            public BookmarkBean(bool bInfo = false)
                : base(bInfo, -1, mCity, mDeviceId, Common.GlobalConfig.apiUserId, Common.GlobalConfig.IpAddr)
            {
            }
            public List<LxModals.Bookmark> bookmarks;
        }

        #region 发送Bookmark
        public static void SendBookmark()
        {
            try
            {
                // Must run first: the query below skips rows with an empty Guid, so bookmarks
                // without one would never be sent.
                AddGuid();
                BookmarkBean bb = new BookmarkBean(true);
                using (LxModals.LxDbContext ctx = new LxModals.LxDbContext())
                {
                    var lst = (from bm in ctx.Bookmark
                               where !bm.isUpload && bm.ID > 0 && !string.IsNullOrEmpty(bm.Guid)
                               select bm).ToList();
                    if (lst.Count <= 0)
                        return;
                    // UserGuid is set only for a logged-in session with a non-null app user;
                    // otherwise the bean keeps the value the base constructor gave it.
                    if (Common.GlobalConfig.IsLogin)
                    {
                        var aUser = Common.GlobalConfig.AppUser;
                        if (aUser != null)
                            bb.UserGuid = aUser.Id;
                    }
                    // Batches of ten: for 23 pending bookmarks, j runs from 0 to 2 and sends items
                    // 0–9, 10–19 and 20–22.
                    for (int j = 0; j <= lst.Count / 10; j++)
                    {
                        // A fresh list is needed for each batch because the batch list itself is
                        // the state passed to the callback below; reusing one list would make each
                        // callback flag later batches too.
                        bb.bookmarks = new List<LxModals.Bookmark>();
                        for (int i = j * 10; bb.bookmarks.Count < 10 && i < lst.Count; i++)
                        {
                            bb.bookmarks.Add(lst[i]);
                            // Only the tracked entity changes here. This context is never saved,
                            // so the database row is marked by SetUploadFlag once the post
                            // succeeds.
                            lst[i].isUpload = true;
                        }
                        var client = SyncUtil.CreateHttpClient();
                        // The bean is serialized and encrypted at this point, so reassigning
                        // bb.bookmarks for the next batch does not alter this request.
                        var param = SyncUtil.CreateCommonParamBean(HelperBean.ParamsType.Bookmark_Send, bb);
                        Ferret.HttpLib.LxHttpClien.PostAsJsonAsyncExAsync(client, "api/CommonApi", param, (System.Net.Http.HttpResponseMessage ret, object bookmks) =>
                        {
                            // A null or failed response leaves the rows unflagged, so the next
                            // SendBookmark picks them up again.
                            if (ret == null || !ret.IsSuccessStatusCode)
                                return;
                            var items = bookmks as List<LxModals.Bookmark>;
                            SetUploadFlag(items);
                        }
                        , bb.bookmarks);
                    }

                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
        }

        static int SetUploadFlag(List<LxModals.Bookmark> bookmarks)
        {
            var lstId = new List<long>();
            foreach (var b in bookmarks)
            {
                lstId.Add(b.ID);
            }
            // Sets isUpload to true for every collected ID in one call and returns the helper's
            // result unchanged.
            return MyHelper.SQLiteHelper.UpdateCol("Bookmark", "isUpload", true, System.Data.DbType.Boolean, lstId.ToArray());
        }

        /// <summary>
        /// Gives each bookmark with a null or empty Guid a new GUID in "N" format (32 hex digits,
        /// no hyphens) and saves. An exception is only logged, and SendBookmark then leaves those
        /// rows unsent.
        /// </summary>
        static void AddGuid()
        {
            try
            {
                using (LxModals.LxDbContext ctx = new LxModals.LxDbContext())
                {
                    var lst = (from bm in ctx.Bookmark
                               where string.IsNullOrEmpty(bm.Guid)
                               select bm).ToList();
                    foreach (var r in lst)
                    {
                        if (string.IsNullOrEmpty(r.Guid))
                        {
                            r.Guid = Guid.NewGuid().ToString("N");
                        }
                    }
                    ctx.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
        }

        #endregion

        #region 拉取bookmark
        /// <summary>
        /// 拉取bookmark
        /// </summary>
        public static void FetchBookmark()
        {
            try
            {
                // Nothing is fetched for a logged-out session.
                if (Common.GlobalConfig.IsLogin)
                {
                    BookmarkBean bb = new BookmarkBean(true);
                    using (LxModals.LxDbContext ctx = new LxModals.LxDbContext())
                    {
                        //找出所有bookmark
                        var lst = ctx.Bookmark.ToList();
                        // 仅存储guid,告诉服务器客户端有多少书签
                        bb.bookmarks = new List<LxModals.Bookmark>();
                        foreach (var bm in lst)
                        {
                            // Only Guid is copied into fresh objects, so the request lists which
                            // bookmarks the client holds without sending their other fields.
                            LxModals.Bookmark nb = new LxModals.Bookmark();
                            nb.Guid = bm.Guid;
                            bb.bookmarks.Add(nb);
                        }
                    }
                    var param = SyncUtil.CreateCommonParamBean(HelperBean.ParamsType.Bookmark_Get, bb);
                    // This handler runs after the post completes, outside the surrounding try, so it has its own.
                    Ferret.HttpLib.LxHttpClien.PostAsJsonAsyncEx(SyncUtil.CreateHttpClient(), "api/CommonApi", param, async (ret) =>
                    {
                        try
                        {
                            if (!ret.IsSuccessStatusCode)
                                return;
                            var str = await ret.Content.ReadAsStringAsync();
                            // The reply is itself an envelope: its data field is decrypted with
                            // AesUtils.Decrypt, given a null key argument, and the result is
                            // parsed as a bookmark list.
                            param = Helper.JsJsonHelper.JSONToObject<HelperBean.CommonParamBean>(str);
                            str = AesUtils.Decrypt(param.data, null);
                            var bookmarks = Helper.JsJsonHelper.JSONToObject<List<LxModals.Bookmark>>(str);
                            // 服务器返回的数据有
                            if (bookmarks?.Count > 0)
                            {
                                // Only a non-empty list is merged; the true argument is passed
                                // through to addbookmark as given.
                                BookmarkOperator.addbookmark(bookmarks, true);
                            }
                        }
                        catch (Exception ex)
                        {
                            System.Diagnostics.Debug.WriteLine(ex.Message);
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
        }

        #endregion
        #region 发送删除的Bookmark
        public static void DeleteBookmark(List<LxModals.Bookmark> bookmarks)
        {
            try
            {
                BookmarkBean bb = new BookmarkBean(true);
                // The caller's list is sent as is, with no GUID backfill or batching, and the
                // response only feeds the debug log.
                bb.bookmarks = bookmarks;
                var param = SyncUtil.CreateCommonParamBean(HelperBean.ParamsType.Bookmark_Delete, bb);
                Ferret.HttpLib.LxHttpClien.PostAsJsonAsyncEx(SyncUtil.CreateHttpClient(), "api/CommonApi", param, (ret) =>
                {
                    var res = ret.IsSuccessStatusCode;
                    System.Diagnostics.Debug.WriteLine($"书签删除：{res}");
                });
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
        }

        #endregion
    }
}
