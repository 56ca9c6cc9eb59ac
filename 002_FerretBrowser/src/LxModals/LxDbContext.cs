/*
 * Sets Entity Framework 6 up over a SQLite file and maps its tables to entity classes.
 * LxDbConfiguration registers SQLite's ADO.NET factory and its EF6 provider services in code. Its
 * resolver maps any SQLiteConnection to SQLiteFactory, so EF can find the provider for the
 * connection LxDbContext gives it. Each LxDbContext opens its own connection to
 * GlobalConfig.GetDataBasePath(), and initialization is turned off, so EF neither creates nor
 * checks the schema.
 */
using FerretBrowser.Common;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Data.SQLite.EF6;

namespace FerretBrowser.LxModals
{
    /// <summary>
    /// Entity Framework over the main database (GlobalConfig.GetDataBasePath()). The tables come
    /// from data/schema.sql, so no initializer runs.
    /// </summary>
    public class LxDbContext : DbContext
    {
        static LxDbContext()
        {
            // With a null initializer, EF never creates or migrates tables; they must already
            // exist in the file.
            Database.SetInitializer<LxDbContext>(null);
        }

        /// <summary>
        /// true gives the context ownership of the connection, so disposing the context closes it.
        /// </summary>
        public LxDbContext() : base(new SQLiteConnection("Data Source=" + GlobalConfig.GetDataBasePath() + ";Version=3;"), true)
        {
        }

        public DbSet<Bookmark> Bookmark { get; set; }
        public DbSet<History> History { get; set; }
        public DbSet<NaviStation> NaviStation { get; set; }
    }

    /// <summary>
    /// SQLite as Entity Framework's provider, without an app.config. The netstandard SQLiteConnection
    /// does not name its factory, so the resolver does.
    /// </summary>
    public class LxDbConfiguration : DbConfiguration
    {
        public LxDbConfiguration()
        {
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            // The provider services come from SQLiteProviderFactory through its
            // IServiceProvider.GetService.
            SetProviderServices("System.Data.SQLite", (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices)));
            SetProviderFactoryResolver(new FactoryResolver());
        }

        private class FactoryResolver : IDbProviderFactoryResolver
        {
            public DbProviderFactory ResolveProviderFactory(DbConnection connection)
            {
                // Connections of any other type fall back to the DbProviderFactories registry.
                return connection is SQLiteConnection ? SQLiteFactory.Instance : DbProviderFactories.GetFactory(connection);
            }
        }
    }

    /// <summary>
    /// 导航网址
    /// </summary>
    [Table("NaviStation")]
    public class NaviStation
    {
        /// <summary>
        /// EF takes ID as the primary key by its naming convention.
        /// </summary>
        public long ID { get; set; }
        public string Title { get; set; }
        public string NetAddr { get; set; }
        public string domain { get; set; }
        /// <summary>
        /// The nullable properties map columns that may hold NULL.
        /// </summary>
        public long? SortNo { get; set; }
        public string ICP { get; set; }
        public bool? Visual { get; set; }
        public long? Times { get; set; }
        public DateTime? CreateTime { get; set; }
        public string Infos { get; set; }
        public int? ErrorCode { get; set; }
        public string Error { get; set; }
    }
}
