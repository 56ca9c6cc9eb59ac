/*
 * Exposes typed application settings stored in one JSON file. The path properties and the
 * font-size property read and write JSONPath keys through the string GetValue and SetValue
 * extensions. They therefore share that extension's cached text and save behaviour. Entity
 * separately deserialises the whole file once and keeps it until DisposeEntity. Cache clearing
 * walks the cache directory on a new thread and deletes files by last access time, keeping cookie
 * and session files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Helper.Extensions;

namespace Helper.AlvoLin
{
    // 设置
    public class SettingHelper
    {
        /// <summary>
        /// settingEntity全局实例
        /// </summary>
        public static SettingEntity Entity {
            get{
                try
                {
                    // The file is deserialised only while no instance is cached and the file
                    // exists. A failed load is swallowed and leaves null, so the next access tries
                    // again. SetValue does not update this object, so DisposeEntity must be called
                    // for a fresh read after changes.
                    if (mEntity == null && FileHelper.IsExistFile(settingFile))
                    {
                        mEntity=JsonHelper.JsonStringToObj<SettingEntity>(FileHelper.FileToString(settingFile));
                    }
                }
                catch (System.Exception)
                {
                }
                return mEntity;
            }
        }
        /// <summary>
        /// 清空Entity
        /// </summary>
        public static void DisposeEntity() {
            mEntity = null;
        }
        private static string settingFile = FileHelper.SettingsPath + "\\Preferences.prefsFetchedCallback.json";
        private static SettingEntity mEntity = null;

        /// <summary>
        /// 默认保存路径
        /// </summary>
        private static string defaultSavePathKey = "$.Common.DownloadDefaultDirectory.value";
        public static string DefaultSavePath
        {
            get
            {
                // A missing or empty stored path yields the default, but the default is not
                // written back.
                return defaultSavePathKey.GetValue<string>("C:\\Downloads\\");
            }
            set
            {
                defaultSavePathKey.SetValue<string>(value);
            }
        }

        private static string PictureSavePathKey = "$.Snap.PictureSavePath.value";
        /// <summary>
        /// 图片保存路径
        /// </summary>
        public static string PictureSavePath
        {
            get
            {
                string defaultPath = System.Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                // When nothing is stored, the default is written back, so the first read can save
                // the settings file.
                string path = PictureSavePathKey.GetValue<string>();
                if (path.isEmpty())
                {
                    path = defaultPath;
                    PictureSavePathKey.SetValue<string>(path);
                }
                return path;
            }
            set
            {
                PictureSavePathKey.SetValue<string>(value);
            }
        }

        private static string CacheStoreDirectoryKey = "$.Advanced.CacheStoreDirectory.value";
        /// <summary>
        /// 缓存目录
        /// </summary>
        public static string CacheStoreDirectory
        {
            get
            {
                string defaultPath = Path.Combine(FileHelper.AppDataPath, "FBCache");
                // Works like PictureSavePath: on an empty value, AppDataPath\FBCache is stored and
                // returned.
                string path = CacheStoreDirectoryKey.GetValue<string>();
                if (path.isEmpty())
                {
                    path = defaultPath;
                    CacheStoreDirectoryKey.SetValue<string>(path);
                }
                return path;
            }
            set
            {
                CacheStoreDirectoryKey.SetValue<string>(value);
            }
        }

        private static string default_fixed_font_sizeKey = "$.webkit.webprefs.default_font_size.value";

        /// <summary>
        /// 默认字体大小
        /// </summary>
        public static int default_font_size
        {
            get
            {
                // Returns 16 only when the read fails; a stored 0 comes back as 0.
                return default_fixed_font_sizeKey.GetValue<int>(16);
            }
            set
            {
                default_fixed_font_sizeKey.SetValue<int>(value);
            }
        }

        /// <summary>
        /// 清空cache
        /// </summary>
        /// <param name="hours">多少小时</param>
        /// <param name="lessThan">true删除该时间内访问过的文件，false删除该时间之前访问的文件</param>
        public static void ClearCache(int hours, bool lessThan = true)
        {
            // Runs on a new thread and returns at once; any error, such as a missing directory, is
            // swallowed. Such a thread is a foreground thread by default, so process exit waits
            // for it.
            new System.Threading.Thread(() =>
            {
                try
                {
                    DirectoryInfo cacheDir = new DirectoryInfo(CacheStoreDirectory);
                    ClearCacheImpl(cacheDir, hours, lessThan);
                }
                catch (System.Exception)
                {
                }
            }).Start();
        }
        /// <summary>
        /// 按月清除
        /// </summary>
        /// <param name="how">几个月前</param>
        public static void ClearMonthsCache(int how)
        {
            // Turns months into hours back from now; e.g. one month across a 30-day month gives
            // 720 hours, and files last accessed before that are deleted.
            DateTime endDT = DateTime.Now.AddMonths(-how);
            TimeSpan ts = DateTime.Now.Subtract(endDT);
            ClearCache((int)(ts.TotalHours), false);
        }
        private static void ClearCacheImpl(DirectoryInfo dir, int hours, bool lessThan)
        {
            IEnumerable<FileInfo> oldFiles=null;
            if (lessThan)
            {
                // With hours 24, true deletes files accessed within the last day and false deletes
                // files last accessed before that. DateTime.Now is taken again for each file as
                // the lazy query runs.
                oldFiles = dir.EnumerateFiles().Where(inf => inf.LastAccessTime.AddHours(hours)>= DateTime.Now);
            }
            else {
                oldFiles = dir.EnumerateFiles().Where(inf => inf.LastAccessTime.AddHours(hours) < DateTime.Now);
            }
            foreach (FileInfo file in oldFiles)
            {
                try
                {
                    // Names containing "Cookies" or "Session" are kept at every depth. The match
                    // is a case-sensitive substring test.
                    if (!file.Name.Contains("Cookies") && !file.Name.Contains("Session"))
                    {
                        file.Delete();
                    }
                }
                catch (Exception)
                {
                }
            }
            // Recurses after the files are handled, so every level is cleaned while the
            // directories themselves are never removed.
            foreach (DirectoryInfo d in dir.EnumerateDirectories())
                ClearCacheImpl(d, hours, lessThan);
        }
    }
}
