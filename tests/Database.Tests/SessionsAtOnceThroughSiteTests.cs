using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Xunit;
using static Database.Tests.SlipsThroughSiteTests;

namespace Database.Tests
{
    /// <summary>
    /// Tried through the running site as users working at once would: four sessions, each at the same time, open the
    /// organisation-unit form and the overtime request form (async actions, loaded as the screens' scripts load them)
    /// again and again, and every load answers its form, none a 500 from a view rendered without its request's context.
    /// </summary>
    public class SessionsAtOnceThroughSiteTests
    {
        private const string Site = "http://127.0.0.1:8080";

        [Fact]
        public async Task Four_sessions_at_once_get_their_async_forms_every_time()
        {
            var forms = new[] { "/BasicData/OrganizationStructure/Save", "/WorkFlow/OverTimeRequestApi/Save" };
            var sessions = await Task.WhenAll(Enumerable.Range(0, 4).Select(_ => Session("admin")));

            var failed = await Task.WhenAll(sessions.Select(async session =>
            {
                var failures = new List<string>();
                for (var i = 0; i < 25; i++)
                {
                    foreach (var form in forms)
                    {
                        var response = await session.Client.GetAsync(Site + form);
                        var page = await response.Content.ReadAsStringAsync();
                        if (response.StatusCode != HttpStatusCode.OK || !page.Contains("<form action=\"" + form + "\""))
                        {
                            failures.Add(form + " " + (int)response.StatusCode);
                        }
                    }
                }
                return failures;
            }));

            Assert.Empty(failed.SelectMany(f => f));
        }
    }
}
