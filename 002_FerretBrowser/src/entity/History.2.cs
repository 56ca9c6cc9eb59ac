/*
 * Records browser history in a SQLite table and reads it back for lists, title and time search,
 * paging, visited days and address-bar suggestions. New visits are added in the background, either
 * through the shared History instance or through LxDbContext. Reads join NaviStation on IconID to
 * fetch each row's favicon. Rows are mapped onto HistoryEntity public fields by column name
 * through reflection. A one-entity cache in mEntity is filled by Get and Update(object) and lets
 * Get skip the query for a repeated ID. The Delete overloads build a " where ..." clause and pass
 * it to Delete(string, Parameter).
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using ADODB;
using FerretBrowser.Common;
using FerretBrowser.LxModals;
using FerretBrowser.MyHelper;
using Helper;

namespace FerretBrowser.entity
{
    public class FieldItem
    {
        public object Value;
        public DbType type;
    }

    /// <summary>
    /// Input for GetAll(searchParam). startTime and endTime are compared with CreateTime as Unix
    /// seconds, and a maxResults of 0 or less means no limit.
    /// </summary>
    public class searchParam
    {
        public string text;
        public long endTime;
        public long startTime;
        public long maxResults;
    }

    internal class History : IDBTable
    {
        /// <summary>
        /// Single cached row, matched by ID in Get.
        /// </summary>
        private HistoryEntity mEntity;
        private List<string> Fields;
        private string mName = "History";

        /// <summary>
        /// Fields is read from the table's columns and supplies the SET list in
        /// GetUpdateSqlByFieldsName.
        /// </summary>
        private History()
        {
            Fields = SQLiteHelper.GetFieldsName(Name);
        }

        ~History()
        {
            Fields.Clear();
        }

        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        #region setter

        /// <summary>
        /// Starts a new thread for each call and returns at once, so the caller neither waits for
        /// the insert nor sees the new ID. CreateTime is taken when the thread runs, and the "N"
        /// format gives 32 hex digits without hyphens.
        /// </summary>
        public static void AddHistory(string title, string url, long IconID)
        {
            var thd = new Thread(() =>
            {
                var h = new HistoryEntity();
                h.Title = title;
                h.NetAddr = url;
                h.CreateTime = DateTime.Now;
                h.IconID = IconID;
                h.Guid = Guid.NewGuid().ToString("N");
                var histDb = (History)getInstanceSingle();
                histDb.Add(h);
            });

            thd.Start();
        }

        /// <summary>
        /// Saves through LxDbContext instead of the shared instance. Any exception from Add or
        /// SaveChanges is caught inside the task, and the context is disposed when the block ends.
        /// </summary>
        public static void AddHistoryEx(string title, string url, long IconID)
        {
            var thd = Task.Factory.StartNew(() =>
            {
                using (var cnn = new LxDbContext())
                {
                    try
                    {
                        var h = new LxModals.History();
                        h.Title = title;
                        h.NetAddr = url;
                        h.CreateTime = DateTime.Now;
                        h.IconID = IconID;
                        h.Guid = Guid.NewGuid().ToString("N");
                        cnn.History.Add(h);
                        cnn.SaveChanges();
                    }
                    catch (Exception ex)
                    {
                    }
                }
            });
        }
        #endregion

        private string GetInsertSqlByFieldsName()
        {
            var fieldString = " (" + string.Join(",", Fields) + ")";
            var ValueString = " (:" + string.Join(",:", Fields) + ")";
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
        /// Binds one parameter for each public HistoryEntity field except ID, named exactly as the
        /// field, with the DbType chosen by SQLiteHelper.GetDbType from the field type. A field
        /// Title becomes the value for ":Title", so the update text built from Fields needs column
        /// names equal to these field names.
        /// </summary>
        private void SetParametersByEntity(SQLiteCommand cmd, HistoryEntity entity)
        {
            var en_type = typeof(HistoryEntity);
            var fieldInfos = en_type.GetFields();
            foreach (FieldInfo fd in fieldInfos)
            {
                var fieldName = fd.Name;
                if (fieldName == "ID") continue;
                var val = fd.GetValue(entity);
                var dbType = SQLiteHelper.GetDbType(fd.FieldType);
                cmd.Parameters.Add(fieldName, dbType).Value = val;
            }
        }

        public object GetEntity()
        {
            return mEntity;
        }

        public long Add(object obj)
        {
            return SQLiteHelper.AddEntity((HistoryEntity)obj);            
        }

        /// <summary>
        /// This Delete expects the where keyword in its text, so " where 1=1" removes every row.
        /// </summary>
        public void Clear()
        {
            var where = " where 1=1";
            Delete(where);
        }

        public int Delete(long ID)
        {
            var where = " where ID=" + ID;
            return Delete(where);
        }

        /// <summary>
        /// For [3, 7] this builds " where ID in(3,7)".
        /// </summary>
        public int Delete(long[] IDs)
        {
            var where = " where ID in(" + string.Join(",", IDs) + ")";
            return Delete(where);
        }

        /// <summary>
        /// A null or empty array returns 0 without running a statement. Each string is turned into
        /// a number with ToLong before the array overload runs.
        /// </summary>
        public int Delete(string[] IDs)
        {
            if (IDs != null && IDs.Length > 0)
            {
                var aryLong = new long[IDs.Length];
                for (var i = 0; i < IDs.Length; i++)
                {
                    aryLong[i] = IDs[i].ToLong();
                }

                return Delete(aryLong);
            }
            return 0;
        }

        /// <summary>
        /// The where text is appended straight after the table name, so it must start with a space
        /// and "where". When p is given, it is added for a placeholder in that text. Returns the
        /// rows deleted, or 0 when the command throws.
        /// </summary>
        public int Delete(string where, Parameter p = null)
        {
            SQLiteCommand cmd = null;
            SQLiteDataReader reader = null;
            String sql = null;
            var result = 0;
            try
            {
                cmd = SQLiteHelper.GetDBConnection().CreateCommand();

                sql = "delete from " + Name + where;
                if (p != null)
                {
                    cmd.Parameters.Add(p);
                }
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

        public HistoryEntity GetEntity(string id)
        {
            return (HistoryEntity)Get(id.ToLong());
        }

        /// <summary>
        /// Uses alias a because GetReader names History "a" in its join. Returns null when no row
        /// matches or the read fails.
        /// </summary>
        public object Get(long ID)
        {
            var where = " where a.ID=" + ID;
            HistoryEntity entity = null;
            SQLiteDataReader reader = null;
            if (mEntity != null)
            {
                if (mEntity.ID == ID) return mEntity;
            }

            try
            {
                reader = GetReader(where, null, null);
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
        /// <summary>
        /// get
        /// 获取历史记录用于当地址框输入时的联想菜单
        /// </summary>
        public static List<HistoryEntity> getEntitys(int count, string input)
        {
            SQLiteDataReader reader = null;
            var retLst = new List<HistoryEntity>();
            if (input.StartsWith("www."))
            {
                input = input.Substring("www.".Length);
            }
            var where = " where a.NetAddr like '%' || @input || '%' ";
            var order = "  order by a.Createtime desc  ";
            var limit = " limit  " + count + " ";
            var pr = new SQLiteParameter("@input", DbType.String);
            pr.Value = input;
            // DISTINCT covers all four selected columns, so one address saved with two titles
            // gives two suggestions. The limit of count rows applies after ordering newest first.
            reader = SQLiteHelper.GetReader("select distinct a.NetAddr,a.Title,a.IconID,b.FavIcon from History as a  left join  NaviStation as b  on a.IconID=b.ID   " + where + order + limit, pr);
            if (reader != null)
            {
                retLst = SQLiteHelper.GetAllEntitysByReader<HistoryEntity>(reader);
            }
            SQLiteHelper.FreeDbMem(null, null, reader);
            return retLst;
        }

        /// <summary>
        /// Returns up to count addresses, most recent visits first.
        /// </summary>
        public static List<string> getMostNews(int count)
        {
            SQLiteDataReader reader = null;
            var retLst = new List<string>();
            var where = " where 1=1 ";
            var order = "  order by Createtime desc  ";
            var limit = " limit  " + count + " ";
            reader = SQLiteHelper.GetReader("select distinct NetAddr from  History " + where + order + limit, null);
            if (reader != null)
            {
                while (reader.Read())
                {
                    var netAddr = reader["NetAddr"].ToString();
                    retLst.Add(netAddr);
                }
            }
            SQLiteHelper.FreeDbMem(null, null, reader);
            return retLst;
        }

        /// <summary>
        /// Returns null, not an empty list, when nothing matches or the read fails. Each object is
        /// cast to T, so T must be HistoryEntity or a type it derives from.
        /// </summary>
        public List<T> GetAll<T>(string searchTitle = null)
        {
            List<T> retLst = null;
            var result = GetAll(searchTitle);
            if (result != null && result.Count > 0)
            {
                retLst = new List<T>();
                foreach (var obj in result)
                {
                    retLst.Add((T)obj);
                }
            }
            return retLst;
        }

        public List<T> GetAll<T>()
        {
            return GetAll<T>((string)null);
        }

        /// <summary>
        /// A null param reads every row with no title or time filter and no limit.
        /// </summary>
        public List<object> GetAll(searchParam param = null)
        {
            if (param != null)
            {
                return GetAll(param.text, param.startTime, param.endTime, param.maxResults);
            }
            return GetAll(null, 0, 0, 0);
        }

        public List<object> GetAll(string searchTitle = null, long startTime = 0, long endTime = 0, long maxResults = 0)
        {
            string limit = maxResults > 0 ? " limit " + maxResults + " " : null;
            var where = " where 1=1 ";
            var order = "  order by a.Createtime desc  ";
            SQLiteParameter pr = null;
            // The single ? in instr is filled by pr. SQLite's instr is case-sensitive, so only
            // titles containing the trimmed text with the same case are kept.
            if (searchTitle.CheckIfValid())
            {
                where += " and  instr(a.Title,?)>0 ";
                pr = new SQLiteParameter("Title", DbType.String);
                pr.Value = searchTitle?.Trim();
            }
            // strftime('%s', ...) turns CreateTime into Unix seconds. Both bounds are used as
            // given, so startTime 1000 with endTime 0 tests "between 1000 and 0", which no row
            // meets.
            if (startTime > 0 || endTime > 0)
            {
                where = where + " and cast(strftime('%s',a.CreateTime) as INTEGER)  Between " + startTime + " and  " +
                        endTime + " ";
            };
            HistoryEntity entity = null;
            SQLiteDataReader reader = null;
            List<object> retLst = null;
            try
            {
                reader = GetReader(where, order, limit, pr);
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
        /// get
        /// 获取访问记录的天数(去重)
        /// </summary>
        public List<string> getVisitedDays()
        {
            // date() gives each CreateTime as a "YYYY-MM-DD" string, DISTINCT keeps one per day,
            // and the list is ascending. There is no try here, so a failing query throws to the
            // caller.
            SQLiteDataReader reader = null;
            var retLst = new List<string>();
            var cn = SQLiteHelper.GetDBConnection();
            var sql = "select distinct date(CreateTime) as days from " + Name + " order by days";
            var cmd = cn.CreateCommand();
            cmd.CommandText = sql;
            reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                retLst.Add(reader["days"].ToString());
            }

            return retLst;
        }

        /// <summary>
        /// Pass the smallest ID currently shown to get the next 100 rows with lower IDs, newest
        /// first. Returns null if GetReader fails.
        /// </summary>
        public List<object> GetNextPage(long MinID)
        {
            var where = " where a.ID<" + MinID;
            var order = "  order by a.Createtime desc  ";
            var limit = " limit 100 ";
            HistoryEntity entity = null;
            SQLiteDataReader reader = null;
            List<object> retLst = null;

            reader = GetReader(where, order, limit);
            if (reader != null)
            {
                retLst = new List<object>();
                while (reader.Read())
                {
                    entity = GetEntityByReader(reader);
                    retLst.Add(entity);
                }
            }

            MyCommon.FreeDbMem(null, null, reader);
            return retLst;
        }

        /// <summary>
        /// Reads up to 100 rows with IDs above MaxID, oldest first, and inserts each at index 0 so
        /// the list comes back newest first like GetNextPage. For example, IDs read as 5, 6, 7 end
        /// up as [7, 6, 5].
        /// </summary>
        public List<object> GetPrePage(long MaxID)
        {
            var where = " where a.ID>" + MaxID;
            var order = "  order by a.Createtime  ";
            var limit = " limit 100 ";
            HistoryEntity entity = null;
            SQLiteDataReader reader = null;
            List<object> retLst = null;
            reader = GetReader(where, order, limit);
            if (reader != null)
            {
                retLst = new List<object>();
                while (reader.Read())
                {
                    entity = GetEntityByReader(reader);
                    retLst.Insert(0, entity);
                }
            }

            MyCommon.FreeDbMem(null, null, reader);
            return retLst;
        }

        /// <summary>
        /// The where, order and limit parts are appended as given, each with its own leading space,
        /// and a null part adds nothing. Returns the open reader, or null if the command throws.
        /// The caller frees the reader.
        /// </summary>
        private SQLiteDataReader GetReader(string where, string order, string limit, SQLiteParameter p = null)
        {
            SQLiteCommand cmd = null;
            SQLiteConnection cn = null;
            SQLiteDataReader reader = null;
            try
            {
                cn = SQLiteHelper.GetDBConnection();
                var sql = "select a.*,b.favicon from " + Name + " as a  left join  NaviStation as b  on a.IconID=b.ID   " +
                          where + order + limit;
                cmd = cn.CreateCommand();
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

        #region 

        private void GetFieldsName()
        {
            Fields.Clear();

            Fields = SQLiteHelper.GetFieldsName(Name);
        }

        /// <summary>
        /// Sets each HistoryEntity public field whose name equals a column name, with case
        /// counting. Columns with no such field are skipped, and NULL values leave the field at its
        /// default. SetValue throws if a column's value type does not fit the field.
        /// </summary>
        private HistoryEntity GetEntityByReader(SQLiteDataReader reader)
        {
            var en_type = typeof(HistoryEntity);
            var res = new HistoryEntity();

            for (var i = 0; i < reader.FieldCount; i++)
            {
                var k = reader.GetName(i);
                var field = en_type.GetField(k);
                if (field != null)
                {
                    if (!(reader[k] is DBNull))
                    {
                        field.SetValue(res, reader[k]);
                    }
                }
            }
            return res;
        }
        #endregion

        #region 单例

        /// <summary>
        /// Set on the first getInstanceSingle call. The constructor is private, so that call is the
        /// only way to get an instance.
        /// </summary>
        private static volatile object _Instance;


        public static object getInstanceSingle()
        {
            if (_Instance == null)
            {
                _Instance = new History();
            }

            return _Instance;
        }

        #endregion
        /// <summary>
        /// Sets every column in Fields for the row whose ID is entity.ID, using values bound by
        /// SetParametersByEntity, then caches the entity for Get.
        /// </summary>
        public void Update(object obj)
        {
            var entity = (HistoryEntity)obj;

            SQLiteCommand cmd = null;
            SQLiteConnection cn = null;
            SQLiteDataReader reader = null;
            try
            {
                cn = SQLiteHelper.GetDBConnection();
                var sql = GetUpdateSqlByFieldsName(entity.ID);
                cmd = cn.CreateCommand();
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

        /// <summary>
        /// Always targets row ID 1, with ColName as both the column and the parameter name. mEntity
        /// is left unchanged.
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
