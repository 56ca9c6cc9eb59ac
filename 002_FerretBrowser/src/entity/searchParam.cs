/*
 * Carries the title text, epoch-millisecond time range and row limit for History.GetAll.
 */
namespace FerretBrowser.entity
{
    public class searchParam
    {
        public string text;
        public long endTime;
        public long  startTime;
        public long maxResults;
    }
}
