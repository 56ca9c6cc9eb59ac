using FerretBrowser.Common;
using Helper;
using System;
using System.Windows.Forms;

namespace HelperBean
{
    /// <summary>
    /// What api/CommonApi does with a request.
    /// </summary>
    public enum ParamsType
    {
        Bookmark,
        FetchBookmark,
        DeleteBookmark,
        UploadHistory
    }

    /// <summary>
    /// The body posted to api/CommonApi: the BaseParamBean JSON, AES-encrypted and GZipped in
    /// bytesdata. Replies carry their AES-encrypted JSON in data.
    /// </summary>
    public class CommonParamBean
    {
        public ParamsType pType;
        public byte[] bytesdata;
        public string data;
        public bool IsZip;
        public bool IsWinXp;
        public long currentTimeMillis;
    }

    /// <summary>
    /// Who sends a request: device, user and place.
    /// </summary>
    public class BaseParamBean
    {
        public int UserId = -1;
        public string UserGuid;
        public string DeviceId;
        public string City;
        public string Ip;
        public string Carrier;
        public string Version;
        public bool IsWinXp;
        public long currentTimeMillis;

        public BaseParamBean()
        {
        }

        /// <summary>
        /// With bInfo the program version and the current time are filled in too.
        /// </summary>
        public BaseParamBean(bool bInfo, int UserId, string City, string DeviceId, string UserGuid, string Ip)
        {
            this.UserId = UserId;
            this.City = City;
            this.DeviceId = DeviceId;
            this.UserGuid = UserGuid;
            this.Ip = Ip;
            if (bInfo)
            {
                Version = Application.ProductVersion;
                currentTimeMillis = DateHelper.Timestamp(DateTime.Now);
            }
        }
    }

    /// <summary>
    /// The sign-in request of the account API.
    /// </summary>
    public class ParamBean : BaseParamBean
    {
        public string phoneNum;
        public string VerifyCode;

        public ParamBean(bool bInfo, int UserId, string City, string DeviceId, string UserGuid, string Ip) : base(bInfo, UserId, City, DeviceId, UserGuid, Ip)
        {
        }

        public static ParamBean CreateBean()
        {
            return new ParamBean(true, -1, GlobalConfig.City, HardwareInfoHelper.DeviceId, GlobalConfig.apiUserId, GlobalConfig.IpAddr);
        }
    }

    /// <summary>
    /// The account API's reply: resultCode 200 is success, resultType 20 a signed-in user whose
    /// AES-encrypted JSON is in user.
    /// </summary>
    public class ResultBean
    {
        public int resultCode;
        public int resultType;
        public string user;
    }
}
