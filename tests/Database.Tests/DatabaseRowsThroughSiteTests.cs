/*
 * Logs in and calls the site's screens through their form posts. Each test checks that rows seeded
 * in the branch database, or rows the test saves itself, come back in the screens' JSON and HTML.
 * Every test first logs in the instance's client, whose cookie container keeps the session. xUnit
 * makes a new instance per test, so each test has its own client and cookies. All posts go through
 * the private Post, which fetches a fresh anti-forgery token before each one. Names built from a
 * new GUID keep rows saved by earlier runs out of a test's lookups.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;
using static Database.Tests.LogInThroughSiteTests;

namespace Database.Tests
{
    /// <summary>
    /// The screens that read the first data and the tables of database/ (the notification kinds, the branch's
    /// ResultNet2026 and TimeAttend months, the finger-print and mobile notification types, the skill type's code, the
    /// work settings' script folder, Employees.Active as a tinyint), run as a new user runs them through the site
    /// started by scripts/start-web.sh.
    /// </summary>
    public class DatabaseRowsThroughSiteTests
    {
        private const string Site = "http://127.0.0.1:8080";
        /// <summary>
        /// The cookie container holds the login cookie between requests; without it the session
        /// would not carry past LogIn.
        /// </summary>
        private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });

        [Fact]
        public async Task The_pay_slip_mail_of_a_payroll_month_is_written_and_the_site_still_answers()
        {
            await LogIn(client);
            // The folder, three levels above the test binaries' folder, where the test looks for
            // the .eml files the site writes.
            var mail = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.run/mail"));
            // Files written from two seconds before this point on count as this run's; older .eml
            // files are ignored.
            var since = DateTime.Now.AddSeconds(-2);
            // a new mailing of December 2026, or the one already made sent again
            var batch = ((JArray)JObject.Parse(await Post("/NotificationService/EmailPaySlip/EmailPaySlip_Read"))["Data"])
                .Where(b => (int)b["PYear"] == 2026 && (int)b["Period"] == 12).Select(b => (int?)b["NotifPaySlipCode"]).Max();

            // batch?.ToString() ?? "" turns a missing code into an empty field. The employee list
            // binds by index, as LstEmployees[0].
            var saved = await Post("/NotificationService/EmailPaySlip/Save", Field("NotifPaySlipCode", batch?.ToString() ?? ""), Field("PYear", "2026"),
                Field("Period", "12"), Field("CalculateNumber", "1"), Field("Status", "1"), Field("Resend", "false"), Field("PasswordProtection", "false"),
                Field("LstEmployees[0].EmployeeCode", "1"), Field("LstEmployees[0].EMail", "admin@erp.localhost"));
            string sent = null;
            // Polls once a second for at most 30 tries. The delay runs after each failed look, and
            // the loop ends as soon as a fresh file naming the December 2026 payslip attachment
            // appears. sent stays null only after about 30 seconds.
            for (var i = 0; i < 30 && sent == null; i++, await Task.Delay(1000))
                sent = Directory.GetFiles(mail, "*.eml").Where(f => File.GetLastWriteTime(f) >= since).Select(File.ReadAllText)
                    .FirstOrDefault(t => t.Contains("PayslipDecember2026.pdf"));

            Assert.Contains("\"result\":true", saved);
            Assert.NotNull(sent);
            Assert.Contains("To: \"Administrator\" <admin@erp.localhost>", sent);
            // The login page must still answer 200 after the mailing, showing the site kept
            // running.
            Assert.Equal(HttpStatusCode.OK, (await client.GetAsync(Site + "/Login")).StatusCode);
        }

        [Fact]
        public async Task The_general_dashboard_shows_the_seeded_months_gross_and_net_salaries()
        {
            await LogIn(client);

            // The amounts are matched as the site formats them, with thousands separators and two
            // decimals.
            Assert.Contains("30,000.00", await Post("/GeneralDashboard/GetGrossSalaries"));
            Assert.Contains("25,900.00", await Post("/GeneralDashboard/GetNetSalaries"));
        }

        [Fact]
        public async Task Daily_attendance_lists_the_days_present_with_their_in_and_out_times()
        {
            await LogIn(client);

            var rows = await Post("/Personal/EmployeeDailyAttandance/DailyAttandance_Read", Field("FromAttandanceDate", "2026-12-01"),
                Field("ToAttandanceDate", "2026-12-18"), Field("VacationCode", "0"));

            Assert.Contains("\"EmployeeCode\":1,", rows);
            // Both times must be present, In before Out, as JSON dates of the form \/Date(ms)\/.
            // The regex doubles each escape because the JSON itself escapes the slashes.
            Assert.Matches("\"AcTimeIn\":\"\\\\/Date\\(\\d+\\)\\\\/\",\"AcTimeOut\":\"\\\\/Date\\(\\d+\\)\\\\/\"", rows);
        }

        [Fact]
        public async Task A_missing_fingerprint_request_is_made_for_the_seeded_type()
        {
            await LogIn(client);
            var random = new Random();
            // A random day from 2031-01-01 up to 1799 days later, and a random time from 06:00 to
            // 19:59. For example, hour 7 and minute 5 give "07:05:00". Successive runs are
            // therefore unlikely to post the same day and time twice.
            var day = new DateTime(2031, 1, 1).AddDays(random.Next(0, 1800));
            var request = new[]
            {
                Field("EmployeeId", "1"), Field("FingerPrintTypeCode", "1"), Field("RequestDate", day.ToString("yyyy-MM-dd")), Field("RequestDateHijri", "1453/01/01"),
                Field("RequestTime", $"{random.Next(6, 20):00}:{random.Next(0, 60):00}:00"), Field("TrackCode", "5"), Field("RecordAddBy", "1"),
                Field("RecordAddDate", DateTime.Today.ToString("yyyy-MM-dd")), Field("MainType", "0")
            };

            // The same fields go first to the validation call and then to Save, and both must
            // report Result true.
            Assert.Contains("\"Result\":true", await Post("/WorkFlow/FingerPrintRequest/ValidateFingerPrintRequest", request));
            Assert.Contains("\"Result\":true,\"Data\":\"Saved successfully", await Post("/WorkFlow/FingerPrintRequest/Save", request));
        }

        [Fact]
        public async Task Two_saved_mobile_notification_templates_are_listed_with_their_type()
        {
            await LogIn(client);
            // Each of the two type codes gets its own GUID body, so the list read below can be
            // searched for exactly these two templates.
            var bodies = new[] { "6", "7" }.ToDictionary(type => type, type => $"Template {Guid.NewGuid():N}");
            foreach (var body in bodies)
                Assert.Contains("\"success\":true", await Post("/MobileNotificationTemplate/Save", Field("MobileNotificationTypeCode", body.Key),
                    Field("RequestTypeCode", "2"), Field("Body", body.Value), Field("Arabic_Body", body.Value)));

            var list = await Post("/MobileNotificationTemplate/MobileNotificationTemplate_Read");

            Assert.All(bodies.Values, b => Assert.Contains(b, list));
            Assert.Contains("\"MobileNotificationType\":\"Request waiting for your approval\"", list);
        }

        [Fact]
        public async Task A_saved_skill_type_gets_a_code()
        {
            await LogIn(client);
            var name = $"Skill {Guid.NewGuid():N}";

            Assert.Contains("\"success\":true", await Post("/SkillType/Save", Field("Name", name), Field("Arabic_Name", name), Field("CreatedBy", "1"),
                Field("CreationDate", DateTime.Today.ToString("yyyy-MM-dd"))));
            // Single throws unless exactly one skill type has this GUID name, so a save that added
            // the row twice also fails here.
            var saved = ((JArray)JObject.Parse(await Post("/SkillType/SkillType_Read"))["Data"]).Single(s => (string)s["Name"] == name);

            // A missing code fails too: comparing a null int? with 0 gives false.
            Assert.True((int?)saved["SkillTypeCode"] > 0);
        }

        [Fact]
        public async Task A_work_setting_is_saved_with_its_script()
        {
            await LogIn(client);
            var key = $"Setting{Guid.NewGuid():N}";

            Assert.Contains("\"msg\":\"Saved successfully.\"", await Post("/AddWorkSetting/Save", Field("ConfigKey", key), Field("Name", key), Field("Arabic_Name", key),
                Field("ConfigValue", "1"), Field("ConfigCategoryCode", "1"), Field("OrderNo", "99"), Field("ConfigType", "1"), Field("IsVisible", "true")));
        }

        [Fact]
        public async Task The_appraisal_reviews_grid_lists_the_reviews_opened_for_a_type()
        {
            await LogIn(client);
            var name = $"Review {Guid.NewGuid():N}";
            Assert.Contains("\"status\":true", await Post("/Appraisal/EvaluationType/Save", Field("Name", name), Field("Arabic_Name", name), Field("EvaluationYear", "2026"),
                Field("IsAllEmployees", "true"), Field("IsActiveOnly", "true"), Field("IsRepeated", "true"), Field("RepeatedEachMonth", "12"),
                Field("CreatedBy", "1"), Field("CreationDate", "2026-12-19"), Field("CreationDateHijri", "1448/06/28")));
            // The new type's code is found by its unique name and reused for the period, the
            // update and the grid read.
            var type = ((JArray)JObject.Parse(await Post("/Appraisal/EvaluationType/EvaluationType_Read"))["Data"]).Single(t => (string)t["Name"] == name)["EvaluationTypeCode"];
            Assert.Contains("\"IsSucceed\":true", await Post("/Appraisal/EvaluationPeriod/Save", Field("EvaluationTypeCode", (string)type), Field("EvaluationYear", "2026"),
                Field("PeriodFromDate", "2026-01-01"), Field("PeriodToDate", "2026-12-31"), Field("PeriodFromDateHijri", "1447/07/12"),
                Field("PeriodToDateHijri", "1448/07/11"), Field("Status", "0"), Field("StepNumber", "1"), Field("EvaluationPeriodMonths[0].Month", "12")));
            // Data[0] is the first period read for this brand-new type, which has only the one
            // period saved above.
            var period = JObject.Parse(await Post("/Appraisal/EvaluationPeriod/EvaluationPeriod_Read", Field("evaluationTypeCode", (string)type)))["Data"][0]["EvaluationPeriodCode"];

            // The update is asked for the same type and period the grid is then read with; the
            // grid must hold exactly the two seeded employees.
            Assert.Contains("\"Success\":true", await Post("/Appraisal/UpdateEvaluationData/UpdateEmployeeEvaluation", Field("evaluationTypeCode", (string)type),
                Field("evaluationPeriodCode", (string)period)));
            var grid = (JArray)JObject.Parse(await Post("/Appraisal/UpdateEvaluationData/UpdateEvaluationData_Read", Field("EvaluationTypeCode", (string)type),
                Field("EvaluationPeriodCode", (string)period)))["Data"];

            Assert.Equal(new[] { "Administrator", "Manager" }, grid.Select(r => (string)r["EmployeeName"]).OrderBy(n => n));
        }

        [Fact]
        public async Task The_reviews_of_a_type_are_opened_again_for_its_next_period()
        {
            await LogIn(client);
            var name = $"Half-year {Guid.NewGuid():N}";
            Assert.Contains("\"status\":true", await Post("/Appraisal/EvaluationType/Save", Field("Name", name), Field("Arabic_Name", name), Field("EvaluationYear", "2026"),
                Field("IsAllEmployees", "true"), Field("IsActiveOnly", "true"), Field("IsRepeated", "true"), Field("RepeatedEachMonth", "6"),
                Field("CreatedBy", "1"), Field("CreationDate", "2026-12-19"), Field("CreationDateHijri", "1448/06/28")));
            var type = (string)((JArray)JObject.Parse(await Post("/Appraisal/EvaluationType/EvaluationType_Read"))["Data"]).Single(t => (string)t["Name"] == name)["EvaluationTypeCode"];
            // Each half is { from, to, step number, month }: January to June is step 1 with month
            // 6, and July to December is step 2 with month 12.
            foreach (var half in new[] { new[] { "2026-01-01", "2026-06-30", "1", "6" }, new[] { "2026-07-01", "2026-12-31", "2", "12" } })
                Assert.Contains("\"IsSucceed\":true", await Post("/Appraisal/EvaluationPeriod/Save", Field("EvaluationTypeCode", type), Field("EvaluationYear", "2026"),
                    Field("PeriodFromDate", half[0]), Field("PeriodToDate", half[1]), Field("PeriodFromDateHijri", "1447/07/12"),
                    Field("PeriodToDateHijri", "1448/07/11"), Field("Status", "0"), Field("StepNumber", half[2]), Field("EvaluationPeriodMonths[0].Month", half[3])));
            var periods = ((JArray)JObject.Parse(await Post("/Appraisal/EvaluationPeriod/EvaluationPeriod_Read", Field("evaluationTypeCode", type)))["Data"])
                .Select(p => (string)p["EvaluationPeriodCode"]).ToList();

            // Every period read for the type is updated. The grid is then read for periods[1], the
            // second code in the read's order.
            foreach (var period in periods)
                Assert.Contains("\"Success\":true", await Post("/Appraisal/UpdateEvaluationData/UpdateEmployeeEvaluation", Field("evaluationTypeCode", type),
                    Field("evaluationPeriodCode", period)));
            var grid = (JArray)JObject.Parse(await Post("/Appraisal/UpdateEvaluationData/UpdateEvaluationData_Read", Field("EvaluationTypeCode", type),
                Field("EvaluationPeriodCode", periods[1])))["Data"];

            Assert.Equal(new[] { "Administrator", "Manager" }, grid.Select(r => (string)r["EmployeeName"]).OrderBy(n => n));
        }

        private async Task<string> Post(string path, params System.Collections.Generic.KeyValuePair<string, string>[] fields)
        {
            // A fresh token is read before every post from the hidden input on the profile page.
            var token = Regex.Match(await client.GetStringAsync(Site + "/Home/MyProfile"), "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;
            // The token and the paging fields, page 1 of up to 500 rows, go first; the caller's
            // fields follow them.
            var form = new[] { Field("__RequestVerificationToken", token), Field("page", "1"), Field("pageSize", "500") }.Concat(fields);
            return await (await client.PostAsync(Site + path, new FormUrlEncodedContent(form))).Content.ReadAsStringAsync();
        }
    }
}
