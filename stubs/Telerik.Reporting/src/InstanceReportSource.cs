// Part of the Telerik Reporting stand-in: a report source holding a report definition built in code.
namespace Telerik.Reporting
{
    public class InstanceReportSource : ReportSource
    {
        public IReportDocument ReportDocument { get; set; }
    }
}
