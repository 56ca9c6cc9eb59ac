/*
 * Keeps the browser's key/value settings in memory and persists them to the GlobalConfig table of
 * the mini SQLite database, exposing them as typed static properties. The first ReadKey call
 * flushes any queued changes and then loads the whole table into m_dic, and every later read is
 * served from that dictionary. WriteKey updates m_dic and the pending map m_dicChange together,
 * then writes the pending map in one transaction, either at once or through a callback scheduled
 * ten seconds later. The same class resolves database, backup and cookie paths, and copies a
 * template database on first run or upgrade. Once per database version it also runs a SQL script
 * and merges downloaded site sort numbers into the NaviStation table.
 */
using Ferret.HttpLib.Download;
using FerretBrowser.Common;
using FerretBrowser.entity;
using FerretBrowser.LxEntity;
using FerretBrowser.LxModals;
using NaviStation = FerretBrowser.LxModals.NaviStation;
using FerretBrowser.MyHelper;
using HelperUser;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Helper;
using lxApp;
using lxApp.Bean;
using Ferret.HttpLib;

namespace FerretBrowser.Common
{
    /// <summary>
    /// Every member is static; the finalizer below only runs if some code creates and then drops an
    /// instance.
    /// </summary>
    public class GlobalConfig
    {
       
        /// <summary>
        /// The true argument selects the mini configuration database. InitMiniDb makes the same
        /// call for its destination, in contrast with the argument-less call it uses for the main
        /// database.
        /// </summary>
        private static SQLiteConnection getMiniConnection() {
            return SQLiteHelper.GetDBConnection(true);
        }
        #region 数值保存量            
        /// <summary>
        /// Read cache holding every row loaded by ReadAll plus all later writes; ReadKey answers
        /// from here only.
        /// </summary>
        private static Dictionary<string, string> m_dic = new Dictionary<string, string>();           //配置项集合
        /// <summary>
        /// Keys written since the last successful flush. This object is also the lock that keeps
        /// m_dic and the pending writes in step.
        /// </summary>
        private static Dictionary<string, string> m_dicChange = new Dictionary<string, string>();     //变化项集合
        /// <summary>
        /// Resolved against the application startup folder rather than the AppData folder, and read
        /// by VerEntity through FileHelper.EncrypFileToString.
        /// </summary>
        private static string verno_file = FileHelper.GetFullPath(System.Windows.Forms.Application.StartupPath, @"data\verno_pc.dll");
        private static LxEntity.VersionEntity mVerEntity = null;
        private static User mUser = null;
         private static PCActiveConfig mRemoteConfig = null;
        /// <summary>
        /// Lazily decrypts the AES-encrypted JSON stored under PCActiveConfig. An empty key or a
        /// null deserialization result falls back to a new default object, so callers never get
        /// null. The result is cached, so later changes to the stored key are not picked up. The
        /// setter replaces only the cached object and writes nothing to the database.
        /// </summary>
        public static PCActiveConfig RemoteConfig {
            get {
                if (mRemoteConfig == null) {
                    var RemoteConfigStr = ReadKey("PCActiveConfig");
                    if (RemoteConfigStr.NoEmpty()) {
                        mRemoteConfig = JsonHelper.JsonStringToObj<PCActiveConfig>(AesUtils.Decrypt(RemoteConfigStr));
                    }
                }
                if (mRemoteConfig == null) {
                     mRemoteConfig = new PCActiveConfig();
                }
                return  mRemoteConfig;
            }
            set { mRemoteConfig = value; }
        }

        /// <summary>
        /// Deserialized afresh on every get, so each call returns a new object; an empty or missing
        /// key gives null.
        /// </summary>
        public static User LoginUser {
            get {
                User user = null;
                string LoginUser = ReadKey("LoginUser", "");
                if (!string.IsNullOrEmpty(LoginUser)) {
                    user = JsonHelper.JsonStringToObj<User>(LoginUser);
                }
                return user;
            }
        }
        /// <summary>
        /// Public and mutable, so assigning it makes LoginUserEx read a different settings key.
        /// </summary>
        public static string LoginUserKey = "LoginUserEx";
        public static lxuser LoginUserEx {
            get {
                lxuser user = null;
                string LoginUser = ReadKey(LoginUserKey, "");
                if (!string.IsNullOrEmpty(LoginUser)) {
                    user = JsonHelper.JsonStringToObj<lxuser>(LoginUser);
                }
                return user;
            }
        }
        /// <summary>
        /// Built once when the type initializes, with the executing assembly's four-part version
        /// appended after the product token.
        /// </summary>
        public static string MobileUserAgent = "Mozilla/5.0 (iPhone; CPU iPhone OS 11_0 like Mac OS X) AppleWebKit/604.1.38 (KHTML, like Gecko) Version/11.0 Mobile/15A372 Safari/604.1  LxBrowser/" + GlobalConfig.Version;
        public static string UserAgent = "Mozilla/5.0 (Windows NT 10.0; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/55.0.2883.87 UBrowser/6.2.4094.1 Safari/537.36";
        public static string Version {
            get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }
        /// <summary>
        /// Last write time of the running assembly file, formatted with the current culture.
        /// </summary>
        public static string VerDateTime {
            get {
                return System.IO.File.GetLastWriteTime(System.Reflection.Assembly.GetExecutingAssembly().Location).ToString();
            }
        }
        /// <summary>
        /// Lazily parsed from verno_file. A missing file, empty content or a null parse result
        /// falls back to a VersionEntity with fixed channel values, and that fallback is cached
        /// too.
        /// </summary>
        public static VersionEntity VerEntity {
            get {
                if (mVerEntity == null) {
                    var json = FileHelper.EncrypFileToString(verno_file);
                    if (!string.IsNullOrEmpty(json)) {
                        mVerEntity = JsJsonHelper.JSONToObject<VersionEntity>(json);
                    }
                }

                if (mVerEntity == null) {
                    mVerEntity = new VersionEntity()
                    {
                        baidu_channel= "YOUR_BAIDU_CHANNEL_ID",
                        hao123_channel= "YOUR_HAO123_CHANNEL_ID"
                    };
                }
                return mVerEntity;
            }
            set { mVerEntity = value; }
        }

