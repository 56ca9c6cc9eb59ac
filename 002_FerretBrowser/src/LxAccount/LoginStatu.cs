/*
 * Account login state codes: on is 1, off is 2, error is 3.
 */
namespace FerretBrowser.LxAccount
{
    public enum loginStatu
    {
        LOGIN_ON = 1, LOGIN_OFF = 2, LOGIN_ERROR = 3
    }
}
