/*
 * Pairs a value with the DbType it should be bound as.
 */
using System.Data;

namespace FerretBrowser.entity
{
    public class FieldItem
    {
        public object Value;
        public DbType type;

    }
}
