using System.Linq;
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

            var result = Rows().ToPagingResult(PagingRequest.CreateFactory(3, 2, sorts));

            // Ordered: N0 (6,3), N1 (7,4,1), N2 (5,2); page 2 of size 3 holds 4, 1, 5.
            Assert.Equal(new[] { 4, 1, 5 }, result.Items.Select(r => r.Code).ToArray());
            Assert.Equal(7, result.Count);
        }

        [Fact]
        public void A_count_of_zero_is_counted_from_the_query_and_page_size_zero_takes_every_row()
        {
            var result = Rows().ToPagingResult(PagingRequest.CreateFactory(0, 1, null), 0);

            Assert.Equal(7, result.Count);
            Assert.Equal(7, result.Items.Count);
        }
    }
}
