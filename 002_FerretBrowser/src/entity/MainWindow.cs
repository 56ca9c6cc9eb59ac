/*
 * Reads and writes rows of the SQLite table MainWindow, where each row holds a window size,
 * position, window state, home page and first-run flag. A single lazily created instance reads the
 * table's column list once when it is built. That list drives the INSERT text, whose named
 * placeholders SetParametersByEntity then fills. Every read goes through GetReader, which returns
 * an open reader the caller must free, and GetEntityByReader turns each row into a
 * MainWindowEntity. Get keeps the last row it read in mEntity and returns that same object for a
 * repeated ID without querying.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SQLite;
using FerretBrowser.MyHelper;
using FerretBrowser.Common;
using System.Windows.Forms;

namespace FerretBrowser.entity
{
    class MainWindow : IDBTable
    {
        /// <summary>
        /// Last entity read by Get. Callers asking for the same ID receive this very object, so a
        /// change one caller makes to it is seen by the others.
        /// </summary>
        MainWindowEntity mEntity = null;
        /// <summary>
        /// The shared instance, created on the first getInstanceSingle call; typed as Object, so
        /// callers cast it back.
        /// </summary>
        private static volatile Object _Instance = null;
        List<string> Fields = null;
        /// <summary>
        /// Table name spliced into every generated statement. Changing Name after construction
        /// redirects queries, but Fields still describes the table read at construction.
        /// </summary>
        string mName = "MainWindow";

        /// <summary>
        /// Private, so instances come only from getInstanceSingle; reading the schema here means
        /// the first getInstanceSingle call already touches the database.
        /// </summary>
        private MainWindow()
        {
            Fields = new List<string>();
            GetFieldsName();
        }

        ~MainWindow()
        {
            Fields.Clear();
        }

        public string Name { get => mName; set => mName = value; }

        /// <summary>
        /// Example: with Fields {DefaultWidth, DefaultHeight} this gives "INSERT INTO MainWindow
        /// (DefaultWidth,DefaultHeight) VALUES  (:DefaultWidth,:DefaultHeight)". ID is left out of
        /// both lists.
        /// </summary>
        private string GetInsertSqlByFieldsName()
        {
            string fields = $@" ({string.Join(",", Fields)})";
            string fields2 = " (:" + (string.Join(",:", Fields)) + ")";

            return $"INSERT INTO {Name}{fields} VALUES {fields2}";
        }

        private string GetUpdateSqlByFieldsName(long ID)
        {
            
            // ID is a long, so it goes straight into the text; every column value is bound by name
            // instead.
            string where = $" where ID={ID}";

            string updateFields = "";

            for (int i = 0; i < Fields.Count; i++)
            {
                updateFields = updateFields + Fields[i] + "=:" + Fields[i] + ",";

            }
            // Drops the trailing comma left by the loop. With an empty Fields list the length is
            // 0, and Substring(0, -1) throws ArgumentOutOfRangeException.
            updateFields = updateFields.Substring(0, updateFields.Length - 1);

            string sql = "update " + Name + " set  "+updateFields +where;

            return sql;
        }

        /// <summary>
        /// Each parameter name equals a column name, so it binds to the matching ":name"
        /// placeholder. A column in Fields with no parameter here has nothing bound to its
        /// placeholder.
        /// </summary>
        private void SetParametersByEntity(SQLiteCommand cmd,MainWindowEntity entity)
        {
            cmd.Parameters.Add("DefaultWidth", DbType.Int32).Value = entity.DefaultWidth;
            cmd.Parameters.Add("DefaultHeight", DbType.Int32).Value = entity.DefaultHeight;
            cmd.Parameters.Add("LocationX", DbType.Int32).Value = entity.LocationX;
            cmd.Parameters.Add("LocationY", DbType.Int32).Value = entity.LocationY;
            cmd.Parameters.Add("WindowState", DbType.Int32).Value = entity.WindowState;
            cmd.Parameters.Add("HomePage", DbType.AnsiString).Value = entity.HomePage;            
            cmd.Parameters.Add("IsFirst", DbType.Boolean).Value = entity.IsFirst;
        }

        /// <summary>
        /// Each cast unboxes directly, so the column must come back non-null and as exactly that
        /// type, or an InvalidCastException is thrown. Only HomePage tolerates NULL:
        /// DBNull.ToString() yields "".
        /// </summary>
        private  MainWindowEntity GetEntityByReader(SQLiteDataReader reader)
        {
            MainWindowEntity entity = new MainWindowEntity()
            {
                ID = (long)reader["ID"],
                DefaultWidth = (int)reader["DefaultWidth"],
                DefaultHeight = (int)reader["DefaultHeight"],
                LocationX = (int)reader["LocationX"],
                LocationY = (int)reader["LocationY"],
                WindowState = (int)reader["WindowState"],
                HomePage = reader["HomePage"]?.ToString() ?? "",
                IsFirst = (bool)reader["IsFirst"],
            };
            return entity;

        }

        public Object GetEntity()
        {
            return mEntity;
        }

    /// <summary>
    /// Inserts the entity, then reports the new row's ID by reading the highest ID back. Returns -1
    /// when the insert throws, because the exception is swallowed. Returns long.MaxValue if the
    /// lookup finds no row.
    /// </summary>
    public long Add(object obj)
        {
            MainWindowEntity entity = (MainWindowEntity)obj;

            SQLiteCommand cmd = null;
            SQLiteDataReader reader = null;
            long ID = -1;
            try
            {
                SQLiteConnection sqlConnection = SQLiteHelper.GetDBConnection();
                string sql = GetInsertSqlByFieldsName();
                cmd = sqlConnection.CreateCommand();
                cmd.CommandText = sql;
                SetParametersByEntity(cmd, entity);
                cmd.ExecuteNonQuery();
                // Relies on the row just inserted having the largest ID in the table.
                ID = GetMaxID();
            }
            catch (Exception)
            {
            }
            finally
            {
                MyCommon.FreeDbMem(null, cmd, reader);
            }
            return ID;
        }

        /// <summary>
        /// "1=1" matches every row, so this empties the table; the count of deleted rows is
        /// discarded.
        /// </summary>
        public void Clear()
        {
            string where = $" where 1=1";                      
            Delete(where);
        }

        public int Delete(long ID)
        {
            string where = $" where ID={ID}";
            return Delete(where);
        }

        public int Delete(long[] IDs)
        {
            // Example: IDs {2, 7} gives " where ID in(2,7)".
            string where = $" where ID in({string.Join(",", IDs)})";
            return Delete(where);
        }

        /// <summary>
        /// where is appended as is to "delete from MainWindow", so it must start with a space and
        /// the keyword. Returns the number of rows deleted, or 0 when the statement throws.
        /// </summary>
        public int Delete(string where)
        {
            SQLiteCommand cmd = null;
            SQLiteDataReader reader = null;
            string sql = null;
            int result = 0;
            try
            {
                cmd = SQLiteHelper.GetDBConnection().CreateCommand();
                sql = "delete from " + Name + where;
                cmd.CommandText = sql;
                result = cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
            }
            finally
            {
                MyCommon.FreeDbMem(null, cmd, reader);
            }
            return result;
        }
        public long GetMaxID()
        {
            // Stays long.MaxValue when the table is empty or the reader could not be opened.
            long ID = long.MaxValue;
            // The subquery names the table MainWindow directly rather than using Name; the outer
            // alias "a" comes from GetReader's select.
            string where = $" where a.ID=(select max(ID) as ID from MainWindow) ";
            SQLiteDataReader reader = null;
            reader = GetReader(where, null, null, null);
            if (reader != null)
            {
                if (reader.Read())
                {
                    // Maps the whole row only to read ID, so the row must also pass every cast in
                    // GetEntityByReader.
                    ID = GetEntityByReader(reader).ID;
                }
            }
            MyCommon.FreeDbMem(null, null, reader);
            return ID;
        }
        /// <summary>
        /// Static shortcut through the shared instance; returns null when no row has this ID.
        /// </summary>
        public static MainWindowEntity GetEntity(long ID)
        {
            return (MainWindowEntity)((MainWindow)getInstanceSingle()).Get(ID);
        }
        /// <summary>
        /// Reads a row by ID, caches it and adjusts its values. Returns null when no row matches or
        /// the query throws.
        /// </summary>
        public object Get(long ID)
        {
            string where = $" where a.ID={ID}";
            MainWindowEntity entity = null;
            SQLiteDataReader reader = null;
            // A cache hit returns the object that was already adjusted when first read, so it
            // skips both the query and the adjustments below.
            if (mEntity != null && mEntity.ID == ID)
            {
                return mEntity;
            }

            try
            {
                reader = GetReader(where, null, null, null);
                if (reader != null)
                {
                    if (reader.Read())
                    {
                        entity = GetEntityByReader(reader);
                        mEntity = entity;
                    }
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                MyCommon.FreeDbMem(null, null, reader);
            }
            // The adjustments run after caching on the same reference, so mEntity holds the
            // adjusted values too. Example: a stored 640x480 window at (-20, 35) comes back as
            // 800x600 at (0, 35).
            if (entity != null)
            {
                entity.LocationX = entity.LocationX < 0 ? 0 : entity.LocationX;
                entity.LocationY = entity.LocationY < 0 ? 0 : entity.LocationY;
                entity.DefaultWidth = entity.DefaultWidth < 800 ? 800 : entity.DefaultWidth;
                entity.DefaultHeight = entity.DefaultHeight < 600 ? 600 : entity.DefaultHeight;
                // The stored state is always replaced by Maximized; an Int32-backed enum's
                // GetHashCode returns its numeric value.
                entity.WindowState = FormWindowState.Maximized.GetHashCode();
            }
            return entity;
        }
        public List<T> GetAll<T>()
        {
            return new List<T>();
        }

        /// <summary>
        /// Returns every row, highest ID first. Returns null when the reader could not be opened,
        /// because GetList returns null for a null reader.
        /// </summary>
        public List<object> GetAll()
        {
            string where = $" where 1=1 ";
            string order = "  order by a.ID desc  ";
            SQLiteDataReader reader = null;
            reader = GetReader(where, order, null, null);
            List<object> all = GetList(reader);
            MyCommon.FreeDbMem(null, null, reader);
            return all;
        }

        public List<object> GetMainWindowByFather(long FatherID)
        {
            string where = $" where 1=1 ";
            string order = "  order by a.ID desc  ";
            SQLiteDataReader reader = null;
            reader = GetReader(where, order, null, null);
            List<object> all = GetList(reader);
            MyCommon.FreeDbMem(null, null, reader);
            return all;
        }

        public List<object> GetFolders()
        {
            string where = $" where 1=0 ";
            string order = "  order by a.ID desc  ";
            SQLiteDataReader reader = null;
            reader = GetReader(where, order, null, null);
            List<object> all = GetList(reader);
            MyCommon.FreeDbMem(null, null, reader);
            return all;
        }
        public List<object> GetMainWindows()
        {
            string where = $" where 1=1 ";
            string order = "  order by a.ID desc  ";
            SQLiteDataReader reader = null;
            reader = GetReader(where, order, null, null);
            List<object> all = GetList(reader);
            MyCommon.FreeDbMem(null, null, reader);
            return all;
        }
        /// <summary>
        /// Reads the reader to its end. A null reader gives null, while a reader with no rows gives
        /// an empty list.
        /// </summary>
        private List<object> GetList(SQLiteDataReader reader)
        {
            List<object> all = null;
            MainWindowEntity entity = null;
            if (reader != null)
            {
                all = new List<object>();
                while (reader.Read())
                {
                    entity = GetEntityByReader(reader);
                    all.Add(entity);
                }
            }

            return all;
        }
        /// <summary>
        /// Example: where " where a.ID=3" with null order and limit gives "select a.* from
        /// MainWindow as a   where a.ID=3", because null concatenates as empty. Only the command is
        /// freed here; the reader comes back open, or null on failure, and the caller must free it.
        /// </summary>
        private SQLiteDataReader GetReader(string where, string order, string limit, SQLiteParameter p)
        {
            SQLiteCommand cmd = null;
            SQLiteConnection sqlConnection = null;
            SQLiteDataReader reader = null;
            try
            {
                sqlConnection = SQLiteHelper.GetDBConnection();
                string sql = "select a.* from " + Name + " as a  " + where + order + limit;
                cmd = sqlConnection.CreateCommand();
                cmd.CommandText = sql;
                if (p != null)
                {
                    cmd.Parameters.Add(p);
                }
                reader = cmd.ExecuteReader();
            }
            catch (Exception)
            {
            }
            finally
            {
                MyCommon.FreeDbMem(null, cmd, null);
            }
            return reader;
        }
        private void GetFieldsName()
        {
            SQLiteCommand cmd = null;
            SQLiteDataReader reader = null;
            try
            {
                SQLiteConnection sqlConnection = SQLiteHelper.GetDBConnection();
                string sql = "PRAGMA table_info([" + Name + "])";
                cmd = sqlConnection.CreateCommand();
                cmd.CommandText = sql;

                reader = cmd.ExecuteReader();
                Fields.Clear();
                while (reader.Read())
                {
                    if ((string)(reader["name"]?.ToString() ?? "") != "ID")
                    {
                        Fields.Add((string)reader["name"]);
                    }
                }

            }
            catch (Exception)
            {
            }
            finally
            {
                MyCommon.FreeDbMem(null, cmd, reader);
            }
        }

        /// <summary>
        /// Creates and stores the instance on the first call; later calls return the same object.
        /// </summary>
        public static object getInstanceSingle()
        {
            if (_Instance == null)
            {
                _Instance = new MainWindow();
            }

            return _Instance;
        }

        /// <summary>
        /// Negative positions are raised to 0 on the caller's own object before it goes to
        /// SQLiteHelper.UpdateEntity.
        /// </summary>
        public void Update(object obj)
        {
            MainWindowEntity entity = (MainWindowEntity)obj;
            entity.LocationX = entity.LocationX < 0 ? 0 : entity.LocationX;
            entity.LocationY = entity.LocationY < 0 ? 0 : entity.LocationY;
            SQLiteHelper.UpdateEntity<MainWindowEntity>(entity);
        }

        /// <summary>
        /// Wraps the single ID in an array so both overloads share one statement.
        /// </summary>
        public void Update(string ColName, string ColValue, DbType dbType, long ID)
        {
            long[] IDs = new long[] { ID };
            Update(ColName, ColValue, dbType, IDs);
        }

        /// <summary>
        /// ColName is written into the SQL text as both the column and the placeholder name, so it
        /// must be a real column; ColValue is bound with dbType. Example: ("HomePage", "x",
        /// AnsiString, {3,5}) gives "update MainWindow set  HomePage=:HomePage where ID in(3,5)".
        /// Exceptions are swallowed.
        /// </summary>
        public void Update(string ColName, string ColValue, DbType dbType, long[] IDs)
        {
            SQLiteCommand cmd = null;
            SQLiteConnection sqlConnection = null;
            try
            {
                sqlConnection = SQLiteHelper.GetDBConnection();
                string sql = "update " + Name + $" set  {ColName}=:{ColName} where ID in({string.Join(",", IDs)})";
                cmd = sqlConnection.CreateCommand();
                cmd.CommandText = sql;
                cmd.Parameters.Add(ColName, dbType).Value = ColValue;
                cmd.ExecuteNonQuery();

            }
            catch (Exception)
            {
            }
            finally
            {

                MyCommon.FreeDbMem(null, cmd, null);
            }
        }
    }
}
