/*
 * Checks that ApiService.Login sends the credentials form-encoded in the request body rather than
 * in the URL. An HttpListener on a free loopback port acts as the server. It captures the single
 * request, answers with a small JSON user, and the test then checks the user name parsed from that
 * answer.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using ERPWeb.IntegrationService;
using Models.Common;
using Models.DALTATOWebClients;
using Xunit;

namespace ERPWeb.Tests
{
    /// <summary>
    /// The log-in call of ApiService against a back end on 127.0.0.1 that keeps the request it got.
    /// </summary>
    public class ApiServiceLoginTests
    {
        [Fact]
        public async Task The_password_goes_in_the_body_not_in_the_address()
        {
            // A TcpListener on port 0 gets a free port from the system. The port is read and the
            // listener stopped, so HttpListener can bind to it.
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            var address = $"http://127.0.0.1:{((IPEndPoint)tcp.LocalEndpoint).Port}/";
            tcp.Stop();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(address);
                listener.Start();
                // GetContextAsync starts before Login, so the request has a waiting receiver.
                var server = listener.GetContextAsync();
                var user = new LoggedUser { UserName = "admin", Password = "secret", SelectedBranch = new BranchModel { ServerName = "s", DatabaseName = "d", PayrollDataBaseName = "p", PayrollServerName = "ps", ClientCode = 1, BranchId = 1 } };

                var login = new ApiService().Login(user, address + "Login/Login");
                var context = await server;
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                var answer = Encoding.UTF8.GetBytes("{\"UserName\":\"admin\"}");
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();

                Assert.DoesNotContain("secret", context.Request.Url.ToString());
                Assert.Equal("userName=admin&password=secret", body);
                // login is awaited only after the response is closed, because the call cannot
                // finish before the server answers.
                Assert.Equal("admin", (await login).Response.UserName);
            }
        }
    }
}
