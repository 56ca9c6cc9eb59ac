/*
 * Gathers application settings as static members: download locations joined onto
 * FileHelper.AppDataPath, window handles found by window title and cached, and save-path and
 * device-id values that persist through Settings.Default.Save. The handle getters repeat the title
 * lookup whenever the cached handle is zero or fails wApi.IsWindow. DefaultPhotoSavePath and
 * DeviceGuid fill in and save a value the first time they are read empty.
 */
using System;
using Helper;
using Helper.AlvoLin;
using Settings = Helper.Properties.Settings;

namespace Helper
{
    public class CommonSettings
    {
        #region AboutChrome
        public static CommonSettings Default
        {
            get
            {
                return defaultInstance;
            }
        }
        /// <summary>
        /// Default hands out this single instance, though every other member is static and works
        /// without it.
        /// </summary>
        private static CommonSettings defaultInstance = new CommonSettings();

        #region AboutChrome
        public static string ChromeDownLoadUrl = Settings.Default.ChromeDownLoadUrl;
        /// <summary>
        /// These initializers run when the class is first used. GetFullPath creates the app data
        /// folder at that point as a side effect, but it does not create the file itself.
        /// </summary>
        public static string ChromeDownLoadFile = FileHelper.GetFullPath(FileHelper.AppDataPath, Settings.Default.ChromeDownLoadFile);
        public static string ChromeDownLoadJson = FileHelper.GetFullPath(FileHelper.AppDataPath, Settings.Default.ChromeDownLoadJson);
        #endregion

        #region BriteVoMsgGuid
        public static string BriteVoMsgGuid = Settings.Default.BriteVoMsgGuid;
        public static string BrowserMsgGuid = Settings.Default.BrowserMsgGuid;
        private static IntPtr mBriteVoMsgHandle = IntPtr.Zero;
        private static IntPtr mFerretBrowserHandle = IntPtr.Zero;
        #endregion

        
        #region messager client
        public static IntPtr BriteVoMsgHandle
        {
            get
            {
                // The cached handle is kept until it is zero or fails wApi.IsWindow, so after the
                // target window is recreated with the same title the next read finds the new one.
                if (mBriteVoMsgHandle == IntPtr.Zero || !wApi.IsWindow(mBriteVoMsgHandle))
                {
                    mBriteVoMsgHandle = wApi.FindWindow(null, BriteVoMsgGuid);
                }
                return mBriteVoMsgHandle;
            }
        }
        public static IntPtr FerretBrowserHandle
        {
            get
            {
                if (mFerretBrowserHandle == IntPtr.Zero || !wApi.IsWindow(mFerretBrowserHandle))
                {
                    mFerretBrowserHandle = wApi.FindWindow(null, BrowserMsgGuid);
                }
                return mFerretBrowserHandle;
            }
        }
        #endregion        

        #region Download
        public static string DefaultSavePath {
            get { 
                return SettingHelper.DefaultSavePath;
            }
            set {
                SettingHelper.DefaultSavePath = value;
            }
        }
        public static string DefaultSavePathFile
        {
            get
            {
                return Settings.Default.DefaultSavePathFile;
            }
            set
            {
                Settings.Default.DefaultSavePathFile = value;
                Settings.Default.Save();
            }
        }
        public static string DefaultPhotoSavePath
        {
            get {
                // An empty value is replaced by DefaultSavePath and saved, so later changes to
                // DefaultSavePath no longer move the photo folder.
                if (Settings.Default.DefaultPhotoSavePath.isEmpty()) {
                    Settings.Default.DefaultPhotoSavePath = DefaultSavePath;
                    Settings.Default.Save();
                }
                return Settings.Default.DefaultPhotoSavePath;
            }
            set { Settings.Default.DefaultPhotoSavePath = value;  Settings.Default.Save(); }
        }
        #endregion

        public static void Save()
        {
        }
        public static string DeviceGuid {
            get { 
                string mac = Settings.Default.DeviceGuid;
                if (mac.isEmpty()) {
                    // Format N gives 32 hex digits without hyphens; the value is made once and
                    // saved, so later reads return the same id.
                    Settings.Default.DeviceGuid = mac = Guid.NewGuid().ToString("N");
                    Settings.Default.Save();
                }
                return mac;
            }
        }
        #endregion
    }
}
