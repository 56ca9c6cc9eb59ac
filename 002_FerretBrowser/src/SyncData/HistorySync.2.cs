/*
 * Uploads browsing-history entries to the CommonApi endpoint the same way bookmarks are sent. It
 * assigns missing GUIDs, selects rows not yet uploaded, posts them ten at a time, and sets
 * isUpload in the database for each batch the server accepts. The optional completed action runs
 * at once when nothing is pending, and otherwise after each successful batch, with any exception
 * from it ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace FerretBrowser.SyncData
{
    public static class HistorySync
    {
        class HistoryBean: HelperBean.BaseParamBean
        {
            public List<LxModals.History> historys;
        }

        #region 发送History
        public static void SendHistory(Action completed = null)
        {
            try
            {
                AddGuid();
                // Unlike the bookmark bean, this one is filled field by field with city, product
                // version, device id and the current timestamp; SyncUtil derives the envelope's
                // time from that timestamp.
                HistoryBean bb = new HistoryBean();
                bb.City = Common.GlobalConfig.City;
                bb.Version = Application.ProductVersion;
                bb.DeviceId = Helper.HardwareInfoHelper.DeviceId;
                bb.currentTimeMillis = Helper.DateHelper.Timestamp(DateTime.Now);
                var client = SyncUtil.CreateHttpClient();
                using (LxModals.LxDbContext ctx = new LxModals.LxDbContext())
                {
                    var lst = (from bm in ctx.History
                               where !bm.isUpload && bm.ID > 0 && !string.IsNullOrEmpty(bm.Guid)
                               select bm).ToList();

                    if (lst.Count <= 0)
                    {
                        completed?.Invoke();
                        return;
                    }
                    bb.UserGuid = Common.GlobalConfig.apiUserId;
                    for (int j = 0; j <= lst.Count / 10; j++)
                    {
                        bb.historys = new List<LxModals.History>();
                        // Holds the IDs of this batch only and is passed as the request state, so
                        // the callback flags exactly the rows this request sent. Setting isUpload
                        // on the tracked entities does not reach the database, since this context
                        // is never saved.
                        var lstId = new List<long>();
                        for (int i = j * 10; bb.historys.Count < 10 && i < lst.Count; i++)
                        {
                            bb.historys.Add(lst[i]);
                            lst[i].isUpload = true;
                            lstId.Add(lst[i].ID);
                        }
                        var param = SyncUtil.CreateCommonParamBean(HelperBean.ParamsType.History_Send, bb);
                        Ferret.HttpLib.LxHttpClien.PostAsJsonAsyncExAsync(client, "api/CommonApi", param, (System.Net.Http.HttpResponseMessage resMsg, object state) =>
                        {
                            if (resMsg.IsSuccessStatusCode)
                            {
                                var ids = state as List<long>;
                                // Writes 1 to isUpload for the batch IDs; a failed status leaves
                                // them for a later call.
                                BaseOrm.Update("History", ids.ToArray(), "isUpload", 1);
                                try
                                {
                                    completed?.Invoke();
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        , lstId);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// The same GUID backfill as for bookmarks, applied to History rows. It must precede the
        /// query in SendHistory, which ignores rows without a Guid.
        /// </summary>
        static void AddGuid()
        {
            try
            {
                using (LxModals.LxDbContext ctx = new LxModals.LxDbContext())
                {
                    var lst = (from bm in ctx.History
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
    }
}
