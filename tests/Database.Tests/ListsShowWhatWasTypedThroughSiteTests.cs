using System;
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
    /// Tried through the running site as a new user would: what is typed in a screen's form is listed by its grid's read.
    /// </summary>
    public class ListsShowWhatWasTypedThroughSiteTests
    {
        private const string Site = "http://127.0.0.1:8080";

        [Fact]
        public async Task A_helpdesk_request_is_listed_with_its_request_code_and_title()
        {
            var admin = await Session("admin");
            var title = "Printer down " + Guid.NewGuid().ToString("N");
            // the form the Save GET gives, as the page posts it, with the title typed
            var page = await admin.Client.GetStringAsync(Site + "/WorkFlow/HelpdeskRequest/Save");
            var fields = Regex.Matches(page, "<input (?![^>]*type=\"checkbox\")[^>]*name=\"([^\"]+)\"(?:[^>]*value=\"([^\"]*)\")?").Cast<Match>()
                .Where(i => i.Groups[1].Value != "__RequestVerificationToken")
                .SelectMany(i => new[] { i.Groups[1].Value, i.Groups[1].Value == "HelpdeskRequestNavigation.Title" ? title : WebUtility.HtmlDecode(i.Groups[2].Value) }).ToArray();
            Assert.Contains("\"status\":true", await Post(admin, "/WorkFlow/HelpdeskRequest/Save", fields));

            var row = JObject.Parse(await Post(admin, "/WorkFlow/HelpdeskRequest/HelpdeskRequest_Read", "pageSize", "500"))["Data"].Single(r => (string)r["Title"] == title);

            Assert.True((int?)row["MasterRequestCode"] > 0);
        }
    }
}
