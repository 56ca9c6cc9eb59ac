/*
 * Uploads pending browsing history to the CommonApi endpoint in ten-row batches, in the same way
 * as bookmark sync. SendHistory gives rows without a Guid a new one and builds one request bean by
 * hand. It posts each batch with that batch's list of IDs as callback state, and a successful
 * reply sets isUpload to 1 for exactly those IDs through BaseOrm. The optional completed callback
 * runs at once when nothing is pending, and otherwise once for each batch that succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FerretBrowser.LxModals;
using FerretBrowser.Common;
using FerretBrowser.MyHelper;
using HelperBean;
using System.Net.Http;
using Ferret.HttpLib;
using System.Data;
using Helper;
using System.Windows.Forms;

namespace FerretBrowser.SyncData
{
    public static class HistorySync
    {
        /// <summary>
        /// Unlike the bookmark bean it has no constructor, so SendHistory sets city, version,
        /// device ID, timestamp and carrier itself.
        /// </summary>
        private class HistoryBean : BaseParamBean
        {
            public List<History> historys;
        }

        public static void SendHistory(Action completed = null)
        {
            try
            {
                AddGuid();
                HistoryBean b = new HistoryBean();
                b.City = GlobalConfig.City;
                b.Version = Application.ProductVersion;
                b.DeviceId = HardwareInfoHelper.DeviceId;
                b.currentTimeMillis = DateHelper.Timestamp(DateTime.Now);
                // A missing Carrier setting falls back to the given default string.
                b.Carrier = GlobalConfig.ReadKey("Carrier", "未知");

                // One HttpClient is shared by all batches of this call.
                var handler = SyncUtil.CreateHttpClient();
                using (var context = new LxDbContext())
                {
                    var table = context.History.Where(bm => !bm.isUpload && bm.ID > 0 && !string.IsNullOrEmpty(bm.Guid))?.ToList();
                    if (table.Count <= 0)
                    {
                        completed?.Invoke();
                        return;
                    }

                    // The user field is always the API user ID, whether or not anyone is logged
                    // in.
                    b.UserGuid = GlobalConfig.apiUserId;

                    for (var i = 0; i * 10 < table.Count; i++)
                    {
                        b.historys = new List<History>();
                        var k = i * 10;
                        var ids = new List<long>();
                        // k starts at the batch offset; with 15 pending rows the batches are rows
                        // 0 to 9 and 10 to 14. Setting isUpload on the entity is never saved
                        // through this context, so the database changes only in the callback.
                        for (; b.historys.Count < 10 && k < table.Count; k++)
                        {
                            b.historys.Add(table[k]);
                            table[k].isUpload = true;
                            ids.Add(table[k].ID);
                        }
                        var data = SyncUtil.CreateCommonParamBean(ParamsType.UploadHistory, b);
                        // Passing ids rather than the entity list gives each callback the IDs of
                        // its own batch.
                        LxHttpClien.PostAsJsonAsyncExAsync(handler, "api/CommonApi", data, new Action<HttpResponseMessage, Object>((resMsg, lst) =>
                         {
                             if (resMsg.IsSuccessStatusCode)
                             {
                                 var arr = lst as List<long>;
                                 BaseOrm.Update("History", arr.ToArray(), "isUpload", 1);
                                 try
                                 {
                                     // With several batches, completed runs once per batch that
                                     // succeeds, and never if all of them fail. Any exception it
                                     // throws is swallowed.
                                     completed?.Invoke();
                                 }
                                 catch (Exception)
                                 {
                                 }
                             }
                         }), ids);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The same Guid back-fill as the bookmark sync, applied to the History table.
        /// </summary>
        private static void AddGuid()
        {
            try
            {
                using (var context = new LxDbContext())
                {
                    var table = context.History.Where(bm => (String.IsNullOrEmpty(bm.Guid)))?.ToList();
                    foreach (History item in table)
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
    }
}
