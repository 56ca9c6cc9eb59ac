using System;
using System.Collections.Generic;
using System.Reflection;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Text.RegularExpressions;
using System.Xml;
using Helper;
using System.Windows.Forms;
using FerretBrowser.Common;
using FerretBrowser.Properties;
using System.IO;

namespace FerretBrowser.MyHelper
{
    /// <summary>
    /// All connections and type maps are static fields, one connection per database file.
    /// </summary>
    public class SQLiteHelper
    {

        /// <summary>
        /// Cached connections; main and mini are filled by GetDBConnection and reused while Open.
        /// </summary>
        private static SQLiteConnection m_dbConnection = null;
        private static SQLiteConnection m_dbConnectionMini = null;
        private static SQLiteConnection m_dbConnectionFx = null;
        private static SQLiteConnection m_NetBugdbConnection = null;

        /// <summary>
        /// These strings are built once when the type initializes, so a later change to the
        /// GlobalConfig paths is not picked up.
        /// </summary>
        private static string dbMainPath = "Data Source=" + GlobalConfig.GetDataBasePath() + ";Version=3;";
        private static string dbMiniPath = "Data Source=" + GlobalConfig.GetDataBasePath(true) + ";Version=3;";
        private static string dbBookMarkPath_Backup = "Data Source=" + GlobalConfig.GetBackupDataBasePath() + ";Version=3;";
        /// <summary>
        /// The Fx path is quoted and carries no password, so that file is opened unencrypted.
        /// </summary>
        private static string dbBookMarkPathFx = "Data Source=\"" + GlobalConfig.GetDataBasePathFx() + "\";Version=3;";

        private static string pwd = null; // no served SQLite build encrypts: the databases open unencrypted


        private SQLiteHelper() { }

        private static Dictionary<Type, DbType> typeToDBTypeMap = null;
        private static Dictionary<string, DbType> typeNameToDBTypeMap = null;

        /// <summary>
        /// Keys are upper-case declared type names, so INTEGER maps to Int64 but INT to Int32. The
        /// last block adds names such as "INT64" and "DOUBLE".
        /// </summary>
        private static void TypeNameMap()
        {
            if (typeNameToDBTypeMap == null)
            {
                typeNameToDBTypeMap = new Dictionary<string, DbType>();
                typeNameToDBTypeMap["INTEGER"] = DbType.Int64;
                typeNameToDBTypeMap["VARCHAR"] = DbType.AnsiString;
                typeNameToDBTypeMap["BLOB"] = DbType.Binary;
                typeNameToDBTypeMap["BOOLEAN"] = DbType.Boolean;
                typeNameToDBTypeMap["DATETIME"] = DbType.DateTime;
                typeNameToDBTypeMap["INT"] = DbType.Int32;

                typeNameToDBTypeMap[DbType.Int16.ToString().ToUpper()] = DbType.Int16;
                typeNameToDBTypeMap[DbType.Int32.ToString().ToUpper()] = DbType.Int32;
                typeNameToDBTypeMap[DbType.Int64.ToString().ToUpper()] = DbType.Int64;
                typeNameToDBTypeMap[DbType.Decimal.ToString().ToUpper()] = DbType.Decimal;
                typeNameToDBTypeMap[DbType.Single.ToString().ToUpper()] = DbType.Single;
                typeNameToDBTypeMap[DbType.Double.ToString().ToUpper()] = DbType.Double;
                typeNameToDBTypeMap[DbType.Time.ToString().ToUpper()] = DbType.Time;
            }
        }
        /// <summary>
        /// Built lazily on first use by GetDbType or GetType. Strings map to AnsiString rather than
        /// String.
        /// </summary>
        private static void TypeMap()
        {
            if (typeToDBTypeMap == null)
            {
                typeToDBTypeMap = new Dictionary<Type, DbType>();
                typeToDBTypeMap[typeof(System.String)] = DbType.AnsiString;
                typeToDBTypeMap[typeof(char[])] = DbType.AnsiString;
                typeToDBTypeMap[typeof(System.Byte)] = DbType.Byte;
                typeToDBTypeMap[typeof(System.Int16)] = DbType.Int16;
                typeToDBTypeMap[typeof(System.Int32)] = DbType.Int32;
                typeToDBTypeMap[typeof(System.Int64)] = DbType.Int64;
                typeToDBTypeMap[typeof(System.Byte[])] = DbType.Binary;
                typeToDBTypeMap[typeof(System.Boolean)] = DbType.Boolean;
                typeToDBTypeMap[typeof(System.DateTime)] = DbType.DateTime;
                typeToDBTypeMap[typeof(System.DateTimeOffset)] = DbType.DateTimeOffset;
                typeToDBTypeMap[typeof(System.Decimal)] = DbType.Decimal;
                typeToDBTypeMap[typeof(System.Single)] = DbType.Single;
                typeToDBTypeMap[typeof(System.Double)] = DbType.Double;
                typeToDBTypeMap[typeof(System.TimeSpan)] = DbType.Time;
            }
        }



        /// <summary>
        /// Returns the largest ID in the table, or long.MaxValue when the table is empty or the
        /// query failed. The cast needs ID to come back as Int64. tabname is pasted into the SQL
        /// text, so it must be a bare table name.
        /// </summary>
        public static long GetMaxID(string tabname)
        {
            long id = long.MaxValue;
            string sql = "select ID from " + tabname + " as a where a.ID=(select max(ID) as ID from " + tabname + ") ";
            SQLiteDataReader reader = null;

            reader = SQLiteHelper.GetReader(sql, null);



            if (reader != null && reader.Read())
            {
                id = (long)reader["ID"];
            }

            FreeDbMem(null, null, reader);

            return id;
           
        }


        /// <summary>
        /// 获取列名称
        /// </summary>
        /// <returns></returns>
        public static List<string> GetFieldsName(string tabname)
        {


            SQLiteDataReader reader = null;
            List<string> names = new List<string>();

            reader = GetReader("PRAGMA table_info([" + tabname + "])", null);
            while (reader != null && reader.Read())
            {
                var aa = reader["name"]?.ToString();
                names.Add((string)reader["name"]);
            }

            FreeDbMem(null, null, reader);

            return names;


        }



        /// <summary>
        /// Reads sqlite_master, so tables come back sorted by name; a null name becomes "".
        /// </summary>
        public static List<String> AllTables()
        {
            SQLiteDataReader reader = null;
            List<string> names = new List<string>();
            reader = GetReader("sqlite_master", " where type='table' ", " order by name ", null, false, null);
            while (reader.Read())
            {
                names.Add(reader["name"]?.ToString() ?? "");
            }

            FreeDbMem(null, null, reader);

            return names;
        }

