using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace Database.Tests
{
    /// <summary>
    /// Screens opened from the administrator's menu answer a page, through the site started by scripts/start-web.sh:
    /// the dashboards that preselect the current financial year, the new outgoing transaction's form and the referral of
    /// an incoming transaction the back end gives without its details (answered with a message).
    /// </summary>
    public class ScreensThroughSiteTests
    {
        private const string Site = "http://127.0.0.1:8080";

        [Theory]
        [InlineData("/GenerlLedger/Dashboard/Index")]
        [InlineData("/SAL/Dashboard/Index")]
        [InlineData("/AdminComm/OutgoingTransaction/Save?isExternal=false")]
        [InlineData("/AdminComm/IncomingTransaction/ReferralTransaction?id=1&isExternal=false")]
        public async Task A_menu_screen_opens_as_a_page(string screen)
        {
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                await LogInThroughSiteTests.LogIn(client);
                var page = await client.GetAsync(Site + screen);

                Assert.Equal(HttpStatusCode.OK, page.StatusCode);
                Assert.DoesNotContain("Not authorized", await page.Content.ReadAsStringAsync());
            }
        }
    }
}
