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
                var grid = await (await client.PostAsync(Site + "/SkillType/SkillType_Read", new FormUrlEncodedContent(new[]
                {
                    fields.First(f => f.Key == "__RequestVerificationToken"), Field("page", "1"), Field("pageSize", "1000")
                }))).Content.ReadAsStringAsync();

                Assert.Contains("\"success\":true", saved);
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

                var report = await client.GetAsync(Site + Attribute(page, "action") + "?report="
                    + WebUtility.UrlEncode(Attribute(page, "data-layout") + "?" + Attribute(page, "data-where")));

                Assert.Equal(HttpStatusCode.OK, report.StatusCode);
                Assert.StartsWith(layout + "\n", await report.Content.ReadAsStringAsync());
            }
        }
    }
}
