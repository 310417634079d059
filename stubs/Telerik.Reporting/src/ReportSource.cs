// Part of the Telerik Reporting stand-in: where a report comes from (an instance or a .trdx file). A report
// definition converts to a source of itself, as the code assigns reports to sub-report sources.
namespace Telerik.Reporting
{
    public abstract class ReportSource
    {
        public static implicit operator ReportSource(Report report)
        {
            return new InstanceReportSource { ReportDocument = report };
        }
    }
}
