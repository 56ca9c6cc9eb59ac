/*
 * Ten browser-type values, Chrome through Html, numbered 0 to 9 in order.
 */
namespace FerretBrowser.LxBookmark
{
  public enum  browserEnum
    {
     Chrome, Edge, IE, QQ, UC, Firefox, Sougou, _360, fast360, Html
    }
}
