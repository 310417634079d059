/*
 * Exposes a Telerik report service endpoint for consolidated reports. One static configuration
 * gives every controller instance the same file-based cache and the same
 * MyResolverConsolidatedReport, to which report lookup is delegated.
 */
using System.Web;
using Telerik.Reporting;
using Telerik.Reporting.Cache.File;
using Telerik.Reporting.Services;
using Telerik.Reporting.Services.Engine;
using Telerik.Reporting.Services.WebApi;
using Telerik.Reporting.XmlSerialization;
using Models.ConsolidatedDashboard;
using Models.Base;
using BLL.ConsolidatedDashboard;
using ERPWeb.Helper;

namespace ERPWeb.Areas.ConsolidatedDashboard.Controllers
{
    public class ReportConsolidatedServiceController : ReportsControllerBase
    {

        private static readonly ReportServiceConfiguration ConfigurationInstance = new ReportServiceConfiguration
        {
            HostAppId = "Html5DemoApp",
            Storage = new FileStorage(),
            ReportResolver = new MyResolverConsolidatedReport()
        };

        public ReportConsolidatedServiceController()
        {
            // Assigned in the constructor because the Telerik base controller takes its settings
            // from this property.
            ReportServiceConfiguration = ConfigurationInstance;
        }
    }
}
