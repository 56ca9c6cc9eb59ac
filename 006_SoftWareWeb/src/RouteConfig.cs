using System.Web.Mvc;
using System.Web.Routing;

namespace SoftWareWeb
{
    public class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            // The links Search builds from soft_files/itemTemplate.html: /appInfoes/Details/{guid}.html
            routes.MapRoute(
                name: "AppInfoDetails",
                url: "appInfoes/Details/{id}.html",
                defaults: new { controller = "AppInfoes", action = "Details" }
            );

            routes.MapRoute(
                name: "Default",
                url: "{controller}/{action}/{id}",
                defaults: new { controller = "Home", action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