        private static bool isFirstRead = true;//在首次读配置文件需要获取所有配置项 再执行保存配置值

        /// <summary>
        /// 释放保存配置所占的内存
        /// </summary>
        ~GlobalConfig()
        {
            // Only the shared static cache is cleared; the pending changes in m_dicChange are left
            // as they are.
            m_dic.Clear();
        }
        #endregion
        #region 页面缩放至
        /// <summary>
        /// Stored as "0" or "1". Any non-zero integer reads as true and an empty value reads as
        /// false. A non-numeric value makes int.Parse throw a FormatException to the caller.
        /// </summary>
        public static bool PageZoomAll {
            get {
                var ret = false;
                var v = "0";
                v = GlobalConfig.ReadKey("PageZoomAll", "");
                if (!string.IsNullOrEmpty(v)) {
                    ret = int.Parse(v) == 0 ? false : true;
                }
                return ret;
            }
            set {
                string v = "0";
                if (value) {
                    v = "1";
                }
                GlobalConfig.WriteKey("PageZoomAll", v);
            }
        }
        /// <summary>
        /// An empty value returns 100. Both Double.Parse and ToString use the current culture, so
        /// the stored text follows the machine's decimal separator.
        /// </summary>
        public static double PageZoomPercentage {
            get {
                double ret = 100;
                var v = "100";
                v = GlobalConfig.ReadKey("PageZoomPercentage", "");
                if (!string.IsNullOrEmpty(v)) {
                    ret = Double.Parse(v);
                }
                return ret;
            }
            set {
                var v = value.ToString() ?? "";
                GlobalConfig.WriteKey("PageZoomPercentage", v);
            }
        }
        #endregion
        #region 转发用户访问统计
        /// <summary>
        /// Convert.ToInt32 throws on an empty or malformed string, and the exception is caught, so
        /// such values read as 0.
        /// </summary>
        public static int ToUserTimes {
            get {
                int ret = 0;
                try {
                    ret = Convert.ToInt32(ReadKey("ToUserTimes", ""));
                }
                catch (Exception ex) {

                }
                return ret;
            }
            set {
                var v = value.ToString() ?? "";
                GlobalConfig.WriteKey("ToUserTimes", v);
            }

        }
        #endregion
        #region Cookies 
        /// <summary>
        /// The saved value is kept only when it is a rooted path to an existing directory. Anything
        /// else, including the relative default "FBCookies", is replaced by AppData\FBCookies,
        /// which is created and then saved back.
        /// </summary>
        public static string PathCookies {
            get {
                string pathCookies = "FBCookies";
                string saved = ReadKey("PathCookies", "");
                if (!string.IsNullOrEmpty(saved)) {
                    pathCookies = saved;
                }
                if (!System.IO.Path.IsPathRooted(pathCookies) || !Directory.Exists(pathCookies)) {
                    pathCookies = System.IO.Path.Combine(FileHelper.AppDataPath, "FBCookies");
                    Directory.CreateDirectory(pathCookies);
                    // Going through the setter queues the corrected path with a deferred save, so
                    // later reads take the first branch.
                    PathCookies = pathCookies;
                }
                return pathCookies;
            }
            set {
                var v = value ?? "";
                GlobalConfig.WriteKey("PathCookies", v);
            }
        }
        /// <summary>
        /// One cookie folder for each value that UrlExtensions.topleveldomain returns for the url,
        /// placed under PathCookies.
        /// </summary>
        public static string GetPathCookies(string url) {
            var topleveldomain = UrlExtensions.topleveldomain(url);
            return FileHelper.GetFullPath(PathCookies, topleveldomain);
        }
        #endregion
        #region 主页
        public static string HomePage {
            get {
                // While isAuditing is set, the user's setting is ignored entirely.
                string hp = RemoteConfig.HomePage360;//如果正处于审核中，直接加载审核用主页
                if (!isAuditing) {
                    // The remote home page is passed as the default. If it is non-empty, ReadKey
                    // also writes it into the cache when the user has no value.
                    hp = ReadKey("HomePage", RemoteConfig.HomePage);
                }
                // Only URLs containing the start-page host get the UserId query appended. Reading
                // apiUserId here may itself generate and store a device ID.
                hp = hp.Contains("startpage.example") ? hp + "?UserId="+apiUserId : hp;
                return hp;
            }
            set {
                var v = value ?? "";
                GlobalConfig.WriteKey("HomePage", v);
            }
        }
        public static string HomePage2 {
            get {
                string hp = RemoteConfig.HomePage360;//如果正处于审核中，直接加载审核用主页
                if (!isAuditing) {
                    // Unlike HomePage, this read passes an empty default, so the remote HomePage2
                    // fallback is never written into the cache.
                    hp = ReadKey("HomePage2", "");
                    if (string.IsNullOrEmpty(hp)) {
                        hp = RemoteConfig.HomePage2;
                    }
                }
                hp = hp.Contains("startpage.example") ? hp + "?UserId=" + apiUserId : hp;
                return hp;
            }
            set {
                var v = value ?? "";
                GlobalConfig.WriteKey("HomePage2", v);
            }
        }
        #endregion
        #region ReadKey
        /// <summary>
        /// Returns the cached value. When that value is empty and defaultVal is not, the default is
        /// returned and also written into m_dic, so later reads see it. A key absent from the table
        /// returns defaultVal.
        /// </summary>
        public static string ReadKey(string KeyName, string defaultVal = "")
        {
            string ret = "";
            if (isFirstRead) {
                // Changes written before the first read exist only in memory. They are flushed
                // here so that ReadAll, which clears m_dic, reloads them from the table instead of
                // losing them.
                if (m_dicChange.Count > 0) {//主线程保存缓存中最后遗留的数据
                    WriteKeyCallBack();
                }
                ReadAll();
                isFirstRead = false;
            }
            if (m_dic.ContainsKey(KeyName))
            {
                ret = m_dic[KeyName];
                if (ret.isEmpty() && defaultVal.NoEmpty()) {
                    ret = defaultVal;
                    // This takes the same lock as WriteKey and WriteKeyCallBack, so a flush never
                    // sees m_dic and m_dicChange half updated.
                    lock (m_dicChange) {
                        m_dic[KeyName] = defaultVal;
                        m_dicChange[KeyName] = ret;
                    }
                }
            }
            else
            {
                if (defaultVal.NoEmpty()) {
                    lock (m_dicChange) {
                        m_dic[KeyName] = defaultVal;
                        m_dicChange[KeyName] = ret;
                    }
                }
                ret = defaultVal;
            }
            return ret;
        }
        public static bool IsLogin {
            get {
                // True only when the flag is exactly "1" and AppUser deserializes to a non-null
                // object, so an empty AppUser means logged out even with the flag set.
                return ReadKey("IsLogin") == "1" && AppUser != null;
            }
            set {
                WriteKey("IsLogin", value ? "1" : "0");
            }
        }
        public static string UserName
        {
            get { return ReadKey("UserName"); }
            set { WriteKey("UserName", value); }
        }
        /// <summary>           
        /// 读取数据库
        /// </summary>       
        static Dictionary<string, string> ReadAll()
        {
            // Clears the cache and then adds every row. If an exception occurs, such as Add
            // meeting a duplicate KeyName, loading stops at that row and the rows read so far are
            // returned.
            SQLiteCommand cmd = null;
            SQLiteConnection conn = null;
            SQLiteDataReader reader = null;
            try
            {
                m_dic.Clear();
                conn = getMiniConnection();
                var query = "select KeyName,KeyValue from GlobalConfig";
                cmd = conn.CreateCommand();
                cmd.CommandText = query;
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    // Null key or value columns are stored as empty strings.
                    m_dic.Add(reader["KeyName"]?.ToString() ?? "", reader["KeyValue"]?.ToString() ?? "");
                }
                cmd.Dispose();
                reader.Close();
            }
            catch (Exception ex)
            {
                cmd?.Dispose();
                conn?.Close();
            }
            return m_dic;
        }
        #endregion
        #region WriteKey
        /// <summary>
        /// Both dictionaries are updated under the lock before any I/O, so ReadKey sees the new
        /// value at once. Without bSaveNow, WriteKeyCallBack is handed to Helper.utils.RunOnceAfter
        /// with a 10,000 ms delay (1000 * 10) and the method returns immediately.
        /// </summary>
        public static void WriteKey(string KeyName, string KeyValue, bool bSaveNow = false) {
           
            lock (m_dicChange) {
                m_dic[KeyName] = KeyValue;
                m_dicChange[KeyName] = KeyValue;
            }

            if (!bSaveNow) {
                Helper.utils.RunOnceAfter(1000 * 10, WriteKeyCallBack, true);
                return;
            }
            // A synchronous flush writes every pending key, not only this one.
            WriteKeyCallBack();
            
        }
        /// <summary>
        /// 实际保存操作
        /// </summary>
        private static void WriteKeyCallBack() {
            if (m_dicChange.Count < 0) {
                return;
            }
            lock (m_dicChange) {
                SQLiteCommand cmd = null;
                SQLiteConnection conn = null;
                SQLiteTransaction trans = null;
                try
                {
                    conn = getMiniConnection();
                    trans = conn.BeginTransaction();
                    // A new command is created for each key. Parameters are bound by name, so the
                    // order of the Add calls does not matter.
                    foreach (var k in m_dicChange.Keys) {
                        string sqlreplace = "replace into GlobalConfig (KeyName, KeyValue) values (:KeyName,:KeyValue)";
                        cmd = conn.CreateCommand();
                        cmd.CommandText = sqlreplace;
                        cmd.Parameters.Add("KeyValue", DbType.String).Value = m_dicChange[k];
                        cmd.Parameters.Add("KeyName", DbType.String).Value = k;
                        cmd.ExecuteNonQuery();
                    }
                    trans?.Commit();
                    m_dicChange.Clear();
                }
                catch (Exception ex)
                {
                    trans?.Rollback();
                }
                finally {
                    cmd?.Dispose();
                }
            }
        }
        #endregion 

