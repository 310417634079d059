using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using BLL.Common;
using Models.AdminComm;
using Models.Base;
using Xunit;

namespace Database.Tests
{
    /// <summary>
    /// The authorities' quarterly statistics (the report screen's export and its report resolvers' chart), through the
    /// program's own repository over the SQL Server stand-in; the statistics screens' exports through the site.
    /// </summary>
    public class TransactionAuthoritiesReportTests
    {
        /// <summary>
        /// Used for both the direct inserts and the repository.
        /// </summary>
        private const string BranchDatabase = "Data Source=127.0.0.1,1433;Initial Catalog=ERP_Branch;User ID=sa;Password=x";

        [Fact]
        public void The_quarter_counts_the_referrals_of_each_month_asked_and_the_chart_totals_them()
        {
            int authorityCode;
            using (var db = new SqlConnection(BranchDatabase))
            {
                db.Open();
                // The SCOPE_IDENTITY read returns the new authority's key; Convert.ToInt32 accepts
                // whichever numeric type the scalar comes back as.
                authorityCode = Convert.ToInt32(new SqlCommand("INSERT INTO AC_Authority (Name, Arabic_Name) VALUES ('Quarter test', 'Quarter test'); SELECT SCOPE_IDENTITY()", db).ExecuteScalar());
                // One April, two May and one September referral; September falls outside the
                // months asked for, so it must not be counted.
                foreach (var referral in new[] { new DateTime(2031, 4, 3), new DateTime(2031, 5, 20), new DateTime(2031, 5, 21), new DateTime(2031, 9, 1) })
                {
                    // The same date is used as both the transaction date and the referral date.
                    var command = new SqlCommand("INSERT INTO AC_Transaction (Subject, TransactionDate, ReferralDate) VALUES ('Quarter test', @date, @date); SELECT SCOPE_IDENTITY()", db);
                    command.Parameters.AddWithValue("@date", referral);
                    var transactionCode = Convert.ToInt32(command.ExecuteScalar());
                    // This link to the authority is what puts each transaction into that
                    // authority's row of the statistics.
                    var referred = new SqlCommand("INSERT INTO AC_TransactionAuthority (TransactionCode, AuthorityCode) VALUES (@transaction, @authority)", db);
                    referred.Parameters.AddWithValue("@transaction", transactionCode);
                    referred.Parameters.AddWithValue("@authority", authorityCode);
                    referred.ExecuteNonQuery();
                }
            }

            var repository = new TransactionAuthoritiesReportRepositoryNew(BranchDatabase, Languages.English);
            // The arguments are the one new authority, the year 2031, an empty third list, and
            // months 4, 5 and 6.
            var statistics = repository.GetTransactionAuthStatisticsQuarterlyAndSemiAnnually(new List<int> { authorityCode }, 2031, new List<int>(), new List<int> { 4, 5, 6 }, (int)TransAuthorityTypes.QuarterlyStatistics);
            var chart = repository.GetTransactionAuthStatisticQuarterlyAndSemiAnnuallyChart(statistics, 3);

            var row = Assert.Single(statistics);
            // Traced: April 3 gives 1, May 20 and 21 give 2, and June has none, so the result is
            // (1, 2, 0).
            Assert.Equal((1, 2, 0), (row.TransFirstMonthCount, row.TransSecondMonthCount, row.TransThirdMonthCount));
            // (1 + 2 + 0) / 3 = 1, returned as the string "1".
            Assert.Equal("1", row.AVG);
            // The chart keeps month order and gives one point per month asked, including June at
            // zero.
            Assert.Equal(new[] { "April:1", "May:2", "June:0" }, chart.Select(p => p.MonthName + ":" + p.MonthCount));
        }

        [Theory]
        [InlineData("/AdminComm/ReportTransAuthMonthsStatistics/WriteDataToExcel?authoritiesCodes=&pYear=2099&locationCodes=1,")]
        [InlineData("/AdminComm/ReportTransAuthStatistics/WriteDataToExcel?authoritiesCodes=&pYear=2099&fromMonth=1&toMonth=2&locationCodes=1,")]
        [InlineData("/AdminComm/ReportTransAuthStatisticsQuarterly/WriteDataToExcel?authoritiesCodes=&pYear=2099&locationCodes=1,&months=1,2,3,")]
        [InlineData("/AdminComm/ReportTransAuthStatisticsSemiAnnually/WriteDataToExcel?authoritiesCodes=&pYear=2099&locationCodes=1,&months=1,2,3,4,5,6,")]
        public async Task An_export_without_authorities_chosen_gives_an_empty_sheet(string export)
        {
            // The cookie container keeps the session cookie set by LogIn, so the export request is
            // made as the logged-in user.
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                await LogInThroughSiteTests.LogIn(client);
                var answer = await client.GetAsync("http://127.0.0.1:8080" + export);

                Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
                // The JSON answer still names a FileName when no authority is chosen.
                Assert.Contains("\"FileName\"", await answer.Content.ReadAsStringAsync());
            }
        }
    }
}
