/*
 * Exposes the Telerik report service for the category-notes report by inheriting all endpoint
 * handling from ReportsControllerBase. The only per-class choice is which resolver the shared
 * configuration carries, so a change to report lookup belongs in that resolver.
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
    public class ReportEvaluationCategoryNotesServiceController : ReportsControllerBase
    {
        /// <summary>
        /// HostAppId and FileStorage match the other appraisal report controllers, so only the
        /// resolver differs. It is created a single time and shared across all requests.
        /// </summary>
        private static readonly ReportServiceConfiguration ConfigurationInstance = new ReportServiceConfiguration
        {
            HostAppId = "Html5DemoApp",
            Storage = new FileStorage(),
            ReportResolver = new MyResolverEvaluationCategoryNotesService()
        };
        public ReportEvaluationCategoryNotesServiceController()
        {
            // Must be set in the constructor because the base class reads this configuration when
            // it handles each action.
            this.ReportServiceConfiguration = ConfigurationInstance;
        }
    }
}
