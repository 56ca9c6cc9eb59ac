/*
 * Entity Framework context for a MySQL database, reached through the "DefaultConnection"
 * connection string, exposing software, app, category and app-detail tables.
 */
using System.Data.Entity;
using System.Data.SqlClient;
using System.ComponentModel.DataAnnotations.Schema;
using SoftWareWeb.Models;
using MySql.Data.Entity;

namespace SoftWareWeb
{
    [DbConfigurationType(typeof(MySqlEFConfiguration))]
    public class ApplicationDbContext : DbContext
    {
        /// <summary>
        /// Each construction registers MySqlInitializer again; EF runs the initializer once per
        /// context type, on first use.
        /// </summary>
        public ApplicationDbContext()
            : base("DefaultConnection")
        { Database.SetInitializer<ApplicationDbContext>(new MySqlInitializer()); }
        public static ApplicationDbContext Create()
        {
            return new ApplicationDbContext();
        }

        public DbSet<SoftWare> SoftWare { get; set; }
        public DbSet<AppInfo> AppInfos { get; set;}
        public DbSet<Categoryinfo> Categoryinfos { get; set; }
        public DbSet<AppInfoDetail> AppInfoDetail { get; set; }
    }
}
