/*
 * A history item in node form that converts back into a HistoryEntity.
 */
using FerretBrowser.entity;
using Helper;

namespace FerretBrowser.entity
{
    public class HistoryNode
    {
        public string id { get; set; }
        //最后访问时间
        public long lastVisitTime { get; set; }
        //标题
        public string title { get; set; }
        public int typedCount { get; set; }
        public string url { get; set; }
        
        public int visitCount { get; set; }

        /// <summary>
        /// Creates a new entity on every call. The id is parsed with ToLong, and lastVisitTime
        /// becomes CreateTime through ToDateTime. typedCount and visitCount are dropped.
        /// </summary>
        public HistoryEntity toEntity()
        {
            HistoryEntity entity = new HistoryEntity
            {
                ID = id.ToLong(),
                CreateTime = lastVisitTime.ToDateTime(),
                NetAddr = url,
                Title = title 
            };
            return entity;
        }
    }
}
