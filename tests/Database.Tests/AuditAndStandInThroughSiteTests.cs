/*
 * Drives the running site as its screens post, and in one test also reads the branch database
 * directly. Each test logs in through the Session helper and posts through the static Post helper.
 * Names are made unique with a fresh Guid, so rows from earlier runs cannot match. The loan test
 * saves as admin, signs as manager through the attributes of the signature page's table, and then
 * polls the log read until the row appears. The budget test makes two heads and checks that each
 * head's item read is filtered to that head. The menu test looks up a menu's controller and action
 * through SecurityRepository and opens that address.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using BLL.Common;
using Models.Base;
using Newtonsoft.Json.Linq;
using Xunit;
using static Database.Tests.LogInThroughSiteTests;
using static Database.Tests.SlipsThroughSiteTests;

namespace Database.Tests
{
    /// <summary>
    /// Tried through the running site (scripts/start-web.sh) as its screens post: a signature's save is listed on the
    /// audit log screen, budget heads list their own items, a residence request needs the employee's track, and the
    /// purchases request signature's menu leads to its screen.
    /// </summary>
    public class AuditAndStandInThroughSiteTests
    {
        private const string Site = "http://127.0.0.1:8080";
        /// <summary>
        /// The branch database that the menu lookup in the last test reads.
        /// </summary>
        private const string BranchDatabase = "Data Source=127.0.0.1,1433;Initial Catalog=ERP_Branch;User ID=sa;Password=x";

        [Fact]
        public async Task A_loan_signed_from_its_signature_screen_is_listed_on_the_audit_log_screen()
        {
            var admin = await Session("admin");
            // The Guid makes this run's reason unique, so the signature grid and the audit log can
            // be searched for this loan alone.
            var reason = "Loan " + Guid.NewGuid().ToString("N");
            // The loan is saved for employee 1 on track 8. Checking Result true ensures there is a
            // row to sign.
            Assert.Contains("\"Result\":true", await Post(admin, "/WorkFlow/LoanRequest/Save", "EmployeeId", "1", "TrackCode", "8", "LoanTypeCode", "1",
                "RequestDate", DateTime.Today.ToString("yyyy-MM-dd"), "RequestDateHijri", "1448/01/01", "RequestReason", reason, "LoanAmount", "900", "NumberOfInstallments", "3", "RecordAddBy", "1"));
            var manager = await Session("manager");
            var page = await manager.Client.GetStringAsync(Site + "/WorkFlow/LoanRequestSignature/Index");
            // The grid's table tag carries what the screen's script uses: data-read for the rows,
            // data-sign for the signing post, data-param for the list name and data-comment for
            // the comment field.
            var table = Regex.Match(page, "<table data-read=[^>]*>").Value;
            // Reads up to 500 rows and picks this run's loan. Single fails if no row matches or if
            // several do.
            var row = (JObject)((JArray)JObject.Parse(await Post(manager, Attribute(table, "data-read"), "pageSize", "500"))["Data"]).Single(r => (string)r["RequestReason"] == reason);
            // Copies only the row's non-null scalar values, then marks the item approved (1) with
            // the reason as its comment.
            var item = new JObject(row.Properties().Where(p => p.Value.Type != JTokenType.Null && !(p.Value is JContainer))) { ["Approved"] = 1, [Attribute(table, "data-comment")] = reason };
            // The signing post sends JSON, and the session's token goes in the query as
            // ParamVerificationToken.
            await manager.Client.PostAsync(Site + Attribute(table, "data-sign") + "?ParamVerificationToken=" + Uri.EscapeDataString(manager.Token),
                new StringContent(new JObject { [Attribute(table, "data-param")] = new JArray(item) }.ToString(), Encoding.UTF8, "application/json"));

            // the audit row is written by a thread of its own
            var logged = "";
            // The delay runs after each read, so the first read is immediate; there are at most 20
            // reads half a second apart, about ten seconds. The read is filtered by the
            // UpdateLoanRequestSignatures menu code and today's date.
            for (var i = 0; i < 20 && !logged.Contains(reason); i++, await Task.Delay(500))
                logged = await Post(admin, "/Logging/Logging_Read", "MenuCode", ((int)SystemMenus.UpdateLoanRequestSignatures).ToString(), "FromDate", DateTime.Today.ToString("yyyy-MM-dd"), "pageSize", "500");
            Assert.Contains(reason, logged);
        }

        [Fact]
        public async Task Two_budget_heads_each_list_only_their_own_items()
        {
            var admin = await Session("admin");
            var name = "Item " + Guid.NewGuid().ToString("N");
            await Post(admin, "/Budget/BudgetHead/Save", "FromYear", "2026", "ToYear", "2026");
            // Both heads cover the same years, so the two highest codes in the read are taken to
            // be the heads just made.
            await Post(admin, "/Budget/BudgetHead/Save", "FromYear", "2026", "ToYear", "2026");
            var heads = ((JArray)JObject.Parse(await Post(admin, "/Budget/BudgetHead/BudgetHead_Read"))["Data"]).Select(h => (int)h["BudgetHeadCode"]).OrderByDescending(h => h).Take(2).ToList();
            foreach (var head in heads)
                Assert.Contains("\"IsSuccessful\":true", await Post(admin, "/Budget/BudgetItem/Save", "BudgetHeadCode", head.ToString(), "CodeNameEn", name + head));
            // An item saved with an empty head code must not show in either head's list.
            Assert.Contains("\"IsSuccessful\":true", await Post(admin, "/Budget/BudgetItem/Save", "BudgetHeadCode", "", "CodeNameEn", name));

            foreach (var head in heads)
            {
                var items = (JArray)JObject.Parse(await Post(admin, "/Budget/BudgetItem/BudgetItem_Read?budgetHeadCode=" + head))["Data"];
                // Each head lists its own item exactly once, and every row carries that head's
                // code, so items from the other head or with no head cannot appear.
                Assert.Equal(name + head, (string)items.Single(i => ((string)i["CodeNameEn"]).StartsWith(name))["CodeNameEn"]);
                Assert.All(items, i => Assert.Equal(head, (int)i["BudgetHeadCode"]));
            }
        }

        [Fact]
        public async Task A_residence_request_for_an_employee_without_a_track_is_refused()
        {
            var admin = await Session("admin");
            var note = "Residence " + Guid.NewGuid().ToString("N");

            // The list row is bound through EmployeeResidences.Index with key r0. Employee 2 is
            // the one expected to be refused for lacking a track.
            var refused = await Post(admin, "/WorkFlow/ResidenceRequest/Save", "ResidenceTypeCode", "1", "IsGroup", "false",
                "EmployeeResidences.Index", "r0", "EmployeeResidences[r0].EmployeeCode", "2", "EmployeeResidences[r0].Notes", note);

            Assert.Contains("\"status\":false", refused);
            Assert.Contains("Employee track not exist", refused);
        }

        [Fact]
        public async Task The_purchases_request_signatures_menu_opens_its_screen()
        {
            // Mappings are initialised before the repository reads menu 20141 in English.
            Mappings.Initialize();
            var menu = new SecurityRepository(BranchDatabase, Languages.English).GetSystemMenu(20141);
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                await LogIn(client);
                // the address the layout's menu links to
                var page = await client.GetAsync(Site + "/" + menu.ControllerName.Trim('/') + "/" + menu.ActionName);

                // An HTML page holding a grid table shows that the menu's address reached a
                // screen.
                Assert.Equal("text/html", page.Content.Headers.ContentType.MediaType);
                Assert.Contains("<table data-read=", await page.Content.ReadAsStringAsync());
            }
        }

        /// <summary>
        /// The leading whitespace keeps a name from matching at the end of a longer attribute name.
        /// When the attribute is absent, the failed match gives an empty string.
        /// </summary>
        private static string Attribute(string element, string name) => WebUtility.HtmlDecode(Regex.Match(element, "\\s" + name + "=\"([^\"]*)\"").Groups[1].Value);
    }
}
