namespace FerretBrowser
{
    /// <summary>
    /// 内部页的JS对象 "metricsPrivate"。
    /// </summary>
    public class Metrics
    {
    }
}
