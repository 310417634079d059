/*
 * Drives LoginController.Index with a fake session and a real HttpContext.Current whose
 * application state holds the site's connection string, then reads the JSON tuple it answers. The
 * connection string decides the outcome. A catalog other than the client registry is refused by
 * name, while the registry's catalog on a server that does not answer is refused as an invalid
 * connection. A separate test checks that the Unity container builds both controllers and is kept
 * as UnityConfig.Container.
 */
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using ERPWeb.Controllers;
using Models.Base.Resources;
using Models.Common;
using Xunit;

namespace ERPWeb.Tests
{
    /// <summary>
    /// The checks the log-in POST makes before it reads the client registry: the site must be
    /// pointed at the client registry's database, and that database must answer.
    /// </summary>
    public class LoginIndexPostTests
    {
        private sealed class Session : HttpSessionStateBase
        {
            private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
            /// <summary>
            /// A missing key reads as null, so the controller sees an empty session.
            /// </summary>
            public override object this[string name] { get => _values.TryGetValue(name, out var v) ? v : null; set => _values[name] = value; }
        }

        private sealed class Context : HttpContextBase
        {
            private readonly HttpSessionStateBase _session = new Session();
            public override HttpSessionStateBase Session => _session;
        }

        private static TupleResult<bool, string> Post(string appConnection)
        {
            // The controller reads AppConnection from application state on the static
            // HttpContext.Current, so each call builds a real context. Because that state is
            // static, parallel runs are switched off for this assembly.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/Login", ""), new HttpResponse(new StringWriter()));
            HttpContext.Current.Application["AppConnection"] = appConnection;
            // The service argument is null, and both checks under test answer without it.
            var controller = new LoginController(null);
            controller.ControllerContext = new ControllerContext(new Context(), new RouteData(), controller);

            // Index is async, and GetResult blocks so that the helper can return the tuple
            // synchronously.
            var result = Assert.IsType<JsonResult>(controller.Index(new LoggedUser { UserName = "admin", Password = "secret" }).GetAwaiter().GetResult());
            return Assert.IsType<TupleResult<bool, string>>(result.Data);
        }

        [Fact]
        public void TheSiteContainerBuildsTheLogInAndHomeControllers()
        {
            var container = UnityConfig.RegisterComponents();

            Assert.NotNull(DependencyResolver.Current.GetService(typeof(LoginController)));
            Assert.NotNull(DependencyResolver.Current.GetService(typeof(HomeController)));
            Assert.Same(container, UnityConfig.Container);
        }

        [Fact]
        public void ASiteNotPointedAtTheClientRegistryIsRefused()
        {
            // Connect Timeout=1 bounds the wait. Here the catalog is the branch database, so the
            // answer is MsgInvalidDbName.
            var result = Post("Data Source=127.0.0.1,1;Initial Catalog=ERP_Branch;User ID=erp;Password=erp;Connect Timeout=1");

            Assert.False(result.Item1);
            Assert.Equal(ValidationMessageRes.MsgInvalidDbName, result.Item2);
        }

        [Fact]
        public void AClientRegistryThatDoesNotAnswerIsRefused()
        {
            // With the registry's catalog name the connection itself is tried, and its failure
            // gives MsgInvalidConnectionString.
            var result = Post("Data Source=127.0.0.1,1;Initial Catalog=DALTATO.ERP_Client;User ID=erp;Password=erp;Connect Timeout=1");

            Assert.False(result.Item1);
            Assert.Equal(ValidationMessageRes.MsgInvalidConnectionString, result.Item2);
        }
    }
}
