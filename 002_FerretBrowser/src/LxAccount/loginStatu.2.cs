namespace FerretBrowser.LxAccount
{
    /// <summary>
    /// 登陆状态
    /// </summary>
    public enum loginStatu
    {

        /// <summary>
        /// Counting starts at 1, so LOGIN_OFF is 2 and LOGIN_ERROR is 3, and default 0 matches
        /// none.
        /// </summary>
        LOGIN_ON = 1,//已登陆
        LOGIN_OFF, //未登录
        LOGIN_ERROR, //登陆失败
    }

}
