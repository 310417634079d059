/*
 * Drives the running site over HTTP to check the branch database's first data. Each test logs in
 * on its own cookie container. One test opens an index screen of each area and the three request
 * forms. Another has the administrator save a permission request, and the manager user then finds
 * it pending and signs it. Token reads an antiforgery token from the profile page, and Post sends
 * that token first, followed by the given name=value fields as a form.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;
using static Database.Tests.LogInThroughSiteTests;

namespace Database.Tests
{
    /// <summary>
    /// The first data of the branch database (database/erp_branch/first-data.sql) through the site started by
    /// scripts/start-web.sh: the administrators' privileges open the areas' screens, and the administrator, an employee
    /// with an approval track, sends a permission request to the manager, who signs it.
    /// </summary>
    public class FirstDataThroughSiteTests
    {
        private const string Site = "http://127.0.0.1:8080";

        [Fact]
        public async Task The_administrator_opens_a_screen_of_each_area()
        {
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                await LogIn(client);
                // One index screen per area; a screen the administrators' privileges did not open
                // would fail one of the three checks below.
                foreach (var screen in new[] { "/WorkFlow/PermissionRequest/Index", "/AdminComm/OutgoingTransaction/Index", "/Appraisal/AppraisalCategory/Index",
                    "/Archive/ApproveDocument/Index", "/Attendance/ShiftType/Index", "/BasicData/Country/Index", "/Budget/BudgetHead/Index",
                    "/GenerlLedger/ExpenseDue/Index", "/Meeting/Meeting/Index", "/SecurityGroup/Index" })
                {
                    var page = await client.GetAsync(Site + screen);
                    var text = await page.Content.ReadAsStringAsync();

                    Assert.True(page.StatusCode == HttpStatusCode.OK, screen + ": " + page.StatusCode);
                    Assert.DoesNotContain("Not authorized", text);
                    // HttpClient follows redirects by default, so RequestMessage is the last
                    // request made; a redirect to the unauthorized page shows in its address even
                    // when the status is OK.
                    Assert.DoesNotContain("UnAuthorizedAccess", page.RequestMessage.RequestUri.ToString());
                }
            }
        }

        [Fact]
        public async Task The_request_forms_open_with_the_closed_payroll_month_the_overtime_kinds_and_the_balance_month_modes()
        {
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                await LogIn(client);
                foreach (var form in new[] { "/WorkFlow/PermissionRequest/Save", "/WorkFlow/OverTimeRequest/Save",
                    "/WorkFlow/CombinedVacationsRequest/Save?showVacationTime=false" })
                {
                    var page = await client.GetAsync(Site + form);

                    // On failure the message carries the response body, so the server's error is
                    // shown with the form that gave it.
                    Assert.True(page.StatusCode == HttpStatusCode.OK, form + ": " + await page.Content.ReadAsStringAsync());
                }
            }
        }

        [Fact]
        public async Task A_permission_request_of_the_administrator_goes_to_the_manager_who_signs_it()
        {
            // The Guid makes the reason unique, so the manager's pending list can be searched for
            // exactly this request.
            var reason = "First data " + Guid.NewGuid().ToString("N");
            // Next excludes its upper bound, so the day is 400 to 3999 days ahead, formatted
            // yyyy-MM-dd; repeated runs are unlikely to request the same day.
            var day = DateTime.Today.AddDays(new Random().Next(400, 4000)).ToString("yyyy-MM-dd");
            using (var admin = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                await LogIn(admin);
                var token = await Token(admin);
                var saved = await Post(admin, "/WorkFlow/PermissionRequest/Save", token, "EmployeeId=1", "TimePermissionCode=1", "TimePermissionsKindCode=1",
                    "PermissionsDate=" + day, "AddDate=" + day, "TrackCode=2", "AddBy=1", "TimeFrom=08:00", "TimeTo=09:00", "Reason=" + reason);
                // the screen's grid, as its page reads it
                var screen = await admin.GetStringAsync(Site + "/WorkFlow/PermissionRequest/Index");
                // The grid's read address comes from the table's data-read attribute, HTML-decoded
                // because attribute text carries entities such as &amp; for the query separators.
                var read = WebUtility.HtmlDecode(Regex.Match(screen, "<table data-read=\"([^\"]*)\"").Groups[1].Value);
                var listed = await Post(admin, read, token, "page=1", "pageSize=500");

                Assert.Contains("\"Result\":true", saved);
                Assert.Contains(reason, listed);
            }
            using (var manager = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                var page = await manager.GetStringAsync(Site + "/Login");
                var loginToken = Regex.Match(page, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;
                // The manager logs in in two steps: the user and branch name lookup, then the
                // log-in post, both sent with the log-in page's token.
                await Post(manager, "/Login/GetNameByUserName", loginToken, "username=manager", "branchId=1");
                await Post(manager, "/Login", loginToken, "UserName=manager", "Password=Admin@123", "SelectedBranchId=1");
                var token = await Token(manager);
                var pending = JObject.Parse(await Post(manager, "/WorkFlow/PermissionRequestSignature/PermissionRequest_Read", token,
                    "page=1", "pageSize=500", "DeptPending=true", "SignaturePending=true"));
                // Single throws unless exactly one pending row carries this run's reason, so the
                // request must have reached the manager and appear once.
                var request = pending["Data"].Single(p => (string)p["Reason"] == reason);
                var signature = new JObject { ["lstRequestSignatureModel"] = new JArray(new JObject
                {
                    ["PermissionRequestSignatureId"] = request["PermissionRequestSignatureId"], ["PermissionRequestId"] = request["PermissionRequestId"],
                    ["StepNumber"] = 1, ["Approved"] = 1
                }) };
                // The body is JSON, not a form, so the token goes in the ParamVerificationToken
                // query value, escaped so reserved characters survive the query string.
                var signed = await manager.PostAsync(Site + "/WorkFlow/PermissionRequestSignature/Save?ParamVerificationToken=" + Uri.EscapeDataString(token),
                    new StringContent(signature.ToString(), Encoding.UTF8, "application/json"));

                Assert.Contains("\"isSuccess\":true", await signed.Content.ReadAsStringAsync());
            }
        }

        /// <summary>
        /// An empty string comes back when the page has no hidden token input, since a failed
        /// match's group value is empty.
        /// </summary>
        private static async Task<string> Token(HttpClient client)
        {
            var layout = await client.GetStringAsync(Site + "/Home/MyProfile");
            return Regex.Match(layout, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;
        }

        /// <summary>
        /// Each field is split at its first '=', so a value may itself hold '=': "Reason=a=b" posts
        /// Reason with the value a=b. A field with no '=' makes Substring throw.
        /// </summary>
        private static async Task<string> Post(HttpClient client, string path, string token, params string[] fields)
        {
            var form = new[] { Field("__RequestVerificationToken", token) }
                .Concat(fields.Select(f => Field(f.Substring(0, f.IndexOf('=')), f.Substring(f.IndexOf('=') + 1))));
            return await (await client.PostAsync(Site + path, new FormUrlEncodedContent(form))).Content.ReadAsStringAsync();
        }
    }
}
