/*
 * Logs in and asks the monthly-cost report service for a report. The layout path, with its
 * parameters appended as a query string, is escaped into the single report argument. The first
 * test reads the plain-text answer line by line and compares the department rows. The second
 * prefixes the layout path with ../ and expects the server to fail with a file-not-found error.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;
using static Database.Tests.LogInThroughSiteTests;

namespace Database.Tests
{
    /// <summary>
    /// A report service opened as its screen opens it, with the layout the site ships, through the site started by
    /// scripts/start-web.sh, over the payroll month the erp_payroll seed holds (December 2026).
    /// </summary>
    public class ReportLayoutsThroughSiteTests
    {
        private const string Site = "http://127.0.0.1:8080";
        private const string MonthlyCost = "/api/ReportMonthlyCostTotalSalaries?report=";
        private const string Layout = "Areas/ConsolidatedDashboard/Reports/ReportMonthlyCostTotalSalaries.trdx";

        [Fact]
        public async Task The_monthly_cost_report_totals_each_central_departments_salaries_and_company_share_of_the_month()
        {
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                await LogIn(client);
                // fields: year, month, employees (0: all)
                var answer = await client.GetAsync(Site + MonthlyCost + Uri.EscapeDataString(Layout + "?p=2026+12+0"));
                var lines = (await answer.Content.ReadAsStringAsync()).Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);

                Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
                // The first line names the report; a leading byte-order mark is trimmed before
                // comparing.
                Assert.Equal("ReportMonthlyCostTotalSalaries", lines[0].TrimStart('\uFEFF'));
                // The second line is skipped, and each data row is cut to its first eight
                // comma-separated values, so any columns after the eighth don't affect the
                // comparison.
                Assert.Equal(new[]
                {
                    "12-2026,1,Administration,Main branch,2,22500,1800,24300",
                    "12-2026,2,Finance,Main branch,2,10400,660,11060"
                }, lines.Skip(2).Select(l => string.Join(",", l.Split(',').Take(8))));
            }
        }

        [Fact]
        public async Task A_layout_named_outside_the_site_is_refused()
        {
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                await LogIn(client);
                // Stepping one folder up from the path the first test uses must not find the
                // layout.
                var answer = await client.GetAsync(Site + MonthlyCost + Uri.EscapeDataString("../" + Layout + "?p=2026+12+0"));

                Assert.Equal(HttpStatusCode.InternalServerError, answer.StatusCode);
                Assert.Contains("FileNotFoundException", await answer.Content.ReadAsStringAsync());
            }
        }
    }
}
