// Part of the Kendo.Mvc stand-in: one group of rows in a grouped grid answer, in the shape the grid reads.
using System.Collections;
using System.Collections.Generic;

namespace Kendo.Mvc.UI
{
    public class AggregateFunctionsGroup
    {
        public object Key { get; set; }

        public string Member { get; set; }

        public bool HasSubgroups { get; set; }

        public IEnumerable Items { get; set; }

        public IDictionary<string, object> Aggregates { get; set; } = new Dictionary<string, object>();
    }
}
