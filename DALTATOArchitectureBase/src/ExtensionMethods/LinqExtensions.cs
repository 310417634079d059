using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DALTATOArchitectureBase.ExtensionMethods
{
    /// <summary>
    /// Filters that apply only when their condition holds, so optional search fields can be
    /// chained without an if around each one.
    /// </summary>
    public static class LinqExtensions
    {
        public static IQueryable<T> WhereIf<T>(this IQueryable<T> query, bool condition, Expression<Func<T, bool>> predicate)
        {
            return condition ? query.Where(predicate) : query;
        }

        public static IEnumerable<T> WhereIf<T>(this IEnumerable<T> source, bool condition, Func<T, bool> predicate)
        {
            return condition ? source.Where(predicate) : source;
        }
    }
}
