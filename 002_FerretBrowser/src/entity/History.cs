/*
 * Stores and queries browsing history in the History SQLite table through one shared instance from
 * getInstanceSingle. New visits are recorded off the calling thread, either on a fresh Thread
 * through SQLiteHelper.AddEntity or on a Task through LxDbContext. Reads go through GetReader,
 * which left-joins NaviStation on IconID to add its favicon, and through GetEntityByReader, which
 * copies each column into the HistoryEntity public field of the same name by reflection. Update
 * binds its parameters from those same public fields. Get caches the last entity read or written
 * in mEntity, and the static search helpers use SQLiteHelper's reader directly.
 */
using FerretBrowser.LxModals;
using FerretBrowser.MyHelper;
using Helper;
using System;
using System.Data;
using System.Data.SQLite;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Reflection;
using System.Threading;

namespace FerretBrowser.entity
{
    
  class History:IDBTable
    {
        /// <summary>
        /// Last entity read by Get or written by Update(object); Get returns it without a query
        /// when the ID matches.
        /// </summary>
        private HistoryEntity mEntity;
        private string mName = "History";
        private static volatile  object _Instance = null;
        private List<string> Fields;

        private History()
        {
            Fields = MyHelper.SQLiteHelper.GetFieldsName(Name);
        }

        ~History()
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
        /// Starts a new Thread for each call and returns at once. The ID returned by Add is
        /// discarded, so callers cannot tell when or whether the row was written.
        /// </summary>
        public static void AddHistory(string title, string url,long IconID)
        {

            Thread thread = new Thread(new ThreadStart(() =>
            {
                HistoryEntity entity = new HistoryEntity();

                entity.Title = title;
                entity.NetAddr = url;
                entity.CreateTime = DateTime.Now;
                entity.IconID = IconID;
                // Format "N" gives the GUID as 32 hex digits with no hyphens.
                entity.Guid = Guid.NewGuid().ToString("N");
                ((History)History.getInstanceSingle()).Add(entity);

            }));
            thread.Start();   
            
         

        }

        /// <summary>
        /// Records the same fields as AddHistory, but queues the work as a Task and saves it
        /// through LxDbContext. Any exception during the save is caught and dropped, and the using
        /// block disposes the context either way.
        /// </summary>
        public static void AddHistoryEx(string title, string url, long IconID)
        {

            Task.Factory.StartNew(() =>
            {

                using (LxDbContext context = new LxDbContext())
                {
                    try
                    {

                        LxModals.History entity = new LxModals.History ();

                        entity.Title = title;
                        entity.NetAddr = url;
                        entity.CreateTime = DateTime.Now;
                        entity.IconID = IconID;
                        entity.Guid = Guid.NewGuid().ToString("N");
                        context.History.Add(entity);
                        context.SaveChanges();
                    }catch(Exception)
                    {

                    }
                }

            });

        }
      
        /// <summary>
        /// With Fields {ID,Title} this gives "INSERT INTO History (ID,Title) VALUES (:ID,:Title)";
        /// every column, ID included, becomes a named parameter.
        /// </summary>
        private string GetInsertSqlByFieldsName()
        {
            string columNames = " ("+ string.Join(",", Fields) + ")" ;
            string Values    = " (:" + string.Join(",:", Fields) + ")";
            string strSQL = "INSERT INTO " + Name + columNames + " VALUES " + Values;
            return strSQL;

        }
        /// <summary>
        /// With Fields {A,B} and ID 5 this yields "update History set  A=:A,B=:B where ID=5".
        /// Fields must be non-empty, or the Substring call throws.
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
        /// Type.GetFields returns public fields only, so properties of HistoryEntity are not bound.
        /// Each field other than ID becomes a parameter named after the field, typed by
        /// SQLiteHelper.GetDbType from its .NET type.
        /// </summary>
        private void SetParametersByEntity(SQLiteCommand cmd, HistoryEntity entity)
        {
            Type clsType = typeof(HistoryEntity);
            FieldInfo[] fieldInfors = clsType.GetFields();
            foreach (FieldInfo fieldInfo in fieldInfors)
            {
                string fieldName = fieldInfo.Name;
                if (fieldName == "ID")
                {
                    continue;
                }
                object tempObject = fieldInfo.GetValue(entity);
                DbType dbtype = SQLiteHelper.GetDbType(fieldInfo.FieldType);
                cmd.Parameters.Add(fieldName, dbtype).Value = tempObject; ;
            }
        }

