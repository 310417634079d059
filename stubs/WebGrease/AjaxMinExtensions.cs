// Stand-in for WebGrease's Microsoft.Ajax.Utilities extension (WebGrease is not served): ForEach runs an action
// on each item of a sequence; DistinctBy keeps the first item of each key.
using System;
using System.Collections.Generic;

namespace Microsoft.Ajax.Utilities
{
    public static class AjaxMinExtensions
    {
        public static void ForEach<TObject>(this IEnumerable<TObject> sequence, Action<TObject> action)
        {
            foreach (var item in sequence)
                action(item);
        }

        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            var seen = new HashSet<TKey>();
            foreach (var item in source)
            {
                if (seen.Add(keySelector(item)))
                    yield return item;
            }
        }
    }
}
