/*
 * Stores per-domain entries in the SQLite table NaviStation, with columns for a favicon blob, a
 * sort number, error details and a creation time. Rows map to NaviStationEntity by reflection over
 * its public fields. Instance methods cover insert, read, update and delete, while static helpers
 * look entries up by domain, list them by SortNo and save favicons or error codes. getIconID
 * underlies the domain helpers: SaveFavIcon uses its answer to choose between overwriting an icon
 * and inserting a new row. mEntity caches the entry last read or updated; Delete, column updates
 * and SaveFavIcon clear it.
 */
using DevComponents.DotNetBar;
using FerretBrowser.Common;
using FerretBrowser.MyHelper;
using Helper;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using System.Data.SQLite;

namespace FerretBrowser.entity
{
    public class NaviStation : IDBTable
    {
        /// <summary>
        /// Cache for Get, returned only when the requested ID matches, and cleared by writes that
        /// could leave it stale.
        /// </summary>
        NaviStationEntity mEntity = null;
        private static volatile Object _Instance = null;
        /// <summary>
        /// Column names from SQLiteHelper.GetFieldsName. The UPDATE built from them uses each name
        /// as a ":name" placeholder, which SetParametersByEntity fills from the entity field of the
        /// same name.
        /// </summary>
        List<string> Fields = null;
        string mName = "NaviStation";
        
        /// <summary>
        /// Public, so other instances can exist beside the shared one. Each keeps its own cache,
        /// and SaveFavIcon clears only the shared instance's cache.
        /// </summary>
        public NaviStation()
        {
            Fields = SQLiteHelper.GetFieldsName(Name);
        }
        
        ~NaviStation()
        {
            Fields.Clear();
        }
        
        public string Name { get => mName; set => mName = value; }

        private string GetInsertSqlByFieldsName()
        {
            string fields = $@" ({string.Join(",", Fields)})";
            string fields2 = " (:" + (string.Join(",:", Fields)) + ")";

            return $"INSERT INTO {Name}{fields} VALUES {fields2}";
        }

        /// <summary>
        /// Example: Fields {domain, SortNo} and ID 7 give "update NaviStation set
        /// domain=:domain,SortNo=:SortNo where ID=7". With an empty Fields list, Substring(0, -1)
        /// throws.
        /// </summary>
        private string GetUpdateSqlByFieldsName(long ID)
        {
            string where = " where ID=" + ID.ToString();

            string updateFields = "";

            for (int i = 0; i < Fields.Count; i++)
            {
                updateFields = updateFields + Fields[i] + "=:" + Fields[i] + ",";
            }

            updateFields = updateFields.Substring(0, updateFields.Length - 1);
            string sql = "update " + Name + " set  " + updateFields + where;
            return sql;
        }

        /// <summary>
        /// Adds one parameter for each public field of NaviStationEntity except ID, typed by
        /// SQLiteHelper.GetDbType from the field's type. The parameters bind to the UPDATE
        /// placeholders only where field names equal column names.
        /// </summary>
        private void SetParametersByEntity(SQLiteCommand cmd, NaviStationEntity entity)
        {
            Type type = typeof(NaviStationEntity);
            FieldInfo[] fields = type.GetFields();
            foreach (FieldInfo fInfo in fields)
            {
                string filedName = fInfo.Name;

                if (filedName != "ID")
                {
                    Object filedValue = fInfo.GetValue(entity);
                    DbType dbType = SQLiteHelper.GetDbType(fInfo.FieldType);
                    cmd.Parameters.Add(filedName, dbType).Value = filedValue;
                }
            }
        }

        /// <summary>
        /// Copies each result column into the public field with the same name, matched
        /// case-sensitively by Type.GetField. Columns without such a field are skipped, and NULL
        /// values leave the field at its default. SetValue throws ArgumentException when the stored
        /// value's type cannot be assigned to the field.
        /// </summary>
        private NaviStationEntity GetEntityByReader(SQLiteDataReader reader)
        {
            NaviStationEntity entity = new NaviStationEntity();
            Type type = typeof(NaviStationEntity);
            for (int i=0;i<reader.FieldCount;i++)
            {
                string name = reader.GetName(i);
                FieldInfo fInfo = type.GetField(name);
                if(fInfo!=null)
                {
                    if (!(reader[name] is DBNull))
                    {
                        fInfo.SetValue(entity, reader[name]);
                    }
                }
            }


            return entity;

        }

