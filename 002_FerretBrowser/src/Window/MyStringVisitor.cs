using CefSharp;

namespace FerretBrowser
{
    /// <summary>
    /// 接收网页源码(IFrame.GetSource)的访问器, 记下所属网址和字符集
    /// </summary>
    public class MyStringVisitor : IStringVisitor
    {
        private readonly string url;
        private readonly string charset;

        public MyStringVisitor(string url, string charset)
        {
            this.url = url;
            this.charset = charset;
        }

        public string Source { get; private set; }

        public void Visit(string str)
        {
            Source = str;
        }

        public void Dispose()
        {
        }
    }
}
