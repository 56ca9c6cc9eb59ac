/*
 * Bookmark clipboard operations, with Cut valued 10 and Copy valued 20.
 */
namespace FerretBrowser.LxBookmark
{
  public enum OpAction
    {
        Cut = 10, Copy = 20
    }
}
