/*
 * Drives the running site through sessions from SlipsThroughSiteTests (Session, Post and a
 * session's Client), posting forms built from the pages' own HTML. Fields scrapes a page's post
 * form into a flat array of name and value pairs, Typed replaces some of those pairs, and Rows
 * unwraps a JSON answer into its row array. Random folder names, days and amounts keep reruns from
 * running into data left by earlier runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;
using static Database.Tests.SlipsThroughSiteTests;

namespace Database.Tests
{
    /// <summary>
    /// Screens of the shared view (_Model) through the running site (scripts/start-web.sh), posted as the layout's script
    /// posts them: a tree's level opened from a row that has children, a request form checked by its controller's
    /// Validate... post before its save, and a budget item's manual edit that lists and saves its employees' rows.
    /// </summary>
    public class TreesAndChecksThroughSiteTests
    {
        /// <summary>
        /// The site's base address; paths passed to Post are relative to it.
        /// </summary>
        private const string Site = "http://127.0.0.1:8080";

        [Fact]
        public async Task An_archive_folder_with_a_child_has_children_and_its_level_lists_the_child()
        {
            var admin = await Session("admin");
            var name = "Folder " + Guid.NewGuid().ToString("N");
            // A folder saved with only a name is created at the top level.
            Assert.Contains("\"Result\":true", await Post(admin, "/Archive/UsersFilesArchiveAPI/SaveFolder", "FolderName", name));
            // Reading without an id lists the top level; the new folder's id becomes the parent of
            // the next save.
            var parent = (string)Rows(await Post(admin, "/Archive/UsersFilesArchiveAPI/UserFolders_Read")).Single(f => (string)f["FolderName"] == name)["id"];

            // Passing ParentID places the second folder under the first.
            Assert.Contains("\"Result\":true", await Post(admin, "/Archive/UsersFilesArchiveAPI/SaveFolder", "FolderName", name + " child", "ParentID", parent));

            Assert.True((bool)Rows(await Post(admin, "/Archive/UsersFilesArchiveAPI/UserFolders_Read")).Single(f => (string)f["FolderName"] == name)["hasChildren"]);
            // Posting the parent's id reads only the level beneath it, and Single proves the
            // parent has exactly this one child.
            var child = Rows(await Post(admin, "/Archive/UsersFilesArchiveAPI/UserFolders_Read", "id", parent)).Single();
            Assert.Equal(name + " child", (string)child["FolderName"]);
            Assert.False((bool)child["hasChildren"]);
        }

        [Fact]
        public async Task An_overtime_request_overlapping_another_of_its_day_is_refused_by_its_check_and_a_good_one_is_saved()
        {
            var admin = await Session("admin");
            // The form is fetched both for its fields and for the address of its check.
            var form = await admin.Client.GetStringAsync(Site + "/WorkFlow/OverTimeRequest/Save");
            // The Save button's data-validate attribute names the post that checks the form before
            // it is saved.
            var check = Regex.Match(form, "type=\"submit\" value=\"Save\" data-validate=\"([^\"]*)\"").Groups[1].Value;
            // A random day between 400 and 4000 days ahead is unlikely to hold an earlier request,
            // written dd/MM/yyyy as the form expects.
            var day = DateTime.Today.AddDays(new Random().Next(400, 4000)).ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);

            var good = Typed(Fields(form), "RequestDate", day, "RequestDateTo", day, "TimeFrom", "10:00", "TimeTo", "12:00", "HoursCount", "2");
            var passed = await Post(admin, check, good);
            var saved = await Post(admin, "/WorkFlow/OverTimeRequest/Save", good);
            // This check must come after the save: 11:00 to 13:00 overlaps the saved 10:00 to
            // 12:00 between 11:00 and 12:00, and that overlap is why it is refused.
            var refused = await Post(admin, check, Typed(Fields(form), "RequestDate", day, "RequestDateTo", day, "TimeFrom", "11:00", "TimeTo", "13:00", "HoursCount", "2"));

            Assert.Equal("/WorkFlow/OverTimeRequest/ValidateOverTimeRequest", check);
            Assert.Contains("\"IsSuccess\":true", passed);
            Assert.Contains("\"IsSuccess\":true", saved);
            Assert.Contains("\"IsSuccess\":false", refused);
            Assert.Contains("another overtime request at the same time", refused);
        }

        [Fact]
        public async Task A_budget_items_manual_edit_screen_lists_its_employees_rows_and_saves_an_edit()
        {
            var admin = await Session("admin");
            var page = await admin.Client.GetStringAsync(Site + "/Budget/BudgetItem/ManualEditBudgetItems?id=1");
            // The fieldset's data-rows attribute holds the address that reads the list's rows; it
            // is HTML-encoded, so it is decoded before being posted.
            var read = Regex.Match(page, "<fieldset data-list=\"lstBudgetEmployeeDetail\" data-rows=\"([^\"]*)\" data-whole=\"true\">").Groups[1].Value;
            var rows = Rows(await Post(admin, WebUtility.HtmlDecode(read), Fields(page)));
            var amount = new Random().Next(1000, 100000);

            // the rows as the form posts them, whole, each with its audit stamp; one edited
            var edit = rows.SelectMany((r, i) => new[] { "lstBudgetEmployeeDetail.Index", "n" + i }.Concat(new[] { "BudgetItemCode", "EmployeeId", "SectionCode", "PositionCode", "Month", "NewAmount" }
                .SelectMany(f => new[] { $"lstBudgetEmployeeDetail[n{i}].{f}", f == "NewAmount" && i == 0 ? amount.ToString() : (string)r[f] }))
                .Concat(new[] { $"lstBudgetEmployeeDetail[n{i}].Audit.CreatedBy", (string)r["Audit"]["CreatedBy"] })).ToArray();
            // For row i the edit posts lstBudgetEmployeeDetail.Index = "n" + i, then six fields as
            // lstBudgetEmployeeDetail[ni].Field, then Audit.CreatedBy; for example, row 0 gives
            // lstBudgetEmployeeDetail[n0].NewAmount set to the random amount, and every other
            // value is sent back unchanged.
            var saved = await Post(admin, "/Budget/BudgetItem/SaveManualEditBudgetItems", edit);

            // Budget item 1 is expected to have rows for employees 1 and 2 only.
            Assert.Equal(new[] { 1, 2 }, rows.Select(r => (int)r["EmployeeId"]).OrderBy(e => e));
            Assert.All(rows, r => Assert.Equal(1, (int)r["BudgetItemCode"]));
            Assert.Contains("\"IsSuccessful\":true", saved);
            // The rows are read again with the same post to confirm the save.
            var after = Rows(await Post(admin, WebUtility.HtmlDecode(read), Fields(page)));
            Assert.Equal(2, after.Count);
            // Only the first row's employee carries the new amount, which matches the one field
            // that was changed.
            Assert.Equal(amount, (int)after.Single(r => (int)r["EmployeeId"] == (int)rows[0]["EmployeeId"])["NewAmount"]);
        }

        private static JArray Rows(string answer)
        {
            // A grid answer is an object whose rows sit under Data, while a tree answer is the
            // array itself; any other shape makes the cast fail.
            var json = JToken.Parse(answer);
            return (JArray)(json is JObject ? json["Data"] : json);
        }

        // the named fields of the page's post form as the script posts them (a box only when ticked, a list row's empty fields left
        // out), the token the session's post adds left out
        private static string[] Fields(string page) => Regex.Matches(Regex.Match(page, "<form action=\"[^\"]*\" method=\"post\">.*?</form>", RegexOptions.Singleline).Value, "<input [^>]*>")
            .Cast<Match>().Select(m => m.Value).Where(i => Regex.IsMatch(i, " name=\"") && !i.Contains("type=\"submit\"") && (!i.Contains("type=\"checkbox\"") || i.Contains("checked")))
            .Select(i => new[] { Regex.Match(i, " name=\"([^\"]*)\"").Groups[1].Value, Regex.Match(i, " value=\"([^\"]*)\"").Groups[1].Value }.Select(WebUtility.HtmlDecode).ToArray())
            .Where(f => f[0] != "__RequestVerificationToken" && (f[1] != "" || !f[0].Contains("]."))).SelectMany(f => f).ToArray();

        // the form's fields with those a user types in place of the form's
        private static string[] Typed(string[] form, params string[] typed)
        {
            // typed holds pairs, so its names are at the even indexes.
            var names = Enumerable.Range(0, typed.Length / 2).Select(i => typed[2 * i]).ToList();
            // The form's pairs whose names were typed are dropped and the typed pairs are
            // appended, so each name is posted once; for example, form A=1, B=2 with B=9 typed
            // posts A=1, B=9.
            return Enumerable.Range(0, form.Length / 2).Where(i => !names.Contains(form[2 * i])).SelectMany(i => new[] { form[2 * i], form[2 * i + 1] }).Concat(typed).ToArray();
        }
    }
}