        #region AddKey
        /// <summary>
        /// Writes straight to the table with a plain INSERT and skips the pending map. m_dic is
        /// updated only after ExecuteNonQuery succeeds, so a rejected insert leaves the cache
        /// unchanged, and the exception is swallowed.
        /// </summary>
        public static void AddKey(string KeyName, string KeyValue)
        {
            SQLiteCommand cmd = null;
            try
            {
                SQLiteConnection conn = getMiniConnection(); 
                string sqlAdd = "insert into GlobalConfig (KeyName,KeyValue) VALUES (:KeyName,:KeyValue)";

                cmd = conn.CreateCommand();
                cmd.CommandText = sqlAdd;

                cmd.Parameters.Add("KeyValue", DbType.String).Value = KeyValue;
                cmd.Parameters.Add("KeyName", DbType.String).Value = KeyName;
                cmd.ExecuteNonQuery();
                if (m_dic.ContainsKey(KeyName))
                {
                    m_dic[KeyName] = KeyValue;
                }
                else
                {
                    m_dic.Add(KeyName, KeyValue);
                }
                
            }
            catch (Exception ex)
            {
               
            }
            finally
            {
                cmd?.Dispose();
            }
        } 
        #endregion

        #region DeleteKey
        /// <summary>
        /// Only the table row is removed; m_dic and m_dicChange are not touched by this method.
        /// </summary>
        public static void DeleteKey(string KeyName)
        {
            SQLiteCommand cmd = null;
            try
            {
                SQLiteConnection conn = getMiniConnection(); 
                string sqlAdd = "delete  from GlobalConfig where KeyName=:KeyName";

                cmd = conn.CreateCommand();
                cmd.CommandText = sqlAdd; 
                cmd.Parameters.Add("KeyName", DbType.String).Value = KeyName;
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
              
            }
            finally
            {
                cmd?.Dispose();
            }
        } 
        #endregion

