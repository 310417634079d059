using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;
using static Database.Tests.LogInThroughSiteTests;

namespace Database.Tests
{
    /// <summary>
    /// Add forms opened as their screens open them, from the site started by scripts/start-web.sh: an expense due's
    /// (its Index page loads the Save GET, which splits the REST back end's serial as "YearMonth-Serial"), a financial
    /// year's (the fields its Save takes, from the year the back end answers) and a reply to
    /// a transaction (opened with the transaction's code; the back end's prepare-to-save answer may carry no reply).
    /// </summary>
    public class AddFormsFinanceThroughSiteTests
    {
        private const string Site = "http://127.0.0.1:8080";

        [Theory]
        [InlineData("/GenerlLedger/ExpenseDue/Save", "name=\"ExpenseDueSerialStr\"")]
        [InlineData("/GenerlLedger/FinancialYears/Save", "name=\"StartingYearDate\"")]
        [InlineData("/AdminComm/TransactionFlow/Save?transactionCode=1&isExternal=false", "name=\"TransactionCode\"")]
        public async Task The_add_form_opens(string address, string field)
        {
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                await LogIn(client);
                var request = new HttpRequestMessage(HttpMethod.Get, Site + address);
                request.Headers.Add("X-Requested-With", "XMLHttpRequest");

                var form = await client.SendAsync(request);
                var html = await form.Content.ReadAsStringAsync();

                Assert.Equal(HttpStatusCode.OK, form.StatusCode);
                Assert.Contains(field, html);
                Assert.DoesNotContain("exceptionMessage", html);
            }
        }
    }
}
