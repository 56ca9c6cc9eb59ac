/*
 * Keeps download settings in a SQLite table and reads them back through one shared instance made
 * by getInstanceSingle. The SQL text is built from the table name and the column list, while
 * entity values are bound as named parameters by SetParametersByEntity, so those names must match
 * the columns. The static LastSavePath property works on the row with ID 1. Reads go through Get,
 * whose one-entity cache can answer without a query, and writes go through Update of one column,
 * which drops that cache. Exceptions in the database calls are caught, leaving the default results
 * -1, 0 or null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using FerretBrowser.Common;
using FerretBrowser.MyHelper;

namespace FerretBrowser.entity
{
    internal class DownloadSetting : IDBTable
    {
        /// <summary>
        /// Holds at most one cached row, keyed by its ID. Get and Update(object) fill it, and
        /// Update of one column clears it.
        /// </summary>
        private DownloadSettingEntity mEntity;
        private List<string> Fields;
        private string mName = "DownloadSetting";

        private DownloadSetting()
        {
            // The column list is read from the table itself. Every column but ID needs a
            // parameter of the same name in SetParametersByEntity, because the insert binds each
            // column as ":Column".
            Fields = SQLiteHelper.GetFieldsName(Name);
        }

        ~DownloadSetting()
        {
            Fields.Clear();
        }

        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        public object GetEntity()
        {
            return mEntity;
        }

        private string GetInsertSqlByFieldsName()
        {
            // With Fields ["A","B"] this gives " (A,B)", and the next line gives " (:A,:B)".
            // ID is left out so the database assigns it; SetParametersByEntity binds no ID.
            var insertFields = Fields.FindAll(f => !string.Equals(f, "ID", StringComparison.OrdinalIgnoreCase));
            var fieldString = " (" + string.Join(",", insertFields) + ")";
            var ValueString = " (:" + string.Join(",:", insertFields) + ")";
            var sql = "INSERT INTO " + Name + fieldString + " VALUES " +
                             ValueString;
            return sql;
        }


        private string GetUpdateSqlByFieldsName(long ID)
        {
            var where = " where ID=" + ID;
            var str = "";
            for (var i = 0; i < Fields.Count; i++)
            {
                str += Fields[i] + "=:" + Fields[i] + ",";
            }

            str = str.Substring(0, str.Length - 1);

            var sql = "update " + Name + " set  " + str + where;

            return sql;
        }

        /// <summary>
        /// Inserts one entity and returns the table's largest ID, read by a separate query after
        /// the insert, as the new row's ID. On any exception inside the try the result stays -1.
        /// The cast comes before the try, so an obj that is not a DownloadSettingEntity throws
        /// InvalidCastException to the caller.
        /// </summary>
        public long Add(object obj)
        {
            var entity = (DownloadSettingEntity)obj;
            SQLiteCommand cmd = null;
            SQLiteDataReader reader = null;
            long result = -1;
            try
            {
                var cn = SQLiteHelper.GetDBConnection();
                var sql = GetInsertSqlByFieldsName();
                cmd = cn.CreateCommand();
                cmd.CommandText = sql;

                SetParametersByEntity(cmd, entity);

                var count = cmd.ExecuteNonQuery();

                result = SQLiteHelper.GetMaxID(Name);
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
        /// Every row satisfies "1=1", so all rows are deleted; the deleted count is discarded.
        /// </summary>
        public void Clear()
        {
            var where = "1=1";
            Delete(where);
        }

        /// <summary>
        /// For ID 5 the statement becomes "delete from DownloadSetting where ID=5".
        /// </summary>
        public int Delete(long ID)
        {
            var where = "ID=" + ID;
            return Delete(where);
        }

        /// <summary>
        /// The condition goes after " where " as given, with no parameters, so callers pass only
        /// the condition, such as "ID=5". Returns the number of rows deleted, or 0 when the command
        /// throws.
        /// </summary>
        public int Delete(string where)
        {
            SQLiteCommand cmd = null;
            SQLiteDataReader reader = null;
            String sql = null;
            var result = 0;
            try
            {
                cmd = SQLiteHelper.GetDBConnection().CreateCommand();

                sql = "delete from " + Name + " where " + where;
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
        /// Returns null when no row matches, when the read fails, or when GetEntityByReader cannot
        /// cast a column.
        /// </summary>
        public object Get(long ID)
        {
            var where = "ID=" + ID;
            DownloadSettingEntity entity = null;
            SQLiteDataReader reader = null;
            // A cached entity with the same ID is returned without querying. The cache is
            // refreshed by Get and Update(object), and dropped by Update of one column.
            if (mEntity != null)
            {
                if (mEntity.ID == ID) return mEntity;
            }

            try
            {
                reader = GetReader(where);
                if (reader != null && reader.Read())
                {
                    entity = GetEntityByReader(reader);
                    mEntity = entity;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                MyCommon.FreeDbMem(null, null, reader);
            }

            return entity;
        }

        public List<T> GetAll<T>()
        {
            var retList = new List<T>();
            return retList;
        }

        /// <summary>
        /// The list is null if GetReader failed and empty if the table has no rows. If mapping
        /// throws partway, it holds only the rows read before that.
        /// </summary>
        public List<object> GetAll()
        {
            var where = "1=1";
            DownloadSettingEntity entity = null;
            SQLiteDataReader reader = null;
            List<object> retLst = null;
            try
            {
                reader = GetReader(where);
                if (reader != null)
                {
                    retLst = new List<object>();
                    while (reader.Read())
                    {
                        entity = GetEntityByReader(reader);
                        retLst.Add(entity);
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

            return retLst;
        }

        /// <summary>
        /// ID is not bound. Add leaves ID to the database, and Update(object) puts it in the where
        /// text instead. Each name here must match a ":Name" placeholder in the insert and update
        /// SQL.
        /// </summary>
        private void SetParametersByEntity(SQLiteCommand cmd, DownloadSettingEntity entity)
        {
            cmd.Parameters.Add("DownloadTool", DbType.String).Value = entity.DownloadTool;
            cmd.Parameters.Add("DownloadToolName", DbType.String).Value = entity.DownloadToolName;
            cmd.Parameters.Add("LastSavePath", DbType.String).Value = entity.LastSavePath;
            cmd.Parameters.Add("QuietTask", DbType.Boolean).Value = entity.QuietTask;
            cmd.Parameters.Add("UseLastPath", DbType.Boolean).Value = entity.UseLastPath;
            cmd.Parameters.Add("AutoStartTask", DbType.Boolean).Value = entity.AutoStartTask;
            cmd.Parameters.Add("AutoOpenManager", DbType.Boolean).Value = entity.AutoOpenManager;
        }

        /// <summary>
        /// Returns the open reader, or null if the command throws. The command goes to FreeDbMem
        /// here, and the caller frees the reader the same way after reading.
        /// </summary>
        private SQLiteDataReader GetReader(string where)
        {
            SQLiteCommand cmd = null;
            SQLiteDataReader reader = null;
            try
            {
                var cn = SQLiteHelper.GetDBConnection();
                var sql = "select * from " + Name + "  where " + where;
                cmd = cn.CreateCommand();
                cmd.CommandText = sql;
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
        /// Each column is cast straight to its field type, so a NULL in any of them throws
        /// InvalidCastException, which Get and GetAll catch.
        /// </summary>
        private DownloadSettingEntity GetEntityByReader(SQLiteDataReader reader)
        {
            return new DownloadSettingEntity
            {
                ID = (long)reader["ID"],
                DownloadTool = (string)reader["DownloadTool"],
                DownloadToolName = (string)reader["DownloadToolName"],
                LastSavePath = (string)reader["LastSavePath"],
                QuietTask = (bool)reader["QuietTask"],
                UseLastPath = (bool)reader["UseLastPath"],
                AutoStartTask = (bool)reader["AutoStartTask"],
                AutoOpenManager = (bool)reader["AutoOpenManager"]
            };
        }

        #region 单例

        /// <summary>
        /// Set on the first getInstanceSingle call. The constructor is private, so that call is the
        /// only way to get an instance, and callers cast the returned object to DownloadSetting.
        /// </summary>
        private static volatile object _Instance;

        public static object getInstanceSingle()
        {
            if (_Instance == null)
            {
                _Instance = new DownloadSetting();
            }

            return _Instance;
        }

        #endregion

        #region public

        public static string LastSavePath
        {
            // A cached row 1 is returned without a query. If no row with ID 1 exists, Get returns
            // null and this getter throws NullReferenceException.
            get
            {
                var db = (DownloadSetting)getInstanceSingle();
                var id = 1L;
                var x = (DownloadSettingEntity)db.Get(id);
                return x.LastSavePath;
            }
            // Changes only the LastSavePath column of row 1. Clearing the cache makes the next get
            // read the new value from the table.
            set
            {
                ((DownloadSetting)getInstanceSingle()).Update("LastSavePath", value, DbType.String);
            }
        }

        #endregion

        /// <summary>
        /// Writes all seven setting columns of the row whose ID is entity.ID, then caches the
        /// entity for Get. The cache is set even when no row has that ID. On an exception the cache
        /// keeps its previous value.
        /// </summary>
        public void Update(object obj)
        {
            var entity = (DownloadSettingEntity)obj;

            SQLiteCommand cmd = null;
            SQLiteDataReader reader = null;
            try
            {
                var cn = SQLiteHelper.GetDBConnection();
                var sql = "update " + Name +
                          " set  DownloadTool=:DownloadTool,DownloadToolName=:DownloadToolName,LastSavePath=:LastSavePath,QuietTask=:QuietTask,UseLastPath=:UseLastPath,AutoStartTask=:AutoStartTask,AutoOpenManager=:AutoOpenManager where ID=" +
                          entity.ID;

                cmd = cn.CreateCommand();
                cmd.CommandText = sql;

                SetParametersByEntity(cmd, entity);

                var count = cmd.ExecuteNonQuery();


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

        /// <summary>
        /// Always targets row ID 1, and ColName serves as both the column and the parameter name.
        /// For example, "LastSavePath" gives "set LastSavePath=:LastSavePath where ID=1". The cache
        /// is cleared only after the command succeeds.
        /// </summary>
        public void Update(string ColName, string ColValue, DbType dbType)
        {
            SQLiteCommand cmd = null;
            SQLiteConnection cn = null;
            long id = 1;
            try
            {
                cn = SQLiteHelper.GetDBConnection();
                var sql = "update " + Name +
                          " set  " + ColName + "=:" + ColName + " where ID=" + id;
                cmd = cn.CreateCommand();
                cmd.CommandText = sql;
                cmd.Parameters.Add(ColName, dbType).Value = ColValue;
                var res = cmd.ExecuteNonQuery();
                mEntity = null;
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