        #region 更新生成本地数据库
        private static string keyLastUpdateDay = "LastUpdateDay";
        public static string GetLastUpdateDay() {
            // ReadKey also caches the fixed fallback day when the key is empty, so it is persisted
            // with the next flush.
            return ReadKey(GlobalConfig.keyLastUpdateDay, "2019/5/5");
        }
        public static void SetLastUpdateDay(string day = null) {
            // A null argument stores Today().
            var d = day == null ? Today() : day;
            WriteKey(GlobalConfig.keyLastUpdateDay, d);
        }
        /// <summary>
        /// The short date format of the current culture, so the stored text depends on the
        /// machine's regional settings.
        /// </summary>
        public static string Today() {
            var sys = System.DateTime.Now;
            return sys.Date.ToShortDateString();
        }

        #endregion
        #region OpenPhotoSave
        private static string keyOpenPhotoSave = "OpenPhotoSave";
        static bool bOpenPhotoSave = false;
        /// <summary>
        /// The getter returns a static field that starts as false, not the stored key. After a
        /// restart it reads false until the setter runs, and the setter writes both the key and the
        /// field.
        /// </summary>
        public static bool OpenPhotoSave
        {
            get { return bOpenPhotoSave; }
            set { WriteKey(GlobalConfig.keyOpenPhotoSave,value?"1":"0");  bOpenPhotoSave = value; }
        } 
        #endregion
        #region 文件跟路径
        /// <summary>
        /// Fixed file locations under the AppData folder, computed once at type initialization.
        /// </summary>
        public static string MainFormHandle = FileHelper.AppDataPath + "\\MainForm.Handle";
        public static string MainFormArgs = FileHelper.AppDataPath + "\\MainFormArgs.json";

        /// <summary>
        /// 当前使用的数据库
        /// </summary>
        private static string mDbFilePath = "";

        /// <summary>
        /// 当前配置项的数据库
        /// </summary>
        private static string mMiniDbFilePath = "";