        public Object GetEntity()
        {
            return mEntity;
        }

    /// <summary>
    /// The insert is handed to SQLiteHelper.AddEntity, and its long result is the ID that callers
    /// such as SaveNewFavIcon receive.
    /// </summary>
    public long Add(object obj)
        {
            return SQLiteHelper.AddEntity<NaviStationEntity>((NaviStationEntity)obj, null, true);
        }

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
            string where = $" where ID in({string.Join(",", IDs)})";
            return Delete(where);
        }

        public int Delete(string where)
        {
            SQLiteCommand cmd = null;
            SQLiteDataReader reader = null;
            string sql = null;
            int result = 0;
            // Cleared before the statement runs, so a deleted row is never served from the cache,
            // even if the delete then fails.
            mEntity = null;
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

        /// <summary>
        /// True when getIconID finds an entry whose domain equals the given one or is a
        /// dot-separated suffix of it.
        /// </summary>
        public static bool IsExist(string domain)
        {
            return !(getIconID(domain) == -1);
        }

        /// <summary>
        /// A repeated ID returns the cached entity without a query. Otherwise the row is read,
        /// cached and returned, or null comes back when the row is absent or the query throws.
        /// </summary>
        public object Get(long ID)
        {
            string where = $" where a.ID={ID}";
            NaviStationEntity entity = null;
            SQLiteDataReader reader = null;
            if(mEntity!=null&&mEntity.ID==ID)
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
                MyCommon.FreeDbMem(null,  null, reader);
            }
            return entity;
        }

