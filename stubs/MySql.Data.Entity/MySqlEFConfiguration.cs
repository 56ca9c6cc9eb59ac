// Stands in for MySql.Data.Entity.MySqlEFConfiguration (MySQL's EF6 provider, not served).
// It hands EF6 on to System.Data.SQLite.EF6 and registers SQLite functions for the MySQL
// functions that the site's own SQL calls (TO_DAYS, NOW), so that SQL runs as written, and CHARINDEX,
// which EF's SQLite provider makes of Contains, comparing whole characters as MySQL does.
using System;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using System.Globalization;

namespace MySql.Data.Entity
{
    public class MySqlEFConfiguration : DbConfiguration
    {
        public MySqlEFConfiguration()
        {
            var services = (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices));
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            SetProviderServices("System.Data.SQLite", services);
            SetProviderServices("System.Data.SQLite.EF6", services);
            SetProviderFactoryResolver(new FactoryResolver());
            SQLiteFunction.RegisterFunction(typeof(ToDays));
            SQLiteFunction.RegisterFunction(typeof(Now));
            SQLiteFunction.RegisterFunction(typeof(CharIndex));
        }

        class FactoryResolver : IDbProviderFactoryResolver
        {
            public DbProviderFactory ResolveProviderFactory(DbConnection connection)
            {
                if (connection is SQLiteConnection) return SQLiteFactory.Instance;
                if (connection is EntityConnection) return EntityProviderFactory.Instance;
                return null;
            }
        }
    }

    /// <summary>MySQL TO_DAYS(date): days since year 0.</summary>
    [SQLiteFunction(Name = "TO_DAYS", Arguments = 1, FuncType = FunctionType.Scalar)]
    public class ToDays : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] == null || args[0] is DBNull) return null;
            var d = args[0] is DateTime t ? t : DateTime.Parse(Convert.ToString(args[0], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            return (long)(d.Date - DateTime.MinValue).TotalDays + 366;
        }
    }

    /// <summary>MySQL NOW(): the local date and time.</summary>
    [SQLiteFunction(Name = "NOW", Arguments = 0, FuncType = FunctionType.Scalar)]
    public class Now : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>CHARINDEX(part, text): 1-based place of part in text, 0 if absent; characters, not bytes, without case (as MySQL's _ci collations).</summary>
    [SQLiteFunction(Name = "CHARINDEX", Arguments = 2, FuncType = FunctionType.Scalar)]
    public class CharIndex : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] == null || args[0] is DBNull || args[1] == null || args[1] is DBNull) return null;
            return (long)Convert.ToString(args[1], CultureInfo.InvariantCulture).IndexOf(Convert.ToString(args[0], CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase) + 1;
        }
    }
}
