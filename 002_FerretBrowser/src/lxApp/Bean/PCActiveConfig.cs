using System.Collections.Generic;

namespace lxApp.Bean
{
    /// <summary>
    /// The browser's remote configuration. GlobalConfig keeps it AES-encrypted as JSON under the
    /// key PCActiveConfig of the mini database.
    /// </summary>
    public class PCActiveConfig
    {
        public string HomePage;
        public string HomePage2;
        /// <summary>
        /// 审核中使用的主页
        /// </summary>
        public string HomePage360;
        /// <summary>
        /// The sync server, e.g. "http://127.0.0.1:8700"; DataApiUrl2 is used instead while
        /// ApiOnline is false.
        /// </summary>
        public string DataApiUrl;
        public string DataApiUrl2;
        public bool ApiOnline;
        public string CannotConnectURL;
        public string NoticeUrl;
        public string OfficeUrl;
        public string OfficeCorp;
        public string OfficeHelp;
        public string UserLoginUrl;
        public string PoetryFile;
        public string PopupFile;
        public bool ShowPoetry = true;
        public List<string> ChromeDownLoadList;
        public List<string> AdBlocks;
        public List<string> NoBlocks;
        public List<string> PopupUrlList;

        /// <summary>
        /// The account API (SendSms, Login) of the sync server.
        /// </summary>
        public string getApiUrl()
        {
            return DataApiUrl?.TrimEnd('/') + "/api/Account/";
        }
    }

    /// <summary>
    /// 用户信息
    /// </summary>
    public class lxuser
    {
    }

    /// <summary>
    /// One site of the 2020 sort-number list (SortNo.json).
    /// </summary>
    public class AlexaBean
    {
        public int SortNo;
        public AlexaData data;
    }

    public class AlexaData
    {
        public string domain;
        public string icp_no;
        public string web_name;
    }

    public class ClicksBean
    {
        public string domain;
        public string SortNo;
        public string Times;
    }

    public class SortNoRoot
    {
        public int Count;
        public List<AlexaBean> alexaBeans;
        public List<ClicksBean> clicksBeans;
    }
}
