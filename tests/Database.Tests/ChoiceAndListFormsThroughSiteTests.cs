/*
 * Drives screens built on the shared _Model view as the layout's script does: reading the page for
 * its choice form, data-form, data-read or data-list, loading the form, posting it with typed
 * values, and reading the list back. Fields scrapes a page's post form, Typed overrides some of
 * its values, and the local Post adds the session's token and grid paging before sending. Mail
 * tests wait on the .eml files the site writes into MailFolder. One pay slip test also seeds
 * notification groups and the sender's account in the branch database, and its finally block
 * restores them even when an assertion fails.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;
using static Database.Tests.LogInThroughSiteTests;
using static Database.Tests.SlipsThroughSiteTests;

namespace Database.Tests
{
    /// <summary>
    /// Screens of the shared view (_Model) whose form starts from a choice, holds a list of records, or is not their
    /// controller's Save, tried through the running site (scripts/start-web.sh) as the layout's script posts them: the page
    /// is read for what it offers, the form its box loads is posted with what a user types, and the result is read back as
    /// the screen lists it (or the mail looked for in .run/mail).
    /// </summary>
    public class ChoiceAndListFormsThroughSiteTests
    {
        private const string Site = "http://127.0.0.1:8080";
        /// <summary>
        /// Three levels up from the test binaries, where the site's mail thread writes one .eml
        /// file per mail.
        /// </summary>
        private static readonly string MailFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.run/mail");

        [Theory]
        [InlineData("/WorkFlow/ResidenceRequest", "EmployeeResidences")]
        [InlineData("/WorkFlow/HealthCertificateRequest", "HealthCertificateRequests")]
        public async Task A_request_chosen_on_its_screen_is_made_for_the_employee_typed_in_its_list_and_listed(string screen, string list)
        {
            var admin = await Session("admin");
            var index = await admin.Client.GetStringAsync(Site + screen);
            // The choice form is a GET to the screen's Save with a data-choice marker, and it
            // offers the isGroup choice.
            Assert.Contains("<form method=\"get\" action=\"" + screen + "/Save\" data-choice>", index);
            Assert.Contains("name=\"isGroup\"", index);
            var note = "Request " + Guid.NewGuid().ToString("N");

            // Opening Save with isGroup=false yields a single-employee form whose rows live in the
            // named data-list fieldset.
            var page = await admin.Client.GetStringAsync(Site + screen + "/Save?id=1&isGroup=false");
            Assert.Contains("<fieldset data-list=\"" + list + "\"", page);
            // One list row, keyed r0 through the list's Index field, is typed for employee 1 with
            // the unique note.
            var saved = await Post(admin, screen + "/Save", Typed(Fields(page), list + ".Index", "r0", list + "[r0].EmployeeCode", "1", list + "[r0].Notes", note));

            // The two screens report success under different field names, so either one is
            // accepted.
            Assert.Matches("\"(status|success)\":true", saved);
            Assert.Contains(note, await Post(admin, DataRead(index), new KeyValuePair<string, string>[0]));
        }

        [Fact]
        public async Task A_vacation_opened_from_its_choice_is_saved_and_listed()
        {
            var admin = await Session("admin");
            var index = await admin.Client.GetStringAsync(Site + "/WorkFlow/CombinedVacationsRequest");
            Assert.Contains("name=\"showVacationTime\"", index);
            // A random day 400 to 4000 days ahead makes it unlikely that this vacation overlaps
            // one saved by an earlier run.
            var day = DateTime.Today.AddDays(new Random().Next(400, 4000));
            // The invariant culture keeps the slashes and digits exactly as typed, whatever the
            // test machine's culture.
            var typed = day.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);

            var form = Fields(await admin.Client.GetStringAsync(Site + "/WorkFlow/CombinedVacationsRequest/Save?showVacationTime=false"));
            var saved = await Post(admin, "/WorkFlow/CombinedVacationsRequest/Save", Typed(form, "FromDate", typed, "ToDate", typed, "CombinedVacationsRequestDetails[0].VacationTypeId", "2",
                "CombinedVacationsRequestDetails[0].FromDate", typed, "CombinedVacationsRequestDetails[0].ToDate", typed, "CombinedVacationsRequestDetails[0].DaysCount", "1"));

            // The list's JSON writes dates as Date(milliseconds since 1970); a day one day past
            // that start would show as Date(86400000).
            var from = "Date(" + (long)(day - new DateTime(1970, 1, 1)).TotalMilliseconds + ")";
            Assert.Contains("\"success\":true", saved);
            Assert.Contains(from, await Post(admin, DataRead(index), new KeyValuePair<string, string>[0]));
        }

        [Fact]
        public async Task A_pay_slip_mail_goes_to_each_employee_chosen_on_its_screen()
        {
            var manager = await Session("manager");
            Assert.Contains("data-form=\"/NotificationService/EmailPaySlip/Save\"", await manager.Client.GetStringAsync(Site + "/NotificationService/EmailPaySlip"));
            // the month's batch of this user, else a new one (a batch sends a month's slip to an employee once)
            var batch = ((JArray)JObject.Parse(await Post(manager, "/NotificationService/EmailPaySlip/EmailPaySlip_Read", new KeyValuePair<string, string>[0]))["Data"])
                .FirstOrDefault(b => (int)b["PYear"] == 2026 && (int)b["Period"] == 11 && (string)b["CreatedByName"] == "Manager");
            // Opens the found batch's edit form, or the empty add form when none exists.
            var page = await manager.Client.GetStringAsync(Site + "/NotificationService/EmailPaySlip/Save" + (batch == null ? "" : "?id=" + batch["NotifPaySlipCode"]));
            var form = Typed(Fields(page), "EmployeeType", "").ToList(); // the employee type cleared: employees of every type
            // data-rows is a read address holding a {Status} placeholder, which is filled with the
            // form's single Status value before it is HTML-decoded.
            var rows = Regex.Match(page, "data-rows=\"([^\"]*)\"").Groups[1].Value.Replace("{Status}", form.Single(f => f.Key == "Status").Value);

            var employees = (JArray)JObject.Parse(await Post(manager, WebUtility.HtmlDecode(rows), form))["Data"];
            // With the employee type cleared, the read must list employees 1 and 2.
            Assert.Equal(new[] { 1, 2 }, employees.Select(e => (int)e["EmployeeCode"]).OrderBy(c => c));
            // Starting one second back keeps a mail file stamped within the current second from
            // being missed.
            var since = DateTime.Now.AddSeconds(-1);
            // The form's own LstEmployees fields are dropped, and each listed employee becomes row
            // nI with one field per non-null property. Values are written compact with their
            // quotes trimmed, so a JSON string "x" posts as x and the number 2 posts as 2.
            var sent = await Post(manager, "/NotificationService/EmailPaySlip/Save", form.Where(f => !f.Key.StartsWith("LstEmployees"))
                .Concat(employees.SelectMany((e, i) => new[] { Field("LstEmployees.Index", "n" + i) }.Concat(((JObject)e).Properties()
                    .Where(p => p.Value.Type != JTokenType.Null).Select(p => Field("LstEmployees[n" + i + "]." + p.Name, p.Value.ToString(Newtonsoft.Json.Formatting.None).Trim('"')))))));

            Assert.Contains("\"result\":true", sent);
            // Waits until a mail reaches both users, then checks that every collected mail has the
            // pay slip subject.
            var mails = await MailsTo(since, "admin@erp.localhost", "manager@erp.localhost");
            Assert.All(mails, m => Assert.Contains("Subject: Monthly pay slip", m));
        }

        [Fact]
        public async Task A_pay_slip_mail_sent_with_the_senders_account_goes_to_each_group_chosen_on_its_screen()
        {
            var admin = await Session("admin");
            using (var db = new SqlConnection("Data Source=127.0.0.1,1433;Initial Catalog=ERP_Branch;User ID=sa;Password=x"))
            {
                db.Open();
                Func<string, int> run = sql => new SqlCommand(sql, db).ExecuteNonQuery();
                // Groups 9301 and 9302 are removed and added again so each run starts with the
                // same two groups, each holding one employee.
                run("DELETE FROM NotifEmployeesGroupDetail WHERE NotifEmployeeGroupId IN (9301, 9302)");
                run("DELETE FROM NotifEmployeesGroup WHERE NotifEmployeesGroupId IN (9301, 9302)");
                run("INSERT INTO NotifEmployeesGroup (NotifEmployeesGroupId, GroupName, GroupArabic_Name, EMail) VALUES "
                    + "(9301, 'Pay slips A', 'Pay slips A', 'payslips-a@erp.localhost'), (9302, 'Pay slips B', 'Pay slips B', 'payslips-b@erp.localhost')");
                run("INSERT INTO NotifEmployeesGroupDetail (NotifEmployeeGroupId, EmployeeCode) VALUES (9301, 1), (9302, 2)");
                // the pay slip's sender with an account over SSL, its password stored encrypted as the notification kinds keep it
                var password = new SqlCommand("UPDATE NotificationTemplateType SET EnableSsl = 1, SenderPassword = @password WHERE NotificationTemplateTypeCode = 14", db);
                // The password is stored through the same Encrypt the notification code reads it
                // back with.
                password.Parameters.AddWithValue("@password", DAL.NotificationService.EncryptAndDecrypt.Encrypt("Mail@123"));
                password.ExecuteNonQuery();
                // The finally block undoes the account and group changes whatever the posts or
                // assertions do.
                try
                {
                    // the administrator's batch of October, else a new one
                    var batch = ((JArray)JObject.Parse(await Post(admin, "/NotificationService/EmailPaySlip/EmailPaySlip_Read", new KeyValuePair<string, string>[0]))["Data"])
                        .FirstOrDefault(b => (int)b["PYear"] == 2026 && (int)b["Period"] == 10 && (string)b["CreatedByName"] == "Administrator");
                    var page = await admin.Client.GetStringAsync(Site + "/NotificationService/EmailPaySlip/Save" + (batch == null ? "" : "?id=" + batch["NotifPaySlipCode"]));
                    // October, status 3 and a cleared employee type, typed over the form's own
                    // values.
                    var form = Typed(Fields(page), "Period", "10", "Status", "3", "EmployeeType", "").ToList();
                    var since = DateTime.Now.AddSeconds(-1);
                    // ListSectionCode is repeated once per group, so both group codes post as one
                    // list.
                    var sent = await Post(admin, "/NotificationService/EmailPaySlip/Save", form.Concat(new[]
                    {
                        Field("ListSectionCode", "9301"), Field("ListSectionCode", "9302"),
                        Field("LstEmployees.Index", "n0"), Field("LstEmployees[n0].EmployeeCode", "1"), Field("LstEmployees.Index", "n1"), Field("LstEmployees[n1].EmployeeCode", "2")
                    }));

                    Assert.Contains("\"result\":true", sent);
                    // MailsTo itself asserts that each group's mailbox received a mail.
                    await MailsTo(since, "payslips-a@erp.localhost", "payslips-b@erp.localhost");
                }
                finally
                {
                    // Puts the sender back without SSL or a password, as other tests expect.
                    run("UPDATE NotificationTemplateType SET EnableSsl = 0, SenderPassword = NULL WHERE NotificationTemplateTypeCode = 14");
                    run("DELETE FROM NotifEmployeesGroupDetail WHERE NotifEmployeeGroupId IN (9301, 9302)");
                    run("DELETE FROM NotifEmployeesGroup WHERE NotifEmployeesGroupId IN (9301, 9302)");
                }
            }
        }

        [Fact]
        public async Task An_evaluation_periods_months_typed_on_its_form_are_saved_and_listed_on_its_edit_form()
        {
            var admin = await Session("admin");
            var name = "Review " + Guid.NewGuid().ToString("N");
            // A new evaluation type with a unique name, which the period below is saved under.
            await Post(admin, "/Appraisal/EvaluationType/Save", Typed(Fields(await admin.Client.GetStringAsync(Site + "/Appraisal/EvaluationType/Save")),
                "Name", name, "Arabic_Name", name, "EvaluationYear", "2026", "RepeatedEachMonth", "12"));
            // Finds the new type's code by its unique name. Single fails if the save did not add
            // it.
            var type = ((JArray)JObject.Parse(await Post(admin, "/Appraisal/EvaluationType/EvaluationType_Read", new KeyValuePair<string, string>[0]))["Data"]).Single(t => (string)t["Name"] == name)["EvaluationTypeCode"];

            var page = await admin.Client.GetStringAsync(Site + "/Appraisal/EvaluationPeriod/Save");
            Assert.Contains("<fieldset data-list=\"EvaluationPeriodMonths\"", page);
            // The two month rows use keys r0 and n1, and their Index fields are appended after
            // Typed. They therefore sit beside any Index the form already holds instead of
            // replacing it.
            var saved = await Post(admin, "/Appraisal/EvaluationPeriod/Save", Typed(Fields(page), "EvaluationTypeCode", (string)type, "PeriodFromDate", "2026-07-01", "PeriodToDate", "2026-12-31",
                "PeriodFromDateHijri", "1448/01/16", "PeriodToDateHijri", "1448/07/11", "EvaluationPeriodMonths[r0].Month", "11", "EvaluationPeriodMonths[r0].Year", "2026",
                "EvaluationPeriodMonths[n1].Month", "12", "EvaluationPeriodMonths[n1].Year", "2026").Concat(new[] { Field("EvaluationPeriodMonths.Index", "r0"), Field("EvaluationPeriodMonths.Index", "n1") }));
            // Takes the first period listed for the new type, which has only the one just saved.
            var period = JObject.Parse(await Post(admin, "/Appraisal/EvaluationPeriod/EvaluationPeriod_Read", new[] { Field("evaluationTypeCode", (string)type) }))["Data"][0]["EvaluationPeriodCode"];

            Assert.Contains("\"IsSucceed\":true", saved);
            var months = Fields(await admin.Client.GetStringAsync(Site + "/Appraisal/EvaluationPeriod/Save?id=" + period));
            // Pairs each Index key in form order with its Month and Year fields, so the edit form
            // must show 11/2026 and then 12/2026.
            Assert.Equal(new[] { "11/2026", "12/2026" }, months.Where(f => f.Key == "EvaluationPeriodMonths.Index")
                .Select(i => months.Single(f => f.Key == "EvaluationPeriodMonths[" + i.Value + "].Month").Value + "/" + months.Single(f => f.Key == "EvaluationPeriodMonths[" + i.Value + "].Year").Value));
        }

        [Fact]
        public async Task A_budget_item_is_added_under_its_head_edited_from_its_row_and_listed()
        {
            var admin = await Session("admin");
            // Posting the add form unchanged makes a new head, and the highest code read back is
            // taken as that head.
            await Post(admin, "/Budget/BudgetHead/Save", Fields(await admin.Client.GetStringAsync(Site + "/Budget/BudgetHead/Save")));
            var head = ((JArray)JObject.Parse(await Post(admin, "/Budget/BudgetHead/BudgetHead_Read", new KeyValuePair<string, string>[0]))["Data"]).Max(h => (int)h["BudgetHeadCode"]);
            var index = await admin.Client.GetStringAsync(Site + "/Budget/BudgetItem/Index?budgetHeadCode=" + head);
            var name = "Item " + Guid.NewGuid().ToString("N");

            // The index page carries the add form for this head, so its fields already name the
            // head the item goes under.
            Assert.Contains("\"IsSuccessful\":true", await Post(admin, "/Budget/BudgetItem/Save", Typed(Fields(index), "CodeNameEn", name)));
            var item = ((JArray)JObject.Parse(await Post(admin, DataRead(index), new KeyValuePair<string, string>[0]))["Data"]).Single(i => (string)i["CodeNameEn"] == name)["BudgetItemCode"];
            // data-edit is an address prefix, and the item code completes it into that row's edit
            // form.
            var edit = Regex.Match(index, "data-edit=\"([^\"]*)\"").Groups[1].Value + item;
            Assert.Contains("\"IsSuccessful\":true", await Post(admin, "/Budget/BudgetItem/Save", Typed(Fields(await admin.Client.GetStringAsync(Site + edit)), "CodeNameEn", name + " edited")));

            Assert.Contains(name + " edited", await Post(admin, DataRead(index), new KeyValuePair<string, string>[0]));
            // The new head has the highest code, so head + 1 holds no items of this test and must
            // not list the name.
            Assert.DoesNotContain(name, await Post(admin, "/Budget/BudgetItem/BudgetItem_Read?budgetHeadCode=" + (head + 1), new KeyValuePair<string, string>[0]));
        }

        [Fact]
        public async Task An_archive_folder_is_added_from_its_screen_and_listed()
        {
            var admin = await Session("admin");
            var index = await admin.Client.GetStringAsync(Site + "/Archive/UsersFilesArchiveAPI");
            var form = Regex.Match(index, "data-form=\"([^\"]*)\"").Groups[1].Value;
            var name = "Folder " + Guid.NewGuid().ToString("N");

            // This screen's box loads SaveFolder rather than Save.
            Assert.Equal("/Archive/UsersFilesArchiveAPI/SaveFolder", form);
            var saved = await Post(admin, form, Typed(Fields(await admin.Client.GetStringAsync(Site + form)), "FolderName", name));

            Assert.Contains("\"Result\":true", saved);
            Assert.Contains(name, await Post(admin, DataRead(index), new KeyValuePair<string, string>[0]));
        }

        // as the layout's script posts (a grid read with its page)
        private static async Task<string> Post(SiteSession session, string path, IEnumerable<KeyValuePair<string, string>> fields)
        {
            // Any token in the form is dropped and replaced by the session's, and page 1 with a
            // page size of 100 is added as a grid read adds them. Lists longer than 100 rows
            // therefore show only their first page.
            var body = fields.Where(f => f.Key != "__RequestVerificationToken").Concat(new[] { Field("__RequestVerificationToken", session.Token), Field("page", "1"), Field("pageSize", "100") });
            return await (await session.Client.PostAsync(Site + path, new FormUrlEncodedContent(body))).Content.ReadAsStringAsync();
        }

        // the form's fields with those a user types in place of the form's
        private static IEnumerable<KeyValuePair<string, string>> Typed(List<KeyValuePair<string, string>> form, params string[] typed)
        {
            // Pairs the arguments: {"a","1","b","2"} gives a=1 and b=2. Integer division ignores
            // an odd trailing element.
            var fields = Enumerable.Range(0, typed.Length / 2).Select(i => Field(typed[2 * i], typed[2 * i + 1])).ToList();
            // Form fields whose key is typed are dropped and the typed pairs are appended at the
            // end, so they take the place of every field with that key.
            return form.Where(f => !fields.Any(t => t.Key == f.Key)).Concat(fields);
        }

        /// <summary>
        /// The first data-read on the page, HTML-decoded, or an empty string when there is none.
        /// </summary>
        private static string DataRead(string page) => WebUtility.HtmlDecode(Regex.Match(page, "data-read=\"([^\"]*)\"").Groups[1].Value);

        // the fields of the page's post form as the layout's script posts them: a box only when ticked, a list row's empty fields left out
        private static List<KeyValuePair<string, string>> Fields(string page)
        {
            // The lazy match stops at the first closing tag after the first post form, and
            // Singleline lets it span lines.
            var form = Regex.Match(page, "<form action=\"[^\"]*\" method=\"post\">.*?</form>", RegexOptions.Singleline).Value;
            // Only input tags are read. A field needs a name, a checkbox counts only when it has a
            // checked attribute, and a missing value becomes empty. The last filter drops empty
            // list-row fields such as X[r0].Notes but keeps empty plain fields such as Name.
            return Regex.Matches(form, "<input [^>]*>").Cast<Match>().Select(m => m.Value)
                .Where(i => Attribute(i, "name") != null && (Attribute(i, "type") != "checkbox" || Attribute(i, "checked") != null))
                .Select(i => Field(WebUtility.HtmlDecode(Attribute(i, "name")), WebUtility.HtmlDecode(Attribute(i, "value") ?? "")))
                .Where(f => f.Value != "" || !f.Key.Contains("].")).ToList();
        }

        private static string Attribute(string input, string name)
        {
            var match = Regex.Match(input, "\\s" + name + "=\"([^\"]*)\"");
            // Null when absent, which Fields relies on to tell a missing name or checked attribute
            // from an empty one.
            return match.Success ? match.Groups[1].Value : null;
        }

        // the mails to each address written since the given time, waiting up to a minute for the site's mail thread
        private static async Task<string[]> MailsTo(DateTime since, params string[] addresses)
        {
            string[] mails = new string[0];
            // Up to 60 checks, each one second apart. The loop stops once every address appears in
            // angle brackets in some mail that has a To header.
            for (var i = 0; i < 60 && !addresses.All(a => mails.Any(m => m.Contains("To: ") && m.Contains("<" + a + ">"))); i++)
            {
                await Task.Delay(1000);
                // Only .eml files written since the given time and carrying the pay slip subject
                // are kept.
                mails = new DirectoryInfo(MailFolder).GetFiles("*.eml").Where(f => f.LastWriteTime >= since).Select(f => File.ReadAllText(f.FullName))
                    .Where(m => m.Contains("Subject: Monthly pay slip")).ToArray();
            }
            // Fails with the first address that no collected mail names, once the minute has run
            // out.
            Assert.All(addresses, a => Assert.Contains(mails, m => m.Contains("<" + a + ">")));
            return mails;
        }
    }
}
