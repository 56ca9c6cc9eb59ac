/*
 * Mirrors one row of SQLite's sqlite_sequence table: a table name and its last AUTOINCREMENT
 * value.
 */
namespace FerretBrowser.entity
{
    public class sqlite_sequenceEntity
    {
        public string name;
        public long seq;
    }
}
