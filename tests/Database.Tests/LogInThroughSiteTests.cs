using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

// The site tests share the one running site and log in as the same administrator: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Database.Tests
{
    /// <summary>
    /// The seeded administrator logs in through the site's LoginController as the log-in page does, over the
    /// SQL Server stand-in, and lands on the home page; a screen backed by a REST back end (Payroll's banks) saves through the
    /// REST back-end stand-in and lists what it saved; the hubs answer SignalR's negotiation. Expects the site started by scripts/start-web.sh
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
                var logIn = await LogIn(client);
                var home = await client.GetAsync(Site + "/Home");

                Assert.Contains("\"Item1\":true", logIn);
                Assert.Equal(HttpStatusCode.OK, home.StatusCode);
                Assert.Contains("<title>My profile", await home.Content.ReadAsStringAsync());
            }
        }

        [Fact]
        public async Task A_bank_saved_on_the_payroll_bank_screen_shows_in_its_grid()
        {
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                await LogIn(client);
                // the layout carries the token that the screens' posts send back
                var layout = await client.GetStringAsync(Site + "/Home/MyProfile");
                var token = Regex.Match(layout, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;
                var name = "Bank " + System.Guid.NewGuid().ToString("N");

                var saved = await (await client.PostAsync(Site + "/Payroll/Bank/Save", new FormUrlEncodedContent(new[]
                {
                    Field("__RequestVerificationToken", token), Field("Name", name), Field("Arabic_Name", name), Field("Serial", "1")
                }))).Content.ReadAsStringAsync();
                var grid = await (await client.PostAsync(Site + "/Payroll/Bank/Bank_Read", new FormUrlEncodedContent(new[]
                {
                    Field("__RequestVerificationToken", token), Field("page", "1"), Field("pageSize", "100")
                }))).Content.ReadAsStringAsync();

                Assert.Contains("\"Success\":true", saved);
                Assert.Contains(name, grid);
            }
        }

        [Fact]
        public async Task The_site_hosts_its_hubs_for_signalr_clients()
        {
            using (var client = new HttpClient())
            {
                // the hub named in connectionData must be one of the site's (src/Hubs), else negotiation fails
                var negotiate = await client.GetAsync(Site + "/signalr/negotiate?clientProtocol=1.5&connectionData=" + System.Uri.EscapeDataString("[{\"name\":\"admincommhub\"}]"));

                Assert.Equal(HttpStatusCode.OK, negotiate.StatusCode);
                Assert.Contains("\"ConnectionToken\"", await negotiate.Content.ReadAsStringAsync());
            }
        }

        internal static async Task<string> LogIn(HttpClient client)
        {
            var page = await client.GetStringAsync(Site + "/Login");
            var token = Regex.Match(page, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;

            await client.PostAsync(Site + "/Login/GetNameByUserName", new FormUrlEncodedContent(new[]
            {
                Field("__RequestVerificationToken", token), Field("username", "admin"), Field("branchId", "1")
            }));
            return await (await client.PostAsync(Site + "/Login", new FormUrlEncodedContent(new[]
            {
                Field("__RequestVerificationToken", token), Field("UserName", "admin"), Field("Password", "Admin@123"), Field("SelectedBranchId", "1")
            }))).Content.ReadAsStringAsync();
        }

        internal static System.Collections.Generic.KeyValuePair<string, string> Field(string name, string value)
            => new System.Collections.Generic.KeyValuePair<string, string>(name, value);

        internal static string SiteRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "ERP.sln")))
                dir = dir.Parent;
            return Path.Combine(dir.FullName, "ERPWeb");
        }
    }
}
