/*
 * Checks ToPagingResult: sorting by the request's columns, cutting out one page, and the total
 * count. Rows gives seven rows with codes 1 to 7 and names N0 to N2 by code mod 3. SortedOnlySet
 * is a query provider that refuses Skip unless the call right before it is an OrderBy or ThenBy,
 * and that runs each query by rewriting it onto its inner list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DALTATOArchitectureBase.Paging;
using Xunit;

namespace Kernel.Tests
{
    public class PagingTests
    {
        private class Row
        {
            public int Code { get; set; }
            public string Name { get; set; }
        }

        private static IQueryable<Row> Rows()
        {
            // Code 1 gives N1, 2 gives N2, 3 gives N0 and so on, so three rows share N1: 1, 4 and
            // 7.
            return Enumerable.Range(1, 7).Select(i => new Row { Code = i, Name = "N" + (i % 3) }).AsQueryable();
        }

        [Fact]
        public void A_grid_page_is_sorted_by_its_columns_then_cut_and_keeps_the_full_count()
        {
            var sorts = new[]
            {
                new SortObject { ColumnName = "Name", SortDirection = SortDirection.Asc },
                new SortObject { ColumnName = "Code", SortDirection = SortDirection.Descending }
            };

            // Page size 3 and page 2: the ordered list is 6, 3, 7, 4, 1, 5, 2, and rows four to
            // six are 4, 1 and 5.
            var result = Rows().ToPagingResult(PagingRequest.CreateFactory(3, 2, sorts));

            // Ordered: N0 (6,3), N1 (7,4,1), N2 (5,2); page 2 of size 3 holds 4, 1, 5.
            Assert.Equal(new[] { 4, 1, 5 }, result.Items.Select(r => r.Code).ToArray());
            // The count covers all seven rows, not only the three on the page.
            Assert.Equal(7, result.Count);
        }

        [Fact]
        public void An_unsorted_entity_set_is_ordered_by_its_key_before_it_is_skipped()
        {
            // The codes are out of order, so 4, 5, 6 only comes out if the rows are ordered by
            // Code before Skip.
            var set = new SortedOnlySet<Row>(new[] { 5, 3, 7, 1, 6, 2, 4 }.Select(i => new Row { Code = i, Name = "N" + i }));

            var result = set.ToPagingResult(PagingRequest.CreateFactory(3, 2, null));

            Assert.Equal(new[] { 4, 5, 6 }, result.Items.Select(r => r.Code).ToArray());
            Assert.Equal(7, result.Count);
        }

        /// <summary>
        /// A database-like set: it is an IOrderedQueryable of its own, as an entity set is, and
        /// like a database it refuses Skip on input that was not sorted right before.
        /// </summary>
        private class SortedOnlySet<T> : IOrderedQueryable<T>, IQueryProvider
        {
            private readonly IQueryable<T> _rows;

            /// <summary>
            /// The set's own constant is the root expression, which every query built on the set
            /// starts from.
            /// </summary>
            public SortedOnlySet(IEnumerable<T> rows) { _rows = rows.ToList().AsQueryable(); Expression = Expression.Constant(this); }

            private SortedOnlySet(IQueryable<T> rows, Expression expression) { _rows = rows; Expression = expression; }

            public Expression Expression { get; }
            public Type ElementType => typeof(T);
            public IQueryProvider Provider => this;

            public IQueryable<TElement> CreateQuery<TElement>(Expression expression)
            {
                // StartsWith also matches OrderByDescending and ThenByDescending; Skip on anything
                // else throws.
                if (expression is MethodCallExpression call && call.Method.Name == "Skip"
                    && !(call.Arguments[0] is MethodCallExpression source && (source.Method.Name.StartsWith("OrderBy") || source.Method.Name.StartsWith("ThenBy"))))
                    throw new NotSupportedException("The method 'Skip' is only supported for sorted input.");
                // Each derived query keeps the same rows and takes the new expression; the cast
                // works only when TElement is T.
                return (IQueryable<TElement>)new SortedOnlySet<T>(_rows, expression);
            }

            public IQueryable CreateQuery(Expression expression) => throw new NotSupportedException();
            public object Execute(Expression expression) => throw new NotSupportedException();
            /// <summary>
            /// The set's constant is replaced by the list's expression, and LINQ to Objects runs
            /// the rest, such as Count.
            /// </summary>
            public TResult Execute<TResult>(Expression expression) => _rows.Provider.Execute<TResult>(OnRows(expression));
            public IEnumerator<T> GetEnumerator() => _rows.Provider.CreateQuery<T>(OnRows(Expression)).GetEnumerator();
            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

            private Expression OnRows(Expression expression) => new SetToRows(this, _rows).Visit(expression);

            private class SetToRows : ExpressionVisitor
            {
                private readonly object _set;
                private readonly IQueryable<T> _rows;
                public SetToRows(object set, IQueryable<T> rows) { _set = set; _rows = rows; }
                /// <summary>
                /// Every constant that holds a SortedOnlySet&lt;T&gt;, the root included, becomes
                /// the list's own expression.
                /// </summary>
                protected override Expression VisitConstant(ConstantExpression node) => node.Value is SortedOnlySet<T> ? _rows.Expression : node;
            }
        }

        [Fact]
        public void A_count_of_zero_is_counted_from_the_query_and_page_size_zero_takes_every_row()
        {
            // The count argument 0 makes the count come from the query, giving 7, and page size 0
            // returns every row.
            var result = Rows().ToPagingResult(PagingRequest.CreateFactory(0, 1, null), 0);

            Assert.Equal(7, result.Count);
            Assert.Equal(7, result.Items.Count);
        }
    }
}
