/*
 * Reads and writes the rows of the DownloadSetting SQLite table through one shared instance from
 * getInstanceSingle. A row holds the download tool, the last save path and four boolean switches.
 * Each operation takes the connection from SQLiteHelper, builds SQL from the Name property, binds
 * entity values with SetParametersByEntity and then passes the command or reader to FreeDbMem. Get
 * keeps the last row it read or wrote in mEntity and answers repeat requests for that ID from it.
 * The static LastSavePath property works only on row ID 1. Failures inside the database calls are
 * caught and show up only as -1, 0, null or no change.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Collections.Generic;
using ADODB;

namespace FerretBrowser.entity
{
    class DownloadSetting : IDBTable
    {
        /// <summary>
        /// Last row read by Get or written by Update(object); a one-row cache keyed by its ID.
        /// </summary>
        private DownloadSettingEntity mEntity;
        private string mName = "DownloadSetting";
        /// <summary>
        /// Filled on first use by getInstanceSingle with the single DownloadSetting. It is typed
        /// object, so callers cast it.
        /// </summary>
        private static volatile  object _Instance = null;
        /// <summary>
        /// Column names of the table, read once in the constructor under the initial Name; the
        /// insert statement is built from them.
        /// </summary>
        private List<string> Fields;

        /// <summary>
        /// Private, so instances come only from getInstanceSingle. The field initializer of mName
        /// runs before this body, so Name already holds the table name when Fields is loaded.
        /// </summary>
        private DownloadSetting()
        {
            Fields = MyHelper.SQLiteHelper.GetFieldsName(Name);
        }

        ~DownloadSetting()
        {
            Fields.Clear();
        }

        /// <summary>
        /// Every SQL statement uses this name, but Fields keeps the columns loaded at construction.
        /// Setting it later changes the target table without reloading the columns.
        /// </summary>
        public string Name
        {
            get
            {
                return mName;
            }

            set
            {
                mName = value;
            }
        }

        public object GetEntity()
        {
           return mEntity;
        }

        /// <summary>
        /// With Fields {A,B} this gives "INSERT INTO DownloadSetting (A,B) VALUES (:A,:B)". Every
        /// column in Fields but ID, which the database assigns, needs a parameter of the same name
        /// from SetParametersByEntity.
        /// </summary>
        private string GetInsertSqlByFieldsName()
        {
            var insertFields = Fields.FindAll(f => !string.Equals(f, "ID", StringComparison.OrdinalIgnoreCase));
            string columNames = " ("+ string.Join(",", insertFields) + ")" ;
            string Values    = " (:" + string.Join(",:", insertFields) + ")";
            string strSQL = "INSERT INTO " + Name + columNames + " VALUES " + Values;
            return strSQL;

        }
        /// <summary>
        /// With Fields {A,B} and ID 5 this gives "update DownloadSetting set  A=:A,B=:B where
        /// ID=5". The Substring drops the final comma, which needs Fields to be non-empty, since
        /// Substring(0, -1) throws.
        /// </summary>
        private string GetUpdateSqlByFieldsName(long ID)
        {
            string where = " where ID=" + ID.ToString();
            string setString = "";
            for (int i = 0; i < Fields.Count; i++)
            {
                setString =setString+Fields[i]+"=:"+ Fields[i]+",";
            }
           setString=setString.Substring(0, setString.Length - 1);
            string strSql = "update " + Name + " set  " + setString + where;
            return strSql;
        }



        /// <summary>
        /// The cast to DownloadSettingEntity sits outside the try, so an object of another type
        /// throws InvalidCastException to the caller. Any failure inside the try leaves the result
        /// at -1.
        /// </summary>
        public long Add(object obj)
        {
           
            DownloadSettingEntity entity = (DownloadSettingEntity)obj;
            SQLiteCommand cmd = null;
            SQLiteDataReader reader = null;
            long ID = -1;
            try
            {

                SQLiteConnection conn = MyHelper.SQLiteHelper.GetDBConnection();
                string strSql = GetInsertSqlByFieldsName();
                cmd = conn.CreateCommand();
                cmd.CommandText = strSql;
                SetParametersByEntity(cmd, entity);
                cmd.ExecuteNonQuery();

                // The ID is read back from the table through GetMaxID rather than from the insert.
                // SetParametersByEntity binds no ID, so the database assigns it.
                ID= MyHelper.SQLiteHelper.GetMaxID(this.Name);
            }
            catch (Exception)
            {
                
            }
            finally
            {
                Common.MyCommon.FreeDbMem(null, cmd, reader);
            }
            return ID;

        }

        /// <summary>
        /// The condition 1=1 holds for every row, so all settings rows are deleted, including row
        /// 1, which LastSavePath reads.
        /// </summary>
        public void Clear() 
        {
            string where = "1=1";
            this.Delete(where);
        }

        public int Delete(long ID)
        {
            string where = "ID=" + ID.ToString();
            return this.Delete(where);
        }
        /// <summary>
        /// The caller's text follows " where " verbatim, so it must be a bare condition such as
        /// "ID=3". Returns the affected row count, or 0 if the command throws.
        /// </summary>
        public int Delete(string where)
        {
           
            
                SQLiteCommand cmd = null;
                SQLiteDataReader reader = null;
            string strSql = null;
            int rows = 0;
            try
            {
                cmd = MyHelper.SQLiteHelper.GetDBConnection().CreateCommand();
                 strSql = "delete from " + this.Name + " where " + where;
                cmd.CommandText = strSql;
               
                 rows = cmd.ExecuteNonQuery();
            }
            catch (Exception) { }
            finally
            {
                Common.MyCommon.FreeDbMem(null, cmd, reader);
            }
            return rows;
           
        }

        /// <summary>
        /// Returns mEntity without a query when it already holds this ID. Otherwise it reads the
        /// first matching row, caches it and returns it, or returns null when no row matches or the
        /// read fails.
        /// </summary>
        public object Get(long ID)
        {
            string where = "ID=" + ID.ToString();

            DownloadSettingEntity entity = null;

            SQLiteDataReader reader = null;

            if (mEntity != null && mEntity.ID == ID)
            {
                return mEntity;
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
            catch (Exception) { }
            finally
            {
                Common.MyCommon.FreeDbMem(null, null, reader);
            }
            return entity;
        }

        public List<T> GetAll<T>()
        {
            return new List<T>();
        }

        /// <summary>
        /// Returns null when GetReader yields no reader, and an empty list when the table has no
        /// rows. Each entry is a DownloadSettingEntity held as object, and mEntity is not touched.
        /// </summary>
        public List<object> GetAll()
        {
            string where = "1=1";
            DownloadSettingEntity entity = null;
            SQLiteDataReader reader = null;
            List<object> DownloadSettings = null; ;
            try
            {
           
                reader = GetReader(where);

                if (reader != null)
                {
                    DownloadSettings = new List<object>();
                    while (reader.Read())
                    {
                        entity = GetEntityByReader(reader);
                        DownloadSettings.Add(entity);
                    }
                   
                }
            }catch (Exception) { }
            finally
            {
                Common.MyCommon.FreeDbMem(null, null, reader);
            }

            return DownloadSettings;
            
        }

        /// <summary>
        /// Parameter names equal the column names, so the insert built from Fields binds only when
        /// the table's non-ID columns are exactly these seven. Strings bind as AnsiString and flags
        /// as Boolean; ID is never bound here.
        /// </summary>
        private void SetParametersByEntity(SQLiteCommand cmd, DownloadSettingEntity entity)
        {
         
               cmd.Parameters.Add("DownloadTool", DbType.AnsiString).Value = entity.DownloadTool;
               cmd.Parameters.Add("DownloadToolName", DbType.AnsiString).Value = entity.DownloadToolName;
               cmd.Parameters.Add("LastSavePath", DbType.AnsiString).Value = entity.LastSavePath;
               cmd.Parameters.Add("QuietTask", DbType.Boolean).Value = entity.QuietTask;
               cmd.Parameters.Add("UseLastPath", DbType.Boolean).Value = entity.UseLastPath;
               cmd.Parameters.Add("AutoStartTask", DbType.Boolean).Value = entity.AutoStartTask;
               cmd.Parameters.Add("AutoOpenManager", DbType.Boolean).Value = entity.AutoOpenManager;
        }

        /// <summary>
        /// Runs "select * from DownloadSetting where ..." and returns the open reader, or null if
        /// the command throws. The caller must release the reader, as Get and GetAll do.
        /// </summary>
        private  SQLiteDataReader GetReader(string where)
        {

            SQLiteCommand cmd = null;
            SQLiteDataReader reader = null;
            try
            {
                SQLiteConnection conn = MyHelper.SQLiteHelper.GetDBConnection();

                string strSql = "select * from " + this.Name + "  where " + where;
               

                cmd = conn.CreateCommand();
                cmd.CommandText = strSql;
                reader = cmd.ExecuteReader();
            }
            catch (Exception) 
            {
                
            }
            finally
            {
                Common.MyCommon.FreeDbMem(null, cmd, null);
            }

            return reader;
        }

      

        /// <summary>
        /// The direct casts need every column to be non-NULL and to come back from the provider as
        /// exactly long, string or bool. A NULL or a different type throws InvalidCastException,
        /// which Get and GetAll swallow.
        /// </summary>
        private  DownloadSettingEntity GetEntityByReader(SQLiteDataReader reader)
        {

          

            DownloadSettingEntity entity = new DownloadSettingEntity
            {
                ID = (long)reader["ID"],
                DownloadTool = (string)reader["DownloadTool"],
                DownloadToolName = (string)reader["DownloadToolName"],
                LastSavePath = (string)reader["LastSavePath"],
                QuietTask = (bool)reader["QuietTask"],
                UseLastPath = (bool)reader["UseLastPath"],
                AutoStartTask = (bool)reader["AutoStartTask"],
                AutoOpenManager= (bool)reader["AutoOpenManager"]

            };
            return entity;
        }

        /// <summary>
        /// Creates the instance on the first call and returns that same one afterwards, so all
        /// callers share mEntity and Fields.
        /// </summary>
        public static object getInstanceSingle()
        {
            
                if (_Instance == null)
                {
                   _Instance= new DownloadSetting();
                }
            
            return _Instance;
            
        }


        /// <summary>
        /// The getter goes through Get, so it may return the cached row. If row 1 is missing, Get
        /// returns null and reading LastSavePath from it throws NullReferenceException. The
        /// setter's write clears the cache, so the next get reads the database again.
        /// </summary>
        public static string LastSavePath
        {
            get
            {
                DownloadSetting downloadSetting = (DownloadSetting)DownloadSetting.getInstanceSingle();
                long id = 1;
               return  ((DownloadSettingEntity)downloadSetting.Get(id)).LastSavePath;
                 
            }
            set { ((DownloadSetting)DownloadSetting.getInstanceSingle()).Update("LastSavePath", value,System.Data.DbType.AnsiString); }
        }

       
        /// <summary>
        /// Writes all seven setting columns to the row with entity.ID, then caches the entity so a
        /// following Get for that ID skips the database. If the statement throws, the cache keeps
        /// its previous value.
        /// </summary>
        public void Update(object obj)
        {
            DownloadSettingEntity entity = (DownloadSettingEntity)obj;
            SQLiteCommand cmd = null;
            SQLiteDataReader reader = null;

            try
            {

                SQLiteConnection conn = MyHelper.SQLiteHelper.GetDBConnection();
                string strSql = "update " + Name + " set " +
                    " DownloadTool=:DownloadTool," +
                     "DownloadToolName=:DownloadToolName," +
                     "LastSavePath=:LastSavePath," +
                     "QuietTask=:QuietTask," +
                     "UseLastPath=:UseLastPath," +
                      "AutoStartTask=:AutoStartTask," +
                     "AutoOpenManager=:AutoOpenManager" +
                    
                     " where ID=" + entity.ID.ToString();        
                
                    
                cmd = conn.CreateCommand();
                cmd.CommandText = strSql;
                SetParametersByEntity(cmd, entity);
                cmd.ExecuteNonQuery();
                mEntity = entity;
            }
            catch (Exception) { }
            finally
            {
                Common.MyCommon.FreeDbMem(null, cmd, reader);
            }

        }

        /// <summary>
        /// This always targets row ID 1. ColName is used as both the column and the parameter name.
        /// mEntity is cleared after a successful write, so the next Get reads the row again.
        /// </summary>
        public void Update(string ColName, string ColValue, DbType dbType)
        {
            SQLiteCommand cmd = null;

            SQLiteConnection con = null;
            long ID = 1;

            try
            {

                con = MyHelper.SQLiteHelper.GetDBConnection();
                // With ColName "LastSavePath" this gives "update DownloadSetting set
                // LastSavePath=:LastSavePath where ID=1". ColName goes into the SQL text and must
                // be an existing column, while the value travels as a parameter.
                string strSql = "update " + this.Name + " set " + " " + ColName + "=:" + ColName + " where ID=" + ID.ToString();
                cmd = con.CreateCommand();
                cmd.CommandText = strSql;
                cmd.Parameters.Add(ColName, dbType).Value = ColValue;
                cmd.ExecuteNonQuery();
                mEntity = null;

            }
            catch (Exception) { }
            finally
            {

                Common.MyCommon.FreeDbMem(null, cmd, null);
            }

            return;
        }
       
    }
}
