/*
 * Keeps the page URL and charset given to its constructor in readonly fields.
 */
namespace FerretBrowser
{
    /// <summary>
    /// 接收网页源码(IFrame.GetSource)的访问器, 记下所属网址和字符集
    /// </summary>
    public class MyStringVisitor
    {
        private readonly string url;
        private readonly string charset;

        public MyStringVisitor(string url, string charset)
        {
            this.url = url;
            this.charset = charset;
        }
    }
}
