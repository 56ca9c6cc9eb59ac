/*
 * Contract for one database table addressed by Name: add a row and return its ID, delete by ID and
 * return a count, update, get one row or all rows, and clear.
 */
using System;
using System.Collections.Generic;

namespace FerretBrowser.entity
{
    public interface IDBTable
    {
        string Name { get; set; }
        //插入一条数据
        long Add(Object obj);
        //删除数据
        int Delete(long ID);
        //修改数据
        void Update(Object obj);
        //获取实体对象
        Object GetEntity();
        //根据ID查询实体对象
        Object Get(long ID);
        //返回所有记录
        List<T> GetAll<T>();
        //删除所有数据
        void Clear();

    }
}
