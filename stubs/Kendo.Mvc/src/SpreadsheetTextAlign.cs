// Part of the Kendo.Mvc stand-in: horizontal alignment of a spreadsheet cell.
namespace Kendo.Mvc.UI
{
    public enum SpreadsheetTextAlign
    {
        Left,
        Center,
        Right
    }
}
