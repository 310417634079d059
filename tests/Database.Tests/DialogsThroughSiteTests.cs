/*
 * Works each screen through its own HTML form. PostForm reads the first post form of a page, keeps
 * its fields as the page gives them, overrides or adds the ones the test names, and posts the
 * result to the form's action. Post instead sends bare fields with the anti-forgery token and
 * paging fields, as grid reads and screen scripts do. Client gives every test its own logged-in
 * client with a cookie container and the X-Requested-With header. Unique names keep rows from
 * earlier runs out of each test's lookups. Rows are found again by regexes over the read's JSON
 * text, so the order of fields in that JSON matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;
using static Database.Tests.LogInThroughSiteTests;

namespace Database.Tests
{
    /// <summary>
    /// Screens whose forms post rows, choices or files besides their fields, tried as a new user would through the site
    /// started by scripts/start-web.sh: the form a screen's page gives is filled and posted as the layout's script posts
    /// it, what was typed is listed by the screen's grid read, and a mistake gets the code's own message.
    /// </summary>
    public class DialogsThroughSiteTests
    {
        private const string Site = "http://127.0.0.1:8080";

        [Fact]
        public async Task A_meeting_and_a_member_are_edited_from_their_forms_with_their_rows()
        {
            using (var client = await Client())
            {
                var no = Unique();
                Assert.Contains("\"success\":true", await PostForm(client, "/Meeting/Meeting/Save", "MeetingNo=" + no));
                Assert.Contains("\"success\":true", await PostForm(client, "/Meeting/Meeting/Save", "MeetingNo=" + no + "-b"));
                // The code is the number just before this meeting's MeetingNo in the read JSON, so
                // this only matches while MeetingCode is written directly before MeetingNo.
                var code = Regex.Match(await Post(client, "/Meeting/Meeting/Meeting_Read"), "\"MeetingCode\":(\\d+),\"MeetingNo\":\"" + no + "\"").Groups[1].Value;
                var member = Unique();
                await PostForm(client, "/Meeting/Member/Save", "Name=" + member);
                var memberCode = Regex.Match(await Post(client, "/Meeting/Member/Member_Read"), "\"MemberCode\":(\\d+),\"Name\":\"" + member + "\"").Groups[1].Value;

                // The edit page's form is posted with only MeetingNo replaced; its other fields go
                // back as the page gives them.
                Assert.Contains("\"success\":true", await PostForm(client, "/Meeting/Meeting/Save?id=" + code, "MeetingNo=" + no + "-edited"));
                Assert.Contains("\"success\":true", await PostForm(client, "/Meeting/Member/Save?id=" + memberCode, "Name=" + member + "-edited"));
                // A non-number in MeetingCode must be refused with a message naming that field,
                // not saved.
                Assert.Contains("is not valid for MeetingCode", await PostForm(client, "/Meeting/Meeting/Save?id=" + code, "MeetingCode=x"));
                var meetings = await Post(client, "/Meeting/Meeting/Meeting_Read");
                // The edited meeting keeps its branch row, which carries the meeting's own code.
                Assert.Contains("\"MeetingNo\":\"" + no + "-edited\",\"MeetingBranchs\":[{\"MeetingCode\":" + code + "}]", meetings);
                Assert.Contains("\"MeetingNo\":\"" + no + "-b\"", meetings);
                Assert.Contains(member + "-edited", await Post(client, "/Meeting/Member/Member_Read"));
            }
        }

        [Fact]
        public async Task The_budget_variance_rules_dialog_lists_and_adds_the_rules_of_its_item()
        {
            using (var client = await Client())
            {
                // A random budget item from 100000 to 899999, so its rule list most likely holds
                // only the rules this run adds.
                var item = new Random().Next(100000, 900000);
                var dialog = "/Budget/DifferentValue/Index?budgetItemCode=" + item;
                var name = Unique();

                // The dialog must point its grid at the read for this very item.
                Assert.Contains("data-read=\"/Budget/DifferentValue/DifferentValue_Read?budgetItemCode=" + item + "\"", await client.GetStringAsync(Site + dialog));
                Assert.Contains("\"success\":true", await PostForm(client, dialog, "Name=" + name, "Value=12.5"));
                Assert.Contains("\"success\":true", await PostForm(client, dialog, "Name=" + name + "-b", "Value=3"));
                // "abc" cannot become a number, so the post must be refused with a message naming
                // Value.
                Assert.Contains("is not valid for Value", await PostForm(client, dialog, "Name=x", "Value=abc"));
                var rules = await Post(client, "/Budget/DifferentValue/DifferentValue_Read?budgetItemCode=" + item);
                Assert.Contains("\"BudgetItemCode\":" + item + ",\"Name\":\"" + name + "\",\"Arabic_Name\":null,\"Value\":12.5", rules);
                Assert.Contains(name + "-b", rules);
            }
        }

        [Fact]
        public async Task A_branch_group_is_saved_with_the_branches_ticked_on_its_form()
        {
            using (var client = await Client())
            {
                var name = Unique();
                // PostForm keeps a checkbox only when its tag contains "checked", so the posts add
                // branch 1 themselves with "+BranchId=1".
                Assert.Contains("name=\"BranchId\" value=\"1\"", await client.GetStringAsync(Site + "/ConsolidatedDashboard/BranchGroups/Save"));
                Assert.Contains("\"success\":true", await PostForm(client, "/ConsolidatedDashboard/BranchGroups/Save", "Name=" + name, "+BranchId=1"));
                Assert.Contains("\"success\":true", await PostForm(client, "/ConsolidatedDashboard/BranchGroups/Save", "Name=" + name + "-b", "+BranchId=1"));
                var groups = await Post(client, "/ConsolidatedDashboard/BranchGroups/BranchGroups_Read");
                var id = Regex.Match(groups, "\"BranchGroupId\":(\\d+),\"Name\":\"" + name + "-b\"").Groups[1].Value;

                Assert.Contains("\"Name\":\"" + name + "\"", groups);
                // The branches read must now carry the new group's id as a BranchGroupCode.
                Assert.Contains("\"BranchGroupCode\":" + id + ",", await client.GetStringAsync(Site + "/ConsolidatedDashboard/Branch/GetBranches"));
                // an edit of a group that is not there (deleted meanwhile): the repository's row count says so
                Assert.Contains("Save failed.", await PostForm(client, "/ConsolidatedDashboard/BranchGroups/Save?id=" + id, "BranchGroupId=999999"));
                // An edit posted with the group's own form and one ticked branch must succeed
                // again.
                Assert.Contains("\"success\":true", await PostForm(client, "/ConsolidatedDashboard/BranchGroups/Save?id=" + id, "+BranchId=1"));
            }
        }

        [Fact]
        public async Task An_organisation_unit_is_saved_and_edited_with_the_managers_of_its_groups()
        {
            using (var client = await Client())
            {
                var name = Unique();
                await PostForm(client, "/BasicData/OrganizationGroup/Save", "Name=" + name + "-group1");
                await PostForm(client, "/BasicData/OrganizationGroup/Save", "Name=" + name + "-group2");
                var form = await client.GetStringAsync(Site + "/BasicData/OrganizationStructure/Save?parentId=0");
                // Index of the last manager row on the new unit's form; rows [0] and [1] give "1".
                // The refused post below fills that row as well.
                var last = Regex.Matches(form, "name=\"OrganizationStructureAndGroups\\[(\\d+)\\]\\.ManagerCode\"").Cast<Match>().Last().Groups[1].Value;

                // Two units directly under the root (parentId=0), each with a manager on its first
                // group row; success comes back as "Item1":true.
                Assert.Contains("\"Item1\":true", await PostForm(client, "/BasicData/OrganizationStructure/Save?parentId=0", "Name=" + name, "OrganizationStructureAndGroups[0].ManagerCode=1"));
                Assert.Contains("\"Item1\":true", await PostForm(client, "/BasicData/OrganizationStructure/Save?parentId=0", "Name=" + name + "-b", "OrganizationStructureAndGroups[0].ManagerCode=2"));
                // The last row gets a manager and the value of the form's first selected option as
                // its group. With Name x the save must answer with this message instead of Item1
                // true.
                Assert.Contains("The organization group and the manager are required.", await PostForm(client, "/BasicData/OrganizationStructure/Save?parentId=0", "Name=x",
                    "OrganizationStructureAndGroups[0].ManagerCode=1", "OrganizationStructureAndGroups[" + last + "].ManagerCode=1",
                    "OrganizationStructureAndGroups[" + last + "].OrganizationGroupCode=" + Regex.Match(form, "<option selected=\"selected\" value=\"(\\d+)\"").Groups[1].Value));
                // The tree is read with a GET. The id taken is the one in the same JSON object as
                // the -b unit's FolderName, with no braces between them.
                var id = Regex.Match(await client.GetStringAsync(Site + "/BasicData/OrganizationStructure/OrganizationStructure_Read"), "\"id\":(\\d+),[^{}]*\"FolderName\":\"" + name + "-b\"").Groups[1].Value;
                Assert.Contains("\"Item1\":true", await PostForm(client, "/BasicData/OrganizationStructure/Save?parentId=0&id=" + id, "Name=" + name + "-edited"));
                var tree = await client.GetStringAsync(Site + "/BasicData/OrganizationStructure/OrganizationStructure_Read");
                Assert.Contains("\"FolderName\":\"" + name + "\"", tree);
                Assert.Contains("\"FolderName\":\"" + name + "-edited\"", tree);
            }
        }

        [Fact]
        public async Task A_circular_is_saved_with_the_file_uploaded_on_its_form()
        {
            using (var client = await Client())
            {
                var file = Unique() + ".txt";
                // An empty answer means the upload succeeded; the save below then names the
                // uploaded file by its path.
                Assert.Equal("", await Upload(client, file));
                Assert.Contains("\"success\":true", await PostForm(client, "/CircularsDecision/Save", "CircularsDecisionFilesNavigations[0].FilePath=" + file));
                await Upload(client, "b-" + file);
                Assert.Contains("\"success\":true", await PostForm(client, "/CircularsDecision/Save", "CircularsDecisionFilesNavigations[0].FilePath=b-" + file));
                // Finds the circular whose first file has this path. The file's bytes come back as
                // a JSON number array, matched by [\d,]+, and Regex.Escape keeps the dot in ".txt"
                // literal.
                var code = Regex.Match(await Post(client, "/CircularsDecision/CircularsDecision_Read"), "\"CircularsDecisionCode\":(\\d+),\"CircularsDecisionFilesNavigations\":\\[\\{\"FileContent\":\\[[\\d,]+\\],\"FilePath\":\"" + Regex.Escape(file)).Groups[1].Value;

                // Edits only EventDate, in the format the form posts; the read below checks that
                // the file is still attached.
                Assert.Contains("\"success\":true", await PostForm(client, "/CircularsDecision/Save?id=" + code, "EventDate=01/12/2026 10:00:00 AM"));
                Assert.Equal("The file type is not allowed.", await Upload(client, "circular.exe"));
                var circulars = await Post(client, "/CircularsDecision/CircularsDecision_Read");
                // 99 is the first byte of the uploaded UTF-8 text "circular text", the letter c,
                // showing the file's content survived the edit.
                Assert.Contains("\"CircularsDecisionCode\":" + code + ",\"CircularsDecisionFilesNavigations\":[{\"FileContent\":[99,", circulars);
                Assert.Contains("\"FilePath\":\"b-" + file + "\"", circulars);
            }
        }

        [Fact]
        public async Task A_new_security_group_is_offered_the_modules_privileges_and_keeps_those_ticked()
        {
            using (var client = await Client())
            {
                var name = Unique();
                await PostForm(client, "/SecurityGroup/Save", "Name=" + name, "Arabic_Name=" + name);
                // The new group's id is taken from its option on the privileges page, matched by
                // its unique name.
                var group = Regex.Match(await client.GetStringAsync(Site + "/SecurityPrivilege/Index"), "<option value=\"(\\d+)\">" + name + "<").Groups[1].Value;
                // the meeting module (20398): its pages' privileges, none held by the new group
                var offered = await Post(client, "/SecurityPrivilege/LoadPrivilegeView", "groups=" + group, "module=20398");

                Assert.Contains("type=\\\"checkbox\\\" value=\\\"17043\\\"  /\\u003e", offered);
                // Ticks 17043 and 17025 and clears 17007 for the group; the same call with no
                // groups field must report Failed.
                Assert.Contains("Succeded", await Post(client, "/SecurityPrivilege/SaveChangeSelect", "groups=" + group, "userId=", "privilages=17043,17025", "privilagesReset=17007"));
                Assert.Contains("Failed", await Post(client, "/SecurityPrivilege/SaveChangeSelect", "privilages=17043", "privilagesReset=17007"));
                var ticked = await Post(client, "/SecurityPrivilege/LoadPrivilegeView", "groups=" + group, "module=20398");
                Assert.Contains("value=\\\"17043\\\" checked", ticked);
                Assert.Contains("value=\\\"17025\\\" checked", ticked);
                Assert.Contains("value=\\\"17007\\\"  /\\u003e", ticked);
            }
        }

        /// <summary>
        /// "Probe " plus the first ten hex digits of a new GUID, such as "Probe 3f2a9c01b7".
        /// </summary>
        private static string Unique() => "Probe " + Guid.NewGuid().ToString("N").Substring(0, 10);

        private static async Task<HttpClient> Client()
        {
            var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
            // Every request of this client carries the header that marks a browser script call.
            client.DefaultRequestHeaders.Add("X-Requested-With", "XMLHttpRequest");
            await LogIn(client);
            return client;
        }

        /// <summary>Posts fields (name=value) with the token of the layout, as a grid read or a screen's script posts.</summary>
        private static async Task<string> Post(HttpClient client, string path, params string[] values)
        {
            var token = Regex.Match(await client.GetStringAsync(Site + "/Home/MyProfile"), "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;
            // Each "name=value" is split at its first '=', so "userId=" posts an empty userId and
            // a value may itself contain '='. The token and paging fields follow the caller's
            // fields.
            var fields = values.Select(v => Field(v.Split('=')[0], v.Substring(v.IndexOf('=') + 1))).Concat(new[] { Field("__RequestVerificationToken", token), Field("page", "1"), Field("pageSize", "500") });
            return await (await client.PostAsync(Site + path, new FormUrlEncodedContent(fields))).Content.ReadAsStringAsync();
        }

        /// <summary>
        /// Fills the first post form of the page as a user does (name=value replaces the field's value, +name=value adds a
        /// field, as a ticked box) and posts it with its other fields as the page gives them.
        /// </summary>
        private static async Task<string> PostForm(HttpClient client, string page, params string[] values)
        {
            // Only the first form with method="post" is used. Its action and inner HTML are
            // captured, and Singleline lets the match span lines.
            var form = Regex.Match(await client.GetStringAsync(Site + page), "<form action=\"([^\"]*)\" method=\"post\"[^>]*>(.*?)</form>", RegexOptions.Singleline);
            string Attr(string tag, string name) => WebUtility.HtmlDecode(Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"").Groups[1].Value);
            // Keeps named inputs and selects, but drops submit and file inputs and any checkbox
            // whose tag lacks "checked". A select posts its selected option's value, or "" when no
            // option is selected.
            var fields = Regex.Matches(form.Groups[2].Value, "<input\\b[^>]*>|<select\\b.*?</select>", RegexOptions.Singleline).Cast<Match>().Select(m => m.Value)
                .Where(t => Attr(t, "name") != "" && !Regex.IsMatch(t, "type=\"(submit|file)\"") && (!Regex.IsMatch(t, "type=\"checkbox\"") || t.Contains("checked")))
                .Select(t => new[] { Attr(t, "name"), t.StartsWith("<select") ? WebUtility.HtmlDecode(Regex.Match(t, "<option selected=\"selected\" value=\"([^\"]*)\"").Groups[1].Value) : Attr(t, "value") })
                .ToList();
            foreach (var value in values)
            {
                var name = value.Split('=')[0];
                var field = fields.FirstOrDefault(f => f[0] == name);
                // A "+" name always adds a new field, so a box can be posted beside one already on
                // the form. A name the form lacks is added as well; otherwise the first field of
                // that name takes the value.
                if (name.StartsWith("+") || field == null)
                    fields.Add(field = new[] { name.TrimStart('+'), "" });
                field[1] = value.Substring(value.IndexOf('=') + 1);
            }
            // The action is HTML-decoded so an &amp; in its query string is posted as &.
            var posted = await client.PostAsync(Site + WebUtility.HtmlDecode(form.Groups[1].Value), new FormUrlEncodedContent(fields.Select(f => Field(f[0], f[1]))));
            return await posted.Content.ReadAsStringAsync();
        }

        /// <summary>Uploads a file into the user's temporary folder as a form's file box does (Upload/AsyncSave).</summary>
        private static async Task<string> Upload(HttpClient client, string fileName)
        {
            var token = Regex.Match(await client.GetStringAsync(Site + "/Home/MyProfile"), "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;
            // The token goes as its own part; the file part is named "files", carries the given
            // file name and always holds the text "circular text".
            var body = new MultipartFormDataContent { { new StringContent(token), "__RequestVerificationToken" }, { new ByteArrayContent(System.Text.Encoding.UTF8.GetBytes("circular text")), "files", fileName } };
            return await (await client.PostAsync(Site + "/Upload/AsyncSave", body)).Content.ReadAsStringAsync();
        }
    }
}
