// Stand-in for Unity.Interception.Utilities.EnumerableExtensions (Unity.Interception is not served):
// ForEach runs an action on each item of a sequence; JoinStrings joins the items with a separator.
using System;
using System.Collections.Generic;

namespace Unity.Interception.Utilities
{
    public static class EnumerableExtensions
    {
        public static void ForEach<TItem>(this IEnumerable<TItem> sequence, Action<TItem> action)
        {
            foreach (var item in sequence)
                action(item);
        }

        public static string JoinStrings<TItem>(this IEnumerable<TItem> sequence, string separator)
        {
            return string.Join(separator, sequence);
        }
    }
}