        public object GetEntity()
        {
           return mEntity;
        }

       
        /// <summary>
        /// Hands the insert to SQLiteHelper.AddEntity and returns its result. obj must be a
        /// HistoryEntity, or the cast throws.
        /// </summary>
        public long Add(object obj)
        {

            return SQLiteHelper.AddEntity<HistoryEntity>((HistoryEntity)obj);
        }

        public void Clear()
        {
            // The leading " where " is needed because Delete(string) appends the text directly
            // after the table name; 1=1 matches every row.
            string where = " where 1=1";
            Delete(where);

        }

        public int Delete(long ID)
        {
            string where = " where ID=" + ID.ToString();
            return this.Delete(where);
        }
        /// <summary>
        /// With IDs {3,7} the statement is "delete from History where ID in(3,7)".
        /// </summary>
        public int Delete(long[] IDs)
        {
            string where = " where ID in(" + string.Join(",", IDs) + ")";
            return this.Delete(where);
        }

        /// <summary>
        /// Null or empty input deletes nothing and returns 0 without a query. Each string goes
        /// through ToLong with long.MinValue as the fallback before the long[] overload runs.
        /// </summary>
        public int Delete(string[] IDs)
        {
            int rows = 0;
            if (IDs != null && IDs.Length > 0)
            {
                long[] lstIDs = new long[IDs.Length];
                for(int i = 0; i < IDs.Length; i++)
                {
                    lstIDs[i] = StringExtensions.ToLong(IDs[i], long.MinValue);
                }
                 rows = this.Delete(lstIDs);
            }

            return rows;
        }

