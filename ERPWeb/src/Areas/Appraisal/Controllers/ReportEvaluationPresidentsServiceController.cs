/*
 * Exposes the Telerik report service for the presidents' evaluation report. Each request gets a
 * fresh controller that points to one static configuration, so all requests share the same file
 * storage and report resolver.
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
    public class ReportEvaluationPresidentsServiceController : ReportsControllerBase
    {
        /// <summary>
        /// The static initializer runs before the first instance is built, so the configuration is
        /// ready before any request is handled. Every request uses this one resolver and storage
        /// object.
        /// </summary>
        private static readonly ReportServiceConfiguration ConfigurationInstance = new ReportServiceConfiguration
        {
            HostAppId = "Html5DemoApp",
            Storage = new FileStorage(),
            ReportResolver = new MyResolverEvaluationPresidentsService()
        };
        public ReportEvaluationPresidentsServiceController()
        {
            // If this assignment is left out, the inherited actions have no storage or resolver to
            // work with.
            this.ReportServiceConfiguration = ConfigurationInstance;
        }
    }
}
