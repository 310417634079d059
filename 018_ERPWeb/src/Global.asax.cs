using System.Configuration;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;

namespace ERPWeb
{
    /// <summary>
    /// The web site's start: the areas, the global filters, the routes and the connection to the client registry.
    /// </summary>
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();
            GlobalFilters.Filters.Add(new App_Start.RouteValueCaseFilter());
            RouteConfig.RegisterRoutes(RouteTable.Routes);
            GlobalConfiguration.Configuration.EnsureInitialized();

            // Read by DALTATOBaseController.AppConnectionString: the client registry (DALTATO.ERP_Client).
            Application["AppConnection"] = ConfigurationManager.ConnectionStrings["AppConnection"]?.ConnectionString;
        }
    }
}
