using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;
using static Database.Tests.LogInThroughSiteTests;

namespace Database.Tests
{
    /// <summary>
    /// WorkFlow request screens whose add form the layout loads from the Save GET named by the screen's data-form (the
    /// site started by scripts/start-web.sh): the form opens (the back end's open payroll month, mission place look-ups,
    /// an employee's transfer track, section look-ups of a location, employee info and publication statistics).
    /// </summary>
    public class AddFormsWorkFlowThroughSiteTests
    {
        private const string Site = "http://127.0.0.1:8080";

        [Fact]
        public async Task The_request_screens_open_their_add_form()
        {
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                await LogIn(client);
                client.DefaultRequestHeaders.Add("X-Requested-With", "XMLHttpRequest");
                foreach (var screen in new[] { "/WorkFlow/FingerPrintRequestApi", "/WorkFlow/LoanRequestApi", "/WorkFlow/MissionPlace",
                    "/WorkFlow/TransferRequestFromDepartment", "/WorkFlow/CasualRequest", "/WorkFlow/PromotionRequestApi", "/WFAcademic/ResearchProfileRequest" })
                {
                    var index = await client.GetStringAsync(Site + screen);
                    var form = await client.GetAsync(Site + WebUtility.HtmlDecode(Regex.Match(index, "data-form=\"([^\"]*)\"").Groups[1].Value));
                    var page = await form.Content.ReadAsStringAsync();

                    Assert.True(form.StatusCode == HttpStatusCode.OK, screen + ": " + form.StatusCode);
                    Assert.DoesNotContain("Exception", page);
                    Assert.Contains("method=\"post\"", page);
                }
            }
        }
    }
}
