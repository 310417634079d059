// Part of the Kendo.Mvc stand-in: reads the grid's sort and group strings ("Name-asc~Id-desc").
using System.Collections.Generic;
using System.ComponentModel;

namespace Kendo.Mvc.Infrastructure
{
    public static class DataSourceDescriptorSerializer
    {
        public static IList<T> Deserialize<T>(string from) where T : SortDescriptor, new()
        {
            var result = new List<T>();
            if (string.IsNullOrEmpty(from))
                return result;

            foreach (var part in from.Split('~'))
            {
                if (part.Length == 0)
                    continue;
                var dash = part.LastIndexOf('-');
                var descriptor = new T { Member = dash < 0 ? part : part.Substring(0, dash) };
                descriptor.SortDirection = dash >= 0 && part.Substring(dash + 1) == "desc"
                    ? ListSortDirection.Descending
                    : ListSortDirection.Ascending;
                result.Add(descriptor);
            }
            return result;
        }
    }
}
