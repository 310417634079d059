// Part of the Crystal Reports stand-in: the layout of a report; its sections are read by position.
namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDefinition
    {
        public Sections Sections { get; } = new Sections();
    }
}
