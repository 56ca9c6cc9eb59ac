/*
 * Serves the list, detail, create, edit and delete pages for Categoryinfo rows, reading and
 * writing them through one context per request. Each GET action that takes an id answers 400 when
 * the id is missing and 404 when no row has that key; otherwise it renders the row. The POST
 * actions need an anti-forgery token, bind only the listed fields, save, then redirect to Index.
 */
using SoftWareWeb.Data;
using SoftWareWeb.Models;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.Web.Mvc;

namespace SoftWareWeb.Controllers
{
    public class CategoryinfoesController : Controller
    {
        /// <summary>
        /// Comes from GetContext, so it is the instance kept in the current request's items and
        /// shared with any other code in the same request that calls GetContext.
        /// </summary>
        private SoftWareWebContext db = SoftWareWebContext.GetContext();

        // GET: Categoryinfoes
        public ActionResult Index()
        {
            // ToList loads every row here, so the query runs in the action rather than while the
            // view renders.
            return View(db.Categoryinfos.ToList());
        }

        // GET: Categoryinfoes/Details/5
        public ActionResult Details(string id)
        {
            if (id == null)
            {
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest);
            }
            // Find looks up by primary key, checking entities the context already tracks before
            // querying the database.
            Categoryinfo categoryinfo = db.Categoryinfos.Find(id);
            if (categoryinfo == null)
            {
                return HttpNotFound();
            }
            return View(categoryinfo);
        }

        // GET: Categoryinfoes/Create
        public ActionResult Create()
        {
            return View();
        }

        // POST: Categoryinfoes/Create
        // 为了防止“过多发布”攻击，请启用要绑定到的特定属性，有关 
        // 详细信息，请参阅 https://go.microsoft.com/fwlink/?LinkId=317598。
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Create([Bind(Include = "cid,faid1,faid2,faid3,faid4,faid5,name,cname,icon,desc")] Categoryinfo categoryinfo)
        {
            if (ModelState.IsValid)
            {
                db.Categoryinfos.Add(categoryinfo);
                db.SaveChanges();
                return RedirectToAction("Index");
            }

            return View(categoryinfo);
        }

        // GET: Categoryinfoes/Edit/5
        public ActionResult Edit(string id)
        {
            if (id == null)
            {
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest);
            }
            Categoryinfo categoryinfo = db.Categoryinfos.Find(id);
            if (categoryinfo == null)
            {
                return HttpNotFound();
            }
            return View(categoryinfo);
        }

        // POST: Categoryinfoes/Edit/5
        // 为了防止“过多发布”攻击，请启用要绑定到的特定属性，有关 
        // 详细信息，请参阅 https://go.microsoft.com/fwlink/?LinkId=317598。
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Edit([Bind(Include = "cid,faid1,faid2,faid3,faid4,faid5,name,cname,icon,desc")] Categoryinfo categoryinfo)
        {
            if (ModelState.IsValid)
            {
                // Marking the detached posted object Modified makes SaveChanges update every
                // mapped column of the row matching its primary key with the posted values.
                db.Entry(categoryinfo).State = EntityState.Modified;
                db.SaveChanges();
                return RedirectToAction("Index");
            }
            return View(categoryinfo);
        }

        // GET: Categoryinfoes/Delete/5
        public ActionResult Delete(string id)
        {
            if (id == null)
            {
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest);
            }
            Categoryinfo categoryinfo = db.Categoryinfos.Find(id);
            if (categoryinfo == null)
            {
                return HttpNotFound();
            }
            return View(categoryinfo);
        }
        
        /// <summary>
        /// ActionName lets a POST to Delete reach this method, which needs its own C# name because
        /// its signature matches the GET Delete.
        /// </summary>
        [HttpPost, ActionName("Delete")]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteConfirmed(string id)
        {
            Categoryinfo categoryinfo = db.Categoryinfos.Find(id);
            db.Categoryinfos.Remove(categoryinfo);
            db.SaveChanges();
            return RedirectToAction("Index");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // This disposes the per-request context, and that same instance stays stored in
                // the request items afterward.
                db.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
