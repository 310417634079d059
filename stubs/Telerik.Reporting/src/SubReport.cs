// Part of the Telerik Reporting stand-in: an item that shows another report.
namespace Telerik.Reporting
{
    public class SubReport : ReportItemBase
    {
        public ReportSource ReportSource { get; set; }
    }
}
