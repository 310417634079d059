using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DALTATO.ExtensionMethods
{
    /// <summary>
    /// Filters that apply only when their condition holds, so optional search fields chain without an
    /// if around each one.
    /// </summary>
    public static class QueryableExtensions
    {
        public static IQueryable<T> WhereIf<T>(this IQueryable<T> query, bool condition, Expression<Func<T, bool>> predicate)
        {
            return condition ? query.Where(predicate) : query;
        }

        public static IEnumerable<T> WhereIf<T>(this IEnumerable<T> source, bool condition, Func<T, bool> predicate)
        {
            return condition ? source.Where(predicate) : source;
        }

        /// <summary>
        /// Keeps the rows for which the condition is false or the predicate holds; the condition is part
        /// of the query, so it is evaluated where the query runs (in SQL for an EF query).
        /// </summary>
        public static IQueryable<T> WhereIf<T>(this IQueryable<T> query, Expression<Func<T, bool>> condition, Expression<Func<T, bool>> predicate)
        {
            var row = condition.Parameters[0];
            var predicateBody = new ParameterReplacer(predicate.Parameters[0], row).Visit(predicate.Body);
            var filter = Expression.Lambda<Func<T, bool>>(Expression.OrElse(Expression.Not(condition.Body), predicateBody), row);
            return query.Where(filter);
        }

        private sealed class ParameterReplacer : ExpressionVisitor
        {
            private readonly ParameterExpression _from;
            private readonly ParameterExpression _to;

            public ParameterReplacer(ParameterExpression from, ParameterExpression to)
            {
                _from = from;
                _to = to;
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                return node == _from ? _to : base.VisitParameter(node);
            }
        }
    }
}
