using System;
using System.Collections.Generic;
using System.Linq;
using FerretBrowser.Common;
using System.Data.SQLite;
using FerretBrowser.Main;
using FerretBrowser.MyHelper;
using System.Data;

namespace FerretBrowser.entity
{
    class MainWindow : IDBTable
    {
        /// <summary>
        /// Last entity loaded by Get, reused when Get is asked for the same ID again; it holds the
        /// values as Get adjusted them.
        /// </summary>
        private MainWindowEntity mEntity = null;
        /// <summary>
        /// Lazily created shared instance, typed as object so callers cast it back; the constructor
        /// is private, so getInstanceSingle is the only way to obtain one.
        /// </summary>
        private static volatile object _Instance;
        /// <summary>
        /// Column names of the table in table order, without ID; both generated statements take
        /// their columns and placeholders from this list.
        /// </summary>
        private List<string> Fields;
        /// <summary>
        /// Table name used by every generated statement; Fields is read only in the constructor, so
        /// changing Name later keeps the old column list.
        /// </summary>
        private string mName = "MainWindow";

        /// <summary>
        /// The constructor queries the database at once, so the connection from SQLiteHelper must
        /// be usable before the first call to getInstanceSingle.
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
            // Example: with Fields [DefaultWidth, HomePage] this gives "INSERT INTO MainWindow
            // (DefaultWidth,HomePage) VALUES (:DefaultWidth,:HomePage)", and each placeholder
            // needs a same-named parameter from SetParametersByEntity.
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
            // ID is a long written straight into the text; the column values go through
            // placeholders.
            string condsql = " where ID=" + ID.ToString();
            string updateLen = "";
            for (int i = 0; i < Fields.Count; i++)
            {
                updateLen = updateLen + Fields[i] + "=:" + Fields[i] + ",";
            }
            // Drops the trailing comma left by the loop; with an empty Fields list the string is
            // empty and Substring(0, -1) throws ArgumentOutOfRangeException.
            updateLen = updateLen.Substring(0, updateLen.Length - 1);

