// Part of the Telerik Reporting stand-in: turns the report string a viewer asks for into a report source.
namespace Telerik.Reporting.Services.Engine
{
    public interface IReportResolver
    {
        ReportSource Resolve(string report);
    }
}
