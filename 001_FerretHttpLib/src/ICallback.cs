namespace Ferret.HttpLib
{
    /// <summary>
    /// Told when a download to a file or an upload has finished.
    /// </summary>
    public interface ICallback
    {
        void FileComplete(string url, string FileName);
    }

    /// <summary>
    /// Told the downloaded text. Separate from ICallback: a class may implement either or both.
    /// </summary>
    public interface ICallback2
    {
        void DownloadTextcomplete(string url, string text);
    }
}
