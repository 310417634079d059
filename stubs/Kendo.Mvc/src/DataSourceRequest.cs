// Part of the Kendo.Mvc stand-in: what a grid asks for (page, page size, sort orders, filters, groups),
// bound from its query by [DataSourceRequest].
using System.Collections.Generic;

namespace Kendo.Mvc.UI
{
    public class DataSourceRequest
    {
        public DataSourceRequest()
        {
            Page = 1;
            Sorts = new List<SortDescriptor>();
            Filters = new List<IFilterDescriptor>();
            Groups = new List<GroupDescriptor>();
        }

        public int Page { get; set; }

        public int PageSize { get; set; }

        public IList<SortDescriptor> Sorts { get; set; }

        public IList<IFilterDescriptor> Filters { get; set; }

        public IList<GroupDescriptor> Groups { get; set; }
    }
}
