/*
 * Provides CRUD actions for SoftWare rows: index, details, create, edit and delete. Each GET
 * action renders a view, and each POST action writes through one context taken from
 * SoftWareWebContext.GetContext. Lookups use Find on the string key, so a missing id gives 400 and
 * an unknown id gives 404. Successful writes redirect to Index, and the controller disposes the
 * context when it is itself disposed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.Web;
using System.Web.Mvc;
using SoftWareWeb.Data;
using SoftWareWeb.Models;

namespace SoftWareWeb.Controllers
{
    public class SoftWaresController : Controller
    {
        /// <summary>
        /// Created along with the controller, shared by every action and released in Dispose.
        /// </summary>
        private SoftWareWebContext db = SoftWareWebContext.GetContext();

        public ActionResult Index()
        {
            // ToList runs the query here, so the view receives rows already loaded.
            return View(db.SoftWares.ToList());
        }

        // GET: SoftWares/Details/5
        public ActionResult Details(string id)
        {
            if (id == null)
            {
                // A request without an id is rejected before any database lookup.
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest);
            }
            // Find returns an entity this context already tracks before it queries the database by
            // key.
            SoftWare softWare = db.SoftWares.Find(id);
            if (softWare == null)
            {
                return HttpNotFound();
            }
            return View(softWare);
        }

        // GET: SoftWares/Create
        public ActionResult Create()
        {
            return View();
        }

        // POST: SoftWares/Create
        // 为了防止“过多发布”攻击，请启用要绑定到的特定属性，有关 
        // 详细信息，请参阅 https://go.microsoft.com/fwlink/?LinkId=317598。
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Create([Bind(Include = "Guid,SoftType,SoftTypeName,UpdateTime,CreateTime,Icon,Name,Score,Desc,AppSize,Corp,No,DownloadTimes,Platform,sid")] SoftWare softWare)
        {
            // Bind limits model binding to the listed properties. If validation fails, the posted
            // values are shown again and nothing is saved.
            if (ModelState.IsValid)
            {
                db.SoftWares.Add(softWare);
                db.SaveChanges();
                return RedirectToAction("Index");
            }

            return View(softWare);
        }

        // GET: SoftWares/Edit/5
        public ActionResult Edit(string id)
        {
            if (id == null)
            {
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest);
            }
            SoftWare softWare = db.SoftWares.Find(id);
            if (softWare == null)
            {
                return HttpNotFound();
            }
            return View(softWare);
        }

        // POST: SoftWares/Edit/5
        // 为了防止“过多发布”攻击，请启用要绑定到的特定属性，有关 
        // 详细信息，请参阅 https://go.microsoft.com/fwlink/?LinkId=317598。
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Edit([Bind(Include = "Guid,SoftType,SoftTypeName,UpdateTime,CreateTime,Icon,Name,Score,Desc,AppSize,Corp,No,DownloadTimes,Platform,sid")] SoftWare softWare)
        {
            if (ModelState.IsValid)
            {
                // Marking the posted object Modified makes SaveChanges write every mapped column
                // from the posted values, without loading the row first.
                db.Entry(softWare).State = EntityState.Modified;
                db.SaveChanges();
                return RedirectToAction("Index");
            }
            return View(softWare);
        }

        // GET: SoftWares/Delete/5
        public ActionResult Delete(string id)
        {
            if (id == null)
            {
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest);
            }
            SoftWare softWare = db.SoftWares.Find(id);
            if (softWare == null)
            {
                return HttpNotFound();
            }
            return View(softWare);
        }

        // POST: SoftWares/Delete/5
        [HttpPost, ActionName("Delete")]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteConfirmed(string id)
        {
            // ActionName maps this POST to the Delete route; the different C# name is needed
            // because GET Delete has the same signature.
            SoftWare softWare = db.SoftWares.Find(id);
            db.SoftWares.Remove(softWare);
            db.SaveChanges();
            return RedirectToAction("Index");
        }

        protected override void Dispose(bool disposing)
        {
            // Only the managed dispose path releases the context.
            if (disposing)
            {
                db.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
