/*
 * Builds the Entity Framework queries the site uses to read apps and categories, and stores each
 * one in a per-request or call-context slot so repeat calls reuse the same query object.
 * GetAppList and GetCategoryList use HttpContext.Current.Items, GetAppList2 uses CallContext, and
 * GetRecentList builds on GetAppList. The stored values are unexecuted queries, so the cache saves
 * rebuilding a query, not database round trips.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using SoftWareWeb.Data;
using SoftWareWeb.Models;

namespace SoftWareWeb.Common
{
    /// <summary>
    /// 全局设置
    /// </summary>
    public static class GlobalConfig
    {
        /// <summary>
        /// 获取app缓存内容
        /// </summary>
        public static IQueryable<AppInfo> GetAppList()
        {
            // The context is fetched even when a cached query is found, and a cached query stays
            // bound to whichever context built it.
            var context = SoftWareWebContext.GetContext();
            // Items lasts for one HTTP request only, and reaching it needs HttpContext.Current, so
            // this must be called while a request is being handled.
            var appList = System.Web.HttpContext.Current.Items["appList"] as IQueryable<AppInfo>;
            if (appList == null)
            {
                appList = from s in context.AppInfos
                          select s;
                System.Web.HttpContext.Current.Items["appList"] = appList;
            }
            return appList;
        }

        public static IQueryable<AppInfo> GetAppList2()
        {
            var context = SoftWareWebContext.GetContext();
            // CallContext holds the query for the current call instead of the request, so this
            // variant never reads HttpContext.
            var appList = CallContext.GetData("appList") as IQueryable<AppInfo>;
            if (appList == null)
            {
                appList = from s in context.AppInfos
                          select s;
                CallContext.SetData("appList", appList);
            }
            return appList;
        }

        /// <summary>
        /// 获取软件类别缓存内容
        /// </summary>
        public static IQueryable<Categoryinfo> GetCategoryList()
        {
            var context = SoftWareWebContext.GetContext();

            var appList = System.Web.HttpContext.Current.Items["categoryList"] as IQueryable<Categoryinfo>;
            if (appList == null)
            {
                appList = context.Categoryinfos;
                System.Web.HttpContext.Current.Items["categoryList"] = appList;
            }

            return appList;
        }

        /// <summary>
        /// 获取最近更新的app列表
        /// </summary>
        public static IQueryable<AppInfo> GetRecentList()
        {
            var context = GetAppList();
            // Entries whose name contains this substring come first, in name order, whatever their
            // update flag.
            var recentList1 = from en in context
                    where en.name.Contains("obrevia")
                    orderby en.name
                    select en;
            // Next come at most 16 flagged recent updates, newest first, leaving out names that
            // contain either listed substring; Take applies after the ordering.
            var recentList2 = (from en in context
                    where en.name.Contains("浏览器") == false && en.isRecentUpdate && en.name.Contains("360") == false
                    orderby en.UpdateTime descending
                    select en).Take(16);

            // Building the list runs both queries. An entry matching both filters appears twice,
            // and since the result is an in-memory queryable, later operators run in memory.
            var list = new System.Collections.Generic.List<AppInfo>(recentList1);
            list.AddRange(recentList2);
            return list.AsQueryable();
        }
    }
}
