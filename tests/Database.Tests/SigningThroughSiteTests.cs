using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;
using static Database.Tests.LogInThroughSiteTests;
using static Database.Tests.SlipsThroughSiteTests;

namespace Database.Tests
{
    /// <summary>
    /// Tried through the running site as a new user would, posting what the generic screen's script posts: the manager
    /// approves a loan and refuses an overtime request from their signature screens' rows, signs a resignation from the
    /// form its row fills, and a work-quit type is edited from its row's link.
    /// </summary>
    public class SigningThroughSiteTests
    {
        private const string Site = "http://127.0.0.1:8080";

        [Fact]
        public async Task The_manager_approves_a_loan_and_refuses_an_overtime_request_from_their_signature_screens()
        {
            var admin = await Session("admin");
            var reason = "Loan " + Guid.NewGuid().ToString("N");
            var day = DateTime.Today.AddDays(-new Random().Next(30, 3000)).ToString("yyyy-MM-dd");
            Assert.Contains("\"Result\":true", await Post(admin, "/WorkFlow/LoanRequest/Save", "EmployeeId", "1", "TrackCode", "8", "LoanTypeCode", "1",
                "RequestDate", day, "RequestDateHijri", "1448/01/01", "RequestReason", reason, "LoanAmount", "900", "NumberOfInstallments", "3", "RecordAddBy", "1"));
            Assert.Contains("\"IsSuccess\":true", await Post(admin, "/WorkFlow/OverTimeRequest/Save", "EmployeeId", "1", "RecordAddBy", "1", "RequestDate", day,
                "RequestDateHijri", "1448/01/01", "TimeFrom", "17:00", "TimeTo", "19:00", "HoursCount", "2", "OvertimeTypeCode", "1", "TrackCode", "3"));
            var manager = await Session("manager");
            var midnight = "/Date(" + new DateTimeOffset(DateTime.Parse(day), TimeSpan.Zero).ToUnixTimeMilliseconds() + ")/";

            var loan = await Sign(manager, "/WorkFlow/LoanRequestSignature/Index", r => (string)r["RequestReason"] == reason, 1, "Fine by me");
            var overtime = await Sign(manager, "/WorkFlow/OverTimeRequestSignature/Index", r => (string)r["RequestDate"] == midnight, 2, "Not this week");

            Assert.Equal(1, (int)(await Rows(admin, "/WorkFlow/LoanRequest/Index")).Single(r => (long)r["LoanRequestId"] == (long)loan["LoanRequestId"])["DepartmentApproval"]);
            Assert.Equal(2, (int)(await Rows(admin, "/WorkFlow/OverTimeRequest/Index")).Single(r => (long)r["OverTimeRequestId"] == (long)overtime["OverTimeRequestId"])["DepartmentApproval"]);
        }

        [Fact]
        public async Task A_resignation_is_signed_from_the_form_its_row_fills()
        {
            // the manager's own resignation, which the track also gives the manager to sign (the administrator may not resign
            // while other requests of the administrator's are pending); refused, so that the manager may resign again
            var manager = await Session("manager");
            var comment = "Resign " + Guid.NewGuid().ToString("N");
            Assert.Contains("\"Result\":true", await Post(manager, "/WorkFlow/ResignationRequest/Save", "EmployeeCode", "2", "TrackCode", "6", "Comment", comment,
                "ResignationDate", DateTime.Today.AddDays(new Random().Next(400, 4000)).ToString("yyyy-MM-dd"), "PostingDate", DateTime.Today.ToString("yyyy-MM-dd"), "CreatedBy", "2"));
            var page = await manager.Client.GetStringAsync(Site + "/WorkFlow/ResignationRequestSignature/Index");
            var form = Regex.Match(page, "data-fill=\"true\"[\\s\\S]*?</form>").Value;
            var row = (await Rows(manager, "/WorkFlow/ResignationRequestSignature/Index")).Single(r => (string)r["Comment"] == comment);

            // the row's values fill the form's visible fields, then the manager's choice and comment
            var typed = new JObject { ["Approved"] = "2", ["SignatureComment"] = "Stay with us" };
            var fields = Regex.Matches(form, "<input [^>]*name=\"(?!__)[^>]*>").Cast<Match>().Select(i => i.Value).SelectMany(i => new[] { Attribute(i, "name"),
                (string)typed[Attribute(i, "name")] ?? (i.Contains("type=\"hidden\"") || (string)(row[Attribute(i, "name")] as JValue) == null ? Attribute(i, "value") : (string)row[Attribute(i, "name")]) }).ToArray();
            var action = Attribute(Regex.Match(form, "<form [^>]*>").Value, "action");
            var signed = await Post(manager, action, fields);

            Assert.Contains("\"Item1\":true", signed);
            Assert.Equal(2, (int)(await Rows(manager, "/WorkFlow/ResignationRequest/Index")).Single(r => (string)r["Comment"] == comment)["DepartmentApproval"]);
            // the same form sent again, as a second click would, is refused: the signature is already given
            Assert.Contains("\"Item1\":false", await Post(manager, action, fields));
        }