        /// <summary>
        /// Runs on a new background thread, and its ReadKey may be the call that triggers the first
        /// full load. Unless the InitMiniDb flag is "1", it copies every GlobalConfig row from the
        /// main database into the mini one. Failures are swallowed without setting the flag, so the
        /// copy is retried on the next call.
        /// </summary>
        public static void InitMiniDb() {
            new Thread(() => {
                //1 老用户初始化 mini db数据库
                var InitMiniDb = ReadKey("InitMiniDb");
                if (InitMiniDb != "1") {
                    try {
                        new GlobalConfigEntity();
                        var srcConn = SQLiteHelper.GetDBConnection();//去掉兼容性
                        var destConn = SQLiteHelper.GetDBConnection(true);
                        var cursor = SQLiteHelper.GetReader("select * from GlobalConfig", (SQLiteParameter)null);
                        if (cursor != null && cursor.HasRows) {//清除.
                            // The mini table is emptied only when the source actually has rows, so
                            // an empty source keeps the existing settings.
                            SQLiteHelper.ExecuteNonQuery(destConn, "delete from GlobalConfig");
                        }
                        SQLiteTransaction trans = destConn.BeginTransaction();
                        while (cursor.Read()) {
                            // Each row is queued through WriteKey rather than inserted on
                            // destConn. The direct casts throw if a column is not a string, which
                            // ends the copy.
                            GlobalConfig.WriteKey((string)cursor["KeyName"], (string)cursor["KeyValue"]);
                        }
                        trans.Commit();
                        // Saving the flag with bSaveNow flushes the whole queue at once, including
                        // every copied row.
                        GlobalConfig.WriteKey("InitMiniDb", "1", bSaveNow: true);
                    }
                    catch (Exception e) {

                    }
                }
            }).Start();
        }
        
        /// <summary>
        /// SQLite 数据库文件路径
        /// </summary>
        /// <param name="miniDb">是否是配置信息的mini db</param>
        /// <returns></returns>
        public static string GetDataBasePath(bool miniDb = false) {
            try {
                // Example: miniDb true gives AppData\Data\ferretdb_mini.fb, and false gives
                // AppData\Data\ferretdb.fb.
                string DataBaseFile = miniDb ? "ferretdb_mini.fb" : "ferretdb.fb";
                string dbFilePath = miniDb ? mMiniDbFilePath : mDbFilePath;
                // Each flag has its own cached path, so the folder check and creation run only on
                // the first call for that flag.
                if (!string.IsNullOrEmpty(dbFilePath)) {
                    return dbFilePath;
                }
                string path = System.IO.Path.Combine(FileHelper.AppDataPath, "Data");
                if (!Directory.Exists(path)) {
                    Directory.CreateDirectory(path);
                }

                string DbFilePath = System.IO.Path.Combine(path, DataBaseFile);
                if (miniDb) {
                    mMiniDbFilePath = DbFilePath;
                } else {
                    mDbFilePath = DbFilePath;
                }
                return DbFilePath;
            }
            catch (Exception ex) {
                // On any exception both flags fall back to the same relative main database path.
                return ".\\data\\ferretdb.fb";
            }
        }
        public static string GetBackupDataBasePath(bool miniDb = false) {
            try {
                var sep = System.IO.Path.DirectorySeparatorChar;
                // Swaps the Data folder segment for Backup, so AppData\Data\ferretdb.fb becomes
                // AppData\Backup\ferretdb.fb. Replace is case-sensitive, so the lowercase fallback
                // ".\data\..." comes back unchanged.
                return GetDataBasePath(miniDb).Replace(sep + "Data" + sep, sep + "Backup" + sep);
            }
            catch (Exception ex) {
                return ".\\Backup\\ferretdb.fb";
            }
        }
        /// <summary>
        /// MozFireFox 收藏夹
        /// </summary>
        /// <returns></returns>
        public static string GetDataBasePathFx() {
            string DataBaseFile = "places.sqlite"; ;
            try {
                // The profile folder name is fixed rather than read from the Firefox profile list,
                // so only a profile with exactly that name is found.
                string dbPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Mozilla\Firefox\Profiles\xe5qiy45.default");
                return System.IO.Path.Combine(dbPath, DataBaseFile);
            }
            catch (Exception ex) {
                return ".\\data\\" + DataBaseFile;
            }
        }
        public static string GetDataBasePathFx2() {
            string DataBaseFile = "places.sqlite"; ;
            try {
                string dbPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
                // The returned file sits directly in the application's AppData folder.
                return System.IO.Path.Combine(FileHelper.AppDataPath, DataBaseFile);
            }
            catch (Exception ex) {
                return ".\\data\\" + DataBaseFile;
            }
        }


