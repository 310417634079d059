using System.Configuration;
using AutoMapper;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;

namespace ERPWeb
{
    /// <summary>
    /// The web site's start: the areas, the global filters, the routes, the object mappings and the connection to the client registry.
    /// </summary>
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();
            GlobalFilters.Filters.Add(new App_Start.RouteValueCaseFilter());
            GlobalFilters.Filters.Add(new OnlineUsersFilter());
            ModelBinders.Binders.Add(typeof(string), new TrimStringModelBinder());
            RouteConfig.RegisterRoutes(RouteTable.Routes);
            UnityConfig.RegisterComponents();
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
            if (!System.Threading.ExecutionContext.IsFlowSuppressed())
            {
                System.Threading.ExecutionContext.SuppressFlow();
            }
            System.Threading.SynchronizationContext.SetSynchronizationContext(new App_Start.HttpContextSynchronizationContext(Context));
        }
    }
}
