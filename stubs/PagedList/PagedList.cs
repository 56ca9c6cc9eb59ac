// Stands in for the PagedList package (not served): IPagedList, IPagedList<T> and ToPagedList,
// only what SoftWareWeb calls. A page is one Skip/Take of the source plus its total count.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace PagedList
{
    public interface IPagedList
    {
        int PageCount { get; }
        int TotalItemCount { get; }
        int PageNumber { get; }
        int PageSize { get; }
        bool HasPreviousPage { get; }
        bool HasNextPage { get; }
        bool IsFirstPage { get; }
        bool IsLastPage { get; }
        int FirstItemOnPage { get; }
        int LastItemOnPage { get; }
    }

    public interface IPagedList<out T> : IPagedList, IEnumerable<T>
    {
    }

    public class StaticPagedList<T> : IPagedList<T>
    {
        readonly List<T> items;

        /// <summary>
        /// The package's StaticPagedList takes a page that is already fetched plus a total count;
        /// this one takes the whole query, counts it and runs its own Skip/Take.
        /// </summary>
        public StaticPagedList(IQueryable<T> source, int pageNumber, int pageSize)
        {
            if (pageNumber < 1) throw new ArgumentOutOfRangeException(nameof(pageNumber));
            if (pageSize < 1) throw new ArgumentOutOfRangeException(nameof(pageSize));
            PageNumber = pageNumber;
            PageSize = pageSize;
            TotalItemCount = source.Count();
            PageCount = (TotalItemCount + pageSize - 1) / pageSize;
            items = TotalItemCount == 0 ? new List<T>() : source.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList();
            FirstItemOnPage = items.Count == 0 ? 0 : (pageNumber - 1) * pageSize + 1;
            LastItemOnPage = items.Count == 0 ? 0 : FirstItemOnPage + items.Count - 1;
        }

        public int PageCount { get; }
        public int TotalItemCount { get; }
        public int PageNumber { get; }
        public int PageSize { get; }
        public bool HasPreviousPage => PageNumber > 1;
        public bool HasNextPage => PageNumber < PageCount;
        public bool IsFirstPage => PageNumber == 1;
        public bool IsLastPage => PageNumber >= PageCount;
        public int FirstItemOnPage { get; }
        public int LastItemOnPage { get; }

        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    public static class PagedListExtensions
    {
        public static IPagedList<T> ToPagedList<T>(this IQueryable<T> superset, int pageNumber, int pageSize)
        {
            return new StaticPagedList<T>(superset, pageNumber, pageSize);
        }
    }
}
