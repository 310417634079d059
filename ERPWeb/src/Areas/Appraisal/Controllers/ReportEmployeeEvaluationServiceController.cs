/*
 * Serves the Telerik reporting REST endpoints for one appraisal report. The inherited base
 * controller handles the viewer's requests, and this class only gives it a configuration that is
 * built once and shared by every instance.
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
    public class ReportEmployeeEvaluationServiceController : ReportsControllerBase
    {
        /// <summary>
        /// Static, so it is built once per AppDomain. FileStorage keeps rendering state on disk,
        /// and the resolver turns the report identifier sent by the viewer into the report to
        /// render.
        /// </summary>
        private static readonly ReportServiceConfiguration ConfigurationInstance = new ReportServiceConfiguration
        {
            HostAppId = "Html5DemoApp",
            Storage = new FileStorage(),
            ReportResolver = new MyResolverReportEmployeeEvaluationService()
        };
        public ReportEmployeeEvaluationServiceController()
        {
            // Web API creates a new controller per request, so each instance reuses this shared
            // configuration instead of building new storage and resolver objects.
            this.ReportServiceConfiguration = ConfigurationInstance;
        }
    }
}
