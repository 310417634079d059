/*
 * Hosts the Telerik Reporting REST service for the penalty-request details report, giving every
 * instance one static configuration that keeps report state in file storage and resolves reports
 * through MyResolveReportReportPenaltyRequest.
 */
using Telerik.Reporting;
using Telerik.Reporting.Cache.File;
using Telerik.Reporting.Cache.Interfaces;
using Telerik.Reporting.Expressions;
using Telerik.Reporting.Services;
using Telerik.Reporting.Services.WebApi;

namespace ERPWeb.Areas.WorkFlow.Controllers
{       
    public class ReportPenaltyRequestDetailsController : ReportsControllerBase
    {
        private static readonly ReportServiceConfiguration ConfigurationInstance =
              new ReportServiceConfiguration
              {
                  HostAppId = "Html5DemoApp",
                  Storage = new FileStorage(),
                  ReportResolver = new MyResolveReportReportPenaltyRequest()
                  
              };

        public ReportPenaltyRequestDetailsController()
        {
            // Every controller instance reuses the static configuration, so its storage and
            // resolver are built once per application domain.
            this.ReportServiceConfiguration = ConfigurationInstance;
        }
    }
}
