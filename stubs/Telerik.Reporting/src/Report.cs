// Part of the Telerik Reporting stand-in: a report definition: its sections (Items) and its data source.
namespace Telerik.Reporting
{
    public class Report : ReportItemBase, IReportDocument
    {
        public object DataSource { get; set; }
    }
}
