using System.Collections.Generic;

namespace DALTATOArchitectureBase.Paging
{
    /// <summary>
    /// One page of rows and the count of all rows the query matched.
    /// </summary>
    public class PagingResult<T>
    {
        public List<T> Items { get; set; } = new List<T>();

        public int Count { get; set; }
    }
}
