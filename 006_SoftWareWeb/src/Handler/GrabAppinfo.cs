/*
 * Periodically copies a remote software catalogue into the application's database and upserts
 * every row with Entity Framework's AddOrUpdate. Start runs a long-lived loop. Between midnight
 * and 7:00 it fetches the recent-update list, asks a detail endpoint about those ids plus three
 * fixed ones, and runs whichever other crawls the AppSettings flags enable, then sleeps two hours.
 * Each download finishes in a callback that parses the JSON and saves it. Paged crawls fetch their
 * next page from inside that callback. Parsers and savers serialize on objLock, and updates for
 * LxId and LxXpId are also written into XML updater files.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Xml.Linq;
using System.Xml.XPath;

using Helper;
using SoftWareWeb.Models;
using SoftWareWeb.Data;
using Ferret.HttpLib.Download;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using System.Data.Entity.Migrations;

namespace SoftWareWeb.Handler
{
    public class GrabAppinfo
    {
        /// <summary>
        /// The path fixes 50 items per page and {0} is an item offset. Grab360SoftListAsync fills
        /// it with (page - 1) * 50, so page 3 asks for offset 100. Like the other static URLs, it
        /// passes through ApiUrl once, at type initialization.
        /// </summary>
        static string appSoftList = ApiUrl("http://cdn.soft.360.cn/static/json/baoku/list_1_0/0_{0}_50.json");
        //https://bapi.safe.360.cn/soft/parentsoftlist?cid=1&page=1&sort=1
        static string parentSoftList = ApiUrl("https://bapi.safe.360.cn/soft/parentSoftList?cid={0}&page={1}&sort={2}");

        //https://bapi.safe.360.cn/soft/childSoftList?cid=5&pid=36&page=1
        static string childSoftList = ApiUrl("https://bapi.safe.360.cn/soft/childSoftList?cid={0}&pid={1}&page={2}");

        //https://bapi.safe.360.cn/soft/getCategoryList
        static string getCategoryListUrl = ApiUrl("https://bapi.safe.360.cn/soft/getCategoryList");

        //https://bapi.safe.360.cn/soft/recentUpdateList
        static string recentUpdateListUrl = ApiUrl("https://bapi.safe.360.cn/soft/recentUpdateList");

        /// <summary>
        /// The loop checks this flag only at the top of each round. After Stop, a round in progress
        /// or a sleep already started still runs to its end.
        /// </summary>
        static bool bGrabAppinfo = true;

        /// <summary>
        /// The AppSetting CatalogueApiHost (e.g. http://127.0.0.1:8091) sends the catalogue API's requests to
        /// that host instead; unset, the URLs stay as written.
        /// </summary>
        static string ApiUrl(string url)
        {
            // The static URL fields call this during type initialization, so changing the setting
            // later affects only URLs built on each call, such as the getinfo one.
            var host = ConfigurationManager.AppSettings["CatalogueApiHost"];
            // Only the scheme and authority, up to the first slash after them, are replaced. Path
            // and query stay. A trailing slash on the configured host is trimmed so the path's own
            // leading slash is not doubled.
            return string.IsNullOrEmpty(host) ? url : System.Text.RegularExpressions.Regex.Replace(url, @"^https?://[^/]+", host.TrimEnd('/'));
        }

        /// <summary>
        /// Maps a parent category key from the category list to the icon name ParseCategoryList
        /// stores. Keys not listed leave the icon as deserialized.
        /// </summary>
        static Dictionary<string, string> dic = new Dictionary<string, string>
        {
            { "liaotian", "liaotianruanjian"},
            { "shipin", "shipinruanjian"},
            { "yinyue", "yinle"},
            { "youxi", "youxiyule"},
            { "wangluoyouxi", "wangluoyouxi"},
            { "liulanqi", "liulanqi"},
            { "tuxingtuxiang", "tuxingtuxiang"},
            { "anquanshadu", "anquanshadu"},
            { "shurufa", "shurufa"},
            { "xiazai", "xiazaibeifen"},
            { "gupiaowangyin", "gupiaowangyin"},
            { "bangongruanjian", "liulanqibeifen"},
            { "yuedufanyi", "yuedufanyi"},
            { "yasuokelu", "yasuokelu"},
            { "xitonggongju", "xitonggongju"},
            { "bianchengkaifa", "chengxukaifa"},
            { "shuma", "shoujishuma"},
            { "xuexi", "jiaoyuxuexi"},
            { "wangluoyingyong", "wangluoyingyong"},
            { "zhutibizhi", "zhutibizhi"},
            { "qita", "qitaruanjian"},
        };

        /// <summary>
        /// Only the exact string "true" enables a crawl, so "True" or a missing key counts as off.
        /// Each flag is read once, when the type is first used.
        /// </summary>
        static bool AllAppinfo = ConfigurationManager.AppSettings["AllAppinfo"] == "true";
        static bool GetCategory = ConfigurationManager.AppSettings["GetCategory"] == "true";
        static bool Grab360Soft = ConfigurationManager.AppSettings["Grab360Soft"] == "true";
        static bool AllAppinfoByCategory = ConfigurationManager.AppSettings["AllAppinfoByCategory"] == "true";
        static bool AllChildAppinfo = ConfigurationManager.AppSettings["AllChildAppinfo"] == "true";
        static bool RecentUpdate = ConfigurationManager.AppSettings["RecentUpdate"] == "true";

        /// <summary>
        /// Ids whose updates are also written to the XML updater files. They are appended to every
        /// recent-update detail query.
        /// </summary>
        static int LxId = 1900056802;
        static int LxXpId = 1900061418;
        /// <summary>
        /// 启动获取服务
        /// </summary>
        public static void Start()
        {
            // Two hours in milliseconds (7,200,000), slept after each completed round.
            var infterval = 2 * 60 * 60 * 1000;
            var sleepTime = infterval;
            Task.Factory.StartNew(() =>
            {
                // With RecentUpdate off, the task ends at once and none of the other flagged
                // crawls run either, because they all sit inside this loop.
                while (RecentUpdate && bGrabAppinfo)
                {

                    // From 7:00 on, the loop only re-checks every ten minutes, so work starts only
                    // between 0:00 and 6:59 local time. For example, a round at 1:00 sleeps until
                    // about 3:00, runs again near 5:00, and the 7:00 wake-up then idles.
                    if (DateTime.Now.Hour >= 7)
                    {
                        Thread.Sleep(10 * 60 * 1000);
                        continue;
                    }
                    // Reset each round, and captured by the callback below, which builds a single
                    // comma-joined string of entries.
                    var first = true;
                    var strIds = "";
                    // The callback receives the ids that ParseAppInfo read from the recent list.
                    // Each id becomes a triple, so ids 5 and 7 give [5,"",0],[7,"",0]. The three
                    // fixed ids are appended and the whole string is wrapped in an outer array
                    // before it is sent to the getinfo endpoint.
                    GrabRecentUpdateListAsync((ids) =>
                    {
                        var str = "";
                        foreach (var id in ids)
                        {
                            str = string.Format(@"[{0},"""",0]", id);
                            if (first)
                            {
                                strIds = str;
                                first = false;
                            }
                            else
                            {
                                strIds = strIds + "," + str;
                            }
                        }
                        strIds += string.Format(@",[{0},"""",0]", LxId);
                        strIds += string.Format(@",[{0},"""",0]", LxXpId);
                        strIds += string.Format(@",[{0},"""",0]", 103595847);

                        strIds = "[" + strIds + "]";
                        Grab360RecentSoftListAsync(strIds);
                    });

                    // Each flag gates one independent crawl. These calls are made after the
                    // recent-update request has been issued, not after its callback has run.
                    if (AllAppinfo)
                    {
                        GrabAllAppinfoBySortAsync();
                    }

                    if (GetCategory)
                    {
                        GetCategoryListUrlAsync();
                    }

                    if (AllAppinfoByCategory)
                    {
                        GrabAllAppinfoByCategoryAsync();
                    }

                    if (AllChildAppinfo)
                    {
                        GrabAllChildAppinfoAsync();
                    }

                    if (RecentUpdate)
                    {
                        // Fetches the recent list a second time in recent mode, but without a
                        // callback, so no detail query follows this one.
                        GrabRecentUpdateListAsync(null);
                    }

                    if (Grab360Soft)
                    {
                        Grab360SoftListAsync(1);
                    }
                    Thread.Sleep(sleepTime);

                }
            }, TaskCreationOptions.LongRunning);
        }



        public static void Stop()
        {
            bGrabAppinfo = false;
        }



        /// <summary>
        /// The JSON array text is appended to the query string without encoding. The parsed count
        /// is ignored, and download errors are swallowed.
        /// </summary>
        private static void Grab360RecentSoftListAsync(string val)
        {
            var url = ApiUrl("http://cx.soft.360.cn/soft/getinfo?info=") + val;

            HttpUtil.DownloadToText(url, json =>
            {
                var size = Parse360RecentAppInfo(json);

            }
            , (e) =>
            {

            });
        }

        /// <summary>
        /// Handles two shapes of data. When it is an array, it deserializes straight into details
        /// and builds no logo rows. When it is an object keyed per soft, each value yields a detail
        /// plus a Logo built from its "32", "48", "72" and "48_trans" entries. counts is never
        /// changed, so the result is 0.
        /// </summary>
        private static int Parse360RecentAppInfo(string json)
        {
            int counts = 0;
            // SaveToDb locks objLock again on this same thread. A C# lock is re-entrant, so that
            // nested lock does not block.
            lock (objLock)
            {
                try
                {
                    JObject o = (JObject)JsonConvert.DeserializeObject(json);
                    var b = o["data"] is JArray;

                    var details = new List<AppInfoDetail>();
                    var logos = new List<Logo>();

                    if (b)
                    {
                        details = o["data"].ToObject<List<AppInfoDetail>>();
                    }
                    else
                    {
                        var items = (JObject)o["data"];
                        foreach (var item in items)
                        {
                            var detail = item.Value.ToObject<AppInfoDetail>();
                            details.Add(detail);

                            var t = item.Value["logo"];
                            var logo = new Logo
                            {
                                soft_id = detail.soft_id,
                                id = (int)detail.soft_id,
                                logo32 = t["32"]?.ToString(),
                                logo48 = t["48"]?.ToString(),
                                logo72 = t["72"]?.ToString(),
                                logo48_trans = t["48_trans"]?.ToString()
                            };

                            logos.Add(logo);
                        }

                    }

                    // Parse errors and save errors are both caught by the empty handler below, so
                    // a bad response simply saves nothing.
                    SaveToDb(details, logos);

                }
                catch (Exception ex)
                {


                }
            }

            return counts;
        }


        /// <summary>
        /// Walks pages 1 to 200 by recursing from inside each download callback. Each page is
        /// parsed as recent-app detail data. A failed download ends the chain at that page.
        /// </summary>
        private static void Grab360SoftListAsync(int page, Action<int> Complate = null)
        {
            var pagenow = (page - 1) * 50;

            var url = string.Format(appSoftList, pagenow);

            HttpUtil.DownloadToText(url, json =>
            {
                Parse360RecentAppInfo(json);

                // A fixed ceiling. The chain stops after page 200 (offset 9950) whatever the
                // responses contain.
                var maxPage = 200;
                if (page < maxPage)
                {
                    var pageNow = page + 1;
                    page = pageNow;
                    Grab360SoftListAsync(pageNow);
                    return;
                }

                if (Complate != null) { Complate(page); }
            }
            , (e) =>
            {

            });
        }



        /// <summary>
        /// Rewrites the raw JSON text with plain string replacements so it fits the AIDRoot shape,
        /// then saves details, logos, download rows and editions the same way SaveToDb does.
        /// </summary>
        private static int Parse360AppInfo(string json)
        {
            // When numbered keys appear, the object closing after a ".jpg" value is turned into an
            // array end. It pairs with the "{\"0\":" and "{\"1\":" to "[" replacements below.
            if (json.IndexOf("\"0\":") >= 0 || json.IndexOf("\"1\":") >= 0)
            {
                json = json.Replace(".jpg\"}", ".jpg\"]");
            }

            // Applied one after another. "{\"1\":" is listed before the bare "\"1\":" removal, so
            // an object that starts at key 1 becomes an array rather than losing only its key.
            var keyWords = new Dictionary<string, string>
            {
                {"default","Default"},
                {"\"32\"","\"logo32\""},
                {"\"48\"","\"logo48\""},
                {"\"72\"","\"logo72\""},
                {"\"48_trans\"","\"logo48_trans\""},

                {"{\"0\":","["},
                {"{\"1\":","["},
                {"\"1\":",""},
                {"\"2\":",""},
                {"\"3\":",""},
                {"],\"snapshot","},\"snapshot"},
            };
            foreach (var wd in keyWords)
            {
                json = json.Replace(wd.Key, wd.Value);
            }

            var counts = 0;
            try
            {
                var root = JsonHelper.JsonStringToObj<AIDRoot>(json);

                var infos = new List<AppInfo>();
                var details = new List<AppInfoDetail>();
                var logos = new List<Logo>();
                var editions = new List<Default_edition>();
                var downs = new List<SoftWareWeb.Models.Default>();
                var ids = new List<int>();

                // When the payload reports an error or has no data, nothing is saved and 0 is
                // returned.
                if (root.errno > 0 || root.data == null)
                    return 0;

                var db = SoftWareWebContext.GetBgAppContext();

                foreach (var detail in root.data)
                {
                    // An existing detail keeps its Guid across runs. A new one gets a 32-hex-digit
                    // Guid without dashes ("N" format).
                    var curDetail = db.AppInfoDetail.Where(em => em.soft_id == detail.soft_id).FirstOrDefault();
                    detail.Guid = curDetail != null ? curDetail.Guid : Guid.NewGuid().ToString("N");
                    detail.logo.soft_id = detail.soft_id;
                    detail.logo.id = (int)detail.logo.soft_id;
                    logos.Add(detail.logo);

                    // The default edition is keyed by the soft's id, one edition row per soft.
                    detail.edition_info.Default_edition.soft_id = detail.soft_id;
                    detail.edition_info.Default_edition.id = detail.soft_id;
                    detail.edition_info.Default_edition.id = detail.logo.soft_id;
                    detail.edition_info.Default_edition.id = detail.logo.soft_id;

                    if (detail.edition_info.Default_edition.down.Default != null)
                    {
                        var oDown = detail.edition_info.Default_edition.down.Default;
                        oDown.soft_id = detail.soft_id;
                        // One chained assignment gives the same soft id to the edition, its down
                        // container and the download row.
                        detail.edition_info.Default_edition.id = detail.edition_info.Default_edition.down.id = oDown.id = detail.soft_id;
                        downs.Add(oDown);
                    }

                    detail.version = detail.edition_info.Default_edition.version;
                    // The nested objects are detached before the upserts. Each is then written
                    // only through its own list below, not through the detail's object graph.
                    detail.edition_info.Default_edition.down = null;
                    editions.Add(detail.edition_info.Default_edition);

                    detail.logo = null;
                    detail.edition_info = null;

                    // Only apps already in AppInfos get their version refreshed. Unknown ids are
                    // not inserted into AppInfos here.
                    var oldinfo = db.AppInfos.Where(em => em.id == detail.soft_id).FirstOrDefault();
                    if (oldinfo != null)
                    {
                        oldinfo.version = detail.version;
                        infos.Add(oldinfo);
                    }

                    details.Add(detail);

                }



                // Each set is saved by its own SaveChanges, in this order. If a later save throws,
                // the earlier sets stay written and the exception is swallowed.
                if (infos.Count > 0)
                {
                    db.AppInfos.AddOrUpdate(infos.ToArray());
                    db.SaveChanges();
                }

                db.AppInfoDetail.AddOrUpdate(details.ToArray());
                db.SaveChanges();

                if (logos.Count > 0)
                {
                    db.logos.AddOrUpdate(logos.ToArray());
                    db.SaveChanges();
                }

                db.defaults.AddOrUpdate(downs.ToArray());
                db.SaveChanges();

                db.editions.AddOrUpdate(editions.ToArray());
                db.SaveChanges();

            }
            catch (Exception ex)
            {


            }

            return counts;
        }



        /// <summary>
        /// Normalizes each detail for saving. It stabilizes the Guid, keys the logo, edition and
        /// download row by soft id, and copies the edition version onto the detail. For apps
        /// already listed, it also updates AppInfos. It then upserts every set, one by one. Callers
        /// pass the logo rows separately because the detail's logo is detached before saving.
        /// </summary>
        private static void SaveToDb(List<AppInfoDetail> details, List<Logo> logos)
        {
            lock (objLock)
            {
                try
                {
                    var infos = new List<AppInfo>();
                    var adetails = new List<AppInfoDetail>();
                    var editions = new List<Default_edition>();
                    var downs = new List<SoftWareWeb.Models.Default>();
                    var ids = new List<int>();

                    var db = SoftWareWebContext.GetBgAppContext();

                    foreach (var detail in details)
                    {
                        var curDetail = db.AppInfoDetail.Where(em => em.soft_id == detail.soft_id).FirstOrDefault();
                        detail.Guid = curDetail != null ? curDetail.Guid : Guid.NewGuid().ToString("N");

                        detail.logo.id = detail.logo.soft_id = detail.soft_id;
                        var edition = detail.edition_info.Default_edition;
                        edition.soft_id = detail.soft_id;
                        edition.id = detail.soft_id;

                        if (edition.down.Default != null)
                        {
                            var oDown = edition.down.Default;
                            oDown.soft_id = detail.soft_id;
                            edition.down.id = edition.id = oDown.id = detail.soft_id;
                            downs.Add(oDown);
                        }

                        detail.version = edition.version;

                        var oldinfo = db.AppInfos.Where(em => em.id == detail.soft_id).FirstOrDefault();
                        if (oldinfo != null)
                        {
                            // p2p holds '|'-separated entries, and the first one starting with
                            // "http" becomes the download link. With entries "a", "http…1",
                            // "http…2", the second entry wins. With a null p2p or no http entry,
                            // the existing link is kept.
                            string[] softDownlink = (edition.down.Default?.p2p ?? "").Split('|');
                            foreach (var c in softDownlink)
                            {
                                   if (c.StartsWith("http"))
                                    {
                                        oldinfo.soft_download = c;
                                        break;
                                    }
                            }
                            oldinfo.version = detail.version;
                            oldinfo.UpdateTime = System.DateTime.Now;

                            // Blank or purely numeric Guids are replaced. ParseAppInfo_bak writes
                            // the numeric id as the Guid, so such rows get a real Guid here.
                            if (oldinfo.Guid.isEmpty() || oldinfo.Guid.isNumber())
                            {
                                oldinfo.Guid = System.Guid.NewGuid().ToString("N");
                            }
                            infos.Add(oldinfo);
                            // The XML file is written before the database saves below. It can
                            // therefore change even if a later SaveChanges throws.
                            if (oldinfo.id == LxId || oldinfo.id == LxXpId)
                            {
                                SaveToXmlVersionFile(oldinfo);
                            }
                        }

                        edition.down = null;
                        editions.Add(edition);

                        detail.logo = null;
                        detail.edition_info = null;

                        adetails.Add(detail);
                 
                    }

                               

                    if (infos.Count > 0)
                    {
                        db.AppInfos.AddOrUpdate(infos.ToArray());
                        db.SaveChanges();
                    }

                    db.AppInfoDetail.AddOrUpdate(adetails.ToArray());
                    db.SaveChanges();

                    if (logos.Count() > 0)
                    {
                        db.logos.AddOrUpdate(logos.ToArray());
                        db.SaveChanges();
                    }

                    db.defaults.AddOrUpdate(downs.ToArray());
                    db.SaveChanges();

                    db.editions.AddOrUpdate(editions.ToArray());
                    db.SaveChanges();
                }
                catch (Exception ex)
                {


                }
            }

            
        }


        /// <summary>
        /// 获取全部应用
        /// </summary>
        private static void GrabAllAppinfoByCategoryAsync()
        {
            // Holds objLock for the whole loop, including the 200 ms pauses between categories,
            // and starts one paged crawl per stored category.
            lock (objLock)
            {
                try
                {
                    var db = SoftWareWebContext.GetBgAppContext();
                    // Assigns the static infos field declared further down, not a local variable.
                    infos = db.Categoryinfos.ToArray();

                    foreach (var info in infos)
                    {
                        GrabParentSoftListAsync(1, info.cid);
                        Thread.Sleep(200);
                    }


                }
                catch (Exception ex)
                {

                }
            }
        }


        /// <summary>
        /// 获取子类别应用
        /// </summary>
        private static void GrabAllChildAppinfoAsync()
        {
            lock (objLock)
            {
                try
                {
                    var db = SoftWareWebContext.GetBgAppContext();
                    // Only rows with faid1 set are crawled. ParseCategoryList sets faid1 on child
                    // categories only, to their parent's cid.
                    var childinfos = db.Categoryinfos.Where(entity => entity.faid1 != null).ToArray();
                    foreach (var item in childinfos)
                    {
                        // The parent cid goes in as cid and the child's cid as ctagid. The request
                        // URL then puts the child in cid= and the parent in pid=, and the parsed
                        // apps get cid = parent and ctagid = child.
                        GrabChildSoftListAsync(item.faid1, item.cid);

                        Thread.Sleep(100);
                    }

                }
                catch (Exception ex)
                {

                }
            }
        }


        /// <summary>
        /// 按排序方式获全部应用（下载量降序）
        /// </summary>
        private static void GrabAllAppinfoBySortAsync()
        {
            // cid "0" is the marker that makes the callback rank apps through UpdateAppSort
            // instead of filing them into a category.
            GrabParentSoftListAsync(1, "0");
        }


        /// <summary>
        /// 获取指定类别应用
        /// </summary>
        private static void GrabParentSoftListAsync(int page, string cid, int sort = 1, Action<string> Complate = null)
        {
            var url = string.Format(parentSoftList, cid, page, sort);
            HttpUtil.DownloadToText(url, json =>
            {



                // Both branches return the response's total, which drives the paging below. A
                // parse failure returns 0 and so ends the chain.
                int size = (cid == "0") ? UpdateAppSort(json, page) : ParseAppInfo(json, cid, null);

                // Integer division: a total of 120 gives 3 pages, a total of 100 also gives 3, and
                // 0 gives 1. The count is recomputed from each response, and the next page is
                // fetched recursively until it is reached.
                var pages = 1 + size / 50;
                //循环获取所有页面json数据
                if (page < pages)
                {
                    var pageNow = page + 1;
                    page = pageNow; GrabParentSoftListAsync(pageNow, cid, sort);
                    return;
                }
            

                    if (Complate != null) { Complate(cid); }
            

            }
            , (e) =>
            {

            });
        }

        /// <summary>
        /// Sets sortNo to each app's absolute rank, the page offset plus its position, so item 3 on
        /// page 2 gets 53. New apps are inserted with the current time. Names containing the first
        /// hard-coded browser string are pinned to rank 2, poll 8.9 for the exact name and 8.8
        /// otherwise, and flagged recent. Names containing the second string get rank 3299, poll
        /// 5.9 and the flag cleared.
        /// </summary>
        private static int UpdateAppSort(string json, int page)
        {
            int traffic = 0;

            var pagenow = (page - 1) * 50;
            var db = SoftWareWebContext.GetBgAppContext();
            lock (objLock)
            {
                try
                {
                    var appdata = JsonHelper.JsonStringToObj<SoftWareWeb.Models.AppData>(json);

                    var infos = new List<AppInfo>();
                    var ids = new List<int>();
                    traffic = appdata.data.total;
                    foreach (var appinfo in appdata.data.list)
                    {
                        pagenow++;
                        var info = db.AppInfos.Where(em => em.id == appinfo.id).FirstOrDefault();
                        // An existing row is updated in place. Only an app not yet stored takes
                        // the incoming object as its row.
                        if (info == null) { info = appinfo; info.UpdateTime = System.DateTime.Now; }
                        info.sortNo = pagenow;
                        if (info.Guid.isEmpty() || info.Guid.isNumber())
                        {
                            info.Guid = Guid.NewGuid().ToString("N");
                        }

                        var isLx = info.name.Contains("里讯浏览器");

                        if (isLx)
                        {
                            info.sortNo = 2;
                            info.poll = info.name == "里讯浏览器" ? 8.9 : 8.8;
                            info.isRecentUpdate = true;
                        }

                        var is360webBrowser = info.name.Contains("360安全浏览器");

                        if (is360webBrowser)
                        {
                            info.sortNo = 3299;
                            info.poll = 5.9;
                            info.isRecentUpdate = false;//直接取消更新
                        }
                        infos.Add(info);
                        ids.Add(info.id);
                    }

                    db.AppInfos.AddOrUpdate(infos.ToArray());
                    db.SaveChanges();
                }
                catch (Exception ex)
                { }
            }

            return traffic;
        }


        /// <summary>
        /// 获取指定类别子类应用
        /// </summary>
        private static void GrabChildSoftListAsync(string cid, string ctagid)
        {
            // Fetches page 1 first. Then, from its callback, it requests pages 2 through the
            // computed count all at once rather than one after another. Their parses serialize
            // through objLock in ParseAppInfo.
            try
            {
                var url1 = string.Format(childSoftList, ctagid, cid, 1);
                HttpUtil.DownloadToText(url1, json =>
                {
                    int size = ParseAppInfo(json, cid, ctagid);
                    var pages = 1 + size / 50;
                    //循环获取所有页面json数据
                    for (int page = 2; page <= pages; page++)
                    {
                        var url = string.Format(childSoftList, ctagid, cid, page);
                        HttpUtil.DownloadToText(url, json2 =>
                        {

                            ParseAppInfo(json2, cid, ctagid);

                        }
                       , (e) =>
                       {

                       });
                    }
                }
                , (e) =>
                {

                });
            }
            catch (Exception ex)
            {

            }
        }


        /// <summary>
        /// 最近更新应用
        /// </summary>
        private static void GrabRecentUpdateListAsync(Action<List<long>> onComplete)
        {
            try
            {
                var url = recentUpdateListUrl;
                HttpUtil.DownloadToText(url, json =>
                {
                    // "-1" is passed for both category values. Recent mode ignores them, and
                    // onComplete is handed through to run after the save.
                    ParseAppInfo(json, "-1", "-1", true, onComplete);

                }
                , (e) =>
                {

                });
            }
            catch (Exception ex)
            {

            }
        }

        // The download callbacks run on pool threads and share one background context: one at a time.
        private static object objLock = new object();

        /// <summary>
        /// Upserts a page of app summaries. In category mode it sets cid, and ctagid when one is
        /// given. In recent mode it flags apps as recently updated and stamps UpdateTime. It
        /// returns data.total, or the list count when total is 0. On any failure it returns what it
        /// had, and callers then treat the result as a single page.
        /// </summary>
        private static int ParseAppInfo(string json, string cid, string ctagid, bool isRecentUpdate = false, Action<List<long>> onComplete = null)
        {
            int traffic = 0;

            List<long> ids = new List<long>();

            lock (objLock)
            {
                try
                {
                    var appdata = JsonHelper.JsonStringToObj<SoftWareWeb.Models.AppData>(json);

                    var infos = new List<AppInfo>();

                    traffic = appdata.data.total;
                    if (traffic == 0)
                    {
                        traffic = appdata.data.list.Count;
                    }
                    SoftWareWebContext db = SoftWareWebContext.GetBgAppContext();

                    foreach (var appinfo in appdata.data.list)
                    {
                        var info = db.AppInfos.Where(em => em.id == appinfo.id).FirstOrDefault();
                        // The Guid is fixed on the incoming object. An app already stored keeps
                        // its own Guid, because its existing row is the one saved.
                        if (appinfo.Guid.isEmpty() || appinfo.Guid.isNumber())
                        {
                            appinfo.Guid = Guid.NewGuid().ToString("N");
                        }
                        if (info == null)
                        {
                            info = appinfo;
                        }
                        // Ids are collected only when a callback was given. Only the recent-update
                        // path in Start passes one.
                        if (onComplete != null) { ids.Add(appinfo.id); }


                        var isLx = info.name.Contains("里讯浏览器");
                        var is360webBrowser = info.name.Contains("360安全浏览器");

                        if (isLx)
                        {
                            info.sortNo = 2;
                            info.poll = info.name == "里讯浏览器" ? 8.9 : 8.8;
                            info.isRecentUpdate = true;
                        }

                        // In recent mode, apps whose names contain the second browser string are
                        // never flagged. An app pinned by the first-string rule stays flagged in
                        // both modes.
                        if (isRecentUpdate && !is360webBrowser)
                        {
                            info.isRecentUpdate = isRecentUpdate;
                        }
                        if (!isRecentUpdate)
                        {
                            info.cid = cid.toInt();
                            // Parent listings pass a null ctagid, so the row keeps whatever child
                            // category it already had.
                            if (ctagid != null)
                            {
                                info.ctagid = ctagid.toInt();
                            }
                        }
                        else
                        {
                            info.UpdateTime = System.DateTime.Now;
                        }
                        infos.Add(info);
                    }


                    db.AppInfos.AddOrUpdate(infos.ToArray());
                    db.SaveChanges();

                    // Runs only after a non-empty recent list. It uses MySQL's TO_DAYS to clear
                    // the flag from rows last stamped more than two calendar days ago: a row
                    // stamped on day D stays flagged through D+2 and is cleared from D+3. Rows
                    // whose guid equals the two listed strings are skipped.
                    if (traffic > 0 & isRecentUpdate)
                    {
                        var nums = db.Database.ExecuteSqlCommand("UPDATE AppInfo SET isRecentUpdate=0 WHERE isRecentUpdate=TRUE AND TO_DAYS(NOW())-TO_DAYS(UpdateTime)>2 AND guid NOT IN ('1900056802','1900061418')");
                    }
                }
                catch (Exception ex)
                {

                }
            }

            // Runs outside the lock, even after a parse failure, with whatever ids were gathered,
            // which may be none.
            if (onComplete != null)
            {
                onComplete(ids);
            }

            return traffic;
        }

        /// <summary>
        /// Copies the matching appinfo rows into a temporary table, optionally clears every recent
        /// flag, upserts the page and then drops the table. Unlike ParseAppInfo, it overwrites the
        /// Guid, UpdateTime and category fields unconditionally.
        /// </summary>
        private static int ParseAppInfo_bak(string json, string cid, string child_cid, bool isRecentUpdate = false)
        {
            int traffic = 0;

            try
            {
                var appdata = JsonHelper.JsonStringToObj<SoftWareWeb.Models.AppData>(json);


                var infos = new List<AppInfo>();
                var ids = new List<int>();
                traffic = appdata.data.list.Count;
                foreach (var appinfo in appdata.data.list)
                {
                    appinfo.Guid = appinfo.id.ToString() ?? "";
                    appinfo.UpdateTime = System.DateTime.Now;
                    appinfo.isRecentUpdate = isRecentUpdate;
                    appinfo.cid = cid.toInt();
                    appinfo.ctagid = child_cid.toInt();
                    infos.Add(appinfo);
                    ids.Add(appinfo.id);
                }


                lock (objLock)
                {


                    var db = SoftWareWebContext.GetBgAppContext();
                    if (ids.Count == 0)
                    {
                        ids.Add(999999999);
                    }
                    string strIds = string.Join(",", ids.ToArray());
                    // Clock ticks make the table name unique for each call.
                    string tbName = "appinfo" + System.DateTime.Now.Ticks.ToString();
                    string strWhere = child_cid != "0" ? "and child_cid>0" : null; //新建相应类别相应子项的表

                    string sqlCommand =
                         "Create table " + tbName + " (Select * from appinfo where id in(" + strIds + ") and cid>0 " + strWhere + ") ";

                    db.Database.ExecuteSqlCommand(sqlCommand);

                    if (isRecentUpdate)
                    {
                        //类型更新清空
                        db.Database.ExecuteSqlCommand("UPDATE appinfo SET isRecentUpdate=0 WHERE isRecentUpdate!=0");
                    }

                    //合并表数据
                    db.AppInfos.AddOrUpdate(infos.ToArray());
                    db.SaveChanges();

                    //清空对应类别相应子项的表
                    db.Database.ExecuteSqlCommand("drop table " + tbName + " ");
                }
            }
            catch (Exception ex)
            {

            }
            return traffic;
        }


        /// <summary>
        /// 解析分类json 保存到数据库
        /// </summary>
        private static void GetCategoryListUrlAsync()
        {
            try
            {
                var url = getCategoryListUrl;
                HttpUtil.DownloadToText(url, json =>
                {
                    ParseCategoryList(json);
                }
                , (e) =>
                {

                });
            }
            catch (Exception ex)
            {

            }
        }


        /// <summary>
        /// data.list is a dictionary keyed by parent category name. Each value is re-serialized and
        /// read back as a parent with its children. The parent takes the key as cname and an icon
        /// from dic. Each child takes the parent's cid as faid1, which GrabAllChildAppinfoAsync
        /// later uses.
        /// </summary>
        private static void ParseCategoryList(string json)
        {
            lock (objLock)
            {
                try
                {
                    var result = JsJsonHelper.JSONToObject<dynamic>(json);
                    var rootList = JsJsonHelper.JSONToObject<CategoryRoot>(json);

                    // A missing root or list makes the loop throw. The exception is caught, and
                    // nothing is saved.
                    var parentCates = (Dictionary<string, object>)rootList?.data["list"];

                    var infos = new List<Categoryinfo>();
                    foreach (var item in parentCates)
                    {
                        var parentCateName = item.Key;
                        var itemjson = JsJsonHelper.ObjectToJson(item.Value);
                        var newitem = JsJsonHelper.JSONToObject<CategoryAndChildcategory>(itemjson);

                        //parent
                        newitem.categoryinfo.cname = item.Key;
                        if (dic.ContainsKey(item.Key))
                        {
                            newitem.categoryinfo.icon = dic[item.Key];
                        }
                        infos.Add(newitem.categoryinfo);

                        //childs
                        foreach (var c in newitem.childCategory)
                        {
                            c.faid1 = newitem.categoryinfo.cid;//faid1
                            infos.Add(c);
                        }


                    }

                    var db = SoftWareWebContext.GetBgAppContext();
                    db.Categoryinfos.AddOrUpdate(infos.ToArray());
                    db.SaveChanges();
                }
                catch (Exception ex)
                {

                }
            }
        }

        /// <summary>
        /// Same parsing as ParseCategoryList, but without objLock, with cname fixed to "1" and with
        /// no icon lookup.
        /// </summary>
        private static void ParseCategoryList_(string json)
        {
            try
            {
                var result = JsJsonHelper.JSONToObject<dynamic>(json);
                var rootList = JsJsonHelper.JSONToObject<CategoryRoot>(json);

                var parentCates = (Dictionary<string, object>)rootList?.data["list"];

                var infos = new List<Categoryinfo>();
                foreach (var item in parentCates?.Values)
                {
                    var itemjson = JsJsonHelper.ObjectToJson(item);
                    var newitem = JsJsonHelper.JSONToObject<CategoryAndChildcategory>(itemjson);

                    //parent
                    newitem.categoryinfo.cname = "1";
                    infos.Add(newitem.categoryinfo);

                    //childs
                    foreach (var c in newitem.childCategory)
                    {
                        c.faid1 = newitem.categoryinfo.cid;
                        infos.Add(c);
                    }


                }

                var db = SoftWareWebContext.GetBgAppContext();
                db.Categoryinfos.AddOrUpdate(infos.ToArray());
                db.SaveChanges();
            }
            catch (Exception ex)
            {

            }
        }



        /// <summary>
        /// infos holds the last category snapshot loaded by GrabAllAppinfoByCategoryAsync. The path
        /// fields are filled lazily on the first XML write.
        /// </summary>
        static Categoryinfo[] infos = null;
        static string filePathXml = null;
        static string filePathWin7Xml = null;
        static string filePathXpXml = null;
        private static void SaveToXmlVersionFile(AppInfo app)
        {
            if (app == null) { return; }

            // Both paths are read on the first call. If the Win7 setting is missing, they are read
            // again on every call.
            if (filePathWin7Xml == null)
            {
                filePathWin7Xml = ConfigurationManager.AppSettings["FbAutoUpdater"];
                filePathXpXml = ConfigurationManager.AppSettings["FbAutoUpdaterXp"];
            }
            // LxId uses the Win7 file and any other id uses the XP file. SaveToDb calls this only
            // for LxId and LxXpId.
            filePathXml = app.id == LxId ? filePathWin7Xml : filePathXpXml;

            SaveToXmlVersionFile(app, filePathXml);

        }



        /// <summary>
        /// Rewrites the first //item/version and //item/url only when the app's version is newer,
        /// compared with System.Version, so 1.2.9 &lt; 1.2.10 holds numerically. The log line is
        /// written even when nothing changed. A null path does nothing, and an unparsable version
        /// or a missing element throws and is logged.
        /// </summary>
        private static void SaveToXmlVersionFile(AppInfo app, string filePathXml)
        {
            try
            {
                if (filePathXml != null)
                {
                    XDocument xdoc = XDocument.Load(filePathXml);
                    if (xdoc != null)
                    {
                        XElement ew = xdoc.XPathSelectElement("//item/version");
                        if (new Version(ew.Value) < new Version(app.version))
                        {
                            ew.SetValue(app.version);
                            ew = xdoc.XPathSelectElement("//item/url");
                            ew.SetValue(app.soft_download);
                            xdoc.Save(filePathXml);
                        }
                        LogUtil.WriteLine("更新版本成功," + filePathXml + "," + System.DateTime.Now.ToString());

                    }

                }
            }
            catch (Exception e)
            {
                LogUtil.WriteExcption(e);
            }

        }

    }
}