        public static void UpgradDataBase()
        {
            //Key 003 当前新增的数据文件名称修改
            var DataBaseFile = "ferretdb.fb";
            string path = System.IO.Path.Combine(FileHelper.AppDataPath, "Data");
            // Same target folder and file name as GetDataBasePath with miniDb false.
            UpgradDataBase(path, DataBaseFile);
        }
        /// <summary>
        /// The template is copied from .\data, which resolves against the current working
        /// directory. Both a fresh copy and a replacement write 003.flag, so later calls keep the
        /// file.
        /// </summary>
        public static void UpgradDataBase(string DbPath, string DbFile)
        {
            try
            {
                if (!Directory.Exists(DbPath))
                {
                    Directory.CreateDirectory(DbPath);
                }
                var flag003 = System.IO.Path.Combine(DbPath, "003.flag");
                var dbfileX = System.IO.Path.Combine(DbPath, DbFile);
                if (!File.Exists(dbfileX))
                {
                    // If the template is missing the exception is swallowed and no flag is
                    // written, so the next call tries again.
                    File.Copy(@".\data\ferretdb.fb", dbfileX);
                    FileHelper.WriteText(flag003, System.DateTime.Now.ToString());
                }
                else if (!File.Exists(flag003))
                {//0版本到1版本的升级 直接新增一个文件
                    // File.Copy without the overwrite argument throws when the destination exists,
                    // so the old file has to be deleted first.
                    File.Delete(dbfileX);
                    File.Copy(@".\data\ferretdb.fb", dbfileX);
                    var strTime = System.DateTime.Now.ToString();
                    FileHelper.WriteText(flag003, strTime);
                }
            }
            catch (Exception ex)
            {

            }
        }
        #endregion

        #region 是否处于审核中
        private static bool isAuditingVersion = false;
        /// <summary>
        /// Kept only in memory and false at every start; it decides whether HomePage and HomePage2
        /// use the audit page.
        /// </summary>
        public static bool isAuditing {
            get {
                return isAuditingVersion;
            }
            set {
                isAuditingVersion = value;
            }
        }

        public static string AuditingFileFullPath(out string FileName) {
            var curVersion = Application.ProductVersion;
            FileName = curVersion + ".json";
            return FileHelper.GetFullPath(FileHelper.AppDataPath, FileName);
        }
        #endregion
        #region apiUserId
        /// <summary>
        /// When empty, the ID is taken from HardwareInfoHelper.DeviceId and saved through the
        /// setter with a deferred write, so the first read persists it.
        /// </summary>
        public static string apiUserId {
            get {
                var uid = ReadKey("apiUserId"); //提取设备号 hardDiskId 唯一
                if (string.IsNullOrEmpty(uid)) {
                    uid = HardwareInfoHelper.DeviceId;
                    apiUserId = uid;
                }
                return uid;
            }
            set {
                WriteKey("apiUserId", value);
            }
        }
        #endregion
        #region 自动填充记录表单
        public static bool AutoCacheForm {
            //默认开启
            get {
                // The "1" default is cached on the first read, so an absent key reads as true and
                // is then stored.
                return ReadKey("AutoCache", "1") == "1";
            }
            set {
                WriteKey("AutoCache", value ? "1" : "0");
            }
        }
        #endregion
        #region 搜索词.定位
        /// <summary>
        /// A plain field that is not persisted, unlike the properties around it.
        /// </summary>
        public static string SearchURL = "";
        public static string InputKey
        {
            get { return ReadKey("InputKey"); }
            set { WriteKey("InputKey", value); }
        }
        public static string City
        {
            get { return ReadKey("City"); }
            set { WriteKey("City", value); }
        }
        public static string IpAddr
        {
            get { return ReadKey("IpAddr"); }
            set { WriteKey("IpAddr", value); }
        }
        #endregion
        #region AppUser
        /// <summary>
        /// The getter deserializes on every call. The setter stores the JSON and, for a non-null
        /// user, also overwrites apiUserId with the user's Id and updates UserName.
        /// </summary>
        public static ApplicationUser AppUser {
            get {
                ApplicationUser user = null;
                string AppUserJson = ReadKey("AppUser");
                if (!string.IsNullOrEmpty(AppUserJson)) {
                    user = JsonHelper.JsonStringToObj<ApplicationUser>(AppUserJson);
                }
                return user;
            }
            set {
                var json = JsonHelper.ObjToJsonString<ApplicationUser>(value);
                WriteKey("AppUser", json);
                if (value != null) {
                    // This replaces any device-derived apiUserId, so the home pages from then on
                    // carry the account Id.
                    GlobalConfig.apiUserId = value?.Id;
                    GlobalConfig.UserName = value.UserName;
                }
            }
        }
        #endregion
        #region 硬件信息
        /// <summary>
        /// 获取主板序列号
        /// </summary>
        /// <returns>主板序列号</returns>
        private static String getMainBoardSerialNumber() {

            ManagementClass mclass = new ManagementClass("Win32_BaseBoard");
            ManagementObjectCollection list = mclass.GetInstances();
            String serialNumber = null;
            foreach (ManagementObject manager in list) {
                serialNumber = manager.Properties["SerialNumber"].Value.ToString();
                break;
            }
            return serialNumber;
        }

