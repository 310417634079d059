/*
 * Plays a browser against the running site. Each test logs in on its own cookie container, reads a
 * screen, follows the addresses its page carries in attributes such as data-form, data-read,
 * data-edit and action, and posts back. Attribute pulls one decoded attribute out of HTML. Fields
 * rebuilds what a form would post, with chosen values typed over it. Post sends form pairs and
 * returns the body, and Ajax makes the script-style GET that the dialogs' forms come from. Saved
 * rows are found again in grid reads by their Guid-based names.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;
using static Database.Tests.LogInThroughSiteTests;

namespace Database.Tests
{
    /// <summary>
    /// The screens' forms as a browser gets them from the site started by scripts/start-web.sh: the form a user adds
    /// with is the one the Save GET gives (its owner and audit fields set), grid reads get the values they need from
    /// their page, and report screens open their report service with their layout and filter.
    /// </summary>
    public class FormsThroughSiteTests
    {
        private const string Site = "http://127.0.0.1:8080";

        /// <summary>
        /// The first name="..." anywhere in the text wins, HTML-decoded; with no match the failed
        /// group's value is an empty string.
        /// </summary>
        private static string Attribute(string html, string name) => WebUtility.HtmlDecode(Regex.Match(html, name + "=\"([^\"]*)\"").Groups[1].Value);

        [Fact]
        public async Task A_skill_type_added_from_the_form_its_save_gives_is_listed_with_its_creator()
        {
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                await LogIn(client);
                var index = await client.GetStringAsync(Site + "/SkillType/Index");
                var form = await client.GetStringAsync(Site + Attribute(index, "data-form"));
                // the form's fields as the Save GET fills them (the first of a check box and its hidden twin), the name typed
                var fields = Regex.Matches(form, "<input[^>]*name=\"([^\"]*)\"[^>]*value=\"([^\"]*)\"").Cast<Match>()
                    .GroupBy(m => m.Groups[1].Value).Select(g => Field(g.Key, WebUtility.HtmlDecode(g.First().Groups[2].Value)))
                    .Where(f => f.Key != "Name").ToList();
                var name = "Skill " + System.Guid.NewGuid().ToString("N");
                fields.Add(Field("Name", name));

                var saved = await (await client.PostAsync(Site + Attribute(form, "action"), new FormUrlEncodedContent(fields))).Content.ReadAsStringAsync();
                // The grid read reuses the token the form carried; First throws if the form had
                // none, and a page size of 1000 puts the new row on page 1.
                var grid = await (await client.PostAsync(Site + "/SkillType/SkillType_Read", new FormUrlEncodedContent(new[]
                {
                    fields.First(f => f.Key == "__RequestVerificationToken"), Field("page", "1"), Field("pageSize", "1000")
                }))).Content.ReadAsStringAsync();

                Assert.Contains("\"success\":true", saved);
                // CreatedBy 1 must precede the typed name within one JSON object, since [^}]*
                // cannot cross an object's closing brace.
                Assert.Matches("\"CreatedBy\":1,[^}]*\"Name\":\"" + name + "\"", grid);
            }
        }

        [Theory]
        [InlineData("/Appraisal/EmployeeEvaluationStatus/Index")]
        [InlineData("/WorkFlow/ChangeRequestsSignatures/Index")]
        public async Task A_grid_read_gets_the_values_it_needs_from_its_page(string screen)
        {
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                await LogIn(client);
                var page = await client.GetStringAsync(Site + screen);
                var token = Regex.Match(page, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;

                var read = await client.PostAsync(Site + Attribute(page, "data-read"), new FormUrlEncodedContent(new[]
                {
                    Field("__RequestVerificationToken", token), Field("page", "1"), Field("pageSize", "100")
                }));

                Assert.Equal(HttpStatusCode.OK, read.StatusCode);
                // Removing {"Data": lets either a bare array or a Data-wrapped answer pass;
                // {"Data":[...],"Total":0} becomes [...],"Total":0}, which starts with [.
                Assert.StartsWith("[", (await read.Content.ReadAsStringAsync()).Replace("{\"Data\":", ""));
            }
        }

        [Theory]
        [InlineData("/WorkFlow/OverTimeReport/Index", "OverTimeRequests")]
        [InlineData("/WFAcademic/PublicationRequestReport/Index", "AcademicRequests")]
        public async Task A_report_screen_opens_its_layout_in_the_report_service_with_its_filter(string screen, string layout)
        {
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                await LogIn(client);
                var page = await client.GetStringAsync(Site + screen);

                // The report value is the layout, a ?, then the filter, URL-encoded as one value;
                // layout L and filter a=1 give ?report=L%3Fa%3D1.
                var report = await client.GetAsync(Site + Attribute(page, "action") + "?report="
                    + WebUtility.UrlEncode(Attribute(page, "data-layout") + "?" + Attribute(page, "data-where")));

                Assert.Equal(HttpStatusCode.OK, report.StatusCode);
                // The service's answer must begin with the layout name on its own line.
                Assert.StartsWith(layout + "\n", await report.Content.ReadAsStringAsync());
            }
        }
        // the fields a browser posts from a form: its inputs (a check box only when ticked) and text areas
        private static List<KeyValuePair<string, string>> Fields(string form, params KeyValuePair<string, string>[] typed) =>
            Regex.Matches(form, "<input([^>]*)>").Cast<Match>().Select(m => m.Groups[1].Value)
                .Where(a => a.Contains("name=\"") && !a.Contains("type=\"submit\"") && (!a.Contains("type=\"checkbox\"") || a.Contains("checked")))
                .Select(a => Field(Attribute(a, "name"), Attribute(a, "value")))
                .Concat(Regex.Matches(form, "<textarea[^>]*name=\"([^\"]*)\"[^>]*>\r?\n?([^<]*)</textarea>").Cast<Match>().Select(m => Field(m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value))))
                .Where(f => !typed.Any(t => t.Key == f.Key)).Concat(typed).ToList();

        private static async Task<string> Post(HttpClient client, string path, IEnumerable<KeyValuePair<string, string>> fields) =>
            await (await client.PostAsync(Site + path, new FormUrlEncodedContent(fields))).Content.ReadAsStringAsync();

        /// <summary>
        /// The X-Requested-With header marks the GET as a script request, as a screen's dialog
        /// sends it; the body is returned whatever the status.
        /// </summary>
        private static async Task<string> Ajax(HttpClient client, string path)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, Site + path);
            request.Headers.Add("X-Requested-With", "XMLHttpRequest");
            return await (await client.SendAsync(request)).Content.ReadAsStringAsync();
        }

        [Fact]
        public async Task The_evaluation_status_screen_lists_the_pending_evaluations_of_the_type_and_period_searched()
        {
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                await LogIn(client);
                var token = Regex.Match(await client.GetStringAsync(Site + "/Home/MyProfile"), "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;
                var name = "Status " + System.Guid.NewGuid().ToString("N");
                // A Guid-based name lets the new evaluation type be picked out of the type read
                // below.
                await Post(client, "/Appraisal/EvaluationType/Save", new[] { Field("__RequestVerificationToken", token), Field("Name", name), Field("Arabic_Name", name),
                    Field("EvaluationYear", "2026"), Field("IsAllEmployees", "true"), Field("IsActiveOnly", "true"), Field("IsRepeated", "true"), Field("RepeatedEachMonth", "12"), Field("CreatedBy", "1"), Field("CreationDate", "2026-12-19"),
                    Field("CreationDateHijri", "1448/06/28") });
                // The regex takes the EvaluationTypeCode that precedes the new name inside the
                // same JSON object.
                var type = Regex.Match(await Post(client, "/Appraisal/EvaluationType/EvaluationType_Read", new[] { Field("__RequestVerificationToken", token) }),
                    "\"EvaluationTypeCode\":(\\d+),[^}]*\"Name\":\"" + name + "\"").Groups[1].Value;
                await Post(client, "/Appraisal/EvaluationPeriod/Save", new[] { Field("__RequestVerificationToken", token), Field("EvaluationTypeCode", type), Field("EvaluationYear", "2026"),
                    Field("PeriodFromDate", "2026-01-01"), Field("PeriodToDate", "2026-12-31"), Field("PeriodFromDateHijri", "1447/07/12"), Field("PeriodToDateHijri", "1448/07/11"),
                    Field("Status", "0"), Field("StepNumber", "1"), Field("EvaluationPeriodMonths[0].Month", "12") });
                // The read is filtered by the new type, so the first EvaluationPeriodCode in the
                // answer is taken as the new period.
                var period = Regex.Match(await Post(client, "/Appraisal/EvaluationPeriod/EvaluationPeriod_Read", new[] { Field("__RequestVerificationToken", token), Field("evaluationTypeCode", type) }),
                    "\"EvaluationPeriodCode\":(\\d+)").Groups[1].Value;
                // The assertions below need this update to have produced evaluation rows for both
                // users under the new type and period.
                await Post(client, "/Appraisal/UpdateEvaluationData/UpdateEmployeeEvaluation", new[] { Field("__RequestVerificationToken", token), Field("evaluationTypeCode", type), Field("evaluationPeriodCode", period) });

                // the search as the page's form sends it, its Pending box left as the page opens
                var page = await client.GetStringAsync(Site + "/Appraisal/EmployeeEvaluationStatus/Index");
                // The lazy single-line match takes the page's first GET form; Fields keeps its
                // inputs as the page opens and puts the type and period over them. Keys are joined
                // raw and values URL-encoded.
                var search = string.Join("&", Fields(Regex.Match(page, "<form method=\"get\">.*?</form>", RegexOptions.Singleline).Value,
                    Field("evaluationTypeCode", type), Field("evaluationPeriodCode", period)).Select(f => f.Key + "=" + WebUtility.UrlEncode(f.Value)));
                var found = await client.GetStringAsync(Site + "/Appraisal/EmployeeEvaluationStatus/Index?" + search);
                // The data-read of the searched page is used, so the read carries the search.
                var grid = await Post(client, Attribute(found, "data-read"), new[] { Field("__RequestVerificationToken", token), Field("page", "1"), Field("pageSize", "100") });

                Assert.Matches("\"EvaluationTypeName\":\"" + name + "\",\"EmployeeName\":\"Administrator\"", grid);
                Assert.Matches("\"EvaluationTypeName\":\"" + name + "\",\"EmployeeName\":\"Manager\"", grid);
            }
        }

        [Fact]
        public async Task A_monthly_effects_request_made_from_its_form_is_listed_with_its_amount_and_an_old_period_is_refused()
        {
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                await LogIn(client);
                var index = await client.GetStringAsync(Site + "/WorkFlow/MonthlyEffectsRequest/Index");
                var notes = "Effect " + System.Guid.NewGuid().ToString("N");
                var form = await Ajax(client, Attribute(index, "data-form"));
                var request = new[] { Field("Notes", notes), Field("WF_MonthlyEffectsRequest.Amount", "123.5"), Field("WF_MonthlyEffectsRequest.PYear", "2026") };

                // The same request is posted twice: period 12 must be accepted and period 10
                // refused as earlier than the last closing.
                var saved = await Post(client, Attribute(form, "action"), Fields(form, request.Concat(new[] { Field("WF_MonthlyEffectsRequest.Period", "12") }).ToArray()));
                var old = await Post(client, Attribute(form, "action"), Fields(form, request.Concat(new[] { Field("WF_MonthlyEffectsRequest.Period", "10") }).ToArray()));
                // Attribute(form, "value") takes the first value attribute in the form's text, so
                // this needs the antiforgery input to be the form's first input with a value.
                var grid = await Post(client, Attribute(index, "data-read"), new[] { Field("__RequestVerificationToken", Attribute(form, "value")), Field("page", "1"), Field("pageSize", "1000") });

                Assert.Contains("\"success\":true", saved);
                Assert.Contains("\"msg\":\"Cant select year and period less than last closing\"", old);
                Assert.Matches("\"Notes\":\"" + notes + "\"[^{]*\"WF_MonthlyEffectsRequest\":{\"Amount\":123.5,[^}]*\"Period\":12,\"PYear\":2026", grid);
            }
        }

        [Fact]
        public async Task A_budget_variance_rule_edited_from_its_form_keeps_its_creation_stamp()
        {
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                await LogIn(client);
                // The variance rules dialog for budget item 7; its data-form, data-read and
                // data-edit addresses are all taken from this page.
                var dialog = await client.GetStringAsync(Site + "/Budget/DifferentValue/Index?budgetItemCode=7");
                var name = "Rule " + System.Guid.NewGuid().ToString("N");
                var form = await Ajax(client, Attribute(dialog, "data-form"));
                await Post(client, Attribute(form, "action"), Fields(form, Field("Name", name), Field("Value", "10")));
                var read = Attribute(dialog, "data-read");
                var token = new[] { Field("__RequestVerificationToken", Attribute(form, "value")) };
                // The row's code precedes one nested object and then the name, so the regex
                // crosses exactly one {...} pair between them.
                var code = Regex.Match(await Post(client, read, token), "\"DifferentValueCode\":(\\d+),[^{]*{[^}]*},[^}]*\"Name\":\"" + name + "\"").Groups[1].Value;

                // The edit address ends ready for a row code, so appending the code gives that
                // row's form.
                var edit = await Ajax(client, Attribute(dialog, "data-edit") + code);
                // Only Value is typed over; every other field, hidden audit ones included, goes
                // back as the edit form gave it.
                var edited = await Post(client, Attribute(edit, "action"), Fields(edit, Field("Value", "11")));

                Assert.Contains("\"success\":true", edited);
                // The row must keep CreatedBy 1 and its creation date while gaining ModifiedBy 1
                // and the value 11.
                Assert.Matches("\"DifferentValueCode\":" + code + ",\"Audit\":{\"CreatedBy\":1,\"CreationDate\":[^}]*\"ModifiedBy\":1,[^}]*},[^}]*\"Value\":11", await Post(client, read, token));
            }
        }

        [Fact]
        public async Task A_budget_head_added_from_its_form_is_listed_and_a_year_in_words_gets_the_binding_message()
        {
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                await LogIn(client);
                var index = await client.GetStringAsync(Site + "/Budget/BudgetHead/Index");
                var form = await Ajax(client, Attribute(index, "data-form"));

                var saved = await Post(client, Attribute(form, "action"), Fields(form, Field("FromYear", "2031"), Field("ToYear", "2032"), Field("MonthsCount", "24")));
                var wrong = await Post(client, Attribute(form, "action"), Fields(form, Field("FromYear", "next")));
                var grid = await Post(client, Attribute(index, "data-read"), new[] { Field("__RequestVerificationToken", Attribute(form, "value")), Field("page", "1"), Field("pageSize", "1000") });

                Assert.Contains("\"success\":true", saved);
                Assert.Contains("The value \\u0027next\\u0027 is not valid for FromYear.", wrong);
                Assert.Matches("\"FromYear\":2031,\"ToYear\":2032,[^{]*\"MonthsCount\":24,\"Audit\":{\"CreatedBy\":1,", grid);
            }
        }
    }
}
