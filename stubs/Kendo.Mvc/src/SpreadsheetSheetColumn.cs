// Part of the Kendo.Mvc stand-in: a column of a spreadsheet sheet.
namespace Kendo.Mvc.UI
{
    public class SpreadsheetSheetColumn
    {
        public double? Width { get; set; }
    }
}
