/*
 * Runs many site screens over one logged-in HttpClient held in a field, so the cookies from LogIn
 * stay with every request a test makes. Post fetches a new anti-forgery token from the profile
 * page before each form post and adds paging fields. PostJson does the same but sends the token as
 * the ParamVerificationToken query value, with a JSON body. SaveTwo logs in, saves two GUID-named
 * items and checks each answer for one of several success flags. FormOf loads a form as an AJAX
 * request and replays its inputs with the typed values put in their place.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;
using static Database.Tests.LogInThroughSiteTests;

namespace Database.Tests
{
    /// <summary>
    /// Screens that read back what the REST back ends keep, as a new user runs them through the site started by
    /// scripts/start-web.sh and its REST back-end stand-in: the audit stamps of saved items, lists posted to
    /// Add&lt;X&gt;List, an enum's name as a key, master requests read by their codes, the seeded tracks and profiles, lists
    /// posted inside a save's object, a manual edit's rows replaced, archive folders opened by their tree id, the
    /// seeded finger-print type; reads that answer the items asked for: a new account's form, a budget item's rows, a
    /// folder's level, a project's finger-area units, the next closing month of the penalties form.
    /// </summary>
    public class RestBackEndThroughSiteTests
    {
        private const string Site = "http://127.0.0.1:8080";

        [Fact]
        public async Task Two_saved_accounts_show_in_the_accounts_tree()
        {
            // SaveTwo does the log-in itself, so this test makes no separate LogIn call.
            var names = await SaveTwo("/GenerlLedger/AccountsChart/Save", "Account", n => new[] { Field("Name", n), Field("Arabic_Name", n), Field("SerialNo", "9") });

            var tree = await Post("/GenerlLedger/AccountsChart/AccountsChart_Read");

            Assert.All(names, n => Assert.Contains(n, tree));
        }

        [Fact]
        public async Task Two_accounts_added_from_the_new_account_form_show_in_the_accounts_tree()
        {
            // Logs in on the shared client; the Post and FormOf calls that follow rely on its
            // cookies.
            await LogIn(client);
            var names = new[] { 1, 2 }.Select(i => $"Account {Guid.NewGuid():N} {i}").ToArray();
            foreach (var name in names)
                Assert.Contains("\"IsFound\":true", await Post("/GenerlLedger/AccountsChart/Save", await FormOf("/GenerlLedger/AccountsChart/Save", Field("Name", name), Field("Arabic_Name", name))));

            var tree = await Post("/GenerlLedger/AccountsChart/AccountsChart_Read");

            Assert.All(names, n => Assert.Contains(n, tree));
        }

        [Fact]
        public async Task A_budget_items_rows_read_by_its_id_are_its_own()
        {
            await LogIn(client);
            // A random code from 1000 to 999999 keeps rows from earlier runs from matching. code +
            // 1 is saved as a second item whose rows must not appear in the read.
            var code = new Random().Next(1000, 1000000);
            foreach (var each in new[] { code, code + 1 })
                await SaveManualEdit(new JArray(new JObject { ["BudgetItemCode"] = each, ["EmployeeId"] = 1, ["NewAmount"] = 10, ["Audit"] = new JObject() }));

            // Only the rows of code are asked for.
            var rows = (JArray)JObject.Parse(await Post("/Budget/BudgetItem/BudgetEmployeeDetail_Read", Field("BudgetItemCode", code.ToString())))["Data"];

            Assert.NotEmpty(rows);
            // Every returned row must carry the requested code, so a row of code + 1 would fail
            // here.
            Assert.All(rows, r => Assert.Equal(code, (int)r["BudgetItemCode"]));
        }

        [Fact]
        public async Task A_budget_items_edit_form_opens_and_its_manual_edit_saves()
        {
            await LogIn(client);
            var code = new Random().Next(1000, 1000000).ToString();
            // The item is saved first so that its edit form at Configure1/code has an item to
            // open.
            await Post("/Budget/BudgetItem/Save", Field("BudgetItemCode", code), Field("CalculatedWayCode", "1"));
            var form = await client.GetAsync(Site + "/Budget/BudgetItem/Configure1/" + code);
            // the rows as the grid holds them, then as the grid reads them back (with the back end's audit)
            var first = await SaveManualEdit(new JArray(new JObject { ["BudgetItemCode"] = int.Parse(code), ["EmployeeId"] = 1, ["NewAmount"] = 120, ["Audit"] = new JObject() }));
            var rows = (JArray)JObject.Parse(await Post("/Budget/BudgetItem/BudgetEmployeeDetail_Read", Field("BudgetItemCode", code)))["Data"];
            // The last row read back, audit included, is changed and the whole list is saved
            // again.
            rows.Last()["NewAmount"] = 135;
            var edit = await SaveManualEdit(rows);

            Assert.Equal(HttpStatusCode.OK, form.StatusCode);
            Assert.Contains("\"IsSuccessful\":true", first);
            Assert.Contains("\"IsSuccessful\":true", edit);
            // The read after the second save must show the changed amount.
            Assert.Contains("\"NewAmount\":135", await Post("/Budget/BudgetItem/BudgetEmployeeDetail_Read", Field("BudgetItemCode", code)));
            // the save of the list replaces the item's rows: still one
            Assert.Single(((JArray)JObject.Parse(await Post("/Budget/BudgetItem/BudgetEmployeeDetail_Read", Field("BudgetItemCode", code)))["Data"]).Where(r => (string)r["BudgetItemCode"] == code));
        }

        [Fact]
        public async Task Two_delegated_request_signatures_are_listed_with_what_was_typed()
        {
            await LogIn(client);
            var comments = new[] { 1, 2 }.Select(i => $"Signature {Guid.NewGuid():N} {i}").ToArray();
            // The signatures go as JSON under lstRequestsSignatures, each with a random
            // RequestSignatureCode, and the delegate's code 2 is sent beside them.
            var saved = await PostJson("/WorkFlow/ChangeRequestsSignatures/SaveRequetsSignatures", new JObject
            {
                ["delegatedUserCode"] = 2,
                ["lstRequestsSignatures"] = new JArray(comments.Select(c => new JObject { ["RequestTypeCode"] = 4, ["RequestSignatureCode"] = new Random().Next(1000, 1000000), ["Turn"] = 1, ["Comment"] = c }))
            });

            // The read is a GET filtered to turn 1 and user code 2, the values the save used.
            var grid = await client.GetStringAsync(Site + "/WorkFlow/ChangeRequestsSignatures/ChangeRequestsSignatures_Read?notActiveEmpsCheckBox=false&srchTurn=1&srchUserCode=2");

            Assert.Contains("\"success\":true", saved);
            Assert.All(comments, c => Assert.Contains(c, grid));
        }

        [Fact]
        public async Task Two_saved_holiday_maps_are_listed()
        {
            // The holiday maps are saved with a one-day range; only their names are checked in the
            // list.
            var names = await SaveTwo("/Attendance/HolidaysMap/Save", "Holiday", n => new[] { Field("Name", n), Field("Arabic_Name", n), Field("FromDate", "2026-12-20"), Field("ToDate", "2026-12-20") });

            var list = await Post("/Attendance/HolidaysMap/HolidaysMap_Read");

            Assert.All(names, n => Assert.Contains(n, list));
        }

        [Fact]
        public async Task The_loan_signature_screen_opens()
        {
            await LogIn(client);

            var page = await client.GetAsync(Site + "/WorkFlow/LoanRequestSignatureApi/Index");

            Assert.Equal(HttpStatusCode.OK, page.StatusCode);
            // The page must mention LoanRequest_Read, the read its grid calls.
            Assert.Contains("LoanRequest_Read", await page.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task The_purchase_orders_grid_lists_orders_of_two_consolidated_requests()
        {
            // Two consolidated purchase requests are saved first so that each order can refer to
            // one of them.
            var requests = await SaveTwo("/WorkFlow/ConslidatedPurchasesRequest/Save", "Consolidated", n => new[] { Field("Notes", n), Field("RequestDate", "2026-12-19") });
            // the order form offers the consolidated requests the back end lists
            var stored = JArray.Parse(await client.GetStringAsync("http://127.0.0.1:8095/33/ConslidatedPurchasesRequest"));
            // SaveTwo's names end in 1 or 2, so the first order is tied to the first request and
            // the second order to the second. The request is found in the stored list by its
            // Notes.
            var orders = await SaveTwo("/PUR/PurchaseOrder/Save", "Order", n => new[]
            {
                Field("Notes", n), Field("SupplierCode", "1"), Field("CurrencyCode", "1"), Field("PurchasesOrderDate", "2026-12-19"), Field("ShipmentDate", "2026-12-30"),
                Field("ConslidatedPurchasesRequestCode", (string)stored.Single(r => (string)r["Notes"] == requests[n.EndsWith("1") ? 0 : 1])["MasterRequestCode"]),
                Field("PurchasesOrderDetails[0].ItemCardCode", "1"), Field("PurchasesOrderDetails[0].Quantity", "2"), Field("PurchasesOrderDetails[0].UnitPrice", "10")
            });

            var grid = await Post("/PUR/PurchaseOrder/PurchaseOrder_Read");

            Assert.All(orders, n => Assert.Contains(n, grid));
        }

        [Fact]
        public async Task The_organisation_structures_new_unit_form_opens_and_its_tree_lists_two_saved_units()
        {
            var names = await SaveTwo("/BasicData/OrganizationStructure/Save", "Unit", n => new[] { Field("Name", n), Field("Arabic_Name", n) });

            // The new-unit form is requested with parentId 0 and must answer 200.
            var form = await client.GetAsync(Site + "/BasicData/OrganizationStructure/Save?parentId=0");
            var tree = await Post("/BasicData/OrganizationStructure/OrganizationStructure_Read");

            Assert.Equal(HttpStatusCode.OK, form.StatusCode);
            Assert.All(names, n => Assert.Contains(n, tree));
        }

        [Fact]
        public async Task Two_saved_archive_folders_are_listed()
        {
            var names = await SaveTwo("/Archive/UsersFilesArchiveAPI/SaveFolder", "Folder", n => new[] { Field("FolderName", n) });

            var tree = await Post("/Archive/UsersFilesArchiveAPI/UserFolders_Read", Field("userCode", "1"));

            Assert.All(names, n => Assert.Contains(n, tree));
        }

        [Fact]
        public async Task Files_added_to_a_folder_of_the_archive_tree_are_listed_in_it()
        {
            var folder = (await SaveTwo("/Archive/UsersFilesArchiveAPI/SaveFolder", "Folder", n => new[] { Field("FolderName", n) }))[0];
            // The folder's node in the root listing gives its id, which the file saves and the
            // folder read use as FolderCode.
            var node = JArray.Parse(await Post("/Archive/UsersFilesArchiveAPI/UserFolders_Read", Field("userCode", "1"))).Single(n => (string)n["FolderName"] == folder);
            var files = new[] { 1, 2 }.Select(i => $"file-{Guid.NewGuid():N}-{i}.pdf").ToArray();
            // Each file is posted as the only item of lstFiles, with indexed field names so that
            // it binds as a list.
            foreach (var file in files)
                Assert.Contains("\"Result\":true", await Post("/Archive/UsersFilesArchiveAPI/SaveFile", Field("lstFiles[0].FolderCode", (string)node["id"]), Field("lstFiles[0].FileName", file), Field("lstFiles[0].FileDate", "2026-12-19")));

            // Opening the folder by its tree id must list both file names.
            var opened = await Post("/Archive/UsersFilesArchiveAPI/FolderFiles_Read", Field("FolderCode", (string)node["id"]));

            Assert.All(files, f => Assert.Contains(f, opened));
        }

        [Fact]
        public async Task A_child_folder_is_listed_under_its_parent_only()
        {
            var parent = (await SaveTwo("/Archive/UsersFilesArchiveAPI/SaveFolder", "Folder", n => new[] { Field("FolderName", n) }))[0];
            // The parent's id is taken from its node in the root listing and sent as ParentID for
            // the child.
            var id = (string)JArray.Parse(await Post("/Archive/UsersFilesArchiveAPI/UserFolders_Read", Field("userCode", "1"))).Single(n => (string)n["FolderName"] == parent)["id"];
            var child = (await SaveTwo("/Archive/UsersFilesArchiveAPI/SaveFolder", "Child", n => new[] { Field("FolderName", n), Field("ParentID", id) }))[0];

            var root = await Post("/Archive/UsersFilesArchiveAPI/UserFolders_Read", Field("userCode", "1"));
            // With id set, the read returns that folder's level instead of the root.
            var level = await Post("/Archive/UsersFilesArchiveAPI/UserFolders_Read", Field("userCode", "1"), Field("id", id));

            // The child must appear only under its parent, and the parent must not be listed among
            // its own children.
            Assert.DoesNotContain(child, root);
            Assert.Contains(child, level);
            Assert.DoesNotContain(parent, level);
        }

        [Fact]
        public async Task Two_units_of_a_finger_area_project_are_listed()
        {
            var project = (await SaveTwo("/Attendance/FingerAreaProjects/Save", "Project", n => new[] { Field("Name", n), Field("ArabicName", n) }))[0];
            // The project's code is taken from the grid by its name; it then scopes both the unit
            // form and the unit read.
            var code = (string)JObject.Parse(await Post("/Attendance/FingerAreaProjects/FingerAreaProjects_Read"))["Data"].Single(p => (string)p["Name"] == project)["FingerAreaProjectsCode"];
            // Each unit code is a random number with 1 or 2 appended: 48213 with 1 gives 482131.
            // The two codes are therefore distinct and stay numeric.
            var units = new[] { 1, 2 }.Select(i => $"{new Random().Next(1000, 1000000)}{i}").ToArray();
            foreach (var unit in units)
                Assert.Contains("\"Success\":true", await Post("/Attendance/FingerAreaUnit/Save", await FormOf("/Attendance/FingerAreaUnit/Save?fingerAreaProjectCode=" + code, Field("UnitCode", unit), Field("UnitNumber", "1"))));

            var listed = await Post("/Attendance/FingerAreaUnit/FingerAreaUnit_Read?fingerAreaProjectCode=" + code);

            // Units are matched as unquoted numbers after UnitCode, so a code written as a JSON
            // string would fail.
            Assert.All(units, u => Assert.Contains($"\"UnitCode\":{u}", listed));
        }

        [Fact]
        public async Task The_penalties_form_opens_and_two_added_penalties_are_listed()
        {
            await LogIn(client);
            // Employee codes are built like the unit codes. Every other field comes from the
            // penalties form, including the closing month it fills in.
            var employees = new[] { 1, 2 }.Select(i => $"{new Random().Next(1000, 100000)}{i}").ToArray();
            foreach (var employee in employees)
                Assert.Contains("\"Success\":true", await Post("/Personal/Penalties/Save", await FormOf("/Personal/Penalties/Save", Field("EmployeeCode", employee))));

            var grid = await Post("/Personal/Penalties/Penalties_Read");

            // Employee codes, like unit codes, are matched as unquoted JSON numbers.
            Assert.All(employees, e => Assert.Contains($"\"EmployeeCode\":{e}", grid));
        }

        [Fact]
        public async Task The_smart_requests_finger_print_direction_offers_the_seeded_type()
        {
            await LogIn(client);
            // The header is set on the client, so every later request in this test, token fetches
            // included, is sent as an AJAX call.
            client.DefaultRequestHeaders.Add("X-Requested-With", "XMLHttpRequest");
            // The first post picks choice 5. The second, with requestType 5 and propertyName
            // Direction, answers with that property's options as Text entries.
            await Post("/WorkFlow/SmartRequest/SelectChoice", Field("choiceId", "5"), Field("choiceValue", "5"));

            var types = await Post("/WorkFlow/SmartRequest/SelectChoice", Field("choiceId", "0"), Field("choiceValue", "0"), Field("requestType", "5"), Field("propertyName", "Direction"));

            Assert.Contains("\"Text\":\"Missing punch\"", types);
        }

        [Fact]
        public async Task My_profile_shows_the_administrators_name_and_department()
        {
            await LogIn(client);

            var profile = await client.GetStringAsync(Site + "/Home/MyProfile");

            // Only the text after the first closing nav tag is searched, so the name and
            // department must appear in the page body. If the tag is absent, IndexOf gives -1 and
            // Substring throws.
            var shown = profile.Substring(profile.IndexOf("</nav>", StringComparison.Ordinal));
            Assert.Contains("Administrator", shown);
            Assert.Contains("General administration", shown);
        }

        [Fact]
        public async Task A_store_request_saves_on_the_track_its_form_gives()
        {
            await LogIn(client);
            var form = await client.GetStringAsync(Site + "/WorkFlow/StoreRequest/Save");
            // The TrackCode input's value is posted back, so the save uses the track the form
            // offers.
            var track = Regex.Match(form, "name=\"TrackCode\"[^>]*value=\"([^\"]*)\"").Groups[1].Value;
            var notes = "Store request " + Guid.NewGuid().ToString("N");

            var saved = await Post("/WorkFlow/StoreRequest/Save", Field("TrackCode", track), Field("Notes", notes), Field("RequestDate", "2026-12-19"),
                Field("StoreTransactionRequestNavigations.FromStoreCode", "1"), Field("StoreTransactionRequestNavigations.StoreCode", "1"));

            // The save answers IsSucceeded, and the notes must then appear in the request grid.
            Assert.Contains("\"IsSucceeded\":true", saved);
            Assert.Contains(notes, await Post("/WorkFlow/StoreRequest/StoreRequest_Read"));
        }

        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own client and
        /// cookies.
        /// </summary>
        private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });

        /// <summary>
        /// Logs in and saves two items named "&lt;what&gt; &lt;guid&gt; 1" and "... 2" with the form's fields; gives the names.
        /// </summary>
        private async Task<string[]> SaveTwo(string path, string what, Func<string, System.Collections.Generic.KeyValuePair<string, string>[]> fields)
        {
            await LogIn(client);
            var names = new[] { 1, 2 }.Select(i => $"{what} {Guid.NewGuid():N} {i}").ToArray();
            foreach (var name in names)
                Assert.Matches("(?i)\"(success|IsFound|Item1|Result|IsSucceeded)\":true", await Post(path, fields(name)));
            return names;
        }

        private async Task<string> Post(string path, params System.Collections.Generic.KeyValuePair<string, string>[] fields)
        {
            // Every post adds page 1 and pageSize 500, so read screens return up to 500 rows.
            // Fetching the token on each post costs an extra GET of the profile page.
            var form = new[] { Field("__RequestVerificationToken", await Token()), Field("page", "1"), Field("pageSize", "500") }.Concat(fields);
            return await (await client.PostAsync(Site + path, new FormUrlEncodedContent(form))).Content.ReadAsStringAsync();
        }

        /// <summary>
        /// The fields of the form that path gives as the layout's script loads it (its inputs but check boxes, with their
        /// values), the typed ones in their place.
        /// </summary>
        private async Task<System.Collections.Generic.KeyValuePair<string, string>[]> FormOf(string path, params System.Collections.Generic.KeyValuePair<string, string>[] typed)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, Site + path);
            request.Headers.Add("X-Requested-With", "XMLHttpRequest");
            // EnsureSuccessStatusCode makes a failed form load throw instead of replaying an error
            // page's inputs.
            var form = await (await client.SendAsync(request)).EnsureSuccessStatusCode().Content.ReadAsStringAsync();
            // The lookaheads find name and value in any attribute order, and check boxes and
            // submit buttons are skipped. The token input is dropped because Post adds its own,
            // and each typed field replaces the input of the same name.
            return Regex.Matches(form, "<input (?=[^>]*name=\"([^\"]+)\")(?![^>]*type=\"(checkbox|submit)\")(?=[^>]*value=\"([^\"]*)\")").Cast<Match>()
                .Select(m => Field(m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[3].Value)))
                .Where(f => f.Key != "__RequestVerificationToken" && typed.All(t => t.Key != f.Key)).Concat(typed).ToArray();
        }

        /// <summary>
        /// The whole row list is sent under lstBudgetEmployeeDetail as one JSON object.
        /// </summary>
        private Task<string> SaveManualEdit(JArray rows) => PostJson("/Budget/BudgetItem/SaveManualEditBudgetItems", new JObject { ["lstBudgetEmployeeDetail"] = rows });

        private async Task<string> PostJson(string path, JObject json)
        {
            var body = new StringContent(json.ToString(), Encoding.UTF8, "application/json");
            // The token goes in the query string because the JSON body has no form field to carry
            // it.
            return await (await client.PostAsync(Site + path + "?ParamVerificationToken=" + Uri.EscapeDataString(await Token()), body)).Content.ReadAsStringAsync();
        }

        /// <summary>
        /// Reads the token from the profile layout's hidden input; if the pattern finds nothing,
        /// the token is an empty string.
        /// </summary>
        private async Task<string> Token() => Regex.Match(await client.GetStringAsync(Site + "/Home/MyProfile"),
            "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;
    }
}
