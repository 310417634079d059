using System;
using System.Linq;
using System.Linq.Expressions;

namespace DALTATOArchitectureBase.Paging
{
    /// <summary>
    /// Turns a query into one page: the request's sort columns are applied in order, then the page
    /// is cut with Skip/Take, so a database query sorts and pages on the server.
    /// </summary>
    public static class PagingExtensions
    {
        /// <summary>
        /// Counts the query, then returns the requested page.
        /// </summary>
        public static PagingResult<T> ToPagingResult<T>(this IQueryable<T> query, PagingRequest pagingRequest)
        {
            return query.ToPagingResult(pagingRequest, query.Count());
        }

        /// <summary>
        /// Returns the requested page with a count the caller already has; a count of 0 or less
        /// counts the query.
        /// </summary>
        public static PagingResult<T> ToPagingResult<T>(this IQueryable<T> query, PagingRequest pagingRequest, int count)
        {
            if (count <= 0)
                count = query.Count();
            var items = query.ApplySort(pagingRequest?.Sort).ApplyPage(pagingRequest).ToList();
            return new PagingResult<T> { Items = items, Count = count };
        }

        /// <summary>
        /// Every row of the query as one page.
        /// </summary>
        public static PagingResult<T> ToPagingResult<T>(this IQueryable<T> query)
        {
            var items = query.ToList();
            return new PagingResult<T> { Items = items, Count = items.Count };
        }

        /// <summary>
        /// Orders the query by the sort columns, the first with OrderBy and the rest with ThenBy.
        /// Without sort columns a database query not ending in OrderBy/ThenBy is ordered by its
        /// [Key] property, else its first simple property, since a database can only skip rows of
        /// a sorted query (an entity set itself is an IOrderedQueryable, yet unsorted).
        /// </summary>
        private static IQueryable<T> ApplySort<T>(this IQueryable<T> query, SortObject[] sorts)
        {
            var columns = (sorts ?? new SortObject[0]).Where(s => s != null && !string.IsNullOrWhiteSpace(s.ColumnName)).ToList();
            if (columns.Count == 0)
            {
                if (query.Expression is MethodCallExpression call && call.Method.DeclaringType == typeof(Queryable)
                    && (call.Method.Name.StartsWith("OrderBy") || call.Method.Name.StartsWith("ThenBy")) || query is EnumerableQuery)
                    return query;
                var simple = typeof(T).GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && IsSimple(p.PropertyType)).ToList();
                var first = simple.FirstOrDefault(p => p.GetCustomAttributes(true).Any(a => a.GetType().Name == "KeyAttribute")) ?? simple.FirstOrDefault();
                if (first == null)
                    return query;
                columns.Add(new SortObject { ColumnName = first.Name, SortDirection = SortDirection.Asc });
            }

            var expression = query.Expression;
            for (int i = 0; i < columns.Count; i++)
            {
                var parameter = Expression.Parameter(typeof(T), "p");
                Expression body = parameter;
                foreach (var member in columns[i].ColumnName.Split('.'))
                    body = Expression.PropertyOrField(body, member);
                var method = (i == 0 ? "OrderBy" : "ThenBy") + (columns[i].SortDirection == SortDirection.Desc ? "Descending" : "");
                expression = Expression.Call(typeof(Queryable), method, new[] { typeof(T), body.Type },
                    expression, Expression.Quote(Expression.Lambda(body, parameter)));
            }
            return query.Provider.CreateQuery<T>(expression);
        }

        /// <summary>
        /// Skips the rows of the earlier pages and takes one page; a page size of 0 or less takes
        /// every row, a page below 1 is page 1.
        /// </summary>
        private static IQueryable<T> ApplyPage<T>(this IQueryable<T> query, PagingRequest pagingRequest)
        {
            if (pagingRequest == null || pagingRequest.PageSize <= 0)
                return query;
            var page = Math.Max(pagingRequest.Page, 1);
            return query.Skip((page - 1) * pagingRequest.PageSize).Take(pagingRequest.PageSize);
        }

        private static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(Guid);
        }
    }
}
