/*
 * Declares a contract for a table keyed by long IDs: add, fetch, update or delete an object, list
 * all as T, or clear.
 */
using System.Collections.Generic;

namespace FerretBrowser.entity
{
    /// <summary>
    /// 数据访问接口规则
    /// </summary>
    public interface IDBTable 
    {
        string Name { get; set; }
        long Add(object obj);
        int Delete(long ID);
        void Update(object obj);
        object GetEntity();
        object Get(long ID);
        List<T> GetAll<T>();
        void Clear();
    }
}
