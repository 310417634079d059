// Part of the Telerik Reporting stand-in: a report source naming a .trdx file.
namespace Telerik.Reporting
{
    public class UriReportSource : ReportSource
    {
        public string Uri { get; set; }
    }
}
