/*
 * Runs IntegrationManager's Get and Post against an HttpListener on a free loopback port, opened
 * by the constructor and closed by Dispose, so each test instance has its own listener. Each test
 * first starts Answer, which waits for one request, keeps it and its body in fields, and replies
 * with the given status and JSON. The test then makes the client call and awaits Answer before
 * asserting on both sides. SignIn puts a session holding a user token on HttpContext.Current for
 * the bearer test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Web.SessionState;
using DALTATO.Integration;
using Models.Common;
using Xunit;

namespace Integration.Tests
{
    /// <summary>
    /// IntegrationManager against a back end on 127.0.0.1 that gives one canned answer and keeps the
    /// request it got.
    /// </summary>
    public class IntegrationManagerTests : IDisposable
    {
        /// <summary>
        /// The shape the canned JSON answers map onto.
        /// </summary>
        public class BankModel
        {
            public int BankCode { get; set; }
            public string Name { get; set; }
        }

        private readonly HttpListener _listener = new HttpListener();
        private readonly string _baseAddress;
        /// <summary>
        /// Set by Answer, and read only after its task has been awaited.
        /// </summary>
        private HttpListenerRequest _request;
        private string _requestBody;

        public IntegrationManagerTests()
        {
            // xUnit makes one class instance per test, so each test gets its own port and prefix.
            var port = FreePort();
            _baseAddress = $"http://127.0.0.1:{port}/";
            _listener.Prefixes.Add(_baseAddress);
            _listener.Start();
        }

        public void Dispose()
        {
            // SignIn sets HttpContext.Current, and clearing it keeps a signed-in user from
            // carrying into the next test.
            HttpContext.Current = null;
            _listener.Close();
        }

        /// <summary>
        /// A request of a signed-in user whose session holds his token.
        /// </summary>
        private static void SignIn(string token)
        {
            var context = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(new StringWriter()));
            var session = new HttpSessionStateContainer("test", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
            SessionStateUtility.AddHttpSessionStateToContext(context, session);
            // The token goes in Session["LoggedUser"], where the bearer test expects it to be
            // found.
            context.Session["LoggedUser"] = new LoggedUser { UserCode = 1, Token = token };
            HttpContext.Current = context;
        }

        private static int FreePort()
        {
            // Port 0 lets the operating system pick an unused port, read back from LocalEndpoint;
            // the socket is then stopped so HttpListener can bind to that port.
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            var port = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();
            return port;
        }

        private async Task Answer(HttpStatusCode status, string json)
        {
            var context = await _listener.GetContextAsync();
            _request = context.Request;
            // The body is read to the end before replying, so POST tests can check what was sent.
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                _requestBody = reader.ReadToEnd();
            }
            var bytes = Encoding.UTF8.GetBytes(json);
            context.Response.StatusCode = (int)status;
            context.Response.ContentType = "application/json";
            // An explicit length lets the client read the whole reply before Close ends it.
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        [Fact]
        public async Task Get_with_a_key_gives_the_back_end_answer_as_response()
        {
            // Started before the call so the listener is already waiting, then awaited after the
            // call.
            var server = Answer(HttpStatusCode.OK, "{\"BankCode\":7,\"Name\":\"National Bank\"}");

            // Key 7 is appended as a path segment, giving /Bank/7.
            var result = await new IntegrationManager().Get<BankModel>(_baseAddress, "Bank", 7, false);
            await server;

            Assert.Equal("GET", _request.HttpMethod);
            Assert.Equal("/Bank/7", _request.Url.AbsolutePath);
            Assert.True(result.IsSucceded);
            Assert.Equal(HttpStatusCode.OK, result.StatusCode);
            Assert.Equal(7, result.Response.BankCode);
            Assert.Equal("National Bank", result.Response.Name);
        }

        [Fact]
        public async Task Get_with_parameters_sends_each_value_whole_in_the_query_string()
        {
            var server = Answer(HttpStatusCode.OK, "[]");

            // The name holds &, = and +, which would split or change the value unless encoded.
            await new IntegrationManager().Get<List<BankModel>>(_baseAddress, "Bank/Search", new Dictionary<string, object> { { "name", "Al Rajhi & Sons=1+2" }, { "code", 7 } }, false);
            await server;

            Assert.Equal("Al Rajhi & Sons=1+2", _request.QueryString["name"]);
            Assert.Equal("7", _request.QueryString["code"]);
        }

        [Fact]
        public async Task A_validation_failure_gives_its_messages_and_field_errors()
        {
            // A validation problem body listing one error for the field Name.
            var server = Answer(HttpStatusCode.BadRequest, "{\"title\":\"One or more validation errors occurred.\",\"status\":400,\"errors\":{\"Name\":[\"Name is required\"]}}");

            var result = await new IntegrationManager().Post<BankModel, BankModel>(_baseAddress, "Bank", new BankModel { BankCode = 0 }, false);
            await server;

            Assert.Equal("POST", _request.HttpMethod);
            Assert.Contains("\"BankCode\":0", _requestBody);
            Assert.False(result.IsSucceded);
            Assert.Equal(HttpStatusCode.BadRequest, result.StatusCode);
            // On a validation failure, Message carries the field's message, and ErrorData maps the
            // field name to that message.
            Assert.Equal("Name is required", result.Message);
            Assert.Equal("Name is required", result.ErrorData["Name"]);
        }

        [Fact]
        public async Task The_session_token_is_sent_as_bearer_only_when_asked()
        {
            var plain = Answer(HttpStatusCode.OK, "true");
            SignIn("token-of-the-user");
            await new IntegrationManager().Get<bool>(_baseAddress, "Bank/IsUsed", false);
            await plain;
            // Without useBearerToken no Authorization header is sent, even though the session
            // holds a token.
            Assert.Null(_request.Headers["Authorization"]);

            var asked = Answer(HttpStatusCode.OK, "true");
            SignIn("token-of-the-user");
            var result = await new IntegrationManager().Get<bool>(_baseAddress, "Bank/IsUsed", false, useBearerToken: true);
            await asked;
            // With useBearerToken the session token is sent in the Bearer scheme.
            Assert.Equal("Bearer token-of-the-user", _request.Headers["Authorization"]);
            Assert.True(result.Response);
        }
    }
}
