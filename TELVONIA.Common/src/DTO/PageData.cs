/*
 * One page of query results, holding that page's entities with its page number, page size, and
 * total record count.
 */
using System.Collections.Generic;

namespace TELVONIA.Common.DTO
{
    public class PageData<TEntity> where TEntity : class
    {
        /// <summary>
        /// The parameter order differs from the property order: pageIndex is stored as CurrentPage,
        /// and total comes third.
        /// </summary>
        public PageData(int pageIndex, int pageSize, int total, IEnumerable<TEntity> data)
        {
            Total = total;
            PageSize = pageSize;
            CurrentPage = pageIndex;
            Data = data;
        }
        public int Total { get; set; }
        public int CurrentPage { get; set; }
        public int PageSize { get; set; }
        public IEnumerable<TEntity> Data { get; set; }
    }
}
