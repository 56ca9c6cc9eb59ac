using System.Collections.Concurrent;

namespace FerretBrowser
{
    /// <summary>
    /// 内部页的JS对象 "metricsPrivate"：页面上报的用户操作，按名称计数(只在本次运行内)。
    /// </summary>
    public class Metrics
    {
        private readonly ConcurrentDictionary<string, long> mActions = new ConcurrentDictionary<string, long>();

        public long recordUserAction(string action)
        {
            return mActions.AddOrUpdate(action ?? "", 1, (k, v) => v + 1);
        }
    }
}