            string sql = "update " + Name + " set  " + updateLen + condsql;
            return sql;
        }
        /// <summary>
        /// 根据实体设置参数
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="entity"></param>
        private void SetParametersByEntity(SQLiteCommand cmd, MainWindowEntity entity)
        {
            // Parameter names must equal the column names in Fields, because the generated SQL
            // uses ":" plus each column name.
            cmd.Parameters.Add("DefaultWidth", DbType.Int32).Value = entity.DefaultWidth;
            cmd.Parameters.Add("DefaultHeight", DbType.Int32).Value = entity.DefaultHeight;
            cmd.Parameters.Add("LocationX", DbType.Int32).Value = entity.LocationX;
            cmd.Parameters.Add("LocationY", DbType.Int32).Value = entity.LocationY;

            // WindowState is stored as its integer value.
            cmd.Parameters.Add("WindowState", DbType.Int32).Value = (int)entity.WindowState;
            cmd.Parameters.Add("HomePage", DbType.AnsiString).Value = entity.HomePage;
            cmd.Parameters.Add("IsFirst", DbType.Boolean).Value = entity.IsFirst;
        }
        /// <summary>
        /// 根据读取器返回实体
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private MainWindowEntity GetEntityByReader(SQLiteDataReader reader)
        {
            // These casts unbox, so the provider must return exactly long, int or bool for each
            // column, or InvalidCastException is thrown; HomePage becomes "" when the value is
            // null.
            MainWindowEntity entity = new MainWindowEntity()
            {
                ID =(long) reader["ID"],
                DefaultWidth = (int)reader["DefaultWidth"],
                DefaultHeight = (int)reader["DefaultHeight"],
                LocationX = (int)reader["LocationX"],
                LocationY = (int)reader["LocationY"],
                WindowState = (int)reader["WindowState"],
                HomePage = reader["HomePage"]?.ToString()??"",
                IsFirst = (bool)reader["IsFirst"]
            };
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
            // An argument of another type throws InvalidCastException here, before the try block.
            MainWindowEntity entity = (MainWindowEntity)obj;
            SQLiteCommand cmd = null;

            SQLiteDataReader reader = null;
            // Stays -1 when anything in the try block throws, because the catch discards the
            // exception.
            long ID= -1;
            try
            {
                SQLiteConnection db = SQLiteHelper.GetDBConnection();
                string sql = GetInsertSqlByFieldsName();
                cmd = db.CreateCommand();
                cmd.CommandText = sql;
                SetParametersByEntity(cmd, entity);
                cmd.ExecuteNonQuery();
                // The new row's ID is taken as the table's largest ID after the insert, not from
                // the insert itself.
                ID = GetMaxID();
            }
            catch (Exception ex)
            {
            }
            finally
            {
                MyCommon.FreeDbMem(null, cmd, reader);
            }
            return ID;
        }
        /// <summary>
        /// 清理数据
        /// </summary>
        public void Clear()
        {
            // The condition 1=1 matches every row, so Clear empties the table.
            string condsql = " where 1=1";
            Delete(condsql);
        }
        /// <summary>
        /// 根据ID删除相应信息
        /// </summary>
        /// <param name="ID"></param>
        public int Delete(long ID)
        {
            // Every Delete overload passes its condition to Delete(string), which appends it right
            // after the table name.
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
            // Example: IDs {3, 7} give " where ID in(3,7)".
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
            // The where text must start with a space and the keyword, such as " where ID=5"; the
            // result is the affected row count, or 0 when the command fails.
            SQLiteCommand cmd = null;
            SQLiteDataReader reader = null;
            string updatesql = null;
            int i = 0;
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

        public long GetMaxID()
        {
            // Returned unchanged when no row is read, so an empty table yields long.MaxValue.
            long ID = long.MaxValue;

            // The alias a matches the "as a" that GetReader gives the table.
            string condSql = " where a.ID=(select max(ID) as ID from MainWindow) ";
            SQLiteDataReader reader = null;
            reader= this.GetReader(condSql,null,null,null);
            if (reader != null&&reader.Read())
            {
                ID=this.GetEntityByReader(reader).ID;
            }
            MyCommon.FreeDbMem(null, null, reader);
            return ID;
        }

        /// <summary>
        /// 根据ID得到一条实体信息
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static MainWindowEntity GetEntity(long ID)
        {
            // Goes through the shared instance, so this static lookup uses the same mEntity cache.
            return (MainWindowEntity)((MainWindow)getInstanceSingle()).Get(ID);
        }
        /// <summary>
        /// 根据ID得到一条实体信息
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public object Get(long ID)
        {
            string condsql = " where a.ID=" + ID + "";
            MainWindowEntity entity = null;
            SQLiteDataReader reader = null;

            // A cache hit returns before any query; the cached object is the one adjusted below,
            // so it already holds the clamped values.
            if (mEntity != null && mEntity.ID == ID)
            {
                return mEntity;
            }
            try
            {
                reader = GetReader(condsql, null, null, null);
                if (reader != null && reader.Read())
                {
                    entity = GetEntityByReader(reader);

                    // Cached before the clamping, but it is the same object, so the clamping below
                    // also changes the cached entry.
                    mEntity = entity;
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                MyCommon.FreeDbMem(null, null, reader);
            }
            // entity is still null when no row has this ID or the query failed, and null is then
            // returned.
            if (entity != null)
            {
                // Negative positions become 0 and sizes are raised to at least 800 by 600; e.g. a
                // row with LocationX -8 and DefaultWidth 640 comes back with 0 and 800, and the
                // state is set to Maximized whatever was stored.
                entity.LocationX = entity.LocationX < 0 ? 0 : entity.LocationX;
                entity.LocationY = entity.LocationY < 0 ? 0 : entity.LocationY;
                entity.DefaultWidth = entity.DefaultWidth < 800 ? 800 : entity.DefaultWidth;
                entity.DefaultHeight = entity.DefaultHeight < 600 ? 600 : entity.DefaultHeight;
                entity.WindowState = (int)System.Windows.Forms.FormWindowState.Maximized;
            }
            return entity;
        }
        /// <summary>
        /// 得到所有数据
        /// </summary>
        public List<T> GetAll<T>()
        {
            List<T> Entitys = new List<T>();
            return Entitys;
        }


        public List<object> GetAll()
        {
            // Returns every row with the highest ID first, or null when no reader could be
            // created.
            string condsql = " where 1=1 ";
            string ordersql = "  order by a.ID desc  ";
            SQLiteDataReader reader = null;
            reader = GetReader(condsql, ordersql, null, null);
            List<object> Entitys = GetList(reader);
            MyCommon.FreeDbMem(null, null, reader);
            return Entitys;
        }
        public List<object> GetMainWindowByFather(long FatherID)
        {
            string condsql = " where 1=1 ";
            string ordersql = "  order by a.ID desc  ";
            SQLiteDataReader reader = null;
            reader = GetReader(condsql, ordersql, null, null);
            List<object> Entitys = GetList(reader);
            MyCommon.FreeDbMem(null, null, reader);
            return Entitys;
        }
        public List<object> GetFolders()
        {
            string condsql = " where 1=0 ";
            string ordersql = "  order by a.ID desc  ";
            SQLiteDataReader reader = null;
            reader = GetReader(condsql, ordersql, null, null);
            List<object> Entitys = GetList(reader);
            MyCommon.FreeDbMem(null, null, reader);
            return Entitys;
        }
        public List<object> GetMainWindows()
        {
            // Same query and result shape as GetAll.
            string condsql = " where 1=1 ";
            string ordersql = "  order by a.ID desc  ";
            SQLiteDataReader reader = null;
            reader = GetReader(condsql, ordersql, null, null);
            List<object> Entitys = GetList(reader);
            MyCommon.FreeDbMem(null, null, reader);
            return Entitys;
        }
        /// <summary>
        /// Returns null rather than an empty list when reader is null; the loop reads the reader to
        /// its end.
        /// </summary>
        private List<object> GetList(SQLiteDataReader reader)
        {
            List<object> Entitys = null;
            MainWindowEntity entity = null;
            if (reader != null)
            {
                Entitys = new List<object>();
                while (reader.Read())
                {
                    entity = GetEntityByReader(reader);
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
        private SQLiteDataReader GetReader(string where, string order, string limit, SQLiteParameter p)
        {
            SQLiteCommand cmd = null;
            SQLiteConnection db = null;
            SQLiteDataReader reader = null;
            try
            {
                db = SQLiteHelper.GetDBConnection();
                // where, order and limit are joined as given, so each needs its own leading space
                // and keyword; a null part adds nothing to the text.
                string selectsql = "select a.* from " + Name + " as a  " + where + order + limit;
                cmd = db.CreateCommand();
                cmd.CommandText = selectsql;
                if (p != null)
                {
                    cmd.Parameters.Add(p);
                }
                // reader stays null when building or running the command throws.
                reader = cmd.ExecuteReader();
            }
            catch (Exception ex)
            {

            }
            finally
            {
                // Only the command is released here; the open reader goes back to the caller, who
                // frees it with MyCommon.FreeDbMem after reading.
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
                SQLiteConnection db = SQLiteHelper.GetDBConnection();
                string selectsql = "PRAGMA table_info([" + Name+ "])";
                cmd = db.CreateCommand();
                cmd.CommandText = selectsql;
                reader = cmd.ExecuteReader();
                Fields.Clear();
                while (reader.Read())
                {
                    // ID is left out so inserts let SQLite assign it and generated updates never
                    // set it.
                    if ((reader["name"]?.ToString()??"") == "ID")
                    {
                        continue;
                    }
                    Fields.Add((string)reader["name"]);
                }
            }
            catch (Exception ex)
            {

            }
            finally
            {
                MyCommon.FreeDbMem(null, cmd, reader);
            }
            
        }

        public static object getInstanceSingle()
        {
            // Created on the first call; later calls return the same object.
            if (_Instance == null)
            {
                _Instance = new MainWindow();
            }
            return _Instance;
        }
        /// <summary>
        /// 更新实体
        /// </summary>
        /// <param name="obj"></param>
        public void Update(object obj)
        {
            MainWindowEntity entity = (MainWindowEntity)obj;
            // Only the position is clamped here, and the write goes through
            // SQLiteHelper.UpdateEntity rather than the update SQL built in this class.
            entity.LocationX = entity.LocationX < 0 ? 0 : entity.LocationX;
            entity.LocationY = entity.LocationY < 0 ? 0 : entity.LocationY;
            SQLiteHelper.UpdateEntity<MainWindowEntity>(entity);
        }
        /// <summary>
        /// 更新某个字段的信息
        /// </summary>
        /// <param name="ColName"></param>
        /// <param name="ColValue"></param>
        public void Update(string ColName, string ColValue, DbType dbType, long ID)
        {
            // Wraps the single ID so both overloads share one statement.
            long[] IDs = { ID };
            Update(ColName, ColValue, dbType, IDs);
        }
        public void Update(string ColName, string ColValue, DbType dbType, long[] IDs)
        {

            SQLiteCommand cmd = null;
            SQLiteConnection db = null;
            try
            {
                db = SQLiteHelper.GetDBConnection();
                // ColName is both the column and the parameter name; e.g. ColName "HomePage" with
                // IDs {1} gives "update MainWindow set  HomePage=:HomePage where ID in(1)".
                string updatesql = "update " + Name + " set  " + ColName + "=:" + ColName + " where ID in(" + string.Join(",", IDs) + ")";
                cmd = db.CreateCommand();
                cmd.CommandText = updatesql;
                // The value always arrives as a string, and the given DbType sets how it is bound.
                cmd.Parameters.Add(ColName, dbType).Value = ColValue;
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
            }
            finally
            {
                MyCommon.FreeDbMem(null, cmd, null);
            }
        }
    }
}
