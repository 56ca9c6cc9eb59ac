using System.Web;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;
using SoftWareWeb.Handler;

namespace SoftWareWeb
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            GlobalConfiguration.Configure(WebApiConfig.Register);
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteConfig.RegisterRoutes(RouteTable.Routes);
            GrabAppinfo.Start();
        }

        protected void Application_End()
        {
            GrabAppinfo.Stop();
        }

        /// <summary>
        /// 应用程序缓存
        /// </summary>
        public static object GetCache(string key)
        {
            return HttpRuntime.Cache[key];
        }

        public static void SetCache(string key, object value)
        {
            HttpRuntime.Cache.Insert(key, value);
        }
    }
}