        /// <summary>
        /// where, order and limit are appended verbatim, and each must carry its own leading space
        /// and keyword, e.g. " where ID=5". Without bIcon there is no space after tablename. With
        /// bIcon each row also gets FavIcon from NaviStation matched on IconID, and where must name
        /// columns through alias a.
        /// </summary>
        public static SQLiteDataReader GetReader(string tablename, string where, string order, string limit, bool bIcon, SQLiteParameter p)
        {
            string sql = null;
            if (bIcon)
            {
                sql = "select a.*,b.FavIcon from " + tablename + " as a  left join  NaviStation as b  on a.IconID=b.ID   " + where + order + limit;
            }
            else
            {
                sql = "select * from " + tablename + where + order + limit;
            }

            return GetReader(sql, p);
        }


        /// <summary>
        /// Runs on the shared main connection. On failure it shows a message box and returns null,
        /// so callers must check for null. Callers close the reader (FreeDbMem), never the
        /// connection, which stays shared.
        /// </summary>
        public static SQLiteDataReader GetReader(string SQL, SQLiteParameter p = null)
        {
            SQLiteCommand cmd = null;
            SQLiteDataReader reader = null;

            try
            {
                cmd = GetDBConnection().CreateCommand();
                cmd.CommandText = SQL;
                if (p != null) cmd.Parameters.Add(p);

                reader = cmd.ExecuteReader();



            }
            catch (Exception e)
            {

                MessageBox.Show(e.Message + "\r\n" + e.StackTrace);



            }

            finally
            {
                FreeDbMem(null, cmd, null);
            }

            return reader;

        }


        /// <summary>
        /// Each column is copied into the public instance field whose name matches it exactly.
        /// Properties and unmatched columns are ignored, and DBNull leaves the field at its
        /// default. SetValue needs the value's type to fit the field, so a column read back as
        /// Int64 cannot go into an int field and throws ArgumentException.
        /// </summary>
        public static T GetEntityByReader<T>(SQLiteDataReader reader)
        {


            Type t = typeof(T);
            T myEntity = CreateInstance<T>(t);

            for (int i = 0; i < reader.FieldCount; i++)
            {
                String fieldName = reader.GetName(i);
                FieldInfo myField = t.GetField(fieldName);
                if (myField != null)
                {
                    if (!(reader[fieldName] is System.DBNull))
                    {
                        myField.SetValue(myEntity, reader[fieldName]);
                    }
                }
            }

            return myEntity;
        }

