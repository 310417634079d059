/*
 * Drives the running site through a logged-in session from SlipsThroughSiteTests' Session helper.
 * For the balance tests it also writes rows straight into the ERP_Branch database over a
 * SqlConnection, then reads them back through the site's JSON endpoints. The menu test turns the
 * layout's anchor tags into a text-to-href map and opens each listed screen. The balance tests
 * seed VacationsBalances or VacationDue rows for employee 1, query GetEmployeeVacationBalance for
 * today's date, and delete the seeded rows afterwards.
 */
using System;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;
using static Database.Tests.SlipsThroughSiteTests;

namespace Database.Tests
{
    /// <summary>
    /// Tried through the running site as a new user would: the administrator's menu lists the screens whose menus had no
    /// privilege and each opens; with the balances table as the vacation balance source, the balance is read from its row;
    /// an employee's vacation dues of the year, fractional days among them, are shown and counted as the request's balance.
    /// </summary>
    public class MenusAndBalancesThroughSiteTests
    {
        private const string Site = "http://127.0.0.1:8080";

        [Fact]
        public async Task The_administrators_menu_lists_the_screens_and_each_opens()
        {
            var admin = await Session("admin");
            var layout = await admin.Client.GetStringAsync(Site + "/Home/MyProfile");
            // Each anchor's trimmed, HTML-decoded text becomes a key that maps to its href.
            // GroupBy keeps the first link when several anchors share a text, so a repeated menu
            // entry doesn't make ToDictionary throw on a duplicate key.
            var links = Regex.Matches(layout, "<a[^>]*href=\"([^\"]+)\"[^>]*>\\s*([^<]+?)\\s*</a>").Cast<Match>()
                .GroupBy(m => WebUtility.HtmlDecode(m.Groups[2].Value)).ToDictionary(g => g.Key, g => g.First().Groups[1].Value);

            // Each name must match a link's text exactly after decoding. A missing key fails with
            // the menu's name before any page is requested.
            foreach (var menu in new[] { "Security User", "Reports Group", "Employee Candidacy", "Quality Standard", "City", "Employees Housing", "Audit Log" })
            {
                Assert.True(links.ContainsKey(menu), menu + " is not in the menu");
                var page = await admin.Client.GetAsync(Site + links[menu]);
                var text = await page.Content.ReadAsStringAsync();

                Assert.True(page.StatusCode == HttpStatusCode.OK, menu + ": " + page.StatusCode);
                // HttpClient follows redirects, so RequestUri is the final address. A redirect to
                // an UnAuthorizedAccess page would still end in 200, and this check catches it.
                Assert.DoesNotContain("UnAuthorizedAccess", page.RequestMessage.RequestUri.ToString());
                Assert.DoesNotContain("not authorized to open this page", text);
            }
        }

        [Fact]
        public async Task With_the_balances_table_as_source_the_annual_balance_is_read_from_its_row()
        {
            var year = DateTime.Today.Year;
            using (var db = new SqlConnection("Data Source=127.0.0.1,1433;Initial Catalog=ERP_Branch;User ID=sa;Password=x"))
            {
                db.Open();
                // Runs one statement on the open connection and ignores the returned row count.
                Func<string, int> run = sql => new SqlCommand(sql, db).ExecuteNonQuery();
                run("DELETE FROM VacationsBalances WHERE EmployeeCode = 1");
                // Inserts twelve rows for the current year, one per period. TAnnual for period p
                // is 20 + p + 0.5, so period 3 holds 23.5, and the asserted value shows which
                // month's row was read.
                for (var period = 1; period <= 12; period++)
                    run($"INSERT INTO VacationsBalances (EmployeeCode, PYear, Period, PAnnual, TAnnual) VALUES (1, {year}, {period}, 5, {20 + period}.5)");
                // the source is read once, at log-in
                run("UPDATE ConfigParameter SET ConfigValue = '78' WHERE ConfigKey = 'WFVacationBalanceSource'");
                // The configuration is restored in finally whether Session succeeds or throws, so
                // a failed log-in doesn't leave the changed source in place for later tests.
                SiteSession admin;
                try
                {
                    admin = await Session("admin");
                }
                finally
                {
                    run("UPDATE ConfigParameter SET ConfigValue = '77' WHERE ConfigKey = 'WFVacationBalanceSource'");
                }
                var day = DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

                var balance = JObject.Parse(await admin.Client.GetStringAsync(Site + "/WorkFlow/CombinedVacationsRequest/GetEmployeeVacationBalance?employeeCode=1"
                    + $"&requestDate={day}&minFromDate={day}&maxToDate={day}"));
                // The rows are removed before asserting, so the assertion's outcome doesn't decide
                // whether they are cleaned up.
                run("DELETE FROM VacationsBalances WHERE EmployeeCode = 1");

                // the balance of the request month's row (the first data counts by the current month, the year ending in December)
                Assert.Equal(20.5 + DateTime.Today.Month, (double)balance["Annual"]);
            }
        }

        [Fact]
        public async Task The_vacation_dues_row_is_shown_on_the_profile_and_gives_the_request_its_balances()
        {
            var today = DateTime.Today;
            var day = today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            var balanceOfToday = Site + $"/WorkFlow/CombinedVacationsRequest/GetEmployeeVacationBalance?employeeCode=1&requestDate={day}&minFromDate={day}&maxToDate={day}";
            var admin = await Session("admin");
            using (var db = new SqlConnection("Data Source=127.0.0.1,1433;Initial Catalog=ERP_Branch;User ID=sa;Password=x"))
            {
                db.Open();
                Func<string, int> run = sql => new SqlCommand(sql, db).ExecuteNonQuery();
                // Starts from no dues row for employee 1, so the first read, kept as none, shows
                // the balance with no dues.
                run("DELETE FROM VacationDue WHERE EmployeeCode = 1");
                var none = JObject.Parse(await admin.Client.GetStringAsync(balanceOfToday));
                // The column names take the month as two digits: in March this fills
                // AnnualBalance03 and DayoffBalance03. Only the current month's columns are set,
                // with Open_Balanc at 10.
                run($"INSERT INTO VacationDue (EmployeeCode, PYear, Open_Balanc, AnnualBalance{today.Month:00}, DayoffBalance{today.Month:00}) VALUES (1, {today.Year}, 10, 33.5, 7)");
                try
                {
                    // GetBalanceCheck renders the year's dues for the profile; the test only looks
                    // for 33.5 in its body.
                    var profile = await admin.Client.GetAsync(Site + "/Home/GetBalanceCheck?year=" + today.Year);
                    var balance = JObject.Parse(await admin.Client.GetStringAsync(balanceOfToday));

                    Assert.Equal(HttpStatusCode.OK, profile.StatusCode);
                    Assert.Contains("33.5", await profile.Content.ReadAsStringAsync());
                    // the first data's source (the dues) counts by the current month
                    Assert.Equal(33.5, (double)balance["Annual"]);
                    Assert.Equal(7, (double)balance["DayOff"]);
                    // none was read before the insert, so with no dues row the annual balance is
                    // 0.
                    Assert.Equal(0, (double)none["Annual"]);
                }
                finally
                {
                    // Removes the seeded row even when an assertion above fails.
                    run("DELETE FROM VacationDue WHERE EmployeeCode = 1");
                }
            }
        }
    }
}
