// Part of the Telerik Reporting stand-in: what a report source can hold (a report definition).
namespace Telerik.Reporting
{
    public interface IReportDocument
    {
    }
}
