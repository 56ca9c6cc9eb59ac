/*
 * Supplies the Entity Framework context for the site's tables and three ways to share an instance:
 * one per HTTP request in the request items, and two long-lived ones kept in the application cache
 * under separate keys. Each getter creates and stores an instance only when none is found.
 */
namespace SoftWareWeb.Data
{
    using SoftWareWeb.Models;
    using System.Data.Entity;
    using System.Runtime.Remoting.Messaging;

    public class SoftWareWebContext : DbContext
    {
        public SoftWareWebContext()
            : base("DefaultConnection")
        {
            // SetInitializer is global per context type, so every construction re-registers the
            // same MySqlInitializer.
            Database.SetInitializer<SoftWareWebContext>(new MySqlInitializer());
        }

        public static SoftWareWebContext GetContext()
        {
            // HttpContext.Current is null outside a request, so this getter works only during
            // request handling.
            SoftWareWebContext appContext = System.Web.HttpContext.Current.Items["dbContext"] as SoftWareWebContext;
            if (appContext == null)
            {
                appContext = new SoftWareWebContext();
                System.Web.HttpContext.Current.Items["dbContext"] = appContext;
            }
            return appContext;
        }
        public static SoftWareWebContext GetAppContext()
        {
            // The instance lives as long as its cache entry, so one instance serves many requests,
            // and GetBgAppContext keeps a separate one under another key.
            SoftWareWebContext appContext = MvcApplication.GetCache("AppContext") as SoftWareWebContext;
            if (appContext == null)
            {
                appContext = new SoftWareWebContext();
                MvcApplication.SetCache("AppContext",appContext);
            }
            return appContext;
        }
        public static SoftWareWebContext GetBgAppContext()
        {
            SoftWareWebContext appContext = MvcApplication.GetCache("AppBgContext") as SoftWareWebContext;
            if (appContext == null)
            {
                appContext = new SoftWareWebContext();
                MvcApplication.SetCache("AppBgContext", appContext);
            }
            return appContext;
        }

        public DbSet<SoftWare> SoftWares { get; set; }

        public DbSet<AppInfo> AppInfos { get; set; }

        public DbSet<Categoryinfo> Categoryinfos { get; set; }

        public DbSet<AppInfoDetail> AppInfoDetail { get; set; }

        public DbSet<Default_edition> editions { get; set; }

        public DbSet<Default> defaults { get; set; }

        public DbSet<Logo> logos { get; set; }
    }
}
