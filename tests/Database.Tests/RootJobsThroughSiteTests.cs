/*
 * Drives several root-level jobs of the running site and checks each against the answer it sends
 * and, where needed, the branch database. The jobs are SignalR chat between two raw connections,
 * the image attachment handler, a refused log-in and its log row, the version number, the
 * applicants' terms page and a transfer of machine punches. The chat test speaks the SignalR
 * protocol by hand: Negotiate gets a connection token, Connect opens a server-sent events stream
 * and waits for its start message, Invoke posts hub calls, and ReadUntil reads the stream line by
 * line under a timeout. The other tests log in, read the anti-forgery token and post forms with
 * Post; Scalar reads one number from the database.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using static Database.Tests.LogInThroughSiteTests;

namespace Database.Tests
{
    /// <summary>
    /// The root's chat hub, image handler, log-in refusal, version, applicants' terms and fingerprint machine
    /// transfer, through the site started by scripts/start-web.sh.
    /// </summary>
    public class RootJobsThroughSiteTests
    {
        private const string Site = "http://127.0.0.1:8080";
        private const string BranchDatabase = "Data Source=127.0.0.1,1433;Initial Catalog=ERP_Branch;User ID=sa;Password=x";
        /// <summary>
        /// The connectionData value every SignalR request carries to name the hub, already escaped
        /// for a query string.
        /// </summary>
        private static readonly string ChatHub = Uri.EscapeDataString("[{\"name\":\"chathub\"}]");

        [Fact]
        public async Task A_chat_message_sent_by_one_client_reaches_the_stream_of_a_client_in_the_room()
        {
            // two streams stay open while the hub is called
            ServicePointManager.FindServicePoint(new Uri(Site)).ConnectionLimit = 10;
            // No cookie container and no log-in here: both hub connections are made only with the
            // tokens that negotiate returns.
            using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) })
            {
                // Each negotiate gives its own connection token, so sender and receiver are two
                // separate hub clients sharing one HttpClient.
                string sender = await Negotiate(client), receiver = await Negotiate(client);
                var senderStream = await Connect(client, sender);
                var receiverStream = await Connect(client, receiver);
                // Only the receiver joins room 33, so the message must reach it through the room
                // rather than being sent back to the sender.
                await Invoke(client, receiver, "JoinRoom", "[33]");
                var text = "hello " + Guid.NewGuid().ToString("N");

                // Arguments go as a JSON array in the hub method's order; the text carries a fresh
                // GUID so that a message left over from an earlier run cannot pass the check.
                await Invoke(client, sender, "SendMessage", "[33, 2, 1, \"" + text + "\", \"{}\"]");

                var received = await ReadUntil(receiverStream, "receiveMessage");
                Assert.Contains("\"ChatHub\"", received);
                Assert.Contains(text, received);
                senderStream.Dispose();
                receiverStream.Dispose();
            }
        }

        [Fact]
        public async Task The_image_handler_answers_a_stored_image_and_the_placeholder_for_a_missing_one()
        {
            // the branch's archive folder (~/_DC/<branch folder>/Archive), an employee's folder under it
            var folder = Path.Combine(SiteRoot(), "_DC", "Main", "Archive", "RootJobsTest", "0000007");
            // The handler is asked for code=7 while the folder is named 0000007, so it must pad
            // the code to seven digits to find the file.
            Directory.CreateDirectory(folder);
            // Plain text under a png name is enough, because the handler's answer is compared as a
            // string and is never decoded as an image.
            File.WriteAllText(Path.Combine(folder, "photo.png"), "stored image");
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                await LogIn(client);
                var stored = await client.GetStringAsync(Site + "/Handlers/ImageAttachment.ashx?folderName=RootJobsTest&code=7&filePath=photo.png");
                // Read as bytes, because the placeholder is an image file and is compared byte for
                // byte with the site's imageThumb.png.
                var missing = await client.GetByteArrayAsync(Site + "/Handlers/ImageAttachment.ashx?folderName=RootJobsTest&code=7&filePath=none.png");

                Assert.Equal("stored image", stored);
                Assert.Equal(File.ReadAllBytes(Path.Combine(SiteRoot(), "Content", "Images", "imageThumb.png")), missing);
            }
            // Deletes RootJobsTest together with everything under it, which is the parent of the
            // employee folder.
            Directory.Delete(Path.GetDirectoryName(folder), true);
        }

        [Fact]
        public async Task An_unknown_user_name_is_refused_as_invalid_credentials_and_logged()
        {
            // A random suffix keeps the name unknown to the site and lets the log count below
            // expect exactly one row from this run.
            var userName = "unknown" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                // as the log-in page does: the name typed is looked up, then the form is posted
                var token = Token(await client.GetStringAsync(Site + "/Login"));
                // The lookup's answer is not checked; the call only repeats the step the page
                // takes before posting the form.
                await Post(client, "/Login/GetNameByUserName", token, Field("username", userName), Field("branchId", "1"));
                var answer = await Post(client, "/Login", token, Field("UserName", userName), Field("Password", "x"), Field("SelectedBranchId", "1"));

                Assert.Contains("Invalid user name or password.", answer);
                // The user name is bound as parameter @p rather than pasted into the SQL.
                Assert.Equal(1, Scalar("SELECT COUNT(*) FROM [dbo].[SecurityLoginLog] WHERE [UserName] = @p AND [LoginType] = 'Invalid Log In'", userName));
            }
        }

        [Fact]
        public async Task The_version_is_the_number_of_the_last_database_update()
        {
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                await LogIn(client);
                var token = Token(await client.GetStringAsync(Site + "/Home/MyProfile"));
                var version = await (await client.PostAsync(Site + "/Home/GetVersion", new FormUrlEncodedContent(new[]
                {
                    Field("__RequestVerificationToken", token)
                }))).Content.ReadAsStringAsync();

                // The version comes back as a JSON string, so the number from the database is
                // wrapped in double quotes before comparing; null means Scalar adds no parameter.
                Assert.Equal("\"" + Scalar("SELECT MAX([UpdateNumber]) FROM [dbo].[ConfigurationUpdate]", null) + "\"", version);
            }
        }

        [Fact]
        public async Task An_applicant_without_a_branch_opens_the_terms_page()
        {
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                // No log-in, and a fresh cookie container: the page is opened as a visitor with no
                // branch.
                var terms = await client.GetAsync(Site + "/ForeignerLogin/TermsAndConditions");

                Assert.Equal(HttpStatusCode.OK, terms.StatusCode);
                Assert.Contains("isApproveTermsAndConditions", await terms.Content.ReadAsStringAsync());
            }
        }

        [Fact]
        public async Task A_machine_transfer_moves_the_machines_punches_into_the_attendance_data_and_lists_them()
        {
            // A random code from 100000 upward makes a clash with existing punches unlikely, which
            // lets the count below expect a single row.
            int employeeCode = new Random().Next(100000, int.MaxValue);
            // the punches the fingerprint machine stand-in holds (Web.config: FingerprintMachineStandIn:PunchesFile)
            var punches = Path.Combine(SiteRoot(), "_DC", "MachinePunches.txt");
            // One line in the form code,yyyy-MM-dd HH:mm:ss dated today, because the action under
            // test transfers today's punches.
            File.WriteAllText(punches, employeeCode + "," + DateTime.Today.ToString("yyyy-MM-dd") + " 08:05:00\n");
            try
            {
                using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
                {
                    await LogIn(client);
                    var token = Token(await client.GetStringAsync(Site + "/Home/MyProfile"));
                    // Contact, transfer and read run in this order: the machine is reached first,
                    // then today's punches are moved, then the attendance data is listed.
                    var contact = await Post(client, "/Attendance/MachineTransaction/MachineContact", token, Field("machineCode", "1"), Field("password", "1234"));
                    var transfer = await Post(client, "/Attendance/MachineTransaction/ProcessTransferMachineTransactionToday", token, Field("machineCode", "1"));
                    var list = await Post(client, "/Attendance/MachineTransaction/GetTimeCheckInOutPureData_Read", token, Field("page", "1"), Field("pageSize", "1000"));

                    Assert.Contains("\"result\":true", contact);
                    // The transfer's answer is checked only for the name of the read action it
                    // refers to.
                    Assert.Contains("GetTimeCheckInOutPureData_Read", transfer);
                    Assert.Contains("\"EmployeeCode\":" + employeeCode + ",", list);
                    // Exactly one row for the random code must exist, and it must have no AddBy
                    // value.
                    Assert.Equal(1, Scalar("SELECT COUNT(*) FROM [dbo].[TimeCheckInOut] WHERE [EmployeeCode] = @p AND [AddBy] IS NULL", employeeCode));
                }
            }
            finally
            {
                File.Delete(punches);
            }
        }

        private static async Task<string> Negotiate(HttpClient client)
        {
            // The token is taken from the negotiate JSON and escaped, because it goes into the
            // query string of every later request.
            var answer = await client.GetStringAsync(Site + "/signalr/negotiate?clientProtocol=1.5&connectionData=" + ChatHub);
            return Uri.EscapeDataString(Regex.Match(answer, "\"ConnectionToken\":\"([^\"]*)\"").Groups[1].Value);
        }

        private static async Task<StreamReader> Connect(HttpClient client, string connectionToken)
        {
            var response = await client.GetAsync(Site + "/signalr/connect?transport=serverSentEvents&clientProtocol=1.5&connectionToken="
                                                 + connectionToken + "&connectionData=" + ChatHub, HttpCompletionOption.ResponseHeadersRead);
            // ResponseHeadersRead lets the call return while the event stream stays open, and the
            // reader then takes the stream line by line.
            var stream = new StreamReader(await response.Content.ReadAsStreamAsync());
            // Waiting for the line carrying "S":1 makes sure the connection has started before any
            // hub call is sent on it.
            await ReadUntil(stream, "\"S\":1");
            return stream;
        }

        private static async Task Invoke(HttpClient client, string connectionToken, string method, string arguments)
        {
            var answer = await (await client.PostAsync(Site + "/signalr/send?transport=serverSentEvents&clientProtocol=1.5&connectionToken="
                                                       + connectionToken + "&connectionData=" + ChatHub, new FormUrlEncodedContent(new[]
            {
                Field("data", "{\"H\":\"chathub\",\"M\":\"" + method + "\",\"A\":" + arguments + ",\"I\":0}")
            }))).Content.ReadAsStringAsync();
            // A hub error comes back with an E member, so its presence fails the test at the call
            // that caused it.
            Assert.DoesNotContain("\"E\":", answer);
        }

        private static async Task<string> ReadUntil(StreamReader stream, string text)
        {
            // One 20-second budget covers the whole search, not each line.
            using (var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(20)))
            {
                string line;
                do
                {
                    var read = stream.ReadLineAsync();
                    // Task.Delay(-1, token) never ends by itself and only completes, as cancelled,
                    // when the timeout fires; WhenAny then returns it instead of the read.
                    if (await Task.WhenAny(read, Task.Delay(-1, timeout.Token)) != read)
                        throw new TimeoutException("The stream gave no line with " + text);
                    // ReadLineAsync gives null at the end of the stream, and throwing then stops
                    // the loop from spinning on a closed stream.
                    line = read.Result ?? throw new EndOfStreamException();
                } while (!line.Contains(text));
                return line;
            }
        }

        private static async Task<string> Post(HttpClient client, string path, string token, params KeyValuePair<string, string>[] fields)
        {
            // The token is added after the caller's fields.
            var all = new List<KeyValuePair<string, string>>(fields) { Field("__RequestVerificationToken", token) };
            return await (await client.PostAsync(Site + path, new FormUrlEncodedContent(all))).Content.ReadAsStringAsync();
        }

        private static string Token(string page)
            => Regex.Match(page, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;

        private static int Scalar(string sql, object parameter)
        {
            using (var db = new SqlConnection(BranchDatabase))
            using (var command = new SqlCommand(sql, db))
            {
                if (parameter != null)
                    command.Parameters.AddWithValue("@p", parameter);
                db.Open();
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }
    }
}
