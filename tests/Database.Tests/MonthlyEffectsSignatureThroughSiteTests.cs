using System;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;
using static Database.Tests.SlipsThroughSiteTests;

namespace Database.Tests
{
    /// <summary>
    /// Tried through the running site as a new user would: the administrator's monthly-effects request is listed on the
    /// manager's signature screen and approved from its row; and over the SQL Server stand-in, a value that fails mid-rows
    /// ends the result with its error.
    /// </summary>
    public class MonthlyEffectsSignatureThroughSiteTests
    {
        private const string Site = "http://127.0.0.1:8080";
        private const string Read = "/WorkFlow/MonthlyEffectsRequestSignature/MonthlyEffectsRequestSignature_Read?DeptAccepted=true&DeptPending=true&DeptRefused=true"
            + "&HRAccepted=true&HRPending=true&HRRefused=true&SignatureAccepted=true&SignaturePending=true&SignatureRefused=true";

        [Fact]
        public async Task The_manager_approves_the_administrators_monthly_effects_request_from_the_signature_list()
        {
            var admin = await Session("admin");
            var note = "Effect " + Guid.NewGuid().ToString("N");
            var day = DateTime.Today.ToString("yyyy-MM-dd");
            Assert.Contains("\"success\":true", await Post(admin, "/WorkFlow/MonthlyEffectsRequest/Save", "EmployeeCode", "1", "TrackCode", "27", "CreatedBy", "1",
                "CreationDate", day, "RequestDate", day, "RequestDateHijri", "1448/07/10", "Notes", note,
                "WF_MonthlyEffectsRequest.Amount", "750", "WF_MonthlyEffectsRequest.PYear", "2026", "WF_MonthlyEffectsRequest.Period", "12"));
            var manager = await Session("manager");

            // the row as the page's grid reads it, posted back as the one item of the save's list with Approved and a comment
            var row = (JObject)JObject.Parse(await Post(manager, Read, "sort", "", "pageSize", "100", "group", "", "filter", ""))["Data"].Single(r => (string)r["Notes"] == note);
            var item = new JObject(row.Properties().Where(p => p.Value.Type != JTokenType.Null && !(p.Value is JContainer))) { ["Approved"] = 1, ["SignatureComment"] = "Fine by me" };
            var body = new StringContent(new JObject { ["lstRequestSignatureModel"] = new JArray(item), ["fromSaveIndex"] = true, ["isFromBridge"] = false }.ToString(), Encoding.UTF8, "application/json");
            var signed = await (await manager.Client.PostAsync(Site + "/WorkFlow/MonthlyEffectsRequestSignature/Save?ParamVerificationToken=" + Uri.EscapeDataString(manager.Token), body))
                .Content.ReadAsStringAsync();
            var after = JObject.Parse(await Post(manager, Read, "sort", "", "pageSize", "100", "group", "", "filter", ""))["Data"].Single(r => (string)r["Notes"] == note);

            Assert.Contains("\"Item1\":true", signed);
            Assert.Equal(750, (double)row["WF_MonthlyEffectsRequest"]["Amount"]);
            Assert.Equal(1, (int)after["DepartmentApproval"]);
        }

        [Fact]
        public void A_value_that_fails_mid_rows_ends_the_result_with_its_error()
        {
            using (var db = new SqlConnection("Data Source=127.0.0.1,1433;Initial Catalog=ERP_Branch;User ID=sa;Password=x"))
            {
                db.Open();
                // the third row's 300 doesn't fit the tinyint it goes out as
                var command = new SqlCommand("SELECT CAST(x * 100 AS tinyint) AS [A] FROM (VALUES (1), (2), (3)) AS v(x)", db) { CommandTimeout = 20 };
                int rows = 0;

                var error = Assert.Throws<SqlException>(() => { using (var reader = command.ExecuteReader()) while (reader.Read()) rows++; });

                Assert.Equal(2, rows);
                Assert.Contains("too large", error.Message);
            }
        }
    }
}
