using System.Configuration;
using AutoMapper;
using System.Linq;
using System.Web;
using System.Web.Http;
using System.Web.Http.WebHost;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.SessionState;

namespace ERPWeb
{
    /// <summary>
    /// The web site's start: the areas, the global filters, the routes, the object mappings and the connection to the client registry.
    /// </summary>
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            App_Start.HttpContextSynchronizationContext.Flowing = System.Threading.ExecutionContext.Capture();
            try
            {
                AreaRegistration.RegisterAllAreas();
            }
            catch (System.TypeLoadException)
            {
                // Mono's System.Web has no HtmlIframe, the field type of the CrystalReport pages: the first type check
                // that meets them fails once, and the second pass registers the areas.
                AreaRegistration.RegisterAllAreas();
            }
            GlobalFilters.Filters.Add(new App_Start.RouteValueCaseFilter());
            GlobalFilters.Filters.Add(new OnlineUsersFilter());
            ModelBinders.Binders.Add(typeof(string), new TrimStringModelBinder());
            RouteConfig.RegisterRoutes(RouteTable.Routes);
            // The Web API controllers (the report services among them) read the user's branch connection from the
            // session too, which ASP.NET hands only to a handler that asks for it.
            foreach (var route in RouteTable.Routes.OfType<Route>().Where(r => r.RouteHandler is HttpControllerRouteHandler))
            {
                route.RouteHandler = new SessionControllerRouteHandler();
            }
            UnityConfig.RegisterComponents();
            Microsoft.AspNet.SignalR.GlobalHost.DependencyResolver.Register(typeof(Microsoft.AspNet.SignalR.Hubs.IHubActivator),
                () => new Hubs.UnityHubActivator(UnityConfig.Container));
            GlobalConfiguration.Configuration.EnsureInitialized();
            Mapper.Initialize(cfg =>
            {
                BLL.Common.CommonAutoMapperConfig.Configure(cfg);
                BLL.WorkFlow.WorkFlowAutoMapperConfig.Configure(cfg);
                DAL.Archive.ArchiveAutoMapperConfig.Configure(cfg);
                BLL.Appraisal.AppraisalAutoMapperConfig.Configure(cfg);
                BLL.ConsolidatedDashboard.ConsolidatedDashboardAutoMapperConfig.Configure(cfg);
                BLL.NotificationService.NotificationAutoMapperConfig.Configure(cfg);
            });

            // Read by DALTATOBaseController.AppConnectionString: the client registry (DALTATO.ERP_Client).
            Application["AppConnection"] = ConfigurationManager.ConnectionStrings["AppConnection"]?.ConnectionString;
        }

        protected void Application_BeginRequest()
        {
            App_Start.HttpContextSynchronizationContext.ClearStaleAbort();
            if (!System.Threading.ExecutionContext.IsFlowSuppressed())
            {
                System.Threading.ExecutionContext.SuppressFlow();
            }
            System.Threading.SynchronizationContext.SetSynchronizationContext(new App_Start.HttpContextSynchronizationContext(Context));
        }

        // Mono may go on with a request's pipeline on another thread than its BeginRequest's, one that still holds an
        // earlier request's context: the handler (MVC, Web API) starts with this request's own, and ends within it.
        protected void Application_PreRequestHandlerExecute()
        {
            var context = new App_Start.HttpContextSynchronizationContext(Context);
            System.Threading.SynchronizationContext.SetSynchronizationContext(context);
            if (Context.Handler is IHttpAsyncHandler handler && handler is IRequiresSessionState)
            {
                Context.Handler = new App_Start.HttpContextHandler(handler, context);
            }
        }
    }

    internal class SessionControllerRouteHandler : HttpControllerRouteHandler
    {
        protected override IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            return new SessionControllerHandler(requestContext.RouteData);
        }
    }

    internal class SessionControllerHandler : HttpControllerHandler, IRequiresSessionState
    {
        public SessionControllerHandler(RouteData routeData) : base(routeData)
        {
        }
    }
}
