using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;
using static Database.Tests.LogInThroughSiteTests;

namespace Database.Tests
{
    /// <summary>
    /// Add forms that the screen's page loads from its Save GET, as the layout's script loads them from the site started
    /// by scripts/start-web.sh: they read look-ups from the REST back end (the penalties list, the project documents'
    /// countries, categories and projects) that the stand-in's first items give.
    /// </summary>
    public class AddFormsPeopleThroughSiteTests
    {
        private const string Site = "http://127.0.0.1:8080";

        [Theory]
        [InlineData("/Appraisal/AttendancePointSetup/Index")]
        [InlineData("/Appraisal/AttendancePointSetupApi/Index")]
        [InlineData("/Archive/ProjectDocument/Index")]
        public async Task The_add_form_a_screen_loads_opens(string screen)
        {
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                await LogIn(client);
                var page = await client.GetStringAsync(Site + screen);
                var request = new HttpRequestMessage(HttpMethod.Get, Site + WebUtility.HtmlDecode(Regex.Match(page, "data-form=\"([^\"]*)\"").Groups[1].Value));
                request.Headers.Add("X-Requested-With", "XMLHttpRequest");

                var form = await client.SendAsync(request);

                Assert.Equal(HttpStatusCode.OK, form.StatusCode);
                Assert.Contains("<form action=\"" + screen.Replace("/Index", "/Save") + "\" method=\"post\"", await form.Content.ReadAsStringAsync());
            }
        }
    }
}