        [Fact]
        public async Task A_work_quit_type_is_edited_from_its_row()
        {
            var admin = await Session("admin");
            var name = "Quit " + Guid.NewGuid().ToString("N");
            Assert.Contains("\"success\":true", await Post(admin, "/Personal/WorkQuitTypes/Save", "Name", name, "Arabic_Name", name));
            var page = await admin.Client.GetStringAsync(Site + "/Personal/WorkQuitTypes/Index");
            var key = Regex.Match(page, "data-key=\"([^\"]*)\"").Groups[1].Value;
            var row = (await Rows(admin, "/Personal/WorkQuitTypes/Index")).Single(r => (string)r["Name"] == name);

            var form = await admin.Client.GetStringAsync(Site + Regex.Match(page, "data-edit=\"([^\"]*)\"").Groups[1].Value + row[key]);
            var saved = await Post(admin, "/Personal/WorkQuitTypes/Save", key, (string)row[key], "Serial", (string)row["Serial"], "Name", name + " edited", "Arabic_Name", name);

            Assert.Contains("value=\"" + name + "\"", form);
            Assert.Contains("\"success\":true", saved);
            Assert.Equal((string)row[key], (string)(await Rows(admin, "/Personal/WorkQuitTypes/Index")).Single(r => (string)r["Name"] == name + " edited")[key]);
        }

        // the signature screen's row as its table lists it, posted as the one item of its save's list with Approved and the comment
        private static async Task<JObject> Sign(SiteSession manager, string screen, Func<JObject, bool> which, int approved, string comment)
        {
            var page = await manager.Client.GetStringAsync(Site + screen);
            var table = Regex.Match(page, "<table data-read=[^>]*>").Value;
            var row = (await Rows(manager, screen)).Cast<JObject>().Single(which);
            var item = new JObject(row.Properties().Where(p => p.Value.Type != JTokenType.Null && !(p.Value is JContainer)));
            item["Approved"] = approved;
            item[Attribute(table, "data-comment")] = comment;

            var body = new StringContent(new JObject { [Attribute(table, "data-param")] = new JArray(item) }.ToString(), Encoding.UTF8, "application/json");
            await manager.Client.PostAsync(Site + Attribute(table, "data-sign") + "?ParamVerificationToken=" + Uri.EscapeDataString(manager.Token), body);
            return row;
        }

        // the rows of a screen's table, read as the page's script reads them (dates kept as the JSON gives them)
        private static async Task<JArray> Rows(SiteSession session, string screen)
        {
            var read = Attribute(Regex.Match(await session.Client.GetStringAsync(Site + screen), "<table data-read=[^>]*>").Value, "data-read");
            var answer = await Post(session, read, "sort", "", "pageSize", "500", "group", "", "filter", "");
            return (JArray)JsonConvert.DeserializeObject<JObject>(answer, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None })["Data"];
        }

        private static string Attribute(string element, string name)
        {
            return WebUtility.HtmlDecode(Regex.Match(element, "\\s" + name + "=\"([^\"]*)\"").Groups[1].Value);
        }
    }
}
