// Part of the Kendo.Mvc stand-in: vertical alignment of a spreadsheet cell.
namespace Kendo.Mvc.UI
{
    public enum SpreadsheetVerticalAlign
    {
        Top,
        Center,
        Bottom
    }
}
