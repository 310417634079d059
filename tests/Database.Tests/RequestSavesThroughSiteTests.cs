using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;
using static Database.Tests.SlipsThroughSiteTests;

namespace Database.Tests
{
    /// <summary>
    /// Tried through the running site as a new user would: the administrator's combined vacations request, made on its
    /// screen, is approved by the manager from its row on the signature screen (posted as the layout posts it, with
    /// fromSaveIndex and isFromBridge), listed approved on the administrator's screen and on the audit log.
    /// </summary>
    public class RequestSavesThroughSiteTests
    {
        private const string Site = "http://127.0.0.1:8080";
        private const string Statuses = "?DeptAccepted=true&DeptPending=true&DeptRefused=true&HRAccepted=true&HRPending=true&HRRefused=true"
            + "&SignatureAccepted=true&SignaturePending=true&SignatureRefused=true";

        [Fact]
        public async Task The_manager_approves_a_combined_vacations_request_from_its_signature_row()
        {
            var admin = await Session("admin");
            var day = DateTime.Today.AddDays(new Random().Next(4000, 8000));
            var typed = day.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            // the form the screen's choice opens, its fields as given (no box ticked, no line's empty field) with the vacation typed
            var page = await admin.Client.GetStringAsync(Site + "/WorkFlow/CombinedVacationsRequest/Save?showVacationTime=false");
            var given = Regex.Matches(page, "<input (?![^>]*type=\"checkbox\")[^>]*name=\"([^\"]+)\"[^>]*value=\"([^\"]*)\"").Cast<Match>()
                .Select(i => new[] { WebUtility.HtmlDecode(i.Groups[1].Value), WebUtility.HtmlDecode(i.Groups[2].Value) }).Where(f => f[1] != "" || !f[0].Contains("].")).ToList();
            var lines = new[] { "FromDate", typed, "ToDate", typed, "DaysCount", "1", "CombinedVacationsRequestDetails[0].VacationTypeId", "2",
                "CombinedVacationsRequestDetails[0].FromDate", typed, "CombinedVacationsRequestDetails[0].ToDate", typed, "CombinedVacationsRequestDetails[0].DaysCount", "1" };
            var names = lines.Where((f, i) => i % 2 == 0).Concat(new[] { "__RequestVerificationToken" }).ToList();
            var fields = given.Where(f => !names.Contains(f[0])).SelectMany(f => f).Concat(lines).ToArray();
            Assert.Contains("\"success\":true", await Post(admin, "/WorkFlow/CombinedVacationsRequest/Save", fields));

            // the row as the signature grid reads it, posted back as the one item of the save's list, as the layout's Approve posts it
            var manager = await Session("manager");
            Func<Task<int>> logged = async () => (int)JObject.Parse(await Post(admin, "/Logging/Logging_Read", "MenuCode", ((int)Models.Base.SystemMenus.CombinedVacationRequestSignature).ToString(),
                "FromDate", DateTime.Today.ToString("yyyy-MM-dd"), "pageSize", "1"))["Total"];
            var before = await logged();
            var read = "/WorkFlow/CombinedVacationsRequestSignature/CombinedVacationsRequest_Read" + Statuses;
            var row = (JObject)JObject.Parse(await Post(manager, read, "pageSize", "100"))["Data"].Single(r => ((DateTime)r["FromDate"]).Date == day);
            var item = new JObject(row.Properties().Where(p => p.Value.Type != JTokenType.Null && !(p.Value is JContainer))) { ["Approved"] = 1, ["SignatureComment"] = "Approved" };
            var body = new JObject { ["lstRequestSignatureModel"] = new JArray(item), ["fromSaveIndex"] = true, ["isFromBridge"] = false };
            var signed = await (await manager.Client.PostAsync(Site + "/WorkFlow/CombinedVacationsRequestSignature/Save?ParamVerificationToken=" + Uri.EscapeDataString(manager.Token),
                new StringContent(body.ToString(), Encoding.UTF8, "application/json"))).Content.ReadAsStringAsync();
            var listed = JObject.Parse(await Post(admin, "/WorkFlow/CombinedVacationsRequest/CombinedVacationsRequest_Read" + Statuses, "pageSize", "100"))["Data"]
                .Single(r => (long)r["VacationRequestId"] == (long)row["VacationRequestId"]);

            Assert.Contains("\"success\":true", signed);
            Assert.Equal(1, (int)listed["DepartmentApproval"]);
            // the audit rows are written by a thread of their own
            var after = before;
            for (var i = 0; i < 20 && after == before; i++, await Task.Delay(500))
                after = await logged();
            Assert.True(after > before, "no audit row of the approval");
        }
    }
}
