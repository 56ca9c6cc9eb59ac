/*
 * Serves the public catalogue of software entries from the Entity Framework context: paged and
 * filtered listings, keyword search, name suggestions, detail pages and counted download
 * redirects. Listing results come from GlobalConfig queries and entity searches from the
 * controller's own context. Requests flagged isSoft get JSON, where getPagedList serializes and
 * encrypts the page items and wraps them in the local PagedList type, whose paging fields stay
 * readable. The search item template is a static field shared by every request and is read from
 * disk at most once while it stays null. Downloads are capped per session and skip crawler user
 * agents before the counter is saved.
 */
using PagedList;
using SoftWareWeb.Common;
using SoftWareWeb.Data;
using SoftWareWeb.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace SoftWareWeb.Controllers
{
    /// <summary>
    /// Plain holder for paging figures plus an encrypted JSON payload, so clients can read page
    /// numbers without decrypting; getPagedList sets every property, overriding the field defaults.
    /// </summary>
    public class PagedList : IPagedList
    {
        private string json;

        private int mPageCount = 1;
        private int mTotalItemCount = 50;
        private int mPageNumber = 50;
        private int mPageSize = 50;
        private bool mHasPreviousPage;
        private bool mHasNextPage;
        private bool mIsFirstPage;
        private bool mIsLastPage;
        private int firstItemOnPage;
        private int mLastItemOnPage = 50;
        public string Json
        {
            get
            {
                return json;
            }

            set
            {
                json = value;
            }
        }

        public int PageCount
        {
            get
            {
                return mPageCount;
            }

            set
            {
                mPageCount = value;
            }
        }

        public int TotalItemCount
        {
            get
            {
                return mTotalItemCount;
            }

            set
            {
                mTotalItemCount = value;
            }
        }

        public int PageNumber
        {
            get
            {
                return mPageNumber;
            }

            set
            {
                mPageNumber = value;
            }
        }

        public int PageSize
        {
            get
            {
                return mPageSize;
            }

            set
            {
                mPageSize = value;
            }
        }

        public bool HasPreviousPage
        {
            get
            {
                return mHasPreviousPage;
            }

            set
            {
                mHasPreviousPage = value;
            }
        }

        public bool HasNextPage
        {
            get
            {
                return mHasNextPage;
            }

            set
            {
                mHasNextPage = value;
            }
        }

        public bool IsFirstPage
        {
            get
            {
                return mIsFirstPage;
            }

            set
            {
                mIsFirstPage = value;
            }
        }

        public bool IsLastPage
        {
            get
            {
                return mIsLastPage;
            }

            set
            {
                mIsLastPage = value;
            }
        }

        public int FirstItemOnPage
        {
            get
            {
                return firstItemOnPage;
            }

            set
            {
                firstItemOnPage = value;
            }
        }

        public int LastItemOnPage
        {
            get
            {
                return mLastItemOnPage;
            }

            set
            {
                mLastItemOnPage = value;
            }
        }

        public PagedList() { }
    }
    public class AppInfoesController : Controller
    {
        private SoftWareWebContext db = SoftWareWebContext.GetContext();

        public static Dictionary<string, int> SessionCnt = new Dictionary<string, int>();

        /// <summary>
        /// Substrings searched for, case-sensitively, in the User-Agent header; any hit marks the
        /// request as a crawler and stops the download count from rising.
        /// </summary>
        static string[] bugs = new string[]{
             "+http://www.baidu.com/search/spider" // 百度 
            ,"http://webscan.360.cn"               // 360 
            ,"+http://www.google.com/bot"          // google 
            ,"+http://www.google.com/mobile/adsbot.html"          // google 
            ,"+http://www.bing.com/bingbot.htm"    // bing 
            ,"+http://help.soso.com/webspider.htm" //SOSO (orig 搜搜) 
            ,"+http://help.soso.com/soso-image-spider.htm" //SOSO Image Spider  (orig 搜搜图像) 
            ,"http://help.yahoo.com/help/us/ysearch/slurp" // yahoo 
            ,"+http://www.sogou.com/docs/help/webmasters.htm" //搜狗 
            ,"http://www.youdao.com/help/webmaster/spider"   //有道 
            ,"http://www.entireweb.com/about/search_tech/speedy_spider" //whois SpeedySpider 7.0
            ,"http://yandex.com/bots"             // yandex 
            ,"spider",
            "spider","JianKongBao","DNSPod-Monitor",
            "+http://www.linkpad.ru",//外国链接查询
            "co.uk/bot"
        };
        /// <summary>
        /// Per-request working queries that Index rebuilds from GlobalConfig before filtering.
        /// </summary>
        private IQueryable<AppInfo> appList;
        private IQueryable<Categoryinfo> categoryList;
        private IQueryable<AppInfo> recentList;

        /// <summary>
        /// Lazily loaded search item template and its resolved path; being static, the first
        /// request that loads them fills them for all later requests.
        /// </summary>
        public static string itemTemplate = null;
        public static string itemTemplatePth = null;


        /// <summary>
        /// Counts every call in Session before any other check, so redirected and crawler requests
        /// also use up the allowance: call 1 stores 1, and call 50 stores 50 and is sent to "../"
        /// from then on.
        /// </summary>
        public RedirectResult Download(string id)
        {
            string key = "DownloadCnt";
            Session[key] = Session[key] != null ? (int)Session[key] + 1 : 1;
            if ((int)Session[key] >= 50)
                return new RedirectResult(@"../");

            // A missing id falls back to a fixed Guid so the lookup still runs.
            string guid = id != null ? id : @"2c7ed203e8d64b92906104e1be0c9370";

            AppInfo appInfo = db.AppInfos.Where(em => em.Guid == guid).FirstOrDefault();

            string user_agent = Request.ServerVariables["HTTP_USER_AGENT"];

            if (appInfo == null)
                return new RedirectResult(@"../");

            // A null User-Agent skips the crawler check and is counted as a real download.
            foreach (var bug in bugs)
            {
                if (user_agent != null && user_agent.Contains(bug))
                {
                    Helper.LogUtil.WriteLine("网络爬虫:" + user_agent);
                    return new RedirectResult(@"../");
                }
            }
            // Marks the entity as Modified so SaveChanges writes the new count before the client
            // is redirected to soft_download.
            appInfo.DownloadTimes++;
            db.Entry(appInfo).State = System.Data.Entity.EntityState.Modified;
            db.SaveChanges();

            return new RedirectResult(appInfo.soft_download);
        }

        public ActionResult Index2()
        {
            return View(db.AppInfos.ToList());

        }
        /// <summary>
        /// Double serialization: the full page is serialized and then encrypted, and only that
        /// ciphertext goes into Json. The wrapper is then serialized again without encryption, so
        /// paging metadata travels in clear text next to the encrypted items.
        /// </summary>
        private ActionResult getPagedList(IPagedList<AppInfo> pagedList)
        {
            string jsonStr = Helper.JsonHelper.ObjToJsonString(pagedList);
            jsonStr = Helper.EncrypHelper.Encrypt(jsonStr);
            PagedList lst = new PagedList {
                IsFirstPage = pagedList.IsFirstPage,
                IsLastPage = pagedList.IsLastPage,
                PageCount = pagedList.PageCount,
                TotalItemCount = pagedList.TotalItemCount,
                PageNumber = pagedList.PageNumber,
                PageSize = pagedList.PageSize,
                HasPreviousPage = pagedList.HasPreviousPage,
                HasNextPage = pagedList.HasNextPage,
                FirstItemOnPage = pagedList.FirstItemOnPage,
                LastItemOnPage = pagedList.LastItemOnPage,
                Json = jsonStr
            };
            jsonStr = Helper.JsonHelper.ObjToJsonString(lst);
            return Content(jsonStr);
        }

        /// <summary>
        /// Builds one page of apps, 50 per page. cid 0 means all categories. A given ctagid filters
        /// on both cid and ctagid, so ctagid=3 with no cid matches only rows whose cid is 0.
        /// isSoft=true returns encrypted JSON in place of the view.
        /// </summary>
        [HttpGet]
        public ActionResult Index(int? cid, int? ctagid, int? page, int? sort, bool isSoft = false)
        {
            cid = cid.GetValueOrDefault();
            int? idTagId = ctagid ?? cid;
            // A missing sort becomes 1, which keeps only rows with sortNo > 0 in ascending sortNo
            // order. Any other value keeps all rows, ordered by poll from high to low.
            sort = sort.HasValue ? sort : 1;
            page = page.HasValue ? page : 1;
            int pageIndex = page.HasValue ? page.GetValueOrDefault() : 1;

            appList = GlobalConfig.GetAppList();
            categoryList = GlobalConfig.GetCategoryList();
            recentList = GlobalConfig.GetRecentList();

            if (ctagid != null) {
                appList = appList.Where(en => en.cid == cid && en.ctagid == ctagid);
            }else if(cid!=0){
                appList = appList.Where(en => en.cid == cid);
            }

            int pageSize = 50;

            if(sort.Value==1)
               appList = appList.Where(y=>y.sortNo>0).OrderBy(x => x.sortNo);
            else
                appList = appList.OrderByDescending(x => x.poll);


            IPagedList<AppInfo> pagedList = appList?.ToPagedList(pageIndex, pageSize);

            if (isSoft == true)
                return getPagedList(pagedList);

            AppInfoPage app = new AppInfoPage
            {
                appInfo = new AppInfo(),
                pagedList = pagedList,
                categoryList = categoryList,
                recentList = recentList,
                appCount = appList.Count(),
            };
            return View(app);
        }

        /// <summary>
        /// Returns the encrypted category array. If anything throws, the exception message is sent
        /// back in plain text in its place.
        /// </summary>
        public ContentResult Category()
        {
            string jsonStr = "";
            try
            {

                IQueryable<Categoryinfo> cateList = GlobalConfig.GetCategoryList();

                Categoryinfo[] tList = cateList.ToArray();

                jsonStr = Helper.JsonHelper.ObjToJsonString(tList);
                jsonStr = Helper.EncrypHelper.Encrypt(jsonStr);
            }
            catch (System.Exception ex)
            {
                jsonStr = ex.Message;
            }
            return Content(jsonStr);
        }

        /// <summary>
        /// Same pattern as Category for the recent-update list: encrypted JSON on success, the
        /// exception message unencrypted on failure.
        /// </summary>
        public ContentResult RecentUpdate()
        {

            string jsonStr = "";
            try
            {
                IQueryable<AppInfo> recentList = GlobalConfig.GetRecentList();
                AppInfo[] appInfoes = recentList.ToArray();

                jsonStr = Helper.JsonHelper.ObjToJsonString(appInfoes);
                jsonStr = Helper.EncrypHelper.Encrypt(jsonStr);
            }
            catch (System.Exception ex)
            {
                jsonStr = ex.Message;
            }
            return Content(jsonStr);
        }

        /// <summary>
        /// Matches text case-insensitively against name or short_description, ordered by sortNo.
        /// With isSoft it returns every match as one encrypted page. Otherwise it returns an HTML
        /// string built from the item template, wrapped as JSON; null text gives an empty string.
        /// </summary>
        public ActionResult Search(string text, bool isSoft=false)
        {
            // The template is only loaded on HTML requests, since the isSoft path never formats
            // items.
            if (itemTemplate == null && !isSoft)
            {
                itemTemplatePth = System.Web.Hosting.HostingEnvironment.MapPath(@"/.");
                itemTemplatePth = System.IO.Path.Combine(itemTemplatePth, @"soft_files/itemTemplate.html");
                itemTemplate = System.IO.File.ReadAllText(itemTemplatePth, System.Text.Encoding.UTF8);
            }

            string ret = "";
            if (text != null)
            {
                int cnt = 0;
                text = text.ToLower();
                var q = db.AppInfos.Where(en => en.name.ToLower().Contains(text) || en.short_description.ToLower().Contains(text)).OrderBy(em=>em.sortNo).Select(s => s);

                if (isSoft == true && q != null) {
                    // Page size is the match count but at least 1, so zero matches still yields a
                    // valid page size: 0 matches gives size 1, and 7 matches gives size 7.
                    var pagedList = q != null ? q.ToPagedList(1, Math.Max(1, q.Count())) : null;
                    return getPagedList(pagedList);
                }

                foreach (var appInfo in q)
                {
                    string val = itemTemplate;
                    // Fills template placeholders {0} to {11} in this order, so reordering the
                    // array changes the output. poll is scaled by 10 and cast, so 4.5 becomes 45.
                    // When size is null the label comes from AppSize divided by 1024 twice, so
                    // 5242880 gives "5 MB".
                    var param = new object[] {appInfo.id,
                                              "/appInfoes/Details/" + appInfo.Guid + ".html",
                                              appInfo.logo,
                                              appInfo.name,
                                              appInfo.Guid,
                                              appInfo.name,
                                              (int)(10*appInfo.poll),
                                              appInfo.poll,
                                              appInfo.short_description,
                                              appInfo.short_description,
                                              appInfo.soft_download ,
                                              appInfo.size==null? (appInfo.AppSize/1024/1024).ToString() + " MB":appInfo.size };


                    string temp = string.Format(val, param);
                    ret += temp;
                    cnt++;
                    // The check runs after appending, so up to 51 items are emitted before the
                    // loop stops.
                    if (cnt > 50)
                    {
                        break;
                    }
                }

                return Json(ret,JsonRequestBehavior.AllowGet);
            }
            return Json("",JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Suggests up to 20 app names containing keyword, lowercased and ordered by sortNo, as one
        /// comma-separated string. Any exception is swallowed and whatever names were already
        /// joined are returned, so it never answers with an error.
        /// </summary>
        public ActionResult Prompt(string keyword) {
            string names = "";
            bool firstFlag = true;
            try {
                if (keyword != null)
                {
                    int cnt = 0;
                    keyword = keyword.ToLower();
                    var q = db.AppInfos.Where(en => en.name.ToLower().Contains(keyword)).OrderBy(em => em.sortNo).Select(s => s).Take(20);
                    foreach (var appInfo in q)
                    {
                        if (firstFlag == true) {
                            names = appInfo.name;
                            firstFlag = false;
                        }
                        else {
                            names += ",";
                            names += appInfo.name;
                        }
                    }
                }
            }catch(Exception ex) { }

            return Json(names, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns matching entities directly as JSON, with no ordering, limit or encryption. The
        /// template loading at the start does not affect the result.
        /// </summary>
        public JsonResult Search_(string text)
        {
            if (itemTemplate == null)
            {
                itemTemplatePth = System.Web.Hosting.HostingEnvironment.MapPath(@"/.");
                itemTemplatePth = System.IO.Path.Combine(itemTemplatePth, @"soft_files/itemTemplate.html");
                itemTemplate = System.IO.File.ReadAllText(itemTemplatePth, System.Text.Encoding.UTF8);
            }

            if (text != null)
            {
                text = text.ToLower();
                var q = db.AppInfos.Where(en => en.name.ToLower().Contains(text) || en.short_description.ToLower().Contains(text)).Select(s => s);
                return Json(q, JsonRequestBehavior.AllowGet);
            }
            return Json(new List<AppInfo> { }, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Looks the app up by Guid, using the same fixed default as Download, and returns 404 when
        /// nothing matches. The first detail and edition rows for its id go to the view through
        /// ViewData and may be null.
        /// </summary>
        public ActionResult Details(string id)
        {
            string guid = id != null ? id:@"2c7ed203e8d64b92906104e1be0c9370";
            
            AppInfo appInfo = db.AppInfos.Where(em => em.Guid == guid).FirstOrDefault();
   
           if (appInfo == null)
                return HttpNotFound();

            ViewData["detail"] = db.AppInfoDetail.Where(em => em.soft_id == appInfo.id).FirstOrDefault();
            ViewData["edition"] = db.editions.Where(em => em.soft_id == appInfo.id).FirstOrDefault();
            
            return View(appInfo);
        }

        public ActionResult Create()
        {
            return RedirectToAction("Index");
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Create([Bind(Include = "Guid,id,name,logo,short_description,poll,size,soft_download,safe_download,AppSize,Corp,No,DownloadTimes,Platform,sid,SoftType,SoftTypeName,UpdateTime,CreateTime")] AppInfo appInfo)
        {
            return RedirectToAction("Index");
        }

        public ActionResult Edit(string id)
        {
            return RedirectToAction("Index");
        }

        // POST: AppInfoes/Edit
        // 为了防止“过多发布”攻击，请启用要绑定到的特定属性，有关 
        // 详细信息，请参阅 https://go.microsoft.com/fwlink/?LinkId=317598。
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Edit([Bind(Include = "Guid,id,name,logo,short_description,poll,size,soft_download,safe_download,AppSize,Corp,No,DownloadTimes,Platform,sid,SoftType,SoftTypeName,UpdateTime,CreateTime")] AppInfo appInfo)
        {
            return RedirectToAction("Index");
        }

        // GET: AppInfoes/Delete/5
        public ActionResult Delete(string id)
        {
            return RedirectToAction("Index");
        }

        // POST: AppInfoes/Delete/5
        [HttpPost, ActionName("Delete")]
        [Authorize]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteConfirmed(string id)
        {
            AppInfo appInfo = db.AppInfos.Find(id);
            db.AppInfos.Remove(appInfo);
            db.SaveChanges();
            return RedirectToAction("Index");
        }

        /// <summary>
        /// Releases the context obtained from GetContext when the controller is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                db.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
