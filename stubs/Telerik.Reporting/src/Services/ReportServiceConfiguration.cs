// Part of the Telerik Reporting stand-in: how a report service finds its reports and where it caches them.
using Telerik.Reporting.Cache.Interfaces;
using Telerik.Reporting.Services.Engine;

namespace Telerik.Reporting.Services
{
    public class ReportServiceConfiguration
    {
        public string HostAppId { get; set; }

        public IStorage Storage { get; set; }

        public IReportResolver ReportResolver { get; set; }
    }
}
