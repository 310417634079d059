/*
 * Drives the running site over HTTP. Each test has its own HttpClient, whose cookie container
 * keeps the session that LogIn starts. A test checks the site's work through the files under
 * SiteRoot(), the status and Location of responses, or the body returned. Anti-forgery tokens are
 * taken from the hidden input of a page loaded after log-in and sent back with each post that
 * needs one. The session id comes from the ASP.NET_SessionId cookie. Rows go into the database
 * over a direct SqlConnection, and each test deletes the files it writes.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;
using static Database.Tests.LogInThroughSiteTests;

namespace Database.Tests
{
    /// <summary>
    /// The root's upload handler and online-users registry, through the site started by scripts/start-web.sh.
    /// </summary>
    public class RootThroughSiteTests
    {
        /// <summary>
        /// Base address of every request, so the site has to be listening here before any test
        /// runs.
        /// </summary>
        private const string Site = "http://127.0.0.1:8080";

        /// <summary>
        /// Create answers with the name of the file it made, and the appends must name that file
        /// for their chunks to land in it.
        /// </summary>
        [Fact]
        public async Task Chunks_posted_to_the_upload_handler_are_appended_into_one_file_of_the_users_temporary_folder()
        {
            var cookies = new CookieContainer();
            // The handler shares the container, so the cookie that LogIn receives goes out with
            // every later post and the uploads run as the logged-in user.
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = cookies }))
            {
                await LogIn(client);
                // The body of the Create answer is taken as-is as the file name. The ".tmp" name
                // sent in is made unique by a fresh Guid, and the test expects the answer to end
                // in the ".txt" given as ext.
                var name = await (await client.PostAsync(Site + "/Handlers/UploadHandler.ashx", new FormUrlEncodedContent(new[]
                {
                    Field("action", "Create"), Field("fname", Guid.NewGuid().ToString("N") + ".tmp"), Field("ext", ".txt")
                }))).Content.ReadAsStringAsync();
                // Each chunk is UTF-8 encoded and then base64 encoded so it travels as a plain
                // form field. The two are appended in this order, so the file must read back as
                // their concatenation.
                foreach (var chunk in new[] { "first chunk, ", "second chunk" })
                {
                    var appended = await client.PostAsync(Site + "/Handlers/UploadHandler.ashx", new FormUrlEncodedContent(new[]
                    {
                        Field("action", "append"), Field("name", name), Field("data", Convert.ToBase64String(Encoding.UTF8.GetBytes(chunk)))
                    }));
                    Assert.Equal(HttpStatusCode.OK, appended.StatusCode);
                }

                // the branch's temporary archive folder (~/_DC/<branch folder>/TempArchive/) of the administrator (user 1)
                var file = Path.Combine(SiteRoot(), "_DC", "Main", "TempArchive", "0000001", name);
                // The returned name must carry the ext field's extension, not the ".tmp" of the
                // name that was sent.
                Assert.EndsWith(".txt", name);
                Assert.Equal("first chunk, second chunk", File.ReadAllText(file));
                // Deleted only after the asserts pass.
                File.Delete(file);
            }
        }

        [Fact]
        public async Task A_session_logged_out_from_the_online_users_screen_is_sent_to_the_log_in_page()
        {
            var cookies = new CookieContainer();
            // Redirects are not followed, so the 302 sent to the logged-out session shows up as
            // the response's own status and Location.
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = cookies, AllowAutoRedirect = false }))
            {
                await LogIn(client);
                // a Home request enters the session in the online users; its layout carries the token posts send back
                var layout = await client.GetStringAsync(Site + "/Home/MyProfile");
                // The capture group takes the value attribute of the hidden anti-forgery input in
                // the layout.
                var token = Regex.Match(layout, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;
                // First throws if the container holds no session cookie, which happens when the
                // earlier requests did not open a session.
                var session = cookies.GetCookies(new Uri(Site)).Cast<Cookie>().First(c => c.Name == "ASP.NET_SessionId").Value;

                // Posts the administrator's code (1) together with this client's own session id,
                // so the session logged out is the one making the request.
                var loggedOut = await (await client.PostAsync(Site + "/UsersOnline/LogOutOnline", new FormUrlEncodedContent(new[]
                {
                    Field("__RequestVerificationToken", token), Field("securityUserCode", "1"), Field("userSessionID", session)
                }))).Content.ReadAsStringAsync();
                // The same client and cookie make this request, so it runs in the session that was
                // just logged out.
                var next = await client.GetAsync(Site + "/Home/MyProfile");

                // A loose check: any "true" in the answer passes.
                Assert.Contains("true", loggedOut);
                Assert.Equal(HttpStatusCode.Redirect, next.StatusCode);
                // The Location header is compared without regard to case, so "/Login" and "/login"
                // both pass.
                Assert.Contains("/login", next.Headers.Location.ToString(), StringComparison.OrdinalIgnoreCase);
            }
        }

        [Fact]
        public async Task After_a_session_is_logged_out_the_pages_of_other_sessions_still_answer()
        {
            // Statuses from all three rounds are gathered and checked only at the end, so the
            // failure lists all 60 answers.
            var answers = new System.Collections.Generic.List<HttpStatusCode>();
            for (var round = 0; round < 3; round++)
            {
                var cookies = new CookieContainer();
                // Only the kicked client turns off redirects. The other client follows them, so
                // the status it records is that of the final response.
                using (var kicked = new HttpClient(new HttpClientHandler { CookieContainer = cookies, AllowAutoRedirect = false }))
                using (var other = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
                {
                    await LogIn(kicked);
                    // Loading the layout also enters this session among the online users, giving
                    // it something to log out.
                    var token = Regex.Match(await kicked.GetStringAsync(Site + "/Home/MyProfile"), "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;
                    var session = cookies.GetCookies(new Uri(Site)).Cast<Cookie>().First(c => c.Name == "ASP.NET_SessionId").Value;
                    await kicked.PostAsync(Site + "/UsersOnline/LogOutOnline", new FormUrlEncodedContent(new[]
                    {
                        Field("__RequestVerificationToken", token), Field("securityUserCode", "1"), Field("userSessionID", session)
                    }));
                    // the logged-out session's next page is redirected by ending its request
                    await kicked.GetAsync(Site + "/Home/MyProfile");

                    // The second session is opened only after the first one's logged-out request
                    // has ended.
                    await LogIn(other);
                    // Twenty pages per round give repeated chances for a request to fail after the
                    // log-out.
                    for (var i = 0; i < 20; i++)
                        answers.Add((await other.GetAsync(Site + "/Home/MyProfile")).StatusCode);
                }
            }

            Assert.All(answers, a => Assert.Equal(HttpStatusCode.OK, a));
        }

        [Fact]
        public async Task A_report_service_reads_the_signed_in_users_branch()
        {
            int authorityCode;
            // Direct connection to the ERP_Branch database, used only to insert the authority row
            // the report should find.
            using (var db = new SqlConnection("Data Source=127.0.0.1,1433;Initial Catalog=ERP_Branch;User ID=sa;Password=x"))
            {
                db.Open();
                // SCOPE_IDENTITY returns the inserted row's identity as a SQL numeric, which
                // ExecuteScalar hands back as a decimal, hence Convert.ToInt32. The row is left in
                // the table.
                authorityCode = Convert.ToInt32(new SqlCommand("INSERT INTO AC_Authority (Name, Arabic_Name) VALUES ('Report service test', 'Report service test'); SELECT SCOPE_IDENTITY()", db).ExecuteScalar());
            }
            var report = "ReportServiceTest.trdx";
            // A minimal report definition written at the site root, under the name the service is
            // asked for.
            File.WriteAllText(Path.Combine(SiteRoot(), report), "<Report Name=\"ReportServiceTest\" />");
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                // For an inserted authority code of 7, the report value becomes
                // "ReportServiceTest.trdx?p=7,+2031++4,5,6,+1". EscapeDataString encodes its '?',
                // '=', ',' and '+', so the whole string arrives as the single report query value.
                await LogIn(client);
                // fields: authorities, year, locations, months, export type (1: the report's own data)
                var answer = await client.GetAsync(Site + "/api/RereportTransAuthQuarterlyService?report=" +
                    Uri.EscapeDataString(report + "?p=" + authorityCode + ",+2031++4,5,6,+1"));
                // Removed before the asserts, so a failing assert still leaves no report file
                // behind.
                File.Delete(Path.Combine(SiteRoot(), report));

                Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
                // The authority's name in the answer shows that the service read the row inserted
                // above.
                Assert.Contains("Report service test", await answer.Content.ReadAsStringAsync());
            }
        }

        [Fact]
        public async Task A_file_uploaded_after_one_is_removed_from_the_employee_documents_upload_grid_is_listed()
        {
            // the administrator's (user 1) upload folder of the employee documents' import
            var folder = Path.Combine(SiteRoot(), "_DC", "Main", "TempArchive", "ArcUploadEmpFils", "0000001");
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(folder);
            // Each name gets a fresh Guid plus a letter, so runs never meet each other's files.
            var names = new[] { "a", "b", "c" }.Select(n => Guid.NewGuid().ToString("N") + n + ".txt").ToArray();
            // Only the first two files exist before the first add; the third is written after one
            // has been removed.
            File.WriteAllText(Path.Combine(folder, names[0]), "a");
            File.WriteAllText(Path.Combine(folder, names[1]), "b");
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                await LogIn(client);
                var token = Regex.Match(await client.GetStringAsync(Site + "/Home/MyProfile"), "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;
                // This add is expected to place the two files already in the folder onto the
                // session's grid.
                await client.GetAsync(Site + "/Archive/ArcEmpDocument/AddUploadedFileToGrid?employeeDocumentType=1");
                // the grid lists the files in the order they were added: the first is removed
                var listed = await (await client.PostAsync(Site + "/Archive/ArcEmpDocument/UploadedFiles_Read", new FormUrlEncodedContent(new[] { Field("__RequestVerificationToken", token) }))).Content.ReadAsStringAsync();
                // If the grid lists the second file before the first, the two swap places, so
                // names[0] is always the one listed first and names[2] stays the file yet to be
                // written.
                if (listed.IndexOf(names[1]) < listed.IndexOf(names[0]))
                    names = new[] { names[1], names[0], names[2] };
                // The grid's item is removed by its file name, sent as the id.
                await client.PostAsync(Site + "/Archive/ArcEmpDocument/RemoveUploadedFile", new FormUrlEncodedContent(new[] { Field("__RequestVerificationToken", token), Field("id", names[0]) }));
                File.WriteAllText(Path.Combine(folder, names[2]), "c");

                // The second add runs after the removal and after the third file is written, so it
                // has to list the new file without bringing back the removed one.
                var added = await client.GetAsync(Site + "/Archive/ArcEmpDocument/AddUploadedFileToGrid?employeeDocumentType=1");
                var grid = await (await client.PostAsync(Site + "/Archive/ArcEmpDocument/UploadedFiles_Read", new FormUrlEncodedContent(new[] { Field("__RequestVerificationToken", token) }))).Content.ReadAsStringAsync();
                // All three are deleted before the asserts, the removed one included, in case it
                // was still on disk.
                foreach (var name in names)
                    File.Delete(Path.Combine(folder, name));

                Assert.Equal(HttpStatusCode.OK, added.StatusCode);
                Assert.Contains(names[1], grid);
                Assert.Contains(names[2], grid);
                Assert.DoesNotContain(names[0], grid);
            }
        }
    }
}
