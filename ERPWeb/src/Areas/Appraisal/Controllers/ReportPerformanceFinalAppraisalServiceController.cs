/*
 * Publishes the final performance appraisal report through Telerik's Web API report service. The
 * base controller supplies the routes and rendering. This class only attaches a configuration
 * whose resolver is the one type that differs from its sibling controllers.
 */
using System.Web;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using Telerik.Reporting.Services.WebApi;
using Telerik.Reporting.Services;
using Telerik.Reporting.Web;
using static Telerik.Reporting.Services.AssemblyResolver;
using System.Web.Http.Controllers;
using System.Web.Http.Dispatcher;
using Telerik.Reporting.Cache.File;


namespace ERPWeb.Areas.Appraisal.Controllers
{
    public class ReportPerformanceFinalAppraisalServiceController : ReportsControllerBase
    {
        /// <summary>
        /// Shared by every instance of this controller. It uses the same HostAppId value and
        /// storage kind as the other appraisal report services, and only the resolver class
        /// changes.
        /// </summary>
        private static readonly ReportServiceConfiguration ConfigurationInstance = new ReportServiceConfiguration
        {
            HostAppId = "Html5DemoApp",
            Storage = new FileStorage(),
            ReportResolver = new ResolverPerformanceFinalAppraisalService()
        };
        public ReportPerformanceFinalAppraisalServiceController()
        {
            // Runs on every request, because Web API builds a new controller for each one. It
            // assigns the shared configuration rather than building a copy.
            this.ReportServiceConfiguration = ConfigurationInstance;
        }
    }
}
