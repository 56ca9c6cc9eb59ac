using FerretBrowser.Common;

namespace FerretBrowser.LxAccount
{
    /// <summary>
    /// 内部页的JS对象 "account"：登录状态。
    /// </summary>
    public class Account
    {
        /// <summary>
        /// loginStatu 的值：1 已登录，2 未登录。
        /// </summary>
        public int getLoginStatus()
        {
            return (int)(GlobalConfig.IsLogin ? loginStatu.LOGIN_ON : loginStatu.LOGIN_OFF);
        }
    }
}