        /// <summary>
        /// Example: ids {4, 9} gives " where a.ID in(4,9) " and a table keyed 4 and 9 for whichever
        /// of those rows exist. Null or empty ids return an empty table without a query. The cache
        /// is left untouched.
        /// </summary>
        public Hashtable Gets(List<long>ids)
        {
            Hashtable items = new Hashtable();            
            NaviStationEntity entity = null;
            if(ids!=null&&ids.Count>0)
            {
                string input = string.Join(",", ids.ToArray());
                string where = $" where a.ID in({input}) ";
                SQLiteDataReader reader = null;
                try
                {
                    reader = GetReader(where, null, null, null);
                    while (reader != null && reader.Read())
                    {
                        entity = GetEntityByReader(reader);
                        try
                        {
                            // Hashtable.Add throws on a repeated key; the catch keeps the first
                            // entity for that ID and carries on reading.
                            items.Add(entity.ID, entity);
                        }
                        catch (Exception)
                        {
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
            }


            return items;
        }

        /// <summary>
        /// Returns all rows, newest Createtime first, mapped to T by
        /// SQLiteHelper.GetAllEntitysByReader.
        /// </summary>
        public List<T> GetAll<T>()
        {
            string where = $" where 1=1 ";
            string order = "  order by a.Createtime desc  ";
            SQLiteDataReader reader = null;
            reader = GetReader(where, order, null, null);
            List<T> all = SQLiteHelper.GetAllEntitysByReader<T>(reader);
            MyCommon.FreeDbMem(null, null, reader);
            return all;
        }

        /// <summary>
        /// Like the reflection mapping above, but each row goes through
        /// SQLiteHelper.GetEntityByReader. A null reader gives null, and no rows give an empty
        /// list.
        /// </summary>
        private List<NaviStationEntity> GetList(SQLiteDataReader reader)
        {
            List<NaviStationEntity> all = null;
            NaviStationEntity entity = null;
            if (reader != null)
            {
                all = new List<NaviStationEntity>();
                while (reader.Read())
                {
                    entity = SQLiteHelper.GetEntityByReader<NaviStationEntity>(reader);
                    all.Add(entity);
                }
            }

            return all;
        }
        /// <summary>
        /// Only the command is freed here; the reader comes back open, or null when the query
        /// throws, and the caller must free it.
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
        /// <summary>
        /// Replaces Fields with a fresh column list from SQLiteHelper.GetFieldsName.
        /// </summary>
        private void GetFieldsName()
        {
            Fields.Clear();
            Fields = SQLiteHelper.GetFieldsName(Name);
        }

        public static object getInstanceSingle()
        {
            if (_Instance == null)
            {
                _Instance = new NaviStation();
            }

            return _Instance;
        }

        /// <summary>
        /// Writes every column in Fields from the entity, keyed by entity.ID. The cache is set only
        /// after ExecuteNonQuery succeeds, so a failed update leaves it unchanged; exceptions are
        /// swallowed.
        /// </summary>
        public void Update(object obj)
        {
            NaviStationEntity entity = (NaviStationEntity)obj;

            SQLiteCommand cmd = null;
            SQLiteDataReader reader = null;
            try
            {
                SQLiteConnection sqlConnection = SQLiteHelper.GetDBConnection();
                string sql = GetUpdateSqlByFieldsName(entity.ID);
                cmd = sqlConnection.CreateCommand();
                cmd.CommandText = sql;
                SetParametersByEntity(cmd, entity);
                cmd.ExecuteNonQuery();

                 mEntity = entity;

            }
            catch (Exception)
            {
            }
            finally
            {

                MyCommon.FreeDbMem(null, cmd, reader);
            }
        }

        public void Update(string ColName, string ColValue, DbType dbType, long ID)
        {
            long[] IDs = new long[] { ID };
            Update(ColName, ColValue, dbType, IDs);
        }

        /// <summary>
        /// Clears the cache first, then SQLiteHelper.UpdateCol writes ColValue into ColName for
        /// every listed ID.
        /// </summary>
        public void Update(string ColName, string ColValue, DbType dbType, long[] IDs)
        {
            mEntity = null;
            SQLiteHelper.UpdateCol(Name, ColName, ColValue, dbType, IDs);
        }

        public static List<NaviStationEntity> getEntitys(int count, string input)
        {
            SQLiteDataReader reader = null;
            List<NaviStationEntity> items = new List<NaviStationEntity>();
            if(input.StartsWith("www."))
            {
                input = input.Substring("www.".Length);
            }
            // In SQLite, || concatenates, so the pattern becomes '%' + input + '%'. Any % or _
            // inside input also act as wildcards.
            string where = " where domain like '%'||:input||'%' ";
            string order = "  order by SortNo ";
            string limit = " limit  " + count.ToString()+" ";
            if (input.StartsWith("www."))
            {
                input = input.Substring("www.".Length);
            }
            SQLiteParameter p = new SQLiteParameter("input", DbType.AnsiString) { Value = input };
            reader = SQLiteHelper.GetReader("NaviStation",where, order, limit,false,p);
            if (reader != null)
            {
                items = SQLiteHelper.GetAllEntitysByReader<NaviStationEntity>(reader);
            }
            SQLiteHelper.FreeDbMem(null, null, reader);
            return items;

        }

        /// <summary>
        /// Returns the domains of the first count entries by SortNo; a NULL domain becomes "".
        /// </summary>
        public static List<string> TopSortNo(int count)
        {
            SQLiteDataReader reader = null;
            List<string> items = new List<string>();

            reader = SQLiteHelper.GetReader($@"select domain from NaviStation order by SortNo limit {count}");
            while (reader.Read())
            {
                string domain = reader["domain"]?.ToString() ?? "";
                items.Add(domain);
            }
           
            SQLiteHelper.FreeDbMem(null, null, reader);
            return items;

        }

        public static long getIconID(string domain)
        {
            SQLiteDataReader reader = null;
            long ID = -1;
            // The match runs in reverse: the stored domain must equal the given one or be a suffix
            // of it after a dot. For "mail.abc.com", stored "abc.com" and "mail.abc.com" both
            // match, and the longest match picks "mail.abc.com". SQLite LIKE ignores ASCII case.
            // With no match, -1 is returned.
            string sql = @"select ID from  NaviStation where (:domain like domain or :domain like '%.'||domain) order by length(domain) desc limit 1" ;
            SQLiteParameter p = new SQLiteParameter("domain", DbType.AnsiString) { Value=domain};
            reader = SQLiteHelper.GetReader(sql, p);
            if (reader.Read())
            {
                ID = (long)reader["ID"];
            }
            SQLiteHelper.FreeDbMem(null, null, reader);
            return ID;
        }

        /// <summary>
        /// Maps ID to domain for every entry whose FavIcon is NULL.
        /// </summary>
        public static Dictionary<long,string> NoImageItem()
        {
            SQLiteDataReader reader = null;
            List<String> items = new List<string>();
            Dictionary<long, string> dlc = new Dictionary<long, string>();
            reader = SQLiteHelper.GetReader($@"select ID,domain from NaviStation  where FavIcon is null order by SortNo ");
            while (reader.Read())
            {
                string domain = reader["domain"]?.ToString() ?? "";
                dlc.Add((long)reader["ID"], domain);
            }

            SQLiteHelper.FreeDbMem(null, null, reader);
            return dlc;

        }

        /// <summary>
        /// Writes the icon bytes as a binary value into FavIcon for one ID. The shared instance's
        /// cache is cleared first, so Get cannot return the old icon.
        /// </summary>
        public static void SaveFavIcon(long ID,byte[] img)
        {
            long[] IDs = new long[] { ID };
            if (_Instance != null)
            {
                ((NaviStation)_Instance).mEntity = null;
            }
            SQLiteHelper.UpdateCol("NaviStation", "FavIcon", img, DbType.Binary, IDs);
        }

        public static long SaveFavIcon(long IconID,string domain,byte[] img)
        {

            if (IconID < 0)
            {
                IconID = getIconID(domain);
            }            
            if(IconID>=0)
            {
                UpdateFavIcon(IconID, img);
            }
            else
            {
                domain = domain.ToLower();
                domain = MyCommon.DelPrefix(domain, "www.");
                IconID=SaveNewFavIcon(domain, img);
            }
            return IconID;
        }

        private static long SaveNewFavIcon(string domain, byte[] img)
        {
            // Looks up again with the normalised domain. A row is added only when the result is -1
            // or 0; any positive match is returned unchanged.
            long ID = getIconID(domain);
            if(ID<=0)
            {
                NaviStationEntity nse = new NaviStationEntity();
                nse.domain = domain;
                nse.FavIcon = img;
                // CreateTime holds the value GetAll<T> sorts on.
                nse.CreateTime = DateTime.Now;
                ID = ((NaviStation)getInstanceSingle()).Add(nse);
                nse = null;
            }

            return ID;

        }
        /// <summary>
        /// Routed through SaveFavIcon so the cache is cleared along with the write.
        /// </summary>
        private static void UpdateFavIcon(long IconID, byte[] img)
        {
            SaveFavIcon(IconID, img);

        }

        /// <summary>
        /// Counts only positive IDs, whereas IsExist accepts any ID other than -1.
        /// </summary>
        private static bool Exist(string domain)
        {
            return getIconID(domain) > 0;
        }

        /// <summary>
        /// Sets Error and ErrorCode on one row. ErrorCode is an int written into the SQL text,
        /// while ID and Error are bound as parameters. Exceptions are swallowed.
        /// </summary>
        public static void SaveErrorCode(long ID,int ErrorCode, string Error)
        {
            SQLiteCommand cmd = null;
            List<string> items = new List<string>();
            try
            {
                string sql = $@"update  NaviStation set Error=:Error, ErrorCode={ErrorCode}  where ID=:ID";
                cmd = (SQLiteHelper.GetDBConnection().CreateCommand());
                cmd.CommandText = sql;
                cmd.Parameters.Add("ID", DbType.Int64).Value = ID;
                cmd.Parameters.Add("Error", DbType.AnsiString).Value = Error;
                cmd.ExecuteNonQuery();                

            }
            catch (Exception)
            {
            }
            finally
            {
                cmd?.Dispose();
            }

        }
        /// <summary>
        /// Inserts through the shared instance and discards the returned ID.
        /// </summary>
        public static void AddItem(NaviStationEntity nse)
        {
            ((NaviStation)getInstanceSingle()).Add(nse);

        }
    }
}
