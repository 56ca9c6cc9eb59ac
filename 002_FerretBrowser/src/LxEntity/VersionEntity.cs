namespace FerretBrowser.LxEntity
{
    /// <summary>
    /// The install's channel ids, read from data\verno_pc.dll.
    /// </summary>
    public class VersionEntity
    {
        public string baidu_channel;
        public string hao123_channel;
    }
}
