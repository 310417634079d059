/*
 * Logs in through the running site and drives three screens over HTTP, checking what each answers:
 * the next serial number shown on the bank form, a list of variance rules read back after two
 * saves, and a residence request page that must open. Each test uses its own HttpClient with a
 * cookie container, so the session LogIn sets carries over to later requests. Before any form
 * post, the anti-forgery token is taken from the profile page. Token and Serial pull values out of
 * the returned HTML with regular expressions.
 */
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;
using static Database.Tests.LogInThroughSiteTests;

namespace Database.Tests
{
    /// <summary>
    /// Screens whose REST calls read a number, a list or one object, through the site started by scripts/start-web.sh
    /// and its REST back-end stand-in.
    /// </summary>
    public class RestShapesThroughSiteTests
    {
        private const string Site = "http://127.0.0.1:8080";

        [Fact]
        public async Task The_bank_add_form_shows_the_serial_after_the_last_saved_bank()
        {
            // The cookie container holds the cookies LogIn receives, so the following requests are
            // sent with them.
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                await LogIn(client);
                var token = Token(await client.GetStringAsync(Site + "/Home/MyProfile"));
                // An unmatched regular expression gives an empty group value and int.Parse throws
                // on it, so the test fails here when the form has no Serial input.
                var serial = int.Parse(Serial(await client.GetStringAsync(Site + "/Payroll/Bank/Save")));

                var saved = await client.PostAsync(Site + "/Payroll/Bank/Save", new FormUrlEncodedContent(new[]
                {
                    Field("__RequestVerificationToken", token), Field("Serial", serial.ToString()), Field("Name", "Serial test bank"), Field("Arabic_Name", "Serial test bank")
                }));

                // This save answers with a capital Success key, while the variance rule save below
                // is checked for lower-case success; Contains is case-sensitive.
                Assert.Contains("\"Success\":true", await saved.Content.ReadAsStringAsync());
                // The serial posted is the one the form offered, so if the form showed 5 before
                // the save it must show 6 after.
                Assert.Equal((serial + 1).ToString(), Serial(await client.GetStringAsync(Site + "/Payroll/Bank/Save")));
            }
        }

        [Fact]
        public async Task A_budget_items_variance_rules_are_listed_after_they_are_added()
        {
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                await LogIn(client);
                var token = Token(await client.GetStringAsync(Site + "/Home/MyProfile"));
                // Two rules are added, so the read must return more than one item.
                foreach (var name in new[] { "Variance rule one", "Variance rule two" })
                {
                    var saved = await client.PostAsync(Site + "/Budget/DifferentValue/Save", new FormUrlEncodedContent(new[]
                    {
                        Field("__RequestVerificationToken", token), Field("BudgetItemCode", "1"), Field("Name", name), Field("Arabic_Name", name), Field("Value", "5")
                    }));
                    Assert.Contains("\"success\":true", await saved.Content.ReadAsStringAsync());
                }

                // One page of size 100 is asked for, large enough to hold both new rules next to
                // any rules already saved for item 1.
                var list = await (await client.PostAsync(Site + "/Budget/DifferentValue/DifferentValue_Read", new FormUrlEncodedContent(new[]
                {
                    Field("__RequestVerificationToken", token), Field("budgetItemCode", "1"), Field("page", "1"), Field("pageSize", "100")
                }))).Content.ReadAsStringAsync();

                Assert.Contains("\"Name\":\"Variance rule one\"", list);
                Assert.Contains("\"Name\":\"Variance rule two\"", list);
            }
        }

        [Fact]
        public async Task The_residence_request_screen_opens_on_the_residence_types_it_reads_as_one_object()
        {
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                await LogIn(client);
                var page = await client.GetAsync(Site + "/WorkFlow/ResidenceRequest/Index");

                Assert.Equal(HttpStatusCode.OK, page.StatusCode);
                // A status of 200 alone does not prove the screen rendered, so the markup is also
                // checked for the ResidenceExpireDate field.
                Assert.Contains("ResidenceExpireDate", await page.Content.ReadAsStringAsync());
            }
        }

        /// <summary>
        /// Takes the first hidden anti-forgery input on the page; the attributes must appear
        /// exactly in the order name, type, value, and no match yields an empty string.
        /// </summary>
        private static string Token(string page) =>
            Regex.Match(page, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;

        /// <summary>
        /// Allows other attributes between the name and the value of the Serial input, and returns
        /// an empty string when there is none.
        /// </summary>
        private static string Serial(string form) =>
            Regex.Match(form, "name=\"Serial\"[^>]*value=\"([^\"]*)\"").Groups[1].Value;
    }
}
