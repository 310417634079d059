// Part of the Telerik Reporting stand-in: a section or an item of a report definition that the code reads only
// by name (text boxes, tables, sections, ...).
namespace Telerik.Reporting
{
    public class ReportItem : ReportItemBase
    {
    }
}