        /// <summary>
        /// 获取CPU ID
        /// </summary>
        /// <returns>CPU ID</returns>
        private static String getProcessorId() {

            ManagementClass mclass = new ManagementClass("Win32_Processor");
            ManagementObjectCollection list = mclass.GetInstances();
            String cpuId = null;
            foreach (ManagementObject manager in list) {
                cpuId = manager.Properties["ProcessorId"].Value.ToString();
                break;
            }
            return cpuId;
        }
        #endregion
        #region 拼接下载全路径
        public static string GetDownloadFullPath(string fileName) {
           // Joins CommonSettings.DefaultSavePath with the file name.
           return FileHelper.GetFullPath(CommonSettings.DefaultSavePath, fileName);
        }
        #endregion
        #region 数据库更新通过Sql>1.0.0.9版本更改
        public static string DbVersion {
            get {
                return ReadKey(GlobalConfig.VersionName, "1.0.0.0");
            }
            set {
                WriteKey(GlobalConfig.VersionName, value);
            }
        }
        /// <summary>
        /// Settings key for DbVersion, which SortNoCallback also writes directly.
        /// </summary>
        static string VersionName = "DataBaseVersion";
        public static void UpdateDataBaseBySql() {
            //是否已经执行过当前版本的db更新
            var curVer = new Version(DbVersion);
            var dbVer = new Version("8.0.9.15");
            if (curVer >= dbVer) { return; }

            //软件是打包更新的话，新版本在启动时会自动将 DataBase.sql 备份  20200215 --8.0.9.15 版本 数据库同步读客户端成功，准备对sql升级
            UpdateDataBaseFromFile();

            //走序列化文件路线
            UpdateDbBy20200301();

            // The version is written as soon as the download has been started, without waiting for
            // OnCompleted.
            DbVersion = Application.ProductVersion;
        }
        
        private static bool UpdateDataBaseFromFile() {
            
            var sqlupdate = FileHelper.GetFullPath(FileHelper.AppDataPath, @"Data\DbUpdate.sql");
            var ret = SQLiteHelper.ExecSqlFile(sqlupdate);
            // The script is deleted only after ExecSqlFile reports success; otherwise it stays in
            // place.
            if (ret) {  //执行完成成功，删除 该sql文件
                FileHelper.DeleteFile(sqlupdate);
            }
            return ret;
        }
        #region 先转为 json, 后续压缩到txt
        private static void UpdateDbByLocalJson() {
            string jsonStr = null;
            string baseDiretory = @"C:\Downloads\json\";
            List<AlexaBean> allBean = new List<AlexaBean>();
            for (int i = 1; i <= 1200; i++) {
                jsonStr = FileHelper.FileToString(baseDiretory + i + ".json");
                if (jsonStr != null) {
                    var bean = JsonHelper.JsonStringToObj<AlexaBean>(jsonStr);
                    if (bean != null) {
                        bean.SortNo = i;
                        allBean.Add(bean);
                    }
                }
            }
            jsonStr = JsonHelper.ObjToJsonString<SortNoRoot>(new SortNoRoot() { Count=allBean.Count,alexaBeans= allBean });
            FileHelper.WriteText(baseDiretory + @"AlexaBean.json", jsonStr, Encoding.UTF8);
        }
        /// <summary>
        /// 直接更新网址的sort no
        /// </summary>
        private static void UpdateDbBy20200301() {
            var SortNoJson = "SortNo.json";
            var FileName = FileHelper.GetFullPath(FileHelper.TempPath, SortNoJson);

            // Stored in a static field; the JSON lives under RemoteConfig.DataApiUrl with a fixed
            // path.
            sortNoUrl = GlobalConfig.RemoteConfig.DataApiUrl + "/UpGradeDataBase/Json/" + SortNoJson;
            // The downloaded body is handed to OnCompleted as a string.
            HttpUtil.DownloadToText(sortNoUrl, OnCompleted);            
        }
        static string sortNoUrl = null;
        private static void OnCompleted(string jsonStr) {
            // No URL is passed, and the callback does not use it.
            SortNoCallback call = new SortNoCallback();
            call.DownloadTextcomplete(null,jsonStr);
        }

        #region 网址排序号操作
  