        /// <summary>
        /// where is appended straight after the table name and must start with " where "; p, when
        /// given, supplies a parameter the condition refers to. Returns the affected row count, or
        /// 0 when the command throws.
        /// </summary>
        public int Delete(string where, SQLiteParameter p = null)
        {
            SQLiteCommand cmd = null;
            SQLiteDataReader reader = null;
            string strSql = null;
            int rows = 0;
            try
            {
                cmd = SQLiteHelper.GetDBConnection().CreateCommand();
                strSql = "delete from " +Name + where;
                if (p != null)
                {
                    cmd.Parameters.Add(p);
                }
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
        /// id is converted with ToLong, using long.MinValue as the fallback, before the lookup.
        /// </summary>
        public HistoryEntity GetEntity(string id)
        {
           return  (HistoryEntity)this.Get(id.ToLong(long.MinValue));
        }


        public object Get(long ID)
        {
            // The a. prefix is needed because GetReader aliases History as a, and the joined
            // NaviStation also has an ID column.
            string where = " where a.ID=" + ID.ToString();

            HistoryEntity entity = null;

            SQLiteDataReader reader = null;

            if (mEntity != null && mEntity.ID == ID)
            {
                return mEntity;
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
            catch (Exception) { }
            finally
            {
                Common.MyCommon.FreeDbMem(null, null, reader);
            }
            return entity;

                     

        }

        public static List<HistoryEntity> getEntitys(int count,string input)
        {

            SQLiteDataReader reader = null;
            List<HistoryEntity> lstEntitys = new List<HistoryEntity>();
            if (input.StartsWith("www."))
            {
                input = input.Substring("www.".Length);
            }

            string where = " where a.NetAddr like '%' || @NetAddr || '%' ";
            string order = "  order by a.Createtime desc  ";
            string limit = " limit  " + count.ToString() + " ";
            SQLiteParameter p = new SQLiteParameter("@NetAddr", DbType.AnsiString);
            p.Value = input;
            reader = SQLiteHelper.GetReader("select distinct a.NetAddr,a.Title,a.IconID,b.FavIcon from History as a  left join  NaviStation as b  on a.IconID=b.ID   " + where + order + limit, p);
            if (reader != null)
            {
                lstEntitys = SQLiteHelper.GetAllEntitysByReader<HistoryEntity>(reader);
            }
            SQLiteHelper.FreeDbMem(null, null, reader);
            return lstEntitys;
        }

        /// <summary>
        /// Returns up to count distinct NetAddr values ordered by CreateTime descending, or an
        /// empty list when no reader comes back.
        /// </summary>
        public static List<string> getMostNews(int count)
        {

            SQLiteDataReader reader = null;
            List<string> lstEntitys = new List<string>();

            string where = " where 1=1 ";
            string order = "  order by Createtime desc  ";
            string limit = " limit  " + count.ToString() + " ";
            reader = SQLiteHelper.GetReader("select distinct NetAddr from  History " + where + order + limit, null);
            if (reader != null)
            {
                while (reader.Read())
                {
                    string NetAddr = reader["NetAddr"].ToString();
                    lstEntitys.Add(NetAddr);
                }
            }
            SQLiteHelper.FreeDbMem(null, null, reader);
            return lstEntitys;
        }

        /// <summary>
        /// Returns null rather than an empty list when nothing matches. Each hit is cast to T, so T
        /// must be HistoryEntity or one of its base types.
        /// </summary>
        public List<T> GetAll<T>(string searchTitle=null)
        {

            List<T> histories = null;
            List<object> lstObject = GetAll(searchTitle);
            if (lstObject != null && lstObject.Count > 0)
            {
                histories = new List<T>();
                foreach (object obj in lstObject)
                {
                      histories.Add((T)obj);
                }
            }

            return histories;
        }

        /// <summary>
        /// Forwards to the string overload with no title filter, so every row comes back.
        /// </summary>
        public List<T> GetAll<T>()
        {
            return GetAll<T>(null);
        }

        /// <summary>
        /// A null param means no filters: no title, no time range and no limit.
        /// </summary>
        public List<object> GetAll(searchParam param=null)
        {
            if (param == null)
            {
                return GetAll(null, 0, 0, 0);
            }
            return GetAll(param.text, param.startTime, param.endTime, param.maxResults);

        }

    
        /// <summary>
        /// Builds the where, order and limit pieces and hands them to GetReader. Returns null when
        /// GetReader fails, otherwise one HistoryEntity per row, newest CreateTime first.
        /// </summary>
        public List<object> GetAll(string searchTitle=null,long startTime=0,long endTime=0 ,long maxResults = 0)
        {
            string limit = null;
            if (maxResults > 0)
            {
                // A maxResults of 0 or below leaves limit null, which concatenates as empty text,
                // so every matching row is returned.
                limit = " limit " + maxResults.ToString() + " ";
            }

            string where = " where 1=1 ";
            string order = "  order by a.Createtime desc  ";
            SQLiteParameter  p = null;
            if (searchTitle.CheckIfValid())
            {
               

                where += " and  instr(a.Title,?)>0 ";

                // The search text is trimmed first, so " news " is matched as "news".
                p = new SQLiteParameter("Title", DbType.AnsiString);
                p.Value = searchTitle?.Trim();
            }

            // Both bounds enter the range as soon as either one is positive. strftime('%s') turns
            // CreateTime into Unix seconds and the query multiplies by 1000, so the bounds are
            // epoch milliseconds. A row 90 seconds after the epoch compares as 90000.
            if (startTime>0 ||(endTime>0))
            {
                where = where + " and cast(strftime('%s',a.CreateTime) as int64)*1000  Between "+startTime.ToString()+" and  "+endTime.ToString()+" ";
            }

            HistoryEntity entity = null;
            SQLiteDataReader reader = null;
            List<object> hits = null;
            try
            {
                
                reader = GetReader(where,order,limit,p);

                if (reader != null)
                {
                    hits = new List<object>();
                    while (reader.Read())
                    {
                        entity = GetEntityByReader(reader);
                        hits.Add(entity);
                    }

                }
            }
            catch (Exception) { }
            finally
            {
                Common.MyCommon.FreeDbMem(null, null, reader);
            }

            return hits;  
            
        }

        /// <summary>
        /// Returns each distinct day that has history as date(CreateTime) text in YYYY-MM-DD form,
        /// in ascending order. Nothing here catches exceptions, so a failing query reaches the
        /// caller.
        /// </summary>
        public List<string> getVisitedDays() 
        {
            SQLiteDataReader reader = null;
            List<string> lstDays = new List<string>();
            SQLiteConnection conn = SQLiteHelper.GetDBConnection();

            string strSql = "select distinct date(CreateTime) as days from "+Name+ " order by days";
            SQLiteCommand cmd = conn.CreateCommand();
            cmd.CommandText = strSql;
            
             reader = cmd.ExecuteReader();

 
            while (reader.Read())
            {
                lstDays.Add(reader["days"].ToString());
            }

            return lstDays;

        }

        /// <summary>
        /// Older page: up to 100 rows with ID below MinID, newest CreateTime first. Returns null if
        /// GetReader fails.
        /// </summary>
        public List<object> GetNextPage(long MinID)
        {
            string where = " where a.ID<" + MinID.ToString();
            string order = "  order by a.Createtime desc  ";
            string limit = " limit 100 ";
            HistoryEntity entity = null;
            SQLiteDataReader reader = null;
            List<object> hits = null;

          

            reader = GetReader(where, order, limit);

            if (reader != null)
            {
                hits = new List<object>();
                while (reader.Read())
                {
                    entity = GetEntityByReader(reader);
                    hits.Add(entity);
                }

            }

            Common.MyCommon.FreeDbMem(null, null, reader);


            return hits;

        }

        /// <summary>
        /// Newer page: takes the first 100 rows in ascending CreateTime order among those with ID
        /// above MaxID. Each row is inserted at index 0, so the list ends up newest first, like
        /// GetNextPage. Rows at times 1, 2 and 3 come back as 3, 2, 1.
        /// </summary>
        public List<object> GetPrePage(long MaxID)
        {
            string where = " where a.ID>" + MaxID.ToString();
            string order = "  order by a.Createtime  ";
            string limit = " limit 100 ";

            HistoryEntity entity = null;
            SQLiteDataReader reader = null;
            List<object> hits = null;



            reader = GetReader(where, order, limit);

            if (reader != null)
            {
                hits = new List<object>();
                while (reader.Read())
                {
                    entity = GetEntityByReader(reader);
                    hits.Insert(0,entity);
                }

            }

            Common.MyCommon.FreeDbMem(null, null, reader);


            return hits;

        }

        /// <summary>
        /// Always selects a.* plus b.favicon, left-joining NaviStation on IconID, so history rows
        /// with no matching station still return with favicon NULL. where, order and limit are
        /// concatenated in that order and each carries its own keyword; a null piece adds nothing.
        /// Returns null if anything throws, and the caller releases the reader.
        /// </summary>
        private  SQLiteDataReader GetReader(string where,string order,string limit,SQLiteParameter p=null)
        {

            SQLiteCommand cmd = null;

            SQLiteConnection con = null;
            SQLiteDataReader reader = null;
            try
            {

                 con = SQLiteHelper.GetDBConnection();
             
                string strSql = "select a.*,b.favicon from " + this.Name + " as a  left join  NaviStation as b  on a.IconID=b.ID   " + where+order+limit;

                cmd = con.CreateCommand();
                cmd.CommandText = strSql;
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
                Common.MyCommon.FreeDbMem(null, cmd, null);
            }

            return reader;
        }

        /// <summary>
        /// Reloads the column list for the current Name.
        /// </summary>
        private void GetFieldsName()
        {
            Fields.Clear();
            Fields= SQLiteHelper.GetFieldsName(Name);
        }

        /// <summary>
        /// For each result column, Type.GetField looks up the public field of the same name,
        /// case-sensitively. Columns with no such field are skipped, and a NULL value leaves the
        /// field at its default. SetValue throws ArgumentException when a column's value type does
        /// not fit the field.
        /// </summary>
        private HistoryEntity GetEntityByReader(SQLiteDataReader reader)
        {
            HistoryEntity entity = new HistoryEntity ();
            Type clsType = typeof(HistoryEntity);
            int iColCount = reader.FieldCount;
            for(int i=0;i< iColCount;i++)
            {
                string fieldName = reader.GetName(i);
                FieldInfo fieldInfo = clsType.GetField(fieldName);
                if (fieldInfo!= null)
                {
                    if (!(reader[fieldName] is DBNull))
                    {
                        fieldInfo.SetValue(entity, reader[fieldName]);
                    }
                    
                   
                }
               
            }
            return entity;
        }

        /// <summary>
        /// Creates the History instance on the first call and returns that same instance
        /// afterwards.
        /// </summary>
        public static object getInstanceSingle()
        {
            
                if (_Instance == null)
                {
                   _Instance= new History();
                }
            
            return _Instance;
            
        }

       
        /// <summary>
        /// Writes every column in Fields for entity.ID, using GetUpdateSqlByFieldsName and
        /// SetParametersByEntity, then caches the entity. If an exception occurs, nothing is
        /// cached.
        /// </summary>
        public void Update(object obj)
        {
            HistoryEntity entity = (HistoryEntity)obj;
            SQLiteCommand cmd = null;
            SQLiteDataReader reader = null;

            try
            {

                SQLiteConnection conn =  SQLiteHelper.GetDBConnection();
                string strSql = GetUpdateSqlByFieldsName(entity.ID);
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
        /// Always targets row ID 1, with ColName used as both the column and the parameter name.
        /// Unlike Update(object), this leaves mEntity unchanged, so a cached row 1 keeps its old
        /// value in Get.
        /// </summary>
        public void Update(string ColName, string ColValue, DbType dbType)
        {
            SQLiteCommand cmd = null;

            SQLiteConnection con = null;
            long ID = 1;

            try
            {

                con =  SQLiteHelper.GetDBConnection();
                string strSql = "update " + this.Name + " set " + " " + ColName + "=:" + ColName + " where ID=" + ID.ToString();
                cmd = con.CreateCommand();
                cmd.CommandText = strSql;
                cmd.Parameters.Add(ColName, dbType).Value = ColValue;
                cmd.ExecuteNonQuery();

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