        /// <summary>
        /// A null reader gives an empty list. The reader is read to the end but not closed here.
        /// </summary>
        public static List<T> GetAllEntitysByReader<T>(SQLiteDataReader reader)
        {

            List<T> entityList = new List<T>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    T myEntity = GetEntityByReader<T>(reader);
                    entityList.Add(myEntity);
                }
            }
            return entityList;
        }


        /// <summary>
        /// 输入类型有无参构造函数 并返回 
        /// </summary>
        public static T CreateInstance<T>(Type type)
        {

            return (T)type.Assembly.CreateInstance(type.ToString());

        }




        /// <summary>
        ///  释放资源 
        /// </summary>
        public static void FreeDbMem(SQLiteConnection cn, SQLiteCommand cmd, SQLiteDataReader reader)
        {

            if (cn != null)
            {
                cn.Close();

                cn = null;

            }
            if (cmd != null)
            {
                cmd.Dispose();
                cmd = null;
            }

            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
                reader = null;
            }




        }



        /// <summary>
        /// 列是否存在
        /// </summary>
        public static bool isColumnExists(string table, string column)
        {
            var flag = false;
            List<string> names = GetFieldsName(table);
            foreach (string name in names)
            {
                if (name == column)
                {
                    flag = true;
                    break;
                }
            }
            return flag;
            
        }


        /// <summary>
        /// Nullable types map like their underlying type. Unmapped types such as Guid or enums fall
        /// back to AnsiString.
        /// </summary>
        public static DbType GetDbType(System.Type giveType)
        {
            TypeMap();
            giveType = Nullable.GetUnderlyingType(giveType) ?? giveType;
            if (typeToDBTypeMap.ContainsKey(giveType))
            {
                return typeToDBTypeMap[giveType];
            }
            return DbType.AnsiString;
        }

        /// <summary>
        /// The reverse lookup returns the first matching pair. AnsiString is shared by string and
        /// char[], and any unmapped DbType gives Int64.
        /// </summary>
        public static Type GetType(DbType giveType)
        {

            TypeMap();

            Type rT = typeof(Int64);
            foreach (KeyValuePair<Type, DbType> pair in typeToDBTypeMap)
            {

                if (pair.Value == giveType)
                {

                    rT = pair.Key;
                    break;

                }

            }
            return rT;

        }


        /// <summary>
        /// 更新列 
        /// </summary>
        public static int UpdateCol(string tabName, string ColName, object ColValue, DbType dbType, long[] IDs)
        {
            SQLiteCommand cmd = null;

            SQLiteConnection cnn = null;
            int result = -1;
            try
            {
                cnn = GetDBConnection();

                string sql = " update " + tabName + " set  " + ColName + "=:" + ColName + " where ID in (" + string.Join(",",IDs) + ")";

                cmd = cnn.CreateCommand();

                cmd.CommandText = sql;

                SQLiteParameter cc = cmd.Parameters.Add(ColName, dbType);

                cc.Value = ColValue;

                result = cmd.ExecuteNonQuery();

            }
            catch (Exception e)
            {




            }
            finally
            {

                FreeDbMem(null, cmd, null);

            }

            return result;

        }

        public static void UpdateCol(string tabName, string ColName, object ColValue,DbType dbType, long ID)
        {

            UpdateCol(tabName, ColName, ColValue, dbType, new long[] { ID });


        }





        /// <summary>
        /// 添加某个实体 return  MaxID
        /// </summary>
        public static long AddEntity<T>(T obj ,SQLiteConnection db =null,bool needMaxId = true)
        {
            var entity = obj;
            SQLiteCommand cmd = null;
            long newID = -1;
            try
            {
                if (db == null)
                {
                    db = GetDBConnection();
                }
                cmd = db.CreateCommand();


                string sql = GetInsSqlByEntity<T>(cmd, entity);
                cmd.CommandText = sql;
               
                cmd.ExecuteNonQuery();

                if (needMaxId)
                {
                    // The new ID is taken to be the table's largest ID, read through the main
                    // connection even when db is another one. This holds only if the inserted row
                    // received the highest ID.
                    newID = GetMaxID(GeTabName<T>(entity));
                }


            }
            catch (Exception ex)
            {
               
            }
            finally
            {

                FreeDbMem(null, cmd, null);

            }

            return newID;
        }



        /// <summary>
        /// 
        /// 获取ID=x的实体 如果不存在 return  void obj
        /// 
        /// </summary>
        public static T GetEntity<T>(string tabName, long ID)
        {
            SQLiteDataReader reader = null;
            T entity;
            entity = default(T);

            string where = " where ID=" + ID.ToString();

            reader = SQLiteHelper.GetReader(tabName, where,null,null,false,null);

            if ( reader.Read())
            {
                entity = GetEntityByReader<T>(reader);

            }
            FreeDbMem(null, null, reader);
            return entity;

        }

        /// <summary>
        /// where is appended after a space and must include the keyword, e.g. "where ID=3". An
        /// empty where deletes every row. Errors are swallowed.
        /// </summary>
        public static void Delete(string tabName, string where)
        {
            SQLiteCommand cmd = null;

            string sql = null;
            try
            {
                cmd = GetDBConnection().CreateCommand();

                sql = "delete from " + tabName + " " + where;

                cmd.CommandText = sql;

                cmd.ExecuteNonQuery();

            }
            catch (Exception e)
            {

            }
            finally
            {
                FreeDbMem(null, cmd, null);

            }

        }



        /// <summary>
        ///更新某个实体 
        /// </summary>
        public static void UpdateEntity<T>(T obj)
        {
            var entity = obj;
            SQLiteCommand cmd = null;

            try
            {
                cmd = GetDBConnection().CreateCommand();

                string sql = GetUpdateSqlByEntity<T>(cmd, entity);

                cmd.CommandText = sql;

                cmd.ExecuteNonQuery();

            }
            catch (Exception e)
            {
            }
            finally
            {
                FreeDbMem(null, cmd, null);

            }



        }


        /// <summary>
        /// Columns come from the table, not the type: fields without a column are ignored, ID is
        /// left out so SQLite assigns it, and null fields are left out so the column default
        /// applies. Example: BookmarkEntity with Title="a" and Url=null gives "insert  INTO
        /// Bookmark (Title) VALUES (:Title)".
        /// </summary>
        private static string GetInsSqlByEntity<T>(SQLiteCommand cmd, T entity)
        {

            List<string> names = new List<string>();

            Type t = typeof(T);

           

   

            string tabName = GeTabName<T>(entity);

            foreach (string fiedName in GetFieldsName(tabName))
            {
                FieldInfo myField = t.GetField(fiedName);

                if (myField != null)
                {
                    string proName = myField.Name;

                    object obj = myField.GetValue(entity);

                    if (proName == "ID" || obj == null)
                    {
                        continue;
                    }

                    names.Add(proName);

                    DbType dt = GetDbType(myField.FieldType);


                    cmd.Parameters.Add(proName, dt).Value = obj;

                }

            }

            string nameStr = " (" + string.Join(",", names) + ") ";

            string vStr = " (:" + string.Join(",:", names) + ") ";

            string sql = "insert  INTO " + tabName + nameStr + " VALUES " + vStr;

            cmd.CommandText = sql;

            return sql;

        }

        /// <summary>
        /// Every column of the table must have a public field of the same name, otherwise GetField
        /// returns null and reading its Name throws. Example: ID=12 with Title and Url gives
        /// "update Bookmark set  Title=:Title,Url=:Url where ID=12".
        /// </summary>
        private static string GetUpdateSqlByEntity<T>(SQLiteCommand cmd,T entity)
        {

            long id = -1;
            List<string> names = new List<string>();

            Type t = typeof(T);

           

            string tabName = GeTabName<T>(entity);

            foreach (string fiedName in GetFieldsName(tabName))
            {
                FieldInfo myField = t.GetField(fiedName);

                string proName = myField.Name;

                object obj = myField.GetValue(entity);

                if (proName == "ID")
                {
                    // Unboxing requires the ID field to be declared long; any other type throws
                    // InvalidCastException.
                    id = (long)obj;
                    continue;
                }

                names.Add(proName + "=:" + proName);

                DbType dt = GetDbType(myField.FieldType);


                cmd.Parameters.Add(proName, dt).Value = obj;


            }


            string where = " where ID=" + id.ToString();

            string sql = "update " + tabName + " set  " + string.Join(",", names) + where;


            cmd.CommandText = sql;


            return sql;
        }



        private static long GetID<T>(T entity)
        {
            long id = -1;

            Type t = typeof(T);
            t.GetFields();
            try
            {
                id = (long)t.GetField("ID").GetValue(entity);
            }
            catch (Exception e)
            {

            }

            return id;


        }
        /// <summary>
        /// Every "Entity" in the type name is removed, not only a suffix: BookmarkEntity gives
        /// Bookmark, EntityLogEntity gives Log.
        /// </summary>
        private static string GeTabName<T>(T entity)
        {
            string name = typeof(T).Name.Replace("Entity", "");

            return name;

        }

        /// <summary>
        /// Restores the file from backup if it is missing or too small, then opens it. If that
        /// throws, the open is retried without the check. The connection is only returned here;
        /// GetDBConnection is what stores it in the static field.
        /// </summary>
        public static SQLiteConnection OpenDatabase(bool miniDb=false)
        {
            var m_conn = miniDb ? m_dbConnectionMini : m_dbConnection;
            if (m_conn == null || m_conn.State != ConnectionState.Open)
            {
                try
                {
                    CheckDataBase(miniDb);
                    m_conn = OpenDb(miniDb);
                }
                catch (Exception e)
                {
                    m_conn?.Dispose();
                    m_conn = null;

                    m_conn = OpenDb(miniDb);
                }


                // Sets the key of the freshly opened database to pwd, when there is one. This throws if the open
                // above failed, because OpenDb returns a closed connection instead of throwing.
                if (!pwd.isEmpty()) m_conn.ChangePassword(pwd);

            }


            return m_conn;
        }

        /// <summary>
        /// 指定miniDb =false 不使用来小程序 来打开数据库
        /// </summary>
        /// <param name="miniDb"></param>
        /// <returns></returns>
        private static SQLiteConnection OpenDb( bool miniDb =false)
        {
            var m_conn = miniDb ? m_dbConnectionMini : m_dbConnection;
            if (m_conn == null)
            {
                m_conn =    OpenDb(miniDb ? dbMiniPath : dbMainPath, pwd);
            }

            return m_conn;
        }
        /// <summary>
        /// Open errors are swallowed and the connection comes back closed, so callers must check
        /// State. The password is set before Open because it is the key used to read the file.
        /// </summary>
        private static SQLiteConnection OpenDb(string dbPath, string pwd = null)
        {
            var conn = new SQLiteConnection(dbPath);

            try
            {
                if (!pwd.isEmpty())
                    conn.SetPassword(pwd);

                conn.Open();

            }
            catch (Exception)
            {


            }
            return conn;
        }

        /// <summary>
        /// 校验数据库，失败则还原
        /// </summary>
        /// <returns></returns>
        private static bool CheckDataBase(bool miniDb = false)
        {
            bool bReconstruct = true;

            string dbPath = GlobalConfig.GetDataBasePath(miniDb);

            if (!FileHelper.IsExistFile(dbPath) || FileHelper.GetFileSize(dbPath) <= 32 * 1024)
            {

                bReconstruct = false;
                var miniDbFile = FileHelper.GetFullPath(Application.StartupPath, "ferretdb_mini.fb", "");
                string bakPath = miniDb ?miniDbFile:     GlobalConfig.GetBackupDataBasePath();


                if (FileHelper.IsExistFile(bakPath))
                {
                    FileHelper.DeleteFile(dbPath);
                    FileHelper.Copy(bakPath, dbPath);
                    bReconstruct = true;

                }



            }

            return bReconstruct;


        }

        /// <summary>
        /// Opens the Fx file without a password and returns null if opening fails.
        /// </summary>
        public static SQLiteConnection OpenDatabaseFx()
        {
            try
            {


                if (m_dbConnectionFx == null || m_dbConnectionFx.State != ConnectionState.Open)
                {
                    m_dbConnectionFx = new SQLiteConnection(dbBookMarkPathFx);
                    m_dbConnectionFx.Open();

                }
            }
            catch (Exception)
            {

                m_dbConnectionFx = null;
            }




            return m_dbConnectionFx;
        }



        /// <summary>
        /// Guards only GetDBConnection; the other helpers use the connections without it.
        /// </summary>
        private static readonly object Lock = new object();
        /// <summary>
        /// 异步获取
        /// </summary>
        /// <param name="action"></param>
        public static void GetDBConnection(Action<SQLiteConnection> action)
        {
            new System.Threading.Thread(new System.Threading.ThreadStart(() =>
            {
              var conn=  GetDBConnection();
                action(conn);

            })).Start();
        }

        /// <summary>
        /// Held under Lock so two threads cannot both open the same database. A connection opened
        /// here is stored only if the field is still null. A closed cached connection is reopened
        /// in place, and Open throws if that fails.
        /// </summary>
        public static SQLiteConnection GetDBConnection(bool miniDb =false)
        {
            lock (Lock)
            {

                var m_conn = miniDb ? m_dbConnectionMini : m_dbConnection;

                if (m_conn != null && m_conn.State == ConnectionState.Open)
                {
                    return m_conn;
                }

                if (m_conn == null)
                {
                    m_conn = OpenDatabase(miniDb );
                }

                if (m_conn.State != ConnectionState.Open)
                {
                    m_conn.Open();
                }
                if (miniDb)
                {
                    if (m_dbConnectionMini == null)
                    {
                        m_dbConnectionMini = m_conn;
                    }
                }
                else
                {
                    if (m_dbConnection == null)
                    {
                        m_dbConnection = m_conn;
                    }
                }


                return m_conn;

            }




        }



        /// <summary>
        /// Closes the main and mini connections only; the Fx and NetBug connections stay open, and
        /// CloseNetBugsDatabase closes the latter.
        /// </summary>
        public static void CloseDatabase()
        {
            m_dbConnection?.Close();
            m_dbConnection?.Dispose();
            m_dbConnection = null;

            m_dbConnectionMini?.Close();
            m_dbConnectionMini?.Dispose();
            m_dbConnectionMini = null;



        }
        /// <summary>
        /// Opens the Fx database with PwdOriginal, sets newPassword and closes it. Any failure
        /// gives false.
        /// </summary>
        public bool ChangePassword(ref SQLiteConnection _con, string PwdOriginal, string newPassword)
        {
            bool b = true;
            _con.ConnectionString = "Data Source=" + dbBookMarkPathFx;

            if (!PwdOriginal.isEmpty())
                _con.ConnectionString += ";Password=" + PwdOriginal;
            try
            {

                _con.Open();

                _con.ChangePassword(newPassword);

                _con.Close();


            }
            catch (Exception e)
            {
                b = false;

            }

            return b;
        }

        /// <summary>
        /// 保存无密码的数据库
        /// </summary>
        public static void SaveNoPwdDb()
        {

            string dbMainPathFile = FileHelper.GetFullPath(Application.StartupPath, "ferretdb.dll", "");



            string tmpFile = FileHelper.GetFullPath(FileHelper.AppDataPath, Guid.NewGuid().ToString("N") + ".db");

            FileHelper.Copy(dbMainPathFile, tmpFile);

            var _newConn = OpenDb(dbMainPath, pwd);


            string sql1 = string.Format("attach database '{0}' AS BDB key '{1}' ;", tmpFile, "") +
                ";DELETE FROM BDB.GlobalConfig WHERE 1=1; insert into BDB.GlobalConfig  select * from GlobalConfig;";



            ExecuteNonQuery(_newConn, sql1, null);

            FreeDbMem(_newConn, null, null);

            // Settings.Default is only assigned here; it reaches disk only after
            // Settings.Default.Save.
            Settings.Default.NoPwdDbPath  = AesUtil.Encrypt(   tmpFile, "YOUR_AES_KEY");
           

        }




        private void CopyTable(string tName)
        {



        }

        /// <summary>
        /// Creates and prepares a SQLiteCommand object.
        /// </summary>
        /// <param name="connection">A valid open SQLiteConnection object.</param>
        /// <param name="commandText">The SQL query to execute.</param>
        /// <param name="commandParameters">Array of SQLiteParamter objects that define the parameters to the SQL query.</param>
        /// <returns>A prepared and initialized SQLiteCommand object.</returns>
        public static SQLiteCommand CreateCommand(SQLiteConnection connection,
                                                  string commandText,
                                                  params SQLiteParameter[] commandParameters)
        {
            SQLiteCommand cmd = new SQLiteCommand(commandText, connection);

            if (commandParameters != null && commandParameters.Length != 0)
                foreach (SQLiteParameter p in commandParameters)
                    cmd.Parameters.Add(p);

            return cmd;
        }
        /// <summary>
        /// Create a new SQLiteCommand object.
        /// </summary>
        /// <param name="connectionString">A valid connection string for a SQLiteConnection object.</param>
        /// <param name="commandText">The query to be executed.</param>
        /// <param name="commandParameters">Array of SQLiteParamter objects that define the parameters to the SQL query.</param>
        /// <returns>A new SQLiteCommand object.</returns>
        public static SQLiteCommand CreateCommand(  string connectionString, string commandText, params SQLiteParameter[] commandParameters)
        {
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            SQLiteCommand cmd = new SQLiteCommand(commandText, conn);

            if (commandParameters.Length != 0)
                foreach (SQLiteParameter p in commandParameters)
                    cmd.Parameters.Add(p);

            return cmd;
        }







        /// <summary>
        /// 获取netbug数据库连接
        /// </summary>
        /// <returns></returns>
        public static SQLiteConnection GetNetBugsDBConnection()
        {

            if (m_NetBugdbConnection == null)
            {
                m_NetBugdbConnection = new SQLiteConnection(  dbMainPath);

                m_NetBugdbConnection.SetPassword(pwd);
                m_NetBugdbConnection.Open();
            }

            if (m_NetBugdbConnection.State != ConnectionState.Open)
                m_NetBugdbConnection.Open();

            return m_NetBugdbConnection;
        }





        public static void CloseNetBugsDatabase()
        {
            if (m_NetBugdbConnection != null)
            {
                m_NetBugdbConnection.Close();
                m_NetBugdbConnection.Dispose();
            }
            m_NetBugdbConnection = null;
        }


        /// <summary>
        /// Create a new SQLiteParameter object.
        /// </summary>
        /// <param name="parameterName">The name of the parameter.</param>
        /// <param name="parameterType">The parameter type (DbType).</param>
        /// <param name="parameterValue">The value of the parameter.</param>
        /// <returns>A new SQLiteParameter object.</returns>
        public static SQLiteParameter CreateParameter(string parameterName, DbType parameterType, object parameterValue)
        {
            return new SQLiteParameter { DbType = parameterType, ParameterName = parameterName, Value = parameterValue };
        }



        /// <summary>
        /// 动态执行 多条sql 语句
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="commandText"></param>
        /// <param name="paramList"></param>
        /// <returns></returns>
        public static DataSet ExecuteDataSet(string connectionString, string commandText, object[] paramList)
        {
            SQLiteConnection cn = new SQLiteConnection(connectionString);

            SQLiteCommand cmd = cn.CreateCommand();

            cmd.CommandText = commandText;

            if (paramList != null)
                AttachParameters(cmd, commandText, paramList);

            DataSet ds = new DataSet();

            if (cn.State == ConnectionState.Closed)
            {
                cn.Open();

            }

            SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);


            da.Fill(ds);

            da.Dispose();

            cmd.Dispose();

            cn.Close();

            return ds;
        }
    

        /// <summary>
        /// Closes cn when done even if it arrived open. Passing the shared connection from
        /// GetDBConnection closes it until the next GetDBConnection call reopens it.
        /// </summary>
        public static DataSet ExecuteDataSet(SQLiteConnection cn, string commandText, object[] paramList)
        {
           
            SQLiteCommand cmd = cn.CreateCommand();

            cmd.CommandText = commandText;

            if (paramList != null)
                AttachParameters(cmd, commandText, paramList);

            DataSet ds = new DataSet();

            if (cn.State == ConnectionState.Closed)
            {
                cn.Open();

            }

            SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);


            da.Fill(ds);

            da.Dispose();

            cmd.Dispose();

            cn.Close();

            return ds;
        }
        /// <summary>
        /// Execute a DataSet command (that returns a resultset) against the database specified in the command object.
        /// </summary>
        /// <remarks>
        /// If the command is not in a transaction, the connection is automatically
        /// opened and closed.
        /// </remarks>
        /// <param name="cmd">The command to execute.</param>
        /// <returns>A DataSet containing the resultset generated by the command.</returns>
        public static DataSet ExecuteDataset(SQLiteCommand cmd)
        {
            if (cmd.Connection.State == ConnectionState.Closed)
                cmd.Connection.Open();

            DataSet ds = new DataSet();

            SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);

            da.Fill(ds);

            da.Dispose();

            if (cmd.Transaction == null)
                cmd.Connection.Close();

            cmd.Dispose();

            return ds;
        }

        /// <summary>
        /// Execute a SQLiteCommand that returns a resultset against the database specified in the transaction.
        /// </summary>
        /// <remarks>
        /// If the command is not in a transaction, the connection is automatically
        /// opened and closed.
        /// </remarks>
        /// <param name="transaction">A valid SQLiteTransaction.</param>
        /// <param name="commandText">The stored procedure name or T-SQL command.</param>
        /// <param name="commandParameters">An array of SQLiteParameters used to execute the command.</param>
        /// <returns>A DataSet containing the resultset generated by the command.</returns>
        public static DataSet ExecuteDataset(SQLiteTransaction transaction, string commandText, params SQLiteParameter[] commandParameters)
        {
            //Validate the parameters passed in
            if (transaction == null) throw new ArgumentNullException("transaction");
            if (transaction != null && transaction.Connection == null) throw new ArgumentException("The transaction was rolled back or committed, please provide an open transaction.", "transaction");

            //Create a command
            IDbCommand cmd = transaction.Connection.CreateCommand();
            cmd.CommandText = commandText;
            cmd.Transaction = transaction;

            //Set up the command object
            foreach (SQLiteParameter p in commandParameters) cmd.Parameters.Add(p);

            if (transaction.Connection.State == ConnectionState.Closed)
                transaction.Connection.Open();


            //Execute the command, returning the resultdataset
            return ExecuteDataset((SQLiteCommand)cmd);
        }

        /// <summary>
        /// Execute a SQLiteCommand that returns the resultset against the transaction specified in the connection object.
        /// </summary>
        /// <remarks>
        /// If the command is not in a transaction, the connection is automatically
        /// opened and closed.
        /// </remarks>
        /// <param name="transaction">A valid SQLiteTransaction.</param>
        /// <param name="commandText">The stored procedure name or T-SQL command.</param>
        /// <param name="commandParameters">An array of SQLiteParameters used to execute the command.</param>
        /// <returns>A DataSet containing the resultset generated by the command.</returns>
        public static DataSet ExecuteDataset(SQLiteTransaction transaction, string commandText, object[] commandParameters)
        {
            //Validate the parameters passed in
            if (transaction == null) throw new ArgumentNullException("transaction");
            if (transaction != null && transaction.Connection == null) throw new ArgumentException(@"The transaction was rolled back or committed,
                                                         please provide an open transaction.", "transaction");

            //Create a command object
            IDbCommand cmd = transaction.Connection.CreateCommand();

            //Set up the command object
            cmd.CommandText = commandText;
            cmd.Transaction = transaction;
            AttachParameters((SQLiteCommand)cmd, cmd.CommandText, commandParameters);


            if (transaction.Connection.State == ConnectionState.Closed)
                transaction.Connection.Open();

            //Execute the command returning the resultdataset
            return ExecuteDataset((SQLiteCommand)cmd);
        }

        /// <summary>
        /// 加载一个数据集，并根据指定的表名加载数据结果集 数据更新完成后，数据集内容被同步  参数 tableName ：为更新到的数据集内的表格名称
        /// </summary>
        /// <param name="insertCommand"></param>
        /// <param name="deleteCommand"></param>
        /// <param name="updateCommand"></param>
        /// <param name="dataSet"></param>
        /// <param name="tableName"></param>
        public static void UpdateDataset(SQLiteCommand insertCommand, SQLiteCommand deleteCommand, SQLiteCommand updateCommand, DataSet dataSet, string tableName)
        {
            if (insertCommand == null) throw new ArgumentNullException("insertCommand");
            if (deleteCommand == null) throw new ArgumentNullException("deleteCommand");
            if (updateCommand == null) throw new ArgumentNullException("updateCommand");
            if (tableName == null || tableName.Length == 0) throw new ArgumentNullException("tableName");

            // Create a SQLiteDataAdapter, and dispose of it after we are done
            using (SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter())
            {
                //Set the data adapter commands
                dataAdapter.UpdateCommand = updateCommand;
                dataAdapter.InsertCommand = insertCommand;
                dataAdapter.DeleteCommand = deleteCommand;

                // Update the dataset changes in the data source
                dataAdapter.Update(dataSet, tableName);

                // Commit all the changes made to the dataset.
                dataSet.AcceptChanges();
            }
        }

        /// <summary>
        /// Execute a SQLiteCommand that returns a resultset against the database specified in the connection string
        /// using the provided parameters.
        /// </summary>
        /// <remarks>
        /// This method provides no access to the SQLiteDataReader object other than through the IDataReader interface.
        /// This is intended for use in encapsulated code, where the connection is never exposed to the caller.
        /// If you require the use of the SQLiteDataReader object, use the ExecuteReader method
        /// that takes an open connection as an input.
        /// The user is not required to open or close the connection.  These are done automatically.
        /// </remarks>
        /// <param name="cmd">The command object, NEEDED to check if the connection is attached.</param>
        /// <param name="commandText">The stored procedure name or T-SQL command.</param>
        /// <param name="paramList">An array of parameters to attach to the command before execution.</param>
        /// <returns>A SQLiteDataReader containing the results of the command.</returns>
        public static IDataReader ExecuteReader(SQLiteCommand cmd, string commandText, object[] paramList)
        {
            if (cmd.Connection == null) throw new ArgumentException("Command must have live connection attached.", "cmd");

            cmd.CommandText = commandText;

            AttachParameters(cmd, commandText, paramList);

            if (cmd.Connection.State == ConnectionState.Closed)
                cmd.Connection.Open();

            return cmd.ExecuteReader(CommandBehavior.CloseConnection);
        }

        /// <summary>
        ///  Execute a SQLiteCommand (that returns no resultset) against the database specified in the connection string using the supplied parameters.
        /// </summary>
        /// <param name="connectionString">A valid connection string  for a SQLiteConnection.</param>
        /// <param name="commandText">The stored procedure name or T-SQL command.</param>
        /// <param name="paramList">An array of parameters to be assigned to the command for it's execution.</param>
        /// <returns>An int representing the number of rows affected by the command.</returns>
        public static int ExecuteNonQuery(string connectionString, string commandText, params object[] paramList)
        {
            SQLiteConnection cn = new SQLiteConnection(connectionString);

            SQLiteCommand cmd = cn.CreateCommand();

            cmd.CommandText = commandText;

            AttachParameters(cmd, commandText, paramList);

            if (cn.State == ConnectionState.Closed)
                cn.Open();

            int retval = cmd.ExecuteNonQuery();

            cmd.Dispose();

            cn.Close();

            return retval;
        }

        /// <summary>
        /// Execute a SQLiteCommand (that returns no resultset) against an existing database connection  using the supplied parameters. 
        /// </summary>
        /// <remarks>
        /// This method is useful for executing stored procedures in 
        /// the context of a larger transaction.
        /// </remarks>
        /// <param name="cn">A valid SQLiteConnection object.</param>
        /// <param name="commandText">The T-SQL command.</param>
        /// <param name="paramList">An array of SQLiteParameters used to execute the command.</param>
        /// <returns>An int representing the number of rows affected by the command.</returns>
        public static int ExecuteNonQuery(SQLiteConnection cn,  string commandText, params object[] paramList)
        {
       
            SQLiteCommand cmd = cn.CreateCommand();

            cmd.CommandText = commandText;

            AttachParameters(cmd, commandText, paramList);

            if (cn.State == ConnectionState.Closed)
                cn.Open();

            int retval = cmd.ExecuteNonQuery();

            return retval;
        }


        /// <summary>
        /// Execute a SQLiteCommand (that returns no resultset) against a database within the supplied transaction using the supplied parameters.
        /// </summary>
        /// <remarks>
        /// If the command is not in a transaction, the connection is will be opened and closed automatically.
        /// </remarks>
        /// <param name="transaction">A valid SQLiteTransaction.</param>
        /// <param name="commandText">The stored procedure name or T-SQL command.</param>
        /// <param name="paramList">An array of SQLiteParameters used to execute the command.</param>
        /// <returns>An int representing the number of rows affected by the command.</returns>
        public static int ExecuteNonQuery(SQLiteTransaction transaction, string commandText, params object[] paramList)
        {
            //Validate the parameters passed in
            if (transaction == null) throw new ArgumentNullException("transaction");
            if (transaction != null && transaction.Connection == null) throw new ArgumentException(@"The transaction was rolled back or committed,
                                                        please provide an open transaction.", "transaction");

            //Create the command object
            IDbCommand cmd = transaction.Connection.CreateCommand();

            //Set up the command
            cmd.CommandText = commandText;
            AttachParameters((SQLiteCommand)cmd, cmd.CommandText, paramList);

            if (transaction.Connection.State == ConnectionState.Closed)
                transaction.Connection.Open();

            //Execute the command
            int retval = cmd.ExecuteNonQuery();

            //Dispose the command
            cmd.Dispose();

            return retval;
        }

        /// <summary>
        /// Closes the command's connection and disposes the command after running it.
        /// </summary>
        public static int ExecuteNonQuery(IDbCommand cmd)
        {

            if (cmd.Connection.State == ConnectionState.Closed)
                cmd.Connection.Open();


            int retval = cmd.ExecuteNonQuery();

            cmd.Connection.Close();

            cmd.Dispose();

            return retval;
        }


        /// <summary>
        /// 执行一条计算查询结果语句，返回查询结果（object）。
        /// </summary>
        /// <param name="connectionString">数据库连接字符串</param>
        /// <param name="commandText">计算查询结果语句文本</param>
        /// <returns>查询结果（object）</returns>
        public static object ExecuteScalar(string connectionString, string commandText, params object[] paramList)
        {
            SQLiteConnection cn = new SQLiteConnection(connectionString);

            SQLiteCommand cmd = cn.CreateCommand();

            cmd.CommandText = commandText;

            AttachParameters(cmd, commandText, paramList);

            if (cn.State == ConnectionState.Closed)
                cn.Open();

            object retval = cmd.ExecuteScalar();

            cmd.Dispose();

            cn.Close();

            return retval;
        }


        /// <summary>
        /// 执行一个返回XmlReader类型结果的SQLiteCommand.由于XmlReader类型的特殊性，函数将使用关闭连接的方式执行命令。
        /// </summary>
        /// <remarks>
        /// var reader = SQLiteHelper.ExecuteXmlReader(cmd);
        /// 通过循环reader.Read()读取XML数据。
        /// </remarks>
        /// <param name="command">要执行的命令</param>
        /// <returns>XmlReader 包含返回结果的XmlReader类型对象</returns>
        public static XmlReader ExecuteXmlReader(IDbCommand command)
        {
            if (command.Connection.State != ConnectionState.Open)
                command.Connection.Open();

            DataAdapter Adapter = new SQLiteDataAdapter((SQLiteCommand)command);

            DataSet ds = new DataSet();

            Adapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;

            Adapter.Fill(ds);

            StringReader xmlReader = new StringReader(ds.GetXml());

            command.Connection.Close();

            return new XmlTextReader(xmlReader);
        }



        /// <summary>
        /// 对SQLiteParamterCollection对象数组赋值
        /// </summary>
        /// <param name="cmd">SQLiteParamterCollection对象</param>
        /// <param name="commandText">SQL语句</param>
        /// <param name="paramList">参数值</param>
        /// <returns>返回SQLiteParameterCollection对象</returns>
        private static SQLiteParameterCollection AttachParameters(SQLiteCommand cmd, string commandText, params object[] paramList)
        {
            if (paramList == null || paramList.Length == 0) return null;

            SQLiteParameterCollection pc = cmd.Parameters;

            // Parameter names are the "@" tokens from the first "@" onward, in the order they
            // appear, and the value at position i binds to the i-th token. A non-empty value list
            // with no "@" in the text makes Substring(-1) throw.
            string paramText = commandText.Substring(commandText.IndexOf("@"));

            // The space before each comma is what splits adjacent names. Without it "@a,@b"
            // matches as one token; with it "@a ,@b" yields "@a" and "@b". Example: "set
            // Title=@t,Url=@u where ID=@id" gives @t, @u and @id.
            paramText = paramText.Replace(",", " ,");

            const string pattern = @"(@)\S*(.*?)\b";

            Regex r = new Regex(pattern, RegexOptions.IgnoreCase);

            MatchCollection m = r.Matches(paramText);

            // A name written twice yields two entries, so its value must be passed twice. More
            // values than names throws IndexOutOfRangeException.
            string[] paramNames = new string[m.Count];

            int i1 = 0;

            foreach (Match mt in m)
            {
                paramNames[i1] = mt.Value;

                i1++;
            }

            int i = 0;

            foreach (object o in paramList)
            {
                // A null entry throws NullReferenceException here.
                Type typ = o.GetType();

                SQLiteParameter sp = new SQLiteParameter();

                // ToString returns the full type name, e.g. "System.String". Only the full names
                // listed below are accepted, and any other type, Int64 and Single included, throws
                // "Value is of unknown data type".
                switch (typ.ToString())
                {
                    case ("DBNull"):
                    case ("Char"):
                    case ("SByte"):
                    case ("UInt16"):
                    case ("UInt32"):
                    case ("UInt64"):
                        throw new SystemException("Invalid data type");

                    case ("System.String"):
                        sp.DbType = DbType.String;
                        sp.ParameterName = paramNames[i];
                        sp.Value = (string)paramList[i];
                        pc.Add(sp);
                        break;
                    case ("System.Byte[]"):
                        sp.DbType = DbType.Binary;
                        sp.ParameterName = paramNames[i];
                        sp.Value = (byte[])paramList[i];
                        pc.Add(sp);
                        break;
                    case ("System.Int32"):
                        sp.DbType = DbType.Int32;
                        sp.ParameterName = paramNames[i];
                        sp.Value = (int)paramList[i];
                        pc.Add(sp);
                        break;
                    case ("System.Boolean"):
                        sp.DbType = DbType.Boolean;
                        sp.ParameterName = paramNames[i];
                        sp.Value = (bool)paramList[i];
                        pc.Add(sp);
                        break;
                    case ("System.DateTime"):
                        sp.DbType = DbType.DateTime;
                        sp.ParameterName = paramNames[i];
                        sp.Value = Convert.ToDateTime(paramList[i]);
                        pc.Add(sp);
                        break;
                    case ("System.Double"):
                        sp.DbType = DbType.Double;
                        sp.ParameterName = paramNames[i];
                        sp.Value = Convert.ToDouble(paramList[i]);
                        pc.Add(sp);
                        break;
                    case ("System.Decimal"):
                        sp.DbType = DbType.Decimal;
                        sp.ParameterName = paramNames[i];
                        sp.Value = Convert.ToDecimal(paramList[i]);
                        pc.Add(sp);
                        break;
                    case ("System.Guid"):
                        sp.DbType = DbType.Guid;
                        sp.ParameterName = paramNames[i];
                        sp.Value = (System.Guid)paramList[i];
                        pc.Add(sp);
                        break;
                    case ("System.Object"):
                        sp.DbType = DbType.Object;
                        sp.ParameterName = paramNames[i];
                        sp.Value = paramList[i];
                        pc.Add(sp);
                        break;
                    default:
                        throw new SystemException("Value is of unknown data type");
                }
                i++;
            }
            return pc;
        }



        /// <summary>
        /// A simple wrapper for ExecuteNonQuery which uses a typed DataRow for the parameters. This is a replacement for UpdateDataset method.
        /// </summary>
        /// <param name="command">A pre-configured Command object.</param>
        /// <param name="dataRow">A typed DataRow for IN parameter values.</param>
        /// <returns>Returns the scalar value of the first resultset.</returns>
        public static int ExecuteNonQueryTypedParams(IDbCommand command, DataRow dataRow)
        {
            int retval = 0;

            if ((dataRow != null) && (dataRow.ItemArray.Length > 0))
            {
                AssignParameterValues((IDataParameterCollection)command.Parameters, dataRow);

                retval = SQLiteHelper.ExecuteNonQuery(command);
            }
            else
            {
                retval = SQLiteHelper.ExecuteNonQuery(command);
            }
            return retval;
        }

        /// <summary>
        /// [Internal] This method is used to assign array parameter values, by matching command parameter names to typed DataRow column names.
        /// </summary>
        /// <param name="commandParameters">An IDataParameter array to assign values.</param>
        /// <param name="dataRow">A typed DataRow.</param>
        protected internal static void AssignParameterValues(IDataParameterCollection commandParameters, DataRow dataRow)
        {
            if ((commandParameters == null) || (dataRow == null))
            {
                return;
            }

            DataColumnCollection columns = dataRow.Table.Columns;

            int parameterIndex = 0;

            foreach (IDataParameter p in commandParameters)
            {
                if ((p.ParameterName == null) || (p.ParameterName.Length <= 1))
                {
                    throw new InvalidOperationException(string.Format(@"Please provide a valid parameter name on the parameter #{0},
                            the ParameterName property has the following value: '{1}'.", parameterIndex, p.ParameterName));
                }

                if (columns.Contains(p.ParameterName))
                {
                    p.Value = dataRow[p.ParameterName];
                }
                else if (columns.Contains(p.ParameterName.Substring(1)))
                {
                    p.Value = dataRow[p.ParameterName.Substring(1)];
                }

                parameterIndex++;
            }
        }

        /// <summary>
        /// [Internal] This method is used to assign array parameter values, by matching command parameter names to typed DataRow column names.
        /// </summary>
        /// <param name="commandParameters">An IDataParameter array to assign values.</param>
        /// <param name="dataRow">A typed DataRow.</param>
        protected void AssignParameterValues(IDataParameter[] commandParameters, DataRow dataRow)
        {
            if ((commandParameters == null) || (dataRow == null))
            {
                return;
            }

            DataColumnCollection columns = dataRow.Table.Columns;

            int parameterIndex = 0;

            foreach (IDataParameter p in commandParameters)
            {
                if ((p.ParameterName == null) || (p.ParameterName.Length <= 1))
                {
                    throw new InvalidOperationException(string.Format("Please provide a valid parameter name on the parameter #{0}, the ParameterName property has the following value: '{1}'.", parameterIndex, p.ParameterName));
                }

                if (columns.Contains(p.ParameterName))
                {
                    p.Value = dataRow[p.ParameterName];
                }
                else if (columns.Contains(p.ParameterName.Substring(1)))
                {
                    p.Value = dataRow[p.ParameterName.Substring(1)];
                }

                parameterIndex++;
            }
        }

        /// <summary>
        /// [Internal] This method assigns an array of values to an array of IDataParameters.
        /// </summary>
        /// <param name="commandParameters">Array of IDataParameters that should be assigned values</param>
        /// <param name="parameterValues">The array of objects to be assigned as parameter values.</param>
        protected void AssignParameterValues(IDataParameter[] commandParameters, params object[] parameterValues)
        {
            if ((commandParameters == null) || (parameterValues == null))
            {
                return;
            }

            if (commandParameters.Length != parameterValues.Length)
            {
                throw new ArgumentException("Parameter count does not match Parameter Value count.");
            }

            //Iterate through the IDataParameters, assigning the values from the corresponding position in the 
            //value array.
            int valueIndex = 0;
            for (int i = 0, j = commandParameters.Length; i < j; i++)
            {
                if (commandParameters[i].Direction != ParameterDirection.ReturnValue)
                {
                    if (parameterValues[valueIndex] is IDataParameter)
                    {
                        IDataParameter paramInstance = (IDataParameter)parameterValues[valueIndex];
                        if (paramInstance.Direction == ParameterDirection.ReturnValue)
                        {
                            paramInstance = (IDataParameter)parameterValues[++valueIndex];
                        }

                        if (paramInstance.Value == null)
                        {
                            commandParameters[i].Value = DBNull.Value;
                        }
                        else
                        {
                            commandParameters[i].Value = paramInstance.Value;
                        }
                    }
                    else if (parameterValues[valueIndex] == null)
                    {
                        commandParameters[i].Value = DBNull.Value;
                    }
                    else
                    {
                        commandParameters[i].Value = parameterValues[valueIndex];
                    }
                    valueIndex++;
                }
            }
        }





        /// <summary>
        /// Executes an sql file
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static bool ExecSqlFile(string file)
        {


            try
            {

                string sql = FileHelper.FileToString(file);

                if (sql.isEmpty())
                {
                    return false;
                }

                string[] sqlArr = sql.Split("\r\n".ToCharArray());

                var con = GetDBConnection();


                foreach (var s in sqlArr)
                {
                    try
                    {
                        if (!s.isEmpty())
                            ExecuteNonQuery(con, s);

                    }
                    catch (Exception e)
                    {

                    }


                }

                return true;
            }
            catch (Exception e)
            {


            }


            return false;


        }

    }
}
