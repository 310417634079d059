/*
 * Checks the site's route table by matching fake requests against a newly registered
 * RouteCollection. The root path falls to the default MVC route, an api path is claimed by Web
 * API, and .axd resource paths are ignored.
 */
using System.Web;
using System.Web.Http.WebHost;
using System.Web.Routing;
using ERPWeb;
using Xunit;

namespace ERP.Tests
{
    public class RouteConfigTests
    {
        /// <summary>
        /// HttpRequestBase members throw NotImplementedException unless overridden, so the fake
        /// supplies the path, the path info and the method that route matching reads.
        /// </summary>
        private sealed class FakeRequest : HttpRequestBase
        {
            private readonly string _path;
            public FakeRequest(string path) { _path = path; }
            public override string AppRelativeCurrentExecutionFilePath => _path;
            public override string PathInfo => string.Empty;
            public override string HttpMethod => "GET";
        }

        private sealed class FakeContext : HttpContextBase
        {
            private readonly HttpRequestBase _request;
            public FakeContext(string path) { _request = new FakeRequest(path); }
            public override HttpRequestBase Request => _request;
        }

        private static RouteData Route(string path)
        {
            // A new collection on each call keeps every lookup independent of RouteTable.Routes
            // and of earlier registrations.
            var routes = new RouteCollection();
            RouteConfig.RegisterRoutes(routes);
            return routes.GetRouteData(new FakeContext(path));
        }

        [Fact]
        public void RootGoesToHomeIndexAndApiGoesToWebApi()
        {
            var root = Route("~/");
            Assert.Equal("Home", root.Values["controller"]);
            Assert.Equal("Index", root.Values["action"]);

            // The Web API route matches here, and its last segment becomes id.
            var api = Route("~/api/Reports/5");
            Assert.IsType<HttpControllerRouteHandler>(api.RouteHandler);
            Assert.Equal("Reports", api.Values["controller"]);
            Assert.Equal("5", api.Values["id"]);

            // StopRoutingHandler marks the ignore rule: getting it back means routing ends before
            // any MVC or Web API route is tried.
            Assert.IsType<StopRoutingHandler>(Route("~/WebResource.axd/x").RouteHandler);
        }
    }
}
