// Part of the Crystal Reports stand-in: a section of a report layout.
namespace CrystalDecisions.CrystalReports.Engine
{
    public class Section
    {
    }
}
