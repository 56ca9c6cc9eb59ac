using System.Data.Entity;
using System.IO;
using System.Linq;

namespace SoftWareWeb
{
    /// <summary>
    /// EF6 cannot create a SQLite database: on first use of a context this runs the schema script
    /// (tables of both SoftWareWebContext and ApplicationDbContext, with the site's seed rows) once,
    /// when the database has no AppInfo table yet.
    /// </summary>
    public class MySqlInitializer : IDatabaseInitializer<DbContext>
    {
        public void InitializeDatabase(DbContext context)
        {
            var exists = context.Database.SqlQuery<long>("SELECT COUNT(*) FROM sqlite_master WHERE type='table' AND name='AppInfo'").Single();
            if (exists > 0)
                return;
            using (var reader = new StreamReader(typeof(MySqlInitializer).Assembly.GetManifestResourceStream("SoftWareWeb.sql")))
            {
                context.Database.ExecuteSqlCommand(TransactionalBehavior.EnsureTransaction, reader.ReadToEnd());
            }
        }
    }
}
