namespace Helper.Properties
{
    /// <summary>
    /// Settings that CommonSettings and FileHelper read; the ones they write back are user-scoped.
    /// </summary>
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ChromeDownLoadUrl
        {
            get { return ((string)(this["ChromeDownLoadUrl"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ChromeDownLoad.tmp")]
        public string ChromeDownLoadFile
        {
            get { return ((string)(this["ChromeDownLoadFile"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ChromeDownLoad.json")]
        public string ChromeDownLoadJson
        {
            get { return ((string)(this["ChromeDownLoadJson"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("BriteVoMsg_5d0f7c3e8a4b4f0e9c1a2b3c4d5e6f70")]
        public string BriteVoMsgGuid
        {
            get { return ((string)(this["BriteVoMsgGuid"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("FerretBrowserMsg_9b8a7c6d5e4f40312a1b0c9d8e7f6a5b")]
        public string BrowserMsgGuid
        {
            get { return ((string)(this["BrowserMsgGuid"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("FerretMainWinHandle.txt")]
        public string FerretMainWinHandle
        {
            get { return ((string)(this["FerretMainWinHandle"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("BriteVoMainWinHandle.txt")]
        public string BriteVoMainWinHandle
        {
            get { return ((string)(this["BriteVoMainWinHandle"])); }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DefaultSavePathFile
        {
            get { return ((string)(this["DefaultSavePathFile"])); }
            set { this["DefaultSavePathFile"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DefaultPhotoSavePath
        {
            get { return ((string)(this["DefaultPhotoSavePath"])); }
            set { this["DefaultPhotoSavePath"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DeviceGuid
        {
            get { return ((string)(this["DeviceGuid"])); }
            set { this["DeviceGuid"] = value; }
        }
    }
}
