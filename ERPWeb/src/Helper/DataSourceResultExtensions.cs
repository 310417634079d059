using System.Collections.Generic;
using Kendo.Mvc.UI;

namespace ERPWeb.Helper
{
    /// <summary>
    /// Lets the screens that import ERPWeb.Helper turn a loaded list into a grid result: Kendo's own
    /// ToDataSourceResult filters, sorts, pages and groups it by the grid's request.
    /// </summary>
    public static class DataSourceResultExtensions
    {
        public static DataSourceResult ToDataSourceResult<T>(this IEnumerable<T> items, DataSourceRequest request)
        {
            return Kendo.Mvc.Extensions.QueryableExtensions.ToDataSourceResult(items, request);
        }
    }
}
