namespace DALTATOArchitectureBase.Paging
{
    /// <summary>
    /// The page a grid asks for: a 1-based page number, the page size (0 means every row) and the
    /// sort columns in order.
    /// </summary>
    public class PagingRequest
    {
        public int Page { get; set; }

        public int PageSize { get; set; }

        public SortObject[] Sort { get; set; }

        public static PagingRequest CreateFactory(int pageSize, int page, SortObject[] sorts)
        {
            return new PagingRequest { PageSize = pageSize, Page = page, Sort = sorts };
        }
    }
}
