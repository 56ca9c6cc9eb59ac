/*
 * Declares a cut-or-copy operation kind, valued 10 and 20, and a list of browser kinds.
 */
namespace FerretBrowser.LxBookmark
{
    public enum OpAction
    {
        Cut = 10,
        Copy = 20
    }

    public enum browserEnum
    {
        Chrome,
        Edge,
        IE,
        QQ,
        UC,
        Firefox,
        Sougou,
        _360,
        fast360,
        Html
    }
}
