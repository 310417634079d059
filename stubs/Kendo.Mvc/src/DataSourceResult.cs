// Part of the Kendo.Mvc stand-in: what a grid's read action answers: one page of rows and the total count.
using System.Collections;

namespace Kendo.Mvc.UI
{
    public class DataSourceResult
    {
        public IEnumerable Data { get; set; }

        public int Total { get; set; }

        public object Errors { get; set; }
    }
}
