/*
 * Tests of the signature, mail, smart-request, appraisal and dashboard screens, and the helpers
 * other test classes import with "using static". Session logs a user in and returns the client
 * with the token of its logged-in layout. Post and PostJson send that token with form fields or a
 * JSON body. MailsSince reads the .eml files the site writes to a folder next to the test
 * binaries. Each test saves data under a unique Guid-based name or a random past day, then finds
 * its own row by that value.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;
using static Database.Tests.LogInThroughSiteTests;

namespace Database.Tests
{
    /// <summary>
    /// Tried through the running site as a new user would: the manager signs an overtime request, an approved
    /// finger-print request mails the employee, the smart request's "Direct in" is a check-in, a forgotten password
    /// mails its code, an evaluation type's two periods are saved and listed, the curves grid lists the curves, a form
    /// opened after an await shows its dates day-first, and the general dashboard lists its charts with the payroll months.
    /// </summary>
    public class SlipsThroughSiteTests
    {
        /// <summary>
        /// Base address for every request made through the helpers.
        /// </summary>
        private const string Site = "http://127.0.0.1:8080";
        /// <summary>
        /// Resolved from the test binary's base folder, three levels up and then into .run/mail,
        /// where MailsSince looks for *.eml files.
        /// </summary>
        private static readonly string MailFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.run/mail");

        [Fact]
        public async Task The_manager_approves_an_overtime_request_and_the_employee_sees_it_approved()
        {
            var admin = await Session("admin");
            // Random.Next(30, 3000) gives 30 to 2999 days back, so runs are unlikely to share the
            // day the manager's row is picked by.
            var day = DateTime.Today.AddDays(-new Random().Next(30, 3000)).ToString("yyyy-MM-dd");
            Assert.Contains("\"IsSuccess\":true", await Post(admin, "/WorkFlow/OverTimeRequest/Save", "EmployeeId", "1", "RecordAddBy", "1", "RequestDate", day,
                "RequestDateHijri", "1448/01/01", "TimeFrom", "17:00", "TimeTo", "19:00", "HoursCount", "2", "OvertimeTypeCode", "1", "TrackCode", "3"));

            var manager = await Session("manager");
            // JObject.Parse turns date strings into DateTime by default, so the cast works and the
            // row is matched on its day alone.
            var row = (JObject)JObject.Parse(await Post(manager, "/WorkFlow/OverTimeRequestSignature/OverTimeRequest_Read", "isSearch", "true",
                "DeptPending", "true"))["Data"].First(r => ((DateTime)r["RequestDate"]).ToString("yyyy-MM-dd") == day);
            // The signature save takes a list; it gets one item with the signature id, the request
            // id and Approved 1.
            var signed = await PostJson(manager, "/WorkFlow/OverTimeRequestSignature/Save", new JObject { ["lstRequestSignatureModel"] = new JArray(new JObject
            {
                ["OverTimeRequestSignatureId"] = row["OverTimeRequestSignatureId"], ["OverTimeRequestId"] = row["OverTimeRequestId"], ["Approved"] = 1
            }) });
            // All three department filters are on, so the request is listed whatever approval it
            // now has.
            var list = JObject.Parse(await Post(admin, "/WorkFlow/OverTimeRequest/OverTimeRequest_Read", "DeptPending", "true", "DeptAccepted", "true", "DeptRefused", "true"));

            Assert.Contains("\"status\":true", signed);
            // Single also fails the test if the request is listed twice or not at all.
            Assert.Equal(1, (int)list["Data"].Single(r => (long)r["OverTimeRequestId"] == (long)row["OverTimeRequestId"])["DepartmentApproval"]);
        }

        [Fact]
        public async Task An_approved_finger_print_request_mails_the_employee()
        {
            var admin = await Session("admin");
            var day = DateTime.Today.AddDays(-new Random().Next(30, 3000)).ToString("yyyy-MM-dd");
            Assert.Contains("\"Result\":true", await Post(admin, "/WorkFlow/FingerPrintRequest/Save", "EmployeeId", "1", "RequestDate", day,
                "RequestDateHijri", "1448/01/01", "RequestTime", "08:05:00", "FingerPrintTypeCode", "1", "TrackCode", "5"));
            var manager = await Session("manager");
            var row = JObject.Parse(await Post(manager, "/WorkFlow/FingerPrintRequestSignature/FingerPrintRequest_Read", "isSearch", "true",
                "DeptPending", "true", "SignaturePending", "true"))["Data"].First(r => ((DateTime)r["RequestDate"]).ToString("yyyy-MM-dd") == day);
            // Taken before the signing post, so the mail it causes has a later write time; the
            // extra second widens the window.
            var since = DateTime.Now.AddSeconds(-1);

            var signed = await PostJson(manager, "/WorkFlow/FingerPrintRequestSignature/Save", new JObject { ["lstRequestSignatureModel"] = new JArray(new JObject
            {
                ["FingerPrintRequestSignatureId"] = row["FingerPrintRequestSignatureId"], ["FingerPrintRequestId"] = row["FingerPrintRequestId"], ["Approved"] = 1
            }) });

            Assert.Contains("\"Key\":true", signed);
            // Passes if any mail written since then has both this recipient line and this subject.
            Assert.Contains(await MailsSince(since, 10), m => m.Contains("To: \"Administrator\" <admin@erp.localhost>") && m.Contains("Subject: Finger Print Request Employee Approval"));
        }

        [Fact]
        public async Task The_smart_request_records_direct_in_as_a_check_in()
        {
            var admin = await Session("admin");
            // The step's Choices hold the selectable answers; the "Direct in" one is found by its
            // text so its value need not be fixed here.
            var step = JObject.Parse(await Post(admin, "/WorkFlow/SmartRequest/SelectChoice", "choiceId", "5", "choiceValue", "5"));
            var directIn = (string)step["Choices"].Single(c => (string)c["Text"] == "Direct in")["Value"];
            // Each answer goes with the PropertyName of the step before it, so every value fills
            // the property the site just asked for.
            foreach (var answer in new[] { directIn, "1" })
            {
                step = JObject.Parse(await Post(admin, "/WorkFlow/SmartRequest/SelectChoice", "choiceId", answer, "choiceValue", answer,
                    "requestType", "5", "propertyName", (string)step["PropertyName"]));
            }
            step = JObject.Parse(await Post(admin, "/WorkFlow/SmartRequest/SendMessage", "message", "2026-12-14", "requestType", "5", "propertyName", (string)step["PropertyName"]));
            // The site may or may not ask for a file at this point; if it does, a file name is
            // sent so the dialogue moves on to the time.
            if ((string)step["PropertyName"] == "FileName")
            {
                step = JObject.Parse(await Post(admin, "/WorkFlow/SmartRequest/SendMessage", "filesName[0]", "punch.pdf", "requestType", "5", "propertyName", "FileName"));
            }
            // Random.Next(10, 59) gives 10 to 58, so the time runs from "06:10" to "06:58" and
            // always has two minute digits.
            var time = "06:" + new Random().Next(10, 59);
            var saved = await Post(admin, "/WorkFlow/SmartRequest/SendMessage", "message", time, "requestType", "5", "propertyName", (string)step["PropertyName"]);

            using (var client = new HttpClient())
            {
                // The last row whose RequestTime starts with this time is the one just saved; a
                // Direction of 0 is taken as the check-in.
                var kept = JArray.Parse(await client.GetStringAsync("http://127.0.0.1:8095/30/FingerPrintRequest")).Last(r => ((string)r["RequestTime"]).StartsWith(time));
                Assert.Contains("\"Success\":true", saved);
                Assert.Equal(0, (int)kept["Direction"]);
            }
        }

        [Fact]
        public async Task A_forgotten_password_mails_its_code()
        {
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                var page = await client.GetStringAsync(Site + "/Login/ForgotPassword");
                var token = Regex.Match(page, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;
                // Taken before the post, so only mails written after it are read back.
                var since = DateTime.Now.AddSeconds(-1);

                var answer = await (await client.PostAsync(Site + "/Login/ForgotPassword", new FormUrlEncodedContent(new[]
                {
                    Field("__RequestVerificationToken", token), Field("username", "admin"), Field("email", "admin@erp.localhost"), Field("branchId", "1")
                }))).Content.ReadAsStringAsync();

                Assert.Contains("\"Item1\":true", answer);
                // The mail must hold a numeric verification code; its value is not checked.
                Assert.Contains(await MailsSince(since, 5), m => m.Contains("To: \"admin\" <admin@erp.localhost>") && Regex.IsMatch(m, "verification code is \\d+"));
            }
        }

        [Fact]
        public async Task Two_evaluation_periods_are_saved_and_listed()
        {
            var admin = await Session("admin");
            var name = "Half-year " + Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.Contains("\"status\":true", await Post(admin, "/Appraisal/EvaluationType/Save", "Name", name, "Arabic_Name", name, "EvaluationYear", "2026",
                "IsRepeated", "true", "RepeatedEachMonth", "6", "IsAllEmployees", "true", "CreationDateHijri", "1448/01/01", "CreatedBy", "1"));
            // The new type's code is found by its unique name among up to 1000 listed types.
            var type = (string)JObject.Parse(await Post(admin, "/Appraisal/EvaluationType/EvaluationType_Read", "pageSize", "1000"))["Data"]
                .Single(t => (string)t["Name"] == name)["EvaluationTypeCode"];

            // Two six-month periods of the same type: months 1 to 6, then 7 to 12, all in 2026.
            var first = await Post(admin, "/Appraisal/EvaluationPeriod/Save", Period(type, "2026-01-01", "2026-06-30", 1));
            var second = await Post(admin, "/Appraisal/EvaluationPeriod/Save", Period(type, "2026-07-01", "2026-12-31", 7));
            var listed = await Post(admin, "/Appraisal/EvaluationPeriod/EvaluationPeriod_Read", "evaluationTypeCode", type);

            Assert.Contains("\"IsSucceed\":true", first);
            Assert.Contains("\"IsSucceed\":true", second);
            // The list shows each period as "From <from> To <to>", in the same format the dates
            // were posted in.
            Assert.Contains("From 2026-01-01 To 2026-06-30", listed);
            Assert.Contains("From 2026-07-01 To 2026-12-31", listed);
        }

        [Fact]
        public async Task A_period_running_into_the_next_year_is_saved()
        {
            var admin = await Session("admin");
            var name = "Cross-year " + Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.Contains("\"status\":true", await Post(admin, "/Appraisal/EvaluationType/Save", "Name", name, "Arabic_Name", name, "EvaluationYear", "2026",
                "IsRepeated", "true", "RepeatedEachMonth", "6", "IsAllEmployees", "true", "CreationDateHijri", "1448/01/01", "CreatedBy", "1"));
            var type = (string)JObject.Parse(await Post(admin, "/Appraisal/EvaluationType/EvaluationType_Read", "pageSize", "1000"))["Data"]
                .Single(t => (string)t["Name"] == name)["EvaluationTypeCode"];

            // ((9 + i) % 12 + 1) gives months 10, 11, 12, 1, 2, 3 for i = 0 to 5, and the year
            // switches from 2026 to 2027 at i = 3.
            var saved = await Post(admin, "/Appraisal/EvaluationPeriod/Save", new[] { "EvaluationTypeCode", type, "PeriodFromDate", "2026-10-01", "PeriodToDate", "2027-03-31",
                "PeriodFromDateHijri", "1448/04/09", "PeriodToDateHijri", "1448/10/13" }
                .Concat(Enumerable.Range(0, 6).SelectMany(i => new[] { $"EvaluationPeriodMonths[{i}].Month", ((9 + i) % 12 + 1).ToString(), $"EvaluationPeriodMonths[{i}].Year", i < 3 ? "2026" : "2027" }))
                .ToArray());

            Assert.Contains("\"IsSucceed\":true", saved);
        }

        [Fact]
        public async Task The_element_employees_read_answers_for_positions_chosen_without_sections()
        {
            var admin = await Session("admin");
            // Posted directly with the session's token, without Post's extra page field, giving
            // positions and no sections; only the status is checked.
            var answer = await admin.Client.PostAsync(Site + "/Appraisal/AppraisalElementApi/AppraisalElementEmployees_Read", new FormUrlEncodedContent(new[]
            {
                Field("__RequestVerificationToken", admin.Token), Field("appraisalElementCode", "1"), Field("lstPositions[0].PositionCode", "1")
            }));

            Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
        }

        [Fact]
        public async Task The_curves_grid_lists_curves_saved_with_their_levels()
        {
            var admin = await Session("admin");
            var tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            // Two levels split 0–50 and 50–100, each tagged so the read below returns only these
            // two.
            await Post(admin, "/Appraisal/Curvelevel/Save", "Name", "Low " + tag, "Arabic_Name", "Low " + tag, "Symbol", "L", "Color", "#fff",
                "MinValuePercentage", "0", "MaxValuePercentage", "50", "MaxEmployeePercentage", "50");
            await Post(admin, "/Appraisal/Curvelevel/Save", "Name", "High " + tag, "Arabic_Name", "High " + tag, "Symbol", "H", "Color", "#fff",
                "MinValuePercentage", "50", "MaxValuePercentage", "100", "MaxEmployeePercentage", "50");
            // Their codes are kept in the order the read lists them, and both curves use the two
            // codes.
            var levels = JObject.Parse(await Post(admin, "/Appraisal/Curvelevel/Curvelevel_Read", "pageSize", "1000"))["Data"]
                .Where(l => ((string)l["Name"]).EndsWith(tag)).Select(l => (string)l["AppraisallevelCode"]).ToArray();
            foreach (var curve in new[] { "Curve A " + tag, "Curve B " + tag })
            {
                Assert.Contains("\"success\":true", await Post(admin, "/Appraisal/CurveType/Save", "Name", curve, "Arabic_Name", curve, "EmployeeDepartmentCount", "5",
                    "Curvedlevels[0].AppraisallevelCode", levels[0], "Curvedlevels[1].AppraisallevelCode", levels[1]));
            }

            // The grid must list both curves saved with those levels.
            var grid = await Post(admin, "/Appraisal/CurveType/CurveType_Read", "pageSize", "1000");

            Assert.Contains("Curve A " + tag, grid);
            Assert.Contains("Curve B " + tag, grid);
        }

        [Fact]
        public async Task A_form_opened_after_an_await_shows_its_dates_day_first_each_time()
        {
            var admin = await Session("admin");
            // Repeated 20 times because the date format has to hold on every load, not just once.
            for (var i = 0; i < 20; i++)
            {
                // the form's Save GET awaits the organisation groups before it renders its audit stamp
                var form = await admin.Client.GetStringAsync(Site + "/BasicData/OrganizationStructure/Save?parentId=0");
                // Reads the value of the audit creation-date input that the form renders.
                var created = Regex.Match(form, "name=\"Audit.CreationDate\" type=\"datetime\" value=\"([^\"]*)\"").Groups[1].Value;

                // ParseExact throws unless the value has a two-digit day first, then the month, a
                // four-digit year and a 12-hour time with AM/PM. The date part must be today.
                Assert.Equal(DateTime.Today, DateTime.ParseExact(created, "dd/MM/yyyy h:mm:ss tt", System.Globalization.CultureInfo.InvariantCulture).Date);
            }
        }

        [Fact]
        public async Task The_net_salary_per_month_lists_the_seeded_payroll_months_with_their_sums()
        {
            var admin = await Session("admin");
            var chart = await admin.Client.GetStringAsync(Site + "/GeneralDashboard/GetNetSalaryPerMonth?chartCode=8&year=2026&month=12");

            // Each month row must read 25900 followed by a dot and any number of zeros, such as
            // "25900.00"; a bare "25900" would not match.
            Assert.Matches("<td>2026-11</td>\\s*<td>25900\\.0*</td>", chart);
            Assert.Matches("<td>2026-12</td>\\s*<td>25900\\.0*</td>", chart);
        }

        [Fact]
        public async Task The_general_dashboard_lists_its_charts_and_the_salaries_by_location_chart_gives_the_locations()
        {
            var admin = await Session("admin");
            var dashboard = await admin.Client.GetStringAsync(Site + "/GeneralDashboard/Index");
            // The href is HTML-decoded so that an encoded '&' in it becomes a real one before the
            // link is requested.
            var link = WebUtility.HtmlDecode(Regex.Match(dashboard, "<a href=\"([^\"]*)\">Salaries by location</a>").Groups[1].Value);

            // Exactly 10 chart links of the form /GeneralDashboard/Get<name>?chartCode=<n> must be
            // listed.
            Assert.Equal(10, Regex.Matches(dashboard, "<li><a href=\"/GeneralDashboard/Get\\w+\\?chartCode=\\d+\">").Count);
            // The link already carries a query, so year and month are added with '&'. The Main
            // location must show the two sums in this order.
            Assert.Matches("<td>Main</td>\\s*<td>25900\\.0*</td>\\s*<td>30000\\.0*</td>", await admin.Client.GetStringAsync(Site + link + "&year=2026&month=12"));
        }

        /// <summary>
        /// Builds the pairs for Post: the type, the two dates, fixed Hijri dates, and six
        /// Month/Year pairs indexed [0] to [5] as list fields. With firstMonth 7 the months are 7
        /// to 12, all in 2026.
        /// </summary>
        private static string[] Period(string type, string from, string to, int firstMonth)
        {
            return new[] { "EvaluationTypeCode", type, "PeriodFromDate", from, "PeriodToDate", to, "PeriodFromDateHijri", "1448/01/01", "PeriodToDateHijri", "1448/06/01" }
                .Concat(Enumerable.Range(0, 6).SelectMany(i => new[] { $"EvaluationPeriodMonths[{i}].Month", (firstMonth + i).ToString(), $"EvaluationPeriodMonths[{i}].Year", "2026" }))
                .ToArray();
        }

        /// <summary>
        /// A logged-in client, with its cookies, and the anti-forgery token of its layout. The
        /// helpers send that token with every post.
        /// </summary>
        internal sealed class SiteSession
        {
            public HttpClient Client;
            public string Token;
        }

        /// <summary>
        /// Loads the log-in page for its token, posts the user name with branch 1, then logs in. It
        /// then loads the layout, because the token sent with later posts is the one issued after
        /// log-in, not the log-in page's.
        /// </summary>
        internal static async Task<SiteSession> Session(string user)
        {
            var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
            var page = await client.GetStringAsync(Site + "/Login");
            var token = Regex.Match(page, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;
            await client.PostAsync(Site + "/Login/GetNameByUserName", new FormUrlEncodedContent(new[] { Field("__RequestVerificationToken", token), Field("username", user), Field("branchId", "1") }));
            await client.PostAsync(Site + "/Login", new FormUrlEncodedContent(new[]
            {
                Field("__RequestVerificationToken", token), Field("UserName", user), Field("Password", "Admin@123"), Field("SelectedBranchId", "1")
            }));
            var layout = await client.GetStringAsync(Site + "/Home/MyProfile");
            // Added only after the layout GET, so the header goes on the requests made after
            // Session returns.
            client.DefaultRequestHeaders.Add("X-Requested-With", "XMLHttpRequest"); // the screens' scripts post as ajax
            return new SiteSession { Client = client, Token = Regex.Match(layout, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value };
        }

        /// <summary>
        /// Fields come as name, value, name, value. ("a", "1", "b", "2") gives a=1 and b=2,
        /// followed by the token and page=1. An odd last element is dropped by the halving.
        /// </summary>
        internal static async Task<string> Post(SiteSession session, string path, params string[] fields)
        {
            var pairs = Enumerable.Range(0, fields.Length / 2).Select(i => Field(fields[2 * i], fields[2 * i + 1]))
                .Concat(new[] { Field("__RequestVerificationToken", session.Token), Field("page", "1") });
            return await (await session.Client.PostAsync(Site + path, new FormUrlEncodedContent(pairs))).Content.ReadAsStringAsync();
        }

        // a signature screen posts its rows as JSON; the token goes in the parameter the anti-forgery filter reads
        private static async Task<string> PostJson(SiteSession session, string path, JObject body)
        {
            var content = new StringContent(body.ToString(), Encoding.UTF8, "application/json");
            // The token is escaped so it arrives as one whole query value.
            return await (await session.Client.PostAsync(Site + path + "?ParamVerificationToken=" + Uri.EscapeDataString(session.Token), content)).Content.ReadAsStringAsync();
        }

        // the mails written since the given time, waiting up to the given seconds for the site's mail threads
        private static async Task<string[]> MailsSince(DateTime since, int seconds)
        {
            // Starts empty so the loop makes at least one read.
            string[] mails = new string[0];
            // Polls once a second, at most `seconds` times, and stops as soon as any mail is
            // found.
            for (var i = 0; i < seconds && mails.Length == 0; i++)
            {
                await Task.Delay(1000);
                mails = new DirectoryInfo(MailFolder).GetFiles("*.eml").Where(f => f.LastWriteTime >= since).Select(f => File.ReadAllText(f.FullName)).ToArray();
            }
            // After the first mail shows up, or after the polling ends, it waits two more seconds
            // so mails written just after the first are also read. With 10 seconds this takes at
            // most about 12 seconds.
            await Task.Delay(2000);
            // The final read is what gets returned. If no mail came, it is empty and the caller's
            // Assert.Contains fails.
            return new DirectoryInfo(MailFolder).GetFiles("*.eml").Where(f => f.LastWriteTime >= since).Select(f => File.ReadAllText(f.FullName)).ToArray();
        }
    }
}
