namespace FerretBrowser.Handlers
{
    /// <summary>
    /// 注册给网页的 host 对象(JS 中为 host.getAllImageUrls), 调用转交主窗口
    /// </summary>
    public class HostHandler
    {
        private readonly IHostCallBack callBack;

        public HostHandler(IHostCallBack callBack)
        {
            this.callBack = callBack;
        }

        // 保存网页全部图片: urls 为换行分隔的图片地址
        public void getAllImageUrls(string urls, string href, string domain)
        {
            callBack.getAllImageUrls(urls, href, domain);
        }
    }
}
