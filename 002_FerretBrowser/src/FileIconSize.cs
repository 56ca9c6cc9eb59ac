/*
 * Picks a large (0) or a small (1) file icon.
 */
namespace FerretBrowser
{
    public enum FileIconSize
    {
        Large = 0,//大图
        Small = 1 //小图
    }
}
