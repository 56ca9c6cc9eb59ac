namespace FerretBrowser.LxAccount
{
    /// <summary>
    /// 内部页的JS对象 "account"。
    /// </summary>
    public class Account
    {
    }
}
