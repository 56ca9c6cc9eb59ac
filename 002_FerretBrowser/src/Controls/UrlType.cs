/*
 * Three kinds of URL entry: Offen, History and HotWords.
 */
namespace FerretBrowser.Controls
{
    public enum UrlType
    {
        Offen,
        History,
        HotWords
    }
}
