using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.SessionState;
using ERPWeb.App_Start;
using Models.Base;
using Models.Common;
using Models.DALTATOWebClients;
using RestBackEndStandIn;

namespace TestSupport
{
    /// <summary>
    /// A signed-in request as the site sets it up: the user in the session (with the given privileges), the branch
    /// database of the SQL Server stand-in, the application settings, and every API of the user's client pointing at
    /// a REST back-end stand-in of this test's own.
    /// </summary>
    internal sealed class Site : IDisposable
    {
        public const string BranchDatabase = "Data Source=127.0.0.1,1433;Initial Catalog=ERP_Branch;User ID=sa;Password=x";

        private readonly RestBackEnd _backEnd;
        public HttpContext Context { get; }
        public LoggedUser User { get; }

        /// <summary>The REST stand-in's shapes, as the started site's stand-in reads them.</summary>
        public static readonly string ShapesFile = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "stubs", "RestBackEndStandIn", "shapes.tsv");

        public Site(params int[] privileges)
        {
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            var port = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();
            // Trace reads its settings here, before a request exists (Mono would look for them in a web configuration).
            _ = System.Diagnostics.Trace.UseGlobalLock;
            // So does the URL id encryption, which reads its key from the application settings once.
            BLL.Base.EncryptionManager.EncryptUrl("0");
            _backEnd = new RestBackEnd($"http://127.0.0.1:{port}/", ShapesFile, null);
            _backEnd.Start();

            var client = new ClientModel
            {
                Apis = Enum.GetValues(typeof(ClientApi)).Cast<ClientApi>().Distinct()
                    .Select(k => new ClientAPIWithURLModel { ApiId = (int)k, ApiUrl = $"http://127.0.0.1:{port}/{(int)k}/", IsActive = true }).ToList()
            };
            User = new LoggedUser
            {
                UserCode = 1,
                EmployeeCode = 5,
                Client = client,
                SelectedBranch = new BranchModel { BranchId = 1 },
                UserPrivileges = new List<int>(privileges),
                UserSections = new List<string>()
            };
            Context = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(new StringWriter()));
            var session = new HttpSessionStateContainer("test", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
            SessionStateUtility.AddHttpSessionStateToContext(Context, session);
            Context.Session["LoggedUser"] = User;
            Context.Session["BranchAppConnection"] = BranchDatabase;
            Context.Application["AppSettings"] = new AppSettings { TimeZoneInfo = TimeZoneInfo.Utc };
            HttpContext.Current = Context;
            // the execution context each continuation's copy is made from, taken while the flow is on, as the site's start does
            HttpContextSynchronizationContext.Flowing = HttpContextSynchronizationContext.Flowing ?? ExecutionContext.Capture();
        }

        /// <summary>
        /// For screens that reach the request only through their controller: takes the static HttpContext.Current away,
        /// since under it Mono reads the configuration the data layers ask for (Entity Framework, transaction scopes)
        /// from a web configuration, which a test has not.
        /// </summary>
        public static void LeaveStaticRequest() => HttpContext.Current = null;

        /// <summary>The controller in this request, as MVC hands it its context.</summary>
        public T Controller<T>(T controller) where T : Controller
        {
            controller.ControllerContext = new ControllerContext(new HttpContextWrapper(Context), new RouteData(), controller);
            return controller;
        }

        /// <summary>
        /// Runs an async action as the site runs a request (Global.asax): under the request's synchronization context,
        /// which gives each continuation the request's HttpContext, with the execution context not flowing.
        /// </summary>
        public Task<T> Ask<T>(Func<Task<T>> action)
        {
            var previous = SynchronizationContext.Current;
            var flow = ExecutionContext.IsFlowSuppressed() ? (AsyncFlowControl?)null : ExecutionContext.SuppressFlow();
            HttpContext.Current = Context;
            SynchronizationContext.SetSynchronizationContext(new HttpContextSynchronizationContext(Context));
            try
            {
                return action();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
                flow?.Undo();
            }
        }

        /// <summary>A property of an anonymous JSON answer of an action.</summary>
        public static object Json(ActionResult result, string name)
        {
            var data = ((JsonResult)result).Data;
            return data.GetType().GetProperty(name).GetValue(data);
        }

        public void Dispose()
        {
            HttpContext.Current = null;
            _backEnd.Stop();
        }
    }

    /// <summary>A controller's Url with content paths from the site's root.</summary>
    internal class SiteRootUrl : UrlHelper
    {
        public SiteRootUrl(RequestContext context) : base(context) { }
        public override string Content(string contentPath) => contentPath.TrimStart('~');
    }
}
