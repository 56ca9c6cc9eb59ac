using System.Net;

namespace FerretBrowser
{
    /// <summary>
    /// 一次"另存为"下载: 记下保存到哪个文件、是不是图片, 完成事件里据此提示打开。
    /// </summary>
    public class WebClientEx : WebClient
    {
        public string FileName { get; set; }
        public bool IsImage { get; set; }
    }
}
