// Stand-in for WebGrease's Microsoft.Ajax.Utilities extension (WebGrease is not served): ForEach runs an action
// on each item of a sequence.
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
    }
}
