/*
 * Checks how typed journal serial search text is split into filters and how an expense due's
 * serial is shown in the grid.
 */
using Models.ERP.GL;
using Xunit;

namespace Finance.Tests
{
    /// <summary>
    /// Ledger serials are shown and searched as "yearMonth-serial".
    /// </summary>
    public class GeneralLedgerSerialTests
    {
        [Fact]
        public void A_journal_serial_search_splits_into_year_month_and_serial()
        {
            var search = new SearchJournalHeaderModel { SrchJournalHeaderSerialStr = "202401-7" };
            // "202401-7" splits at the dash into year-month 202401 and serial 7. "15", which has
            // no dash, sets only the serial and leaves SrchYearMonth null.
            search.ProcessSrchJournalHeaderSerialStr();
            Assert.Equal(202401, search.SrchYearMonth);
            Assert.Equal(7, search.SrchJournalHeaderSerial);

            search = new SearchJournalHeaderModel { SrchJournalHeaderSerialStr = "15" };
            search.ProcessSrchJournalHeaderSerialStr();
            Assert.Null(search.SrchYearMonth);
            Assert.Equal(15, search.SrchJournalHeaderSerial);
        }

        [Fact]
        public void A_journal_serial_search_typed_with_a_trailing_dash_drops_the_serial_filter()
        {
            // With a trailing dash the serial part is empty, so both the header serial filter and
            // the branch serial filter end up null.
            var search = new SearchJournalHeaderModel { SrchJournalHeaderSerialStr = "15-", SrchJournalTypeFinancialBranchSerialStr = "7-" };
            search.ProcessSrchJournalHeaderSerialStr();
            Assert.Null(search.SrchJournalHeaderSerial);
            Assert.Null(search.SrchJournalTypeFinancialBranchSerial);
        }

        [Fact]
        public void An_expense_due_shows_its_serial_after_its_month()
        {
            // YearMonth 3 is padded to two digits, giving "03-42". When YearMonth is not set, only
            // "42" is shown.
            Assert.Equal("03-42", new ExpenseDueModel { YearMonth = 3, ExpenseDueSerial = 42 }.ExpenseDueSerialGridStr);
            Assert.Equal("42", new ExpenseDueModel { ExpenseDueSerial = 42 }.ExpenseDueSerialGridStr);
        }
    }
}
