/*
 * Stores search engines in the SQLite table named by Name, through one lazily created instance
 * that implements IDBTable. Inserts and updates build their SQL from the table's column names,
 * which the constructor loads once. Each public field of SearchEnginesEntity is bound as a
 * parameter with the same name. Reads go through GetReader, which left-joins NaviStation for the
 * icon bytes and sorts default engines first, and GetEntityByReader maps each row. The last entity
 * read by ID or written by Update is kept in mEntity, and Get answers from it when the ID matches.
 */
using FerretBrowser.MyHelper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace FerretBrowser.entity
{
    internal class SearchEngines : IDBTable
    {
        /// <summary>
        /// Single-entry cache holding the last entity that Get found or Update saved. GetEntity
        /// returns it, and it is null until one of those calls succeeds.
        /// </summary>
        SearchEnginesEntity mEntity = null;
        private static volatile object _Instance = null;
        private string mName = "SearchEngines";
        /// <summary>
        /// Column names of the table, fetched once in the constructor. Every INSERT and UPDATE
        /// lists exactly these columns, so the column list stays as it was at first use.
        /// </summary>
        List<string> Fields = null;
        private SearchEngines()
        {
            Fields = SQLiteHelper.GetFieldsName(Name);
        }
        ~SearchEngines()
        {
            Fields.Clear();
        }
        /// <summary>
        /// Changing Name points all SQL built afterwards at another table, while Fields keeps the
        /// columns read for the name used at construction.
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

        /// <summary>
        /// 检索数据
        /// </summary>
        /// <returns></returns>
        public object GetEntity()
        {
            return mEntity;
        }
        /// <summary>
        /// 插入一条新的数据
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>返回当前插入数据的ID，失败为-1 </returns>
        public long Add(object obj)
        {
            // The cast sits outside the try, so anything other than a SearchEnginesEntity throws
            // InvalidCastException to the caller.
            SearchEnginesEntity entity = (SearchEnginesEntity)obj;
            SQLiteCommand cmd = null;
            SQLiteDataReader reader = null;
            long ID = -1;
            try
            {
                SQLiteConnection conn = SQLiteHelper.GetDBConnection(false);
                string sql = GetInsertSqlByFieldsName();
                cmd = conn.CreateCommand();
                cmd.CommandText = sql;
                SetParametersByEntity(cmd, entity);
                if (entity.ID == default(long))
                {
                    // A default ID is bound as NULL so the database assigns the row's ID.
                    cmd.Parameters["ID"].Value = DBNull.Value;
                }
                cmd.ExecuteNonQuery();
                // The returned ID is the value SQLiteHelper.GetMaxID reports for the table after
                // the insert. ID stays -1 when any step inside the try throws.
                ID = SQLiteHelper.GetMaxID(Name);
            }
            catch (Exception ex)
            {

            }
            finally
            {
                Common.MyCommon.FreeDbMem(null, cmd, reader);
            }
            return ID;
        }
        /// <summary>
        /// 清空数据
        /// </summary>
        public void Clear()
        {
            // The condition 1=1 is true for every row, so Delete removes them all. The deleted
            // count is discarded.
            String where = "1=1";
            Delete(where);
        }
        private string GetInsertSqlByFieldsName()
        {
            // Example with Fields [ID, title]: str1 is (ID,title) and str2 is (:ID,:title), giving
            // INSERT INTO SearchEngines (ID,title) VALUES (:ID,:title).
            string str1 = "(" + string.Join(",", Fields) + ")";
            string str2 = "(:" + string.Join(",:", Fields) + ")";
            return "INSERT INTO " + Name + " " + str1 + " " + "VALUES" + " " + str2;
        } 
        private string GetUpdateSqlByFieldsName(long ID)
        {
            string whereStr = " where ID=" + ID.ToString();
            string diyStr = "";
            for (int i = 0; i < Fields.Count; i++)
            {
                diyStr += (Fields[i] + "=:" + Fields[i] + ",");
            }
            // Trims the trailing comma, so Fields must hold at least one name. Example with [ID,
            // title] and ID 5: update SearchEngines set  ID=:ID,title=:title where ID=5. The ID
            // column is rewritten with the entity's own ID.
            diyStr = diyStr.Substring(0, diyStr.Length - 1);
            return "update" + " " + Name + " set " + " " + diyStr + whereStr;
        }
        private void SetParametersByEntity(SQLiteCommand cmd, SearchEnginesEntity entity)
        {
            // Every public field becomes a parameter named after that field, typed through
            // SQLiteHelper.GetDbType. The :name placeholders from the SQL builders are filled by
            // name, so the entity's field names must match the column names in Fields.
            System.Reflection.FieldInfo[] fs = typeof(SearchEnginesEntity).GetFields();
            foreach (System.Reflection.FieldInfo f in fs)
            {
                string name = f.Name;
                var value = f.GetValue(entity);
                DbType type = SQLiteHelper.GetDbType(f.FieldType);
                cmd.Parameters.Add(name, type).Value = value;
            }
        }
        /// <summary>
        /// 删除制定条数据
        /// </summary>
        /// <param ID="ID"></param>
        /// <returns>删除数据的条数</returns>
        public int Delete(long ID)
        {
            // Example: ID 7 gives the condition ID=7, so the statement is delete from
            // SearchEngines where ID=7.
            string where = "ID=" + ID.ToString();
            return Delete(where);
        }
        public int Delete(string where)
        {
            SQLiteCommand cmd = null;
            SQLiteDataReader reader = null;
            string sql = null;
            int intResult = 0;
            try
            {
                cmd = SQLiteHelper.GetDBConnection(false).CreateCommand();
                // The condition is inserted exactly as given, so callers must pass a complete SQL
                // expression. The method returns the number of rows removed, and 0 when no row
                // matches or the command throws.
                sql = "delete from" + " " + Name + " " + "where" + " " + where;
                cmd.CommandText = sql;
                intResult = cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {

            }
            finally
            {
                Common.MyCommon.FreeDbMem(null, cmd, reader);
            }
            return intResult;
        }
        /// <summary>
        /// 根据ID获取entity对象
        /// </summary>
        /// <param name="ID"></param>
        /// <returns>entity对象</returns>
        public Object Get(long ID)
        {
            // The column is written as se.ID because GetReader also joins NaviStation, whose key
            // column is ns.ID.
            String where = "se.ID=" + ID.ToString();
            SearchEnginesEntity entity = null;
            SQLiteDataReader reader = null;
            // A cached entity with the same ID is returned without a database query.
            if (this.mEntity != null)
            {
                if (this.mEntity.ID == ID)
                {
                    return this.mEntity;
                }
            }

            try
            {
                reader = GetReader(where);
                if (reader != null)
                {
                    // Only the first matching row is read. When no row matches, null is returned
                    // and the cache keeps its earlier value.
                    if (reader.Read())
                    {
                        entity = GetEntityByReader(reader);
                        this.mEntity = entity;
                    }
                }
            }
            catch (Exception ex)
            {

            }
            finally
            {
                Common.MyCommon.FreeDbMem(null, null, reader);
            }
            return entity;
        }
        /// <summary>
        /// 获取所有记录
        /// </summary>
        /// <returns>entity对象列表</returns>
        public List<T> GetAll<T>()
        {
            return new List<T>();
        }
        public List<Object> GetAll()
        {
            // Returns null when GetReader gives no reader, an empty list when the table has no
            // rows, and otherwise one entity per row with default engines first. If mapping a row
            // throws, the rows read before it are still returned.
            String where = "1=1";
            SearchEnginesEntity entity = null;
            SQLiteDataReader reader = null;
            List<Object> lst = null;
            try
            {
                reader = GetReader(where);
                if (reader != null)
                {
                    lst = new List<Object>();
                    while (reader.Read())
                    {
                        entity = GetEntityByReader(reader);
                        lst.Add(entity);
                    }
                }
            }
            catch (Exception ex)
            {

            }
            finally
            {
                Common.MyCommon.FreeDbMem(null, null, reader);
            }
            return lst;
        }
        /// <summary>
        /// 返回数据读取器
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        SQLiteDataReader GetReader(string where)
        {
            SQLiteCommand cmd = null;
            SQLiteConnection conn = null;
            SQLiteDataReader reader = null;
            try
            {
                conn = SQLiteHelper.GetDBConnection(false);
                // The left join keeps engines that have no matching NaviStation row, and their
                // FavIcon is then NULL. Example for Get(3): select se.*,ns.FavIcon from
                // SearchEngines as se left join  NaviStation as ns on se.IconID=ns.ID where
                // se.ID=3  order by se.IsDefault desc.
                string sql = "select se.*,ns.FavIcon from" + " " + Name + " as se left join " + " NaviStation as ns "+
                    "on se.IconID=ns.ID where" + " " + where + " ";
                // Sorting IsDefault in descending order puts engines flagged as default ahead of
                // the rest.
                sql += " order by se.IsDefault desc";
                cmd = conn.CreateCommand();
                cmd.CommandText = sql;
                reader = cmd.ExecuteReader();
            }
            catch (Exception ex)
            {

            }
            finally
            {
                Common.MyCommon.FreeDbMem(null, cmd, null);
            }

            // Returns null when building or running the query throws. Callers check for null and
            // release the reader in their own finally blocks.
            return reader;
        }
        //根据SQLiteDataReader实例创建实体
        SearchEnginesEntity GetEntityByReader(SQLiteDataReader reader)
        {
            SearchEnginesEntity entity = new SearchEnginesEntity();
            // FavIcon is copied only when the joined icon exists. The other columns are cast
            // directly, so a NULL in title, netaddr, CreateTime, IsDefault or IconID throws, and
            // the caller's catch ends the read.
            if (!(reader["FavIcon"] is DBNull))
            {
                entity.FavIcon = (byte[])reader["FavIcon"];
            }

            entity.ID = (long)reader["ID"];
            entity.title = (string)reader["title"];
            entity.netaddr = (string)reader["netaddr"];
            entity.CreateTime = (DateTime)reader["CreateTime"];
            entity.IsDefault = (Boolean)reader["IsDefault"];
            entity.IconID = (long)reader["IconID"];
            return entity;
        }
        /// <summary>
        /// Creates the instance on the first call and returns that same object afterwards. The
        /// return type is object, so callers must cast it to SearchEngines.
        /// </summary>
        public static Object getInstanceSingle()
        {
            if (_Instance == null)
            {
                _Instance = new SearchEngines();
            }
            return _Instance;
        }

        public void Update(object obj)
        {
            SearchEnginesEntity entity = (SearchEnginesEntity)obj;
            SQLiteCommand cmd = null;
            SQLiteDataReader reader = null;
            try
            {
                SQLiteConnection conn = SQLiteHelper.GetDBConnection(false);
                // Every column in Fields is rewritten from the entity, for the row whose ID
                // matches entity.ID.
                string sql = GetUpdateSqlByFieldsName(entity.ID);
                cmd = conn.CreateCommand();
                cmd.CommandText = sql;
                SetParametersByEntity(cmd, entity);
                cmd.ExecuteNonQuery();
                // This line runs only when the statement ran without throwing, and the cache then
                // holds the object that was passed in.
                mEntity = entity;
            }
            catch (Exception ex)
            {

            }
            finally
            {
                Common.MyCommon.FreeDbMem(null, cmd, reader);
            }         
        }

        public void Update(long ID,bool IsDefault)
        {
            SQLiteCommand cmd = null;
            try
            {
                SQLiteConnection conn = SQLiteHelper.GetDBConnection(false);
                // Changes only this row's IsDefault, and other rows keep their flags. When the
                // cached entity has this ID, it is patched too, so a later Get returns the new
                // value.
                var sql = "update " + Name + " set " + " IsDefault=:IsDefault" + " where ID=" + ID.ToString(); ;
                cmd = conn.CreateCommand();
                cmd.CommandText = sql;
                cmd.Parameters.Add("IsDefault", DbType.Boolean).Value = IsDefault;
                cmd.ExecuteNonQuery();
                if (mEntity != null)
                {
                    if (mEntity.ID == ID)
                    {
                        mEntity.IsDefault = IsDefault;
                    }
                }            
            }
            catch (Exception ex)
            {
                                
            }
            finally
            {
                Common.MyCommon.FreeDbMem(null, cmd, null);
            }
        }
    }
}
