// Part of the Kendo.Mvc stand-in: AddRange on any collection (the controllers add sort orders to a request).
using System.Collections.Generic;

namespace Kendo.Mvc.Extensions
{
    public static class CollectionExtensions
    {
        public static void AddRange<T>(this ICollection<T> instance, IEnumerable<T> collection)
        {
            foreach (var item in collection)
                instance.Add(item);
        }
    }
}
