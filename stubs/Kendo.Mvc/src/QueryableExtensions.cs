// Part of the Kendo.Mvc stand-in: ToDataSourceResult applies a grid request to a sequence: filters, counts,
// sorts (group members first), pages and groups, as Kendo's own extension does. On an IQueryable the work
// is done by the query provider (EF turns it into SQL).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Kendo.Mvc.UI;

namespace Kendo.Mvc.Extensions
{
    public static class QueryableExtensions
    {
        private static readonly MethodInfo ProcessMethod =
            typeof(QueryableExtensions).GetMethod(nameof(Process), BindingFlags.NonPublic | BindingFlags.Static);

        public static DataSourceResult ToDataSourceResult(this IEnumerable enumerable, DataSourceRequest request)
        {
            return enumerable.AsQueryable().ToDataSourceResult(request);
        }

        public static DataSourceResult ToDataSourceResult(this IQueryable queryable, DataSourceRequest request)
        {
            try
            {
                return (DataSourceResult)ProcessMethod.MakeGenericMethod(queryable.ElementType)
                    .Invoke(null, new object[] { queryable, request ?? new DataSourceRequest() });
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                throw e.InnerException;
            }
        }

        private static DataSourceResult Process<T>(IQueryable<T> source, DataSourceRequest request)
        {
            var query = source;

            var filter = FilterExpressionBuilder.Build<T>(request.Filters);
            if (filter != null)
                query = query.Where(filter);

            var total = query.Count();

            var orders = new List<SortDescriptor>();
            if (request.Groups != null)
                orders.AddRange(request.Groups);
            if (request.Sorts != null)
                orders.AddRange(request.Sorts.Where(s => s != null && !string.IsNullOrEmpty(s.Member)));

            var paging = request.PageSize > 0;
            if (orders.Count == 0 && paging && !(source.Provider is EnumerableQuery))
            {
                // a database query has no order of its own to page by: take the first sortable property
                var first = typeof(T).GetProperties().FirstOrDefault(p =>
                    p.PropertyType.IsPrimitive || p.PropertyType == typeof(string) || p.PropertyType == typeof(decimal) ||
                    p.PropertyType == typeof(DateTime) || Nullable.GetUnderlyingType(p.PropertyType) != null);
                if (first != null)
                    orders.Add(new SortDescriptor(first.Name, ListSortDirection.Ascending));
            }

            for (var i = 0; i < orders.Count; i++)
                query = ApplyOrder(query, orders[i], i == 0);

            if (paging)
            {
                var page = request.Page > 0 ? request.Page : 1;
                query = query.Skip((page - 1) * request.PageSize).Take(request.PageSize);
            }

            var items = query.ToList();
            return new DataSourceResult
            {
                Data = request.Groups != null && request.Groups.Count > 0
                    ? (IEnumerable)Group(items, request.Groups, 0)
                    : items,
                Total = total
            };
        }

        private static IQueryable<T> ApplyOrder<T>(IQueryable<T> query, SortDescriptor sort, bool first)
        {
            var parameter = Expression.Parameter(typeof(T), "item");
            var key = MemberAccess.Build(parameter, sort.Member);
            var descending = sort.SortDirection == ListSortDirection.Descending;
            var methodName = (first ? "OrderBy" : "ThenBy") + (descending ? "Descending" : "");
            var call = Expression.Call(typeof(Queryable), methodName, new[] { typeof(T), key.Type },
                query.Expression, Expression.Quote(Expression.Lambda(key, parameter)));
            return query.Provider.CreateQuery<T>(call);
        }

        /// <summary>
        /// Each group's Aggregates stay empty in this stub, while Kendo fills them with the
        /// aggregates the request asks for.
        /// </summary>
        private static List<AggregateFunctionsGroup> Group<T>(IList<T> items, IList<GroupDescriptor> groups, int level)
        {
            var parameter = Expression.Parameter(typeof(T), "item");
            var body = MemberAccess.Build(parameter, groups[level].Member);
            var keyOf = Expression.Lambda<Func<T, object>>(Expression.Convert(body, typeof(object)), parameter).Compile();
            var last = level == groups.Count - 1;

            return items.GroupBy(keyOf).Select(g => new AggregateFunctionsGroup
            {
                Key = g.Key,
                Member = groups[level].Member,
                HasSubgroups = !last,
                Items = last ? (IEnumerable)g.ToList() : Group(g.ToList(), groups, level + 1)
            }).ToList();
        }
    }
}
