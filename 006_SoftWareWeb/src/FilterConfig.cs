/*
 * Registers HandleErrorAttribute as a global MVC filter for unhandled action exceptions.
 */
using System.Web;
using System.Web.Mvc;
using Helper;

namespace SoftWareWeb
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
