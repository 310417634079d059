using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace Database.Tests
{
    /// <summary>
    /// The seeded administrator logs in through the site's LoginController as the log-in page does, over the
    /// SQL Server stand-in, and lands on the home page. Expects the site started by scripts/start-web.sh
    /// (scripts/build-and-test.sh starts it).
    /// </summary>
    public class LogInThroughSiteTests
    {
        private const string Site = "http://127.0.0.1:8080";

        [Fact]
        public async Task The_seeded_administrator_logs_in_and_lands_on_the_home_page()
        {
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                var page = await client.GetStringAsync(Site + "/Login");
                var token = Regex.Match(page, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;

                await client.PostAsync(Site + "/Login/GetNameByUserName", new FormUrlEncodedContent(new[]
                {
                    Field("__RequestVerificationToken", token), Field("username", "admin"), Field("branchId", "1")
                }));
                var logIn = await (await client.PostAsync(Site + "/Login", new FormUrlEncodedContent(new[]
                {
                    Field("__RequestVerificationToken", token), Field("UserName", "admin"), Field("Password", "Admin@123"), Field("SelectedBranchId", "1")
                }))).Content.ReadAsStringAsync();
                var home = await client.GetAsync(Site + "/Home");

                Assert.Contains("\"Item1\":true", logIn);
                Assert.Equal(HttpStatusCode.OK, home.StatusCode);
                Assert.Contains("<title>My profile", await home.Content.ReadAsStringAsync());
            }
        }

        private static System.Collections.Generic.KeyValuePair<string, string> Field(string name, string value)
            => new System.Collections.Generic.KeyValuePair<string, string>(name, value);
    }
}
