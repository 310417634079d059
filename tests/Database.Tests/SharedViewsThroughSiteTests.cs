/*
 * Fetches pages from the running site with a cookie-keeping HttpClient, either logged in through
 * LogIn or before any log-in. It checks the HTML by substring or regex: the menu link and grid
 * markup of a screen, the forms that post with their page's own anti-forgery token, and a view the
 * code names by its path.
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
    /// The shared views as a browser gets them from the site started by scripts/start-web.sh: the layout's menu, a grid
    /// screen's rows and form, the pages that post before log-in, a view the code names by path.
    /// </summary>
    public class SharedViewsThroughSiteTests
    {
        /// <summary>
        /// Base address joined to every path below.
        /// </summary>
        private const string Site = "http://127.0.0.1:8080";

        [Fact]
        public async Task A_screen_whose_action_gives_no_model_carries_its_grid_read_and_a_form_for_its_save_under_the_menu()
        {
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                await LogIn(client);
                // A grid screen whose action passes no model. Its page must still carry the
                // layout's menu, the table's read address and the save form.
                var page = await client.GetStringAsync(Site + "/Payroll/Bank/Index");

                Assert.Contains("<a href=\"/Home/MyProfile\">", page);
                Assert.Contains("<table data-read=\"/Payroll/Bank/Bank_Read\">", page);
                // Singleline lets .*? run across line breaks, and the lazy match stops at the
                // first "</form>", so only the Save form's own fields are checked.
                var form = Regex.Match(page, "<form action=\"/Payroll/Bank/Save\" method=\"post\">.*?</form>", RegexOptions.Singleline).Value;
                Assert.Contains("name=\"__RequestVerificationToken\"", form);
                Assert.Contains("name=\"Arabic_Name\"", form);
            }
        }

        /// <summary>
        /// Each case gives a page path, the already URL-encoded fields to post there, and a
        /// fragment that the JSON answer must contain.
        /// </summary>
        [Theory]
        [InlineData("/Login/ForgotPassword", "username=admin&email=nobody%40example.com&branchId=1", "\"Item1\":false")]
        [InlineData("/ForeignerLogin/Index", "Email=nobody%40example.com&Password=x", "\"IsValidUser\":false")]
        public async Task A_form_posted_before_log_in_sends_its_pages_token_and_gets_its_own_answer(string path, string fields, string answer)
        {
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                // The GET comes first so the same client can take the token from the page.
                // Whatever cookies that page sets stay in the container for the post.
                var page = await client.GetStringAsync(Site + path);
                var token = Regex.Match(page, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;

                // Sent as raw StringContent because the fields are already encoded (%40 for '@');
                // the token is appended as it was scraped, unencoded.
                var posted = await client.PostAsync(Site + path, new StringContent(fields + "&__RequestVerificationToken=" + token,
                    System.Text.Encoding.UTF8, "application/x-www-form-urlencoded"));

                Assert.Equal(HttpStatusCode.OK, posted.StatusCode);
                Assert.Contains(answer, await posted.Content.ReadAsStringAsync());
            }
        }

        [Fact]
        public async Task The_employee_history_view_named_by_its_path_is_served()
        {
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                await LogIn(client);
                // The data-read address checked below shows that the view named by its path was
                // the one rendered.
                var history = await client.GetAsync(Site + "/WorkFlow/EmployeeHistoryCommon/EmployeeHistory?id=1&requestType=1&employeeName=x");

                Assert.Equal(HttpStatusCode.OK, history.StatusCode);
                Assert.Contains("data-read=\"/WorkFlow/EmployeeHistoryCommon/EmployeeHistory_Read\"", await history.Content.ReadAsStringAsync());
            }
        }
    }
}
