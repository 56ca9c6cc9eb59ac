/*
 * View model that bundles one app, a paged app list, categories, child and recent apps and an app
 * count for a page.
 */
using PagedList;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace SoftWareWeb.Models
{
    public class AppInfoPage
    {
        public AppInfo appInfo = null;
        public IPagedList<AppInfo> pagedList=null;
        public IQueryable<Categoryinfo> categoryList;
        public List<AppInfo> childList=null;
        public IQueryable<AppInfo> recentList = null;
        public int appCount = 0;
        
    }
}
