/*
 * Keeps the navigation-station sites (domain, favicon bytes, sort order, creation time, error text
 * and code) in the NaviStation table and maps rows to NaviStationEntity by reflection, matching
 * public field names to column names. Instance methods are mostly reached through a lazily built
 * shared instance, which also caches the last entity read by Get. Delete, the column updates and
 * SaveFavIcon clear that cache, and Update(object) replaces it. Static helpers look rows up by
 * domain: getIconID finds the most specific stored domain for a host, and SaveFavIcon either
 * updates that row's icon or inserts a new row for the normalized domain. Readers are returned
 * open and freed by the caller after mapping.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using FerretBrowser.Common;
using System.Data.SQLite;
using FerretBrowser.Main;
using FerretBrowser.MyHelper;
using System.Data;

namespace FerretBrowser.entity
{
    public class NaviStation:IDBTable
    {
        /// <summary>
        /// One-entry cache keyed by ID.
        /// </summary>
        private NaviStationEntity mEntity = null;
        /// <summary>
        /// Built lazily by getInstanceSingle; the constructor is public, so other instances can
        /// also exist, each with its own cache.
        /// </summary>
        private static volatile object _Instance;
        private List<string> Fields;
        private string mName = "NaviStation";

        public NaviStation()
        {
            // The column list for the generated SQL comes from SQLiteHelper.GetFieldsName when the
            // object is constructed.
            Fields = SQLiteHelper.GetFieldsName(this.Name);
        }
        ~NaviStation()
        {
            Fields.Clear();
        }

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
        ///根据属性名称和值得集合得到insert语句
        /// </summary>
        /// <returns></returns>
        private string GetInsertSqlByFieldsName()
        {
            // Example: Fields [domain, SortNo] gives "INSERT INTO NaviStation (domain,SortNo)
            // VALUES (:domain,:SortNo)".
            string collen = " (" + string.Join(",", Fields) + ")";
            string vallen = " (:" + string.Join(",:", Fields) + ")";
            string sql = "INSERT INTO " + this.Name + collen + " VALUES " + vallen + "";

            return sql;
        }
        /// <summary>
        /// 根据属性名称和值得集合得到更新语句
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        private string GetUpdateSqlByFieldsName(long ID)
        {
            // Example: ID 4 with Fields [domain, FavIcon] gives "update NaviStation set
            // domain=:domain,FavIcon=:FavIcon where ID=4"; an empty Fields list makes the
            // Substring below throw.
            string condsql=" where ID="+ID.ToString();
            string updateLen = "";
            for (int i = 0; i < Fields.Count; i++)
            {
                updateLen = updateLen + Fields[i] + "=:" + Fields[i] + ",";
            }
            updateLen = updateLen.Substring(0, updateLen.Length - 1);

            string sql = "update " + Name + " set  " + updateLen + condsql;
            return sql;
        }
        /// <summary>
        /// 根据实体设置参数
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="entity"></param>
        private void SetParametersByEntity(SQLiteCommand cmd, NaviStationEntity entity)
        {
            // GetFields returns public fields only, so entity properties are never bound; each
            // field except ID becomes a parameter named after it, so field names must match the
            // column placeholders.
            System.Reflection.FieldInfo[] fs = typeof(NaviStationEntity).GetFields();
            foreach (System.Reflection.FieldInfo f in fs)
            {
                string colName = f.Name;
                if (colName == "ID")
                {
                    continue;
                }
                object val = f.GetValue(entity);
                // The DbType comes from the field's .NET type through SQLiteHelper.GetDbType.
                DbType dbtype = SQLiteHelper.GetDbType(f.FieldType);
                cmd.Parameters.Add(colName, dbtype).Value = val;
            }
        }
        /// <summary>
        /// 根据读取器返回实体
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private NaviStationEntity GetEntityByReader(SQLiteDataReader reader)
        {
            NaviStationEntity entity = new NaviStationEntity();
            Type t = typeof(NaviStationEntity);
            // Each result column is copied into the public field of the same name; columns with no
            // such field are ignored, and DBNull values leave the field at its default.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                string colName = reader.GetName(i);

                System.Reflection.FieldInfo f = t.GetField(colName);
                if (f != null&&!(reader[colName] is System.DBNull))
                {
                    // SetValue needs the provider's value to fit the field type, or it throws
                    // ArgumentException.
                    f.SetValue(entity, reader[colName]);
                }

            }
            return entity;
        }
        public object GetEntity()
        {
            return mEntity;
        }
        /// <summary>
        /// 新增实体
        /// </summary>
        /// <param name="obj"></param>
        public long Add(object obj)
        {
            // Insertion goes through SQLiteHelper.AddEntity, and its returned ID is passed
            // straight back.
            return SQLiteHelper.AddEntity<NaviStationEntity>((NaviStationEntity)obj);
        }

        /// <summary>
        /// 清理数据
        /// </summary>
        public void Clear()
        {
            string condsql = " where 1=1";
            Delete(condsql);
        }
        /// <summary>
        /// 根据ID删除相应信息
        /// </summary>
        /// <param name="ID"></param>
        public int Delete(long ID)
        {
            string condsql = " where ID=" + ID.ToString() + "";
            return Delete(condsql);
        }
        /// <summary>
        /// 删除IDs范围内的数据
        /// </summary>
        /// <param name="IDs"></param>
        /// <returns></returns>
        public int Delete(long[] IDs)
        {
            string condsql = " where ID in(" + string.Join(",", IDs) + ")";
            return Delete(condsql);
        }
        /// <summary>
        /// 根据条件删除数据
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public int Delete(string where)
        {
            SQLiteCommand cmd = null;
            SQLiteDataReader reader = null;
            string updatesql = null;
            int i = 0;
            // Cleared first because the deleted rows may include the cached one.
            mEntity = null;
            try
            {
                cmd = SQLiteHelper.GetDBConnection().CreateCommand();
                updatesql = "delete from " + this.Name + where;
                cmd.CommandText = updatesql;
                i = cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
            }
            finally
            {
                MyCommon.FreeDbMem(null, cmd, reader);
            }
            return i;
        }
        /// <summary>
        /// getIconID returns -1 when no stored domain matches.
        /// </summary>
        public static bool IsExist(string domain)
        {
            long iconID = getIconID(domain);
            return !(iconID == -1);
        }
        /// <summary>
        /// 根据ID得到一条实体信息
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public object Get(long ID)
        {
            string condsql = " where a.ID=" + ID + "";
            NaviStationEntity entity = null;
            SQLiteDataReader reader = null;

            // A cache hit returns without a query; Get and Update(object) both fill the cache.
            if (mEntity != null && mEntity.ID == ID)
            {
                return mEntity;
            }
            try
            {
                reader = GetReader(condsql, null, null ,null);
                if (reader != null && reader.Read())
                {
                    entity = GetEntityByReader(reader);

                    mEntity = entity;
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                MyCommon.FreeDbMem(null,null, reader);
            }
            return entity;
        }
        public Hashtable Gets(List<long> ids)
        {
            Hashtable hashtable = new Hashtable();
            NaviStationEntity entity = null;
            // A null or empty list returns an empty table without a query.
            if (ids != null&&ids.Count>0)
            {
                // Example: ids [2, 9] give " where a.ID in(2,9) ".
                string sIDs = string.Join(",", ids.ToArray());

                string condsql = " where a.ID in("+sIDs+") ";
                SQLiteDataReader reader = null;
                try
                {
                    reader = GetReader(condsql, null, null, null);
                    while (reader != null && reader.Read())
                    {
                        entity = GetEntityByReader(reader);
                        try
                        {
                            // Hashtable.Add throws on a key already present; the inner catch skips
                            // that row and the loop goes on.
                            hashtable.Add(entity.ID, entity);
                        }catch(Exception ex){

                        }
                    }
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    MyCommon.FreeDbMem(null, null, reader);
                }
            }
            return hashtable;
        }
        /// <summary>
        /// 得到所有数据
        /// </summary>
        public List<T> GetAll<T>()
        {
            string condsql = " where 1=1 ";
            // Newest rows come first by Createtime, and SQLiteHelper.GetAllEntitysByReader does
            // the mapping to T.
            string ordersql = "  order by a.Createtime desc  ";
            SQLiteDataReader reader = null;
            reader = GetReader(condsql, ordersql, null,null);
            List<T> Entitys = SQLiteHelper.GetAllEntitysByReader<T>(reader);
            MyCommon.FreeDbMem(null, null, reader);
            return Entitys;
        }
        private List<NaviStationEntity> GetList(SQLiteDataReader reader)
        {
            // Returns null rather than an empty list when reader is null.
            List<NaviStationEntity> Entitys = null;
            NaviStationEntity entity = null;
            if (reader != null)
            {
                Entitys = new List<NaviStationEntity>();
                while (reader.Read())
                {
                    entity =SQLiteHelper.GetEntityByReader<NaviStationEntity>(reader);
                    Entitys.Add(entity);
                }
            }

            return Entitys;
        }
        /// <summary>
        /// 根据条件返回读取器
        /// </summary>
        /// <param name="where">条件语句</param>
        /// <param name="order">排序语句</param>
        /// <param name="limit">数量限制</param>
        /// <returns></returns>
        private SQLiteDataReader GetReader(string where, string order,string limit,SQLiteParameter p)
        {
            SQLiteCommand cmd = null;
            SQLiteConnection db = null;
            SQLiteDataReader reader = null;
            try
            {
                db = SQLiteHelper.GetDBConnection();
                // The parts are joined as given, so each needs its own leading space; a null part
                // adds nothing.
                string selectsql = "select a.* from " + Name + " as a  " + where + order+limit;
                cmd = db.CreateCommand();
                cmd.CommandText = selectsql;
                if (p!= null)
                {
                    cmd.Parameters.Add(p);
                }
                reader = cmd.ExecuteReader();
            }
            catch (Exception ex)
            {
                
            }
            finally
            {
                // Only the command is released; the open reader goes back to the caller, which
                // frees it.
                MyCommon.FreeDbMem(null, cmd,null);
            }
            return reader;
        }
        private void GetFieldsName()
        {
            // Empties the current list, then replaces it with a new one from the helper.
            Fields.Clear();
            Fields = SQLiteHelper.GetFieldsName(this.Name);
        }
        public static object getInstanceSingle()
        {
            if (_Instance == null)
            {
                // Later calls return this same object.
                _Instance = new NaviStation();
            }
            return _Instance;
        }
        /// <summary>
        /// 更新实体
        /// </summary>
        /// <param name="obj"></param>
        public void Update(object obj)
        {
            NaviStationEntity entity = (NaviStationEntity)obj;
            SQLiteCommand cmd = null;

            SQLiteDataReader reader = null;
            try
            {
                SQLiteConnection db = SQLiteHelper.GetDBConnection();
                // The statement targets entity.ID and overwrites every column in Fields from the
                // entity's fields.
                string sql = GetUpdateSqlByFieldsName(entity.ID);
                cmd = db.CreateCommand();
                cmd.CommandText = sql;
                SetParametersByEntity(cmd, entity);
                cmd.ExecuteNonQuery();
                // Reached only when the update did not throw, so the cache holds what was written.
                mEntity = entity;
            }
            catch (Exception ex)
            {
            }
            finally
            {
                MyCommon.FreeDbMem(null, cmd, reader);
            }
        }
        /// <summary>
        /// 更新某个字段的信息
        /// </summary>
        /// <param name="ColName"></param>
        /// <param name="ColValue"></param>
        public void Update(string ColName, string ColValue, DbType dbType, long ID)
        {
            long[] IDs = { ID };
            Update(ColName, ColValue, dbType, IDs);
        }
        public void Update(string ColName, string ColValue, DbType dbType, long[] IDs)
        {
            // Cleared because the cached entity may be one of the changed rows.
            mEntity = null;
            SQLiteHelper.UpdateCol(Name,ColName,ColValue,dbType,IDs);
        }

        public static List<NaviStationEntity> getEntitys(int count, string input)
        {
            SQLiteDataReader reader = null;
            List<NaviStationEntity> ls = new List<NaviStationEntity>();

            if (input.StartsWith("www."))
            {
                input = input.Substring("www.".Length);
            }
            // The input is bound as a parameter and wrapped in % on both sides by SQL
            // concatenation, so any stored domain containing it matches.
            string where = " where domain like '%'||:input||'%' ";
            SQLiteParameter p = new SQLiteParameter("input", DbType.AnsiString);
            p.Value = input;
            string order = "  order by SortNo ";
            // count is an int, so only a number reaches the limit clause.
            string limit = " limit  "+count.ToString()+" ";

            if (input.StartsWith("www."))
            {
                input = input.Substring("www.".Length);
            }
            reader = SQLiteHelper.GetReader("NaviStation", where, order, limit,false,p);
            // ls keeps its empty list when no reader was created.
            if (reader != null)
            {
                ls = SQLiteHelper.GetAllEntitysByReader<NaviStationEntity>(reader);
            }
            SQLiteHelper.FreeDbMem(null, null, reader);
            return ls;
        }
        public static List<string> TopSortNo(int count)
        {
            SQLiteDataReader reader = null;
            List<string> ls = new List<string>();

            // Returns the domains of the first count rows by SortNo; a null domain becomes "".
            reader = SQLiteHelper.GetReader("select domain from NaviStation order by SortNo limit " + count.ToString() + "");
            while (reader.Read())
            {
                string domain = reader["domain"]?.ToString() ?? "";
                ls.Add(domain);
            }
            SQLiteHelper.FreeDbMem(null, null, reader);
            return ls;
        }
      

        /// <summary>
        /// 根据域名得到图标ID
        /// </summary>
        /// <param name="domain"></param>
        /// <returns></returns>
        public static long getIconID(string domain)
        {
            SQLiteDataReader reader = null;
            long ID = -1;
            // A stored domain matches when the host equals it under LIKE or ends with "." plus it,
            // so a stored "host.tld" matches both "host.tld" and "m.host.tld". Ordering by length
            // picks the longest, most specific match. SQLite's LIKE ignores ASCII case and treats
            // % and _ in stored domains as wildcards.
            string sql = "select ID from  NaviStation where (:domain like domain or :domain like '%.'||domain) order by length(domain) desc limit 1";
            SQLiteParameter p=new SQLiteParameter("domain",DbType.AnsiString);
            p.Value=domain;

            reader = SQLiteHelper.GetReader(sql,p);
            if (reader.Read()) {
                // ID stays -1 when no row matches.
                ID =(long)reader["ID"];
            }
            SQLiteHelper.FreeDbMem(null, null, reader);
            return ID;
        }

        public static Dictionary<long,string> NoImageItem() 
        {
            SQLiteDataReader reader = null;
            List<string> ls = new List<string>();
            Dictionary<long,string> ds = new Dictionary<long,string>();

            // Collects the rows still lacking a favicon, in SortNo order, as ID to domain.
            reader = SQLiteHelper.GetReader("select ID,domain from NaviStation  where FavIcon is null order by SortNo ");
            while (reader.Read())
            {
                string domain = reader["domain"]?.ToString() ?? "";
                ds.Add((long)reader["ID"], domain);
            }
            SQLiteHelper.FreeDbMem(null, null, reader);
            return ds;
        }

        /// <summary>
        /// 保存Icon
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="img"></param>
        public static void SaveFavIcon(long ID,byte[] img)
        {
            long[] IDs = { ID };
            // The method is static, so the cache can only be cleared when the shared instance
            // already exists.
            if (_Instance != null)
            {
                ((NaviStation)_Instance).mEntity = null;
            }
            // Writes the bytes through SQLiteHelper.UpdateCol with DbType.Binary.
            SQLiteHelper.UpdateCol("NaviStation","FavIcon",img,DbType.Binary,IDs);
        }


        public static long SaveFavIcon(long IconID, string domain, byte[] img)
        {
            // A negative IconID means the caller has no ID yet, so the domain is looked up first.
            if (IconID < 0)
            {
                IconID = getIconID(domain);
            }
            if (IconID >= 0)
            {
                UpdateFavIcon(IconID, img);
            }
            else
            {
                domain = domain.ToLower();
                domain = MyCommon.DelPrefix(domain, "www.");
                IconID = SaveNewFavIcon(domain, img);
            }
            return IconID;
        }
        private static long SaveNewFavIcon(string domain, byte[] img)
        {
            // The normalized domain is looked up again, and a row is inserted only when this
            // yields 0 or less; otherwise the found ID is returned.
            long IconID = getIconID(domain);
            if (IconID <= 0)
            {
                NaviStationEntity entity = new NaviStationEntity();
                entity.domain = domain;
                entity.FavIcon = img;
                entity.CreateTime = DateTime.Now;
                // The ID returned by Add, which comes from SQLiteHelper.AddEntity, becomes the
                // result.
                IconID = ((NaviStation)NaviStation.getInstanceSingle()).Add(entity);
                entity = null;
            }
            return IconID;
        }

        private static void UpdateFavIcon(long IconID,byte[] img)
        {
            NaviStation.SaveFavIcon(IconID, img);
        }
        /// <summary>
        /// 检查域名是否存在
        /// </summary>
        /// <param name="domain"></param>
        /// <returns></returns>
        private static bool Exist(string domain)
        {
            long iconID = NaviStation.getIconID(domain);
            // Only a positive ID counts as present here.
            return iconID >0 ? true : false;
        }

        public static void SaveErrorCode(long ID,int ErrorCode,string Error)
        {
            SQLiteCommand cmd = null;
            List<string> ls = new List<string>();
            try
            {
                // ErrorCode is an int written into the text, while Error and ID are bound as
                // parameters.
                string sql = "update  NaviStation set Error=:Error, ErrorCode="+ErrorCode.ToString()+"  where ID=:ID";
                cmd = SQLiteHelper.GetDBConnection().CreateCommand();
                cmd.CommandText = sql;
                cmd.Parameters.Add("ID", DbType.Int64).Value = ID;
                cmd.Parameters.Add("Error", DbType.AnsiString).Value = Error;

                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // On failure the method returns without reporting anything; the finally block
                // still disposes the command.
                return;
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
            return ;


        }

        /// <summary>
        /// Adds through the shared instance's Add, and the new ID is not returned.
        /// </summary>
        public static void AddItem(NaviStationEntity nse)
        {
            ((NaviStation)NaviStation.getInstanceSingle()).Add(nse);
        }
    }
}
