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

        /// <summary>
        /// Applies the predicate only to the rows the row condition holds for; the other rows pass.
        /// </summary>
        public static IQueryable<T> WhereIf<T>(this IQueryable<T> query, Expression<Func<T, bool>> condition, Expression<Func<T, bool>> predicate)
        {
            var row = condition.Parameters[0];
            var body = Expression.OrElse(Expression.Not(condition.Body), new ParameterReplacer(predicate.Parameters[0], row).Visit(predicate.Body));
            return query.Where(Expression.Lambda<Func<T, bool>>(body, row));
        }

        /// <summary>
        /// Either of two conditions; a missing one leaves the other as it is.
        /// </summary>
        public static Expression<Func<T, bool>> Or<T>(this Expression<Func<T, bool>> left, Expression<Func<T, bool>> right)
        {
            if (left == null)
                return right;
            if (right == null)
                return left;
            var row = left.Parameters[0];
            return Expression.Lambda<Func<T, bool>>(Expression.OrElse(left.Body, new ParameterReplacer(right.Parameters[0], row).Visit(right.Body)), row);
        }

        private sealed class ParameterReplacer : ExpressionVisitor
        {
            private readonly ParameterExpression from;
            private readonly ParameterExpression to;

            public ParameterReplacer(ParameterExpression from, ParameterExpression to)
            {
                this.from = from;
                this.to = to;
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                return node == from ? to : base.VisitParameter(node);
            }
        }
    }
}
