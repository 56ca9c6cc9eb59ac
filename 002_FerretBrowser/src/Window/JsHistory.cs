/*
 * Serves browsing history to the history page: search turns optional JSON filters into a query and
 * returns the matching records as a JSON array, and the other two methods delete some or all
 * records through the shared History store.
 */
using FerretBrowser.entity;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace FerretBrowser
{
    /// <summary>
    /// 历史页(history/history-frame/index.html)的JS对象 "jsHistory"。记录是 HistoryNode 的 JSON。
    /// </summary>
    public class JsHistory
    {
        private History history
        {
            get { return (History)History.getInstanceSingle(); }
        }

        /// <summary>
        /// json: {"text":"..","startTime":0,"endTime":0,"maxResults":100}(时间为毫秒，可省略)。
        /// 返回按访问时间倒序的记录数组。
        /// </summary>
        public string search(string json)
        {
            // Null, empty or whitespace JSON passes a null filter to GetAll.
            var param = string.IsNullOrWhiteSpace(json) ? null : JsonConvert.DeserializeObject<searchParam>(json);
            // A null result becomes an empty list, so the page gets "[]". The cast throws on any
            // item that is not a HistoryEntity.
            var list = (history.GetAll(param) ?? new List<object>()).Cast<HistoryEntity>().Select(e => e.ToHistoryNode());
            return JsonConvert.SerializeObject(list);
        }

        /// <summary>
        /// 删除这些记录。ids: ["3","7"]；返回删除的条数。
        /// </summary>
        public int removeItems(List<object> ids)
        {
            // Each id is sent as its string form, and null ids stay null. A null list deletes with
            // an empty array.
            return history.Delete((ids ?? new List<object>()).Select(id => id?.ToString()).ToArray());
        }

        /// <summary>
        /// 清空全部历史记录。
        /// </summary>
        public void removeAll()
        {
            history.Clear();
        }
    }
}
