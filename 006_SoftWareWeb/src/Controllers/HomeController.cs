/*
 * Serves the static home, about and contact pages. About opens its own ApplicationDbContext and
 * adds the first SoftWare record's Guid to its message.
 */
using SoftWareWeb.Models;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace SoftWareWeb.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult About()
        {
            ApplicationDbContext swContext = new ApplicationDbContext();
            SoftWare sw = swContext.SoftWare.FirstOrDefault();
            // With no SoftWare rows the message ends in an empty guid value rather than failing.
            string sn = sw != null ? sw.Guid : string.Empty;
            ViewBag.Message = "Your application description page.guid="+sn;
            return View();


        }

        public ActionResult Contact()
        {
            ViewBag.Message = "Your contact page.";

            return View();
        }
    }
}
