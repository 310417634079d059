/*
 * Drives the running site over HTTP with the admin session's client and checks dashboard and
 * competency screens by matching their HTML and JSON. Session, Post and Field come from the
 * statically imported test classes, and Post takes the session, a path and then alternating field
 * names and values. Two tests write their own rows straight into the branch database with SQL.
 * They delete any leftovers before inserting, so a rerun starts clean, and delete them again in a
 * finally block whether the asserts pass or not. The other two only read pages and follow the
 * links and forms those pages give.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;
using static Database.Tests.LogInThroughSiteTests;
using static Database.Tests.SlipsThroughSiteTests;

namespace Database.Tests
{
    /// <summary>
    /// Tried through the running site as a new user would: the general dashboard's net salary chart for the year and
    /// month chosen on it, the training dashboard's planned and running courses with their groups, and a pending competency
    /// approval opened from its signature screen and signed.
    /// </summary>
    public class DashboardAndPmsThroughSiteTests
    {
        private const string Site = "http://127.0.0.1:8080";

        [Fact]
        public async Task The_dashboard_shows_the_net_salary_by_month_for_the_year_and_month_chosen_on_it()
        {
            var admin = await Session("admin");
            var dashboard = await admin.Client.GetStringAsync(Site + "/GeneralDashboard/Index");
            // The chart's link is taken from the dashboard rather than typed. HtmlDecode turns the
            // page's &amp; back into &, because the year and month are appended after it as
            // further query fields.
            var link = WebUtility.HtmlDecode(Regex.Match(dashboard, "<a href=\"([^\"]*)\">Net salary by month</a>").Groups[1].Value);
            // Takes every field inside the period form that has a word-character name and an
            // all-digit value. With fields year=2026 and month=11 the dictionary is { year:
            // "2026", month: "11" }. A name repeated in the form makes ToDictionary throw.
            var period = Regex.Matches(Regex.Match(dashboard, "<form id=\"period\".*?</form>", RegexOptions.Singleline).Value, "name=\"(\\w+)\" value=\"(\\d*)\"")
                .Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);

            // The same chart is asked for two months: November must list its own month but stop
            // before December, and December must reach it.
            var november = await admin.Client.GetStringAsync(Site + link + "&year=2026&month=11");
            var december = await admin.Client.GetStringAsync(Site + link + "&year=2026&month=12");

            Assert.Equal("2026", period["year"]);
            Assert.Equal("11", period["month"]);
            Assert.Contains("<td>2026-11</td>", november);
            Assert.DoesNotContain("<td>2026-12</td>", november);
            Assert.Contains("<td>2026-12</td>", december);
        }

        [Fact]
        public async Task The_dashboard_turnover_and_monthly_hires_charts_count_a_hire_and_a_resignation_in_their_own_months()
        {
            var admin = await Session("admin");
            using (var db = new SqlConnection("Data Source=127.0.0.1,1433;Initial Catalog=ERP_Branch;User ID=sa;Password=x"))
            {
                db.Open();
                // Runs one statement on the open connection and returns its affected row count;
                // the finally block reuses it, so the connection must stay open until then.
                Func<string, int> run = sql => new SqlCommand(sql, db).ExecuteNonQuery();
                // Codes 901 and 902 are cleared first, so rows left by a run that stopped before
                // its cleanup cannot collide with the inserts.
                run("DELETE FROM Employees WHERE EmployeeCode IN (901, 902)");
                run("INSERT INTO Employees (EmployeeCode, Name, HiringDate, ResignationDate, Active, LocationCode) VALUES "
                    + "(901, 'Hired in March', '2026-03-10', NULL, 1, 1), (902, 'Resigned in May', '2020-01-01', '2026-05-15', 0, 1)");
                try
                {
                    var chart = await admin.Client.GetStringAsync(Site + "/GeneralDashboard/GetTurnOverPerMonth?chartCode=6&year=2026&month=5");
                    // Reads the cell after a month's cell. The invariant culture makes "0.25"
                    // parse the same under any machine culture. A month with no row gives an empty
                    // string, and Parse throws on it.
                    Func<string, decimal> rate = month => decimal.Parse(Regex.Match(chart, "<td>" + month + "</td>\\s*<td>([^<]*)</td>").Groups[1].Value,
                        System.Globalization.CultureInfo.InvariantCulture);

                    var hires = await admin.Client.GetStringAsync(Site + "/GeneralDashboard/GetNewHireAndResignationPerMonth?chartCode=5&year=2026&month=5");
                    // Maps each month to "hires/resignations": a row 2026-03 | 1 | 0 becomes
                    // "2026-03" -> "1/0".
                    var months = Regex.Matches(hires, "<td>\\s*(2026-\\d\\d)</td>\\s*<td>(\\d+)</td>\\s*<td>(\\d+)</td>").Cast<Match>()
                        .ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value + "/" + m.Groups[3].Value);

                    // The month starts on the 1st here: May's one resignation over its four employees, none in the months around it.
                    Assert.Equal(0.25m, Math.Round(rate("2026-05"), 2));
                    Assert.Equal(0m, rate("2026-06"));
                    Assert.Equal(0m, rate("2026-03"));
                    Assert.Equal(12, months.Count);
                    Assert.Equal(new[] { "1/0", "0/1", "0/0" }, new[] { months["2026-03"], months["2026-05"], months["2026-04"] });
                }
                finally
                {
                    run("DELETE FROM Employees WHERE EmployeeCode IN (901, 902)");
                }
            }
        }

        [Fact]
        public async Task The_training_dashboard_counts_the_groups_planned_in_the_year_and_running_today_and_lists_them()
        {
            var today = DateTime.Today;
            // A second date in this year that is not today: January 1, unless today falls in
            // January, in which case it is December 1. On 2026-03-15 it is 2026-01-01, and on
            // 2026-01-01 itself it is 2026-12-01.
            var other = new DateTime(today.Year, today.Month == 1 ? 12 : 1, 1);
            var admin = await Session("admin");
            using (var db = new SqlConnection("Data Source=127.0.0.1,1433;Initial Catalog=ERP_Branch;User ID=sa;Password=x"))
            {
                db.Open();
                Func<string, int> run = sql => new SqlCommand(sql, db).ExecuteNonQuery();
                // Removes rows left by an earlier run, planning rows before their course row, so
                // the inserts below do not collide.
                run("DELETE FROM CoursesPlanning WHERE CourseCode = 901; DELETE FROM Courses WHERE CourseCode = 901");
                run("INSERT INTO Courses (CourseCode, Name, Arabic_Name) VALUES (901, 'Test course', 'Test course')");
                // Group 1 runs only today and group 2 only on the other date, so both count as
                // planned this year but only group 1 as running today.
                run("INSERT INTO CoursesPlanning (CourseCode, GroupNumber, TrainingPlace, Datafrom, DataTo, TotalHours, DaysCount, EmployeesCount) VALUES "
                    + $"(901, 1, 'Room A', '{today:yyyy-MM-dd}', '{today:yyyy-MM-dd}', 20, 1, 3), (901, 2, 'Room B', '{other:yyyy-MM-dd}', '{other:yyyy-MM-dd}', 12, 1, 4)");
                try
                {
                    var dashboard = await admin.Client.GetStringAsync(Site + "/Training/TrainingDashboard/Index");
                    var planned = JArray.Parse(await Post(admin, "/Training/TrainingDashboard/GetCoursesPlanning", "pYear", today.Year.ToString()));
                    // The previous year is read as well and must come back empty, since neither
                    // group falls in it.
                    var plannedBefore = JArray.Parse(await Post(admin, "/Training/TrainingDashboard/GetCoursesPlanning", "pYear", (today.Year - 1).ToString()));
                    var running = JArray.Parse(await Post(admin, "/Training/TrainingDashboard/GetRuningCoursesPlaning"));
                    var groupsPage = await admin.Client.GetStringAsync(Site + $"/Training/CoursesPlanning/Index?year={today.Year}&courseCode=901");
                    // The groups grid's read URL is taken from its data-read attribute and
                    // decoded, then posted; its JSON holds the rows under Data.
                    var read = WebUtility.HtmlDecode(Regex.Match(groupsPage, "data-read=\"([^\"]*)\"").Groups[1].Value);
                    var groups = JObject.Parse(await Post(admin, read))["Data"];

                    Assert.Contains("GetCoursesPlanning", dashboard);
                    Assert.Equal(new[] { "Test course", "2" }, new[] { (string)planned.Single()["category"], (string)planned.Single()["count"] });
                    Assert.Empty(plannedBefore);
                    Assert.Equal(new[] { "Test course", "1" }, new[] { (string)running.Single()["category"], (string)running.Single()["count"] });
                    Assert.Equal(new[] { "Room A", "Room B" }, groups.Select(g => (string)g["TrainingPlace"]).OrderBy(p => p));
                    // A date read from the JSON as UTC is shifted to local time first, so that its
                    // calendar day can match today's on this machine.
                    Assert.Contains(groups, g => ((DateTime)g["Datafrom"]).ToLocalTime().Date == today);
                }
                finally
                {
                    run("DELETE FROM CoursesPlanning WHERE CourseCode = 901; DELETE FROM Courses WHERE CourseCode = 901");
                }
            }
        }

        [Fact]
        public async Task A_pending_competency_approval_opens_from_its_signature_screen_and_its_signature_is_saved()
        {
            var admin = await Session("admin");
            var list = await admin.Client.GetStringAsync(Site + "/PMS/CompetencyApprovalSignature/Index");
            // The first Open link that points at a CompetencyTypeEvaluation page, decoded so its
            // query string is usable.
            var row = WebUtility.HtmlDecode(Regex.Match(list, "<a href=\"([^\"]*CompetencyTypeEvaluation[^\"]*)\">Open</a>").Groups[1].Value);

            var evaluation = await admin.Client.GetStringAsync(Site + row);
            var form = Regex.Match(evaluation, "<form action=\"([^\"]*)\" method=\"post\">(.*?)</form>", RegexOptions.Singleline);
            // Keeps the form's number inputs named Competency… or EmployeeCode and flattens them
            // into name, value, name, value. That is the shape Post takes and the order the assert
            // below expects.
            var fields = Regex.Matches(form.Groups[2].Value, "name=\"(Competency\\w+|EmployeeCode)\" type=\"number\" value=\"(\\d*)\"").Cast<Match>()
                .SelectMany(m => new[] { m.Groups[1].Value, m.Groups[2].Value }).ToArray();
            var saved = await Post(admin, form.Groups[1].Value, fields);

            Assert.Equal("/PMS/CompetencyApprovalSignature/SaveCompetencyApprovalSignature", form.Groups[1].Value);
            Assert.Equal(new[] { "CompetencyApprovalSignCode", "1", "CompetencyApprovalCode", "1", "CompetencySettingCode", "1", "EmployeeCode", "1" }, fields);
            Assert.Contains("\"success\":true", saved);
        }
    }
}
