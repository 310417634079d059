using DALTATOArchitectureBase.Paging;

namespace Models.Base
{
    /// <summary>
    /// Base of the grid search models: the page asked for and the quick-search text box. When
    /// IsQuickSearch is set, the searches match SrchQuickSearch against their main columns instead
    /// of the detailed filters.
    /// </summary>
    public class QuickSearchModel
    {
        public PagingRequest PagingRequest { get; set; }

        public bool IsQuickSearch { get; set; }

        public string SrchQuickSearch { get; set; }
    }
}