        /// <summary>
        /// Parses the downloaded SortNoRoot and applies the Alexa list and then the clicks list.
        /// DataBaseVersion is written again only when both lists are present and both succeed.
        /// </summary>
        class SortNoCallback : ICallback2 {
            public void DownloadTextcomplete(string url, string jsonStr) {
                var bAlexaSortNo = false;
                var bClicksSortNo = false;
                var allBean = JsonHelper.JsonStringToObj<SortNoRoot>(jsonStr);
                if (allBean?.alexaBeans != null) {
                    bAlexaSortNo = ProcessAlexaSortNo(allBean.alexaBeans);
                }
                if (allBean?.clicksBeans != null) {
                    bClicksSortNo = ProcessClicksSortNo(allBean.clicksBeans);
                }
                if (bAlexaSortNo && bClicksSortNo) {
                    GlobalConfig.WriteKey(GlobalConfig.VersionName, Application.ProductVersion);
                }
            }
            //不用分离了.直接放在一个JSON文件中
            private bool ProcessAlexaSortNo(List<AlexaBean> allBean) {

                try {
                    using (var ctx = new LxDbContext()) {
                        // Rows with a null domain are removed and saved first, before the
                        // per-domain matching.
                        ctx.NaviStation.RemoveRange(ctx.NaviStation.Where(ns => ns.domain==null));
                        ctx.SaveChanges();

                        List<NaviStation> ls = new List<NaviStation>();
                        foreach (var bean in allBean) {
                            try {
                                // The lookup queries only saved rows, not stations already
                                // collected in ls. A domain repeated in the input therefore
                                // produces two new stations, and Distinct drops the repeat.
                                var station = ctx.NaviStation.Where(ns => ns.domain == bean.data.domain).FirstOrDefault();
                                if (station != null) {
                                    fill(ref station, bean);
                                } else {
                                    station = new NaviStation();
                                    fill(ref station, bean);
                                    ls.Add(station);
                                }
                            } catch (Exception e) {

                            }
                        }
                        if (ls.Count > 0) {
                            ls = ls.Distinct(new Compare()).ToList();
                            ctx.NaviStation.AddRange(ls);
                        }
                        ctx.SaveChanges();
                    }
                    using (var ctx = new LxDbContext()) {
                        foreach (var ns in ctx.NaviStation.Where(ns => ns.NetAddr==null)) {
                            ns.NetAddr = ns.domain.StartsWith("www.") ? ns.domain : "www." + ns.domain;
                        }
                        ctx.SaveChanges();
                    }
                    // Any exception outside the per-bean handler makes this return false, which
                    // stops the version write.
                    return true;
                } catch (Exception e) {

                }
                return false;
            }
            private bool ProcessClicksSortNo(List<ClicksBean> Sites) {
                try {

                    List<NaviStation> ls = new List<NaviStation>();
                    using (var ctx = new LxDbContext()) {
                        foreach (var bean in Sites) {
                            try {
                                if (bean.domain.StartsWith("www.")) {
                                    bean.domain = bean.domain.Substring(4);
                                }
                                // As in the Alexa pass, only saved rows are searched, so
                                // duplicates are removed later with Compare.
                                var station = ctx.NaviStation.Where(ns => ns.domain == bean.domain).FirstOrDefault();
                                if (station != null) {
                                    fill(ref station, bean);
                                } else {
                                    station = new NaviStation();
                                    fill(ref station, bean);
                                    ls.Add(station);
                                }
                            }
                            catch (Exception e) {

                            }
                        }
                        if (ls.Count > 0) {
                            ls = ls.Distinct(new Compare()).ToList();
                            ctx.NaviStation.AddRange(ls);
                        }
                        ctx.SaveChanges();
                    }
                    return true;
                }
                catch (Exception e) {

                }
                return false;
            }
            public void FileComplete(string url, string FileName) {
            }
        }

        #region 比较
        public class Compare : IEqualityComparer<NaviStation> {
            /// <summary>
            /// Two stations are equal only when their domains match, whatever their other fields.
            /// </summary>
            public bool Equals(NaviStation x, NaviStation y) {
                return x.domain == y.domain;
            }
            public int GetHashCode(NaviStation obj) {
                return obj.domain.GetHashCode();
            }
        }

        /// <summary>
        /// Applies one clicks entry. int.Parse on SortNo or Times throws for non-numeric text, and
        /// the caller's per-bean catch skips that site.
        /// </summary>
        private static void fill(ref NaviStation entity, ClicksBean bean) {
            entity.CreateTime = DateTime.Now;
            entity.SortNo = int.Parse(bean.SortNo);
            // This is read before domain is overwritten, so only new stations with no domain get
            // Visual true, and existing ones keep their flag.
            entity.Visual = string.IsNullOrEmpty(entity.domain) ? true : entity.Visual;
            entity.domain = bean.domain;
            // Clicks entries set NetAddr to the bare domain, unlike the Alexa fill.
            entity.NetAddr = bean.domain;
            entity.Error = null;
            entity.ErrorCode = 0;
            entity.Infos = null;
            entity.Times = int.Parse(bean.Times);
        }
        /// <summary>
        /// Applies one Alexa entry: the sort number comes from the bean, and ICP and title come
        /// from the bean's data.
        /// </summary>
        private static void fill(ref NaviStation entity, AlexaBean bean) {
            entity.CreateTime = DateTime.Now;
            entity.SortNo = bean.SortNo;
            entity.Visual = string.IsNullOrEmpty(entity.domain) ? true : entity.Visual;
            entity.domain = bean.data.domain;
            entity.NetAddr = bean.data.domain.StartsWith("www.")? bean.data.domain :"www." + bean.data.domain;
            entity.Error = null;
            entity.ErrorCode = 0;
            entity.ICP = bean.data.icp_no;
            entity.Infos = null;
            // A higher rank gives a larger count: SortNo 1 gives 1000000 + 9999 = 1009999, and
            // SortNo 1200 gives 1008800.
            entity.Times = 1000000 + (10000 - bean.SortNo);
            entity.Title = bean.data.web_name;
        }
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
