/*
 * Sets up Web API routing, with attribute routes first and then the convention route
 * api/{controller}/{id}, where id may be left out; for example, api/x/5 binds id to 5.
 */
using System.Web.Http;
using System.Net.Http;

namespace SoftWareWeb
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Web API 路由
            config.MapHttpAttributeRoutes();

            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );
        }
    }
}
