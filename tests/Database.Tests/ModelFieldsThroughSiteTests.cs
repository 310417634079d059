/*
 * Runs save-and-read round trips on several site screens, each test through its own logged-in
 * HttpClient. WithSite logs in with LogInThroughSiteTests.LogIn and takes the anti-forgery token
 * from the profile layout. It then hands the test a post delegate that adds the token to the given
 * form fields and returns the response body as a string. Tests save items made unique by GUIDs,
 * read the grid back, and search its raw JSON text with string and regex matches. Edits reuse the
 * key parsed from the grid to show that only the targeted item changes.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;
using static Database.Tests.LogInThroughSiteTests;

namespace Database.Tests
{
    /// <summary>
    /// Screens whose models were added for missing types, through the site started by scripts/start-web.sh (its REST
    /// stand-in keeps what is posted): what the user types is kept and listed, an add makes a new item and an edit
    /// changes the item it was made on.
    /// </summary>
    public class ModelFieldsThroughSiteTests
    {
        private const string Site = "http://127.0.0.1:8080";

        [Fact]
        public async Task A_look_up_screen_lists_two_items_with_their_names_and_an_edit_changes_only_its_item()
        {
            await WithSite(async post =>
            {
                var first = "Place " + Guid.NewGuid().ToString("N");
                var second = "Place " + Guid.NewGuid().ToString("N");
                await post("/Meeting/Place/Save", new[] { Field("Name", first), Field("Arabic_Name", first + " ar") });
                await post("/Meeting/Place/Save", new[] { Field("Name", second), Field("Arabic_Name", second + " ar") });
                var grid = await post("/Meeting/Place/Place_Read", new[] { Field("page", "1"), Field("pageSize", "1000") });
                // The key is read from the JSON text where PlaceCode comes directly before the
                // first item's Name. The match therefore depends on the grid writing those two
                // properties side by side; if no row matches, the group is empty.
                var code = Regex.Match(grid, "\"PlaceCode\":(\\d+),\"Name\":\"" + first + "\"").Groups[1].Value;

                // Posting with PlaceCode set targets the existing item. Arabic_Name is sent
                // unchanged, so only Name should differ.
                await post("/Meeting/Place/Save", new[] { Field("PlaceCode", code), Field("Name", first + " edited"), Field("Arabic_Name", first + " ar") });
                var edited = await post("/Meeting/Place/Place_Read", new[] { Field("page", "1"), Field("pageSize", "1000") });

                Assert.Contains("\"Arabic_Name\":\"" + second + " ar\"", grid);
                // An empty code means the first item was not found in the grid, so the edit above
                // was sent with no key.
                Assert.NotEqual("", code);
                Assert.Contains("\"PlaceCode\":" + code + ",\"Name\":\"" + first + " edited\"", edited);
                // The second item keeps its name, showing that the edit touched only the item
                // whose code was sent.
                Assert.Contains("\"Name\":\"" + second + "\"", edited);
            });
        }

        [Fact]
        public async Task A_screen_that_tells_an_add_by_a_null_key_adds_a_second_item_instead_of_overwriting_the_first()
        {
            await WithSite(async post =>
            {
                var first = "Visa " + Guid.NewGuid().ToString("N");
                var second = "Visa " + Guid.NewGuid().ToString("N");
                // Neither save sends a key, so both must be adds. If the second overwrote the
                // first, the first name would be missing from the grid.
                await post("/Recruitment/VisaStatus/Save", new[] { Field("Name", first) });
                await post("/Recruitment/VisaStatus/Save", new[] { Field("Name", second) });
                var grid = await post("/Recruitment/VisaStatus/VisaStatus_Read", new[] { Field("page", "1"), Field("pageSize", "1000") });

                Assert.Contains("\"Name\":\"" + first + "\"", grid);
                Assert.Contains("\"Name\":\"" + second + "\"", grid);
            });
        }

        [Fact]
        public async Task A_grid_of_its_own_model_lists_what_the_save_model_kept()
        {
            await WithSite(async post =>
            {
                var name = "Schedule " + Guid.NewGuid().ToString("N");
                var request = "Request " + Guid.NewGuid().ToString("N");
                await post("/Personal/TimeScheduleType/Save", new[] { Field("Name", name), Field("Arabic_Name", name + " ar"), Field("Serial", "7") });
                // RequestDate and TrackCode go along with the notes, but only Notes is checked in
                // the grid.
                await post("/WorkFlow/GeneralRequest/Save", new[] { Field("EmployeeCode", "1"), Field("Notes", request), Field("RequestDate", "2026-12-01"), Field("TrackCode", "1") });
                var schedules = await post("/Personal/TimeScheduleType/TimeScheduleType_Read", new[] { Field("page", "1"), Field("pageSize", "1000") });
                var requests = await post("/WorkFlow/GeneralRequest/GeneralRequest_Read", new[] { Field("page", "1"), Field("pageSize", "1000") });

                // Checks both the values and their order in the serialised row: Serial as a
                // string, then Name, then Arabic_Name.
                Assert.Contains("\"Serial\":\"7\",\"Name\":\"" + name + "\",\"Arabic_Name\":\"" + name + " ar\"", schedules);
                Assert.Contains("\"Notes\":\"" + request + "\"", requests);
            });
        }

        [Fact]
        public async Task The_mission_grid_lists_the_requests_with_what_was_typed_and_an_edit_changes_only_its_request()
        {
            await WithSite(async post =>
            {
                var first = "Mission " + Guid.NewGuid().ToString("N");
                var second = "Mission " + Guid.NewGuid().ToString("N");
                // Local function that builds the whole mission form. Only the reason and the
                // mission place differ between the two requests and the edit.
                KeyValuePair<string, string>[] Request(string reason, string place) => new[] { Field("RequestTypeId", "2"), Field("EmployeeId", "1"), Field("MissionPlaceCode", place),
                    Field("PermissionsDate", "2026-12-22"), Field("TimeFrom", "08:00"), Field("TimeTo", "12:00"), Field("Reason", reason) };
                await post("/WorkFlow/MissionRequest/Save", Request(first, "1"));
                await post("/WorkFlow/MissionRequest/Save", Request(second, "2"));
                var grid = await post("/WorkFlow/MissionRequest/MissionRequest_Read", new[] { Field("page", "1"), Field("pageSize", "1000") });
                // Captures the id of the row whose Reason is the first request's. Between
                // RequestTypeId and Reason the pattern allows plain text plus objects nested one
                // level deep. A row's closing brace has no opening brace before it in the match,
                // so the pattern can't run into a neighbouring row.
                var id = Regex.Match(grid, "\"MissionRequestId\":(\\d+),\"RequestTypeId\":2,[^{}]*(\\{[^{}]*\\}[^{}]*)*\"Reason\":\"" + first + "\"").Groups[1].Value;

                // The edit resends the first request's fields with a changed reason and adds
                // MissionRequestId to target the existing row.
                var edit = new List<KeyValuePair<string, string>>(Request(first + " edited", "1")) { Field("MissionRequestId", id) };
                var saved = await post("/WorkFlow/MissionRequest/Save", edit.ToArray());
                // Posts a request with a non-time TimeFrom and most fields missing; its save must
                // answer result false.
                var mistake = await post("/WorkFlow/MissionRequest/Save", new[] { Field("RequestTypeId", "2"), Field("TimeFrom", "eight") });
                var edited = await post("/WorkFlow/MissionRequest/MissionRequest_Read", new[] { Field("page", "1"), Field("pageSize", "1000") });

                Assert.NotEqual("", id);
                Assert.Contains("\"Reason\":\"" + second + "\"", grid);
                Assert.Contains("\"result\":true", saved);
                Assert.Contains("\"result\":false", mistake);
                Assert.Contains("\"Reason\":\"" + first + " edited\"", edited);
                Assert.DoesNotContain("\"Reason\":\"" + first + "\"", edited);
                Assert.Contains("\"Reason\":\"" + second + "\"", edited);
                // Equal row counts before and after show that the edit replaced the first request
                // and the failed save added no row.
                Assert.Equal(Regex.Matches(grid, "\"MissionRequestId\"").Count, Regex.Matches(edited, "\"MissionRequestId\"").Count);
            });
        }

        /// <summary>
        /// Logs in as the administrator and hands the test a post that sends the layout's anti-forgery token.
        /// </summary>
        private static async Task WithSite(Func<Func<string, KeyValuePair<string, string>[], Task<string>>, Task> test)
        {
            // A new cookie container for each call keeps this session's cookies apart from other
            // tests.
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                await LogIn(client);
                var layout = await client.GetStringAsync(Site + "/Home/MyProfile");
                // The hidden input on the profile layout supplies the token that every post of
                // this session sends. If the pattern finds nothing, the token is an empty string.
                var token = Regex.Match(layout, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;
                await test(async (path, fields) =>
                {
                    // The token is added after the caller's fields, so every post carries it
                    // without the tests naming it.
                    var all = new List<KeyValuePair<string, string>>(fields) { Field("__RequestVerificationToken", token) };
                    return await (await client.PostAsync(Site + path, new FormUrlEncodedContent(all))).Content.ReadAsStringAsync();
                });
            }
        }
    }
}
