// Part of the Kendo.Mvc stand-in: a cell of a spreadsheet row: value or formula, and how it looks.
namespace Kendo.Mvc.UI
{
    public class SpreadsheetSheetRowCell
    {
        public int? Index { get; set; }

        public object Value { get; set; }

        public string Formula { get; set; }

        public string Comment { get; set; }

        public string Background { get; set; }

        public string Color { get; set; }

        public double? FontSize { get; set; }

        public bool? Bold { get; set; }

        public bool? Wrap { get; set; }

        public bool? Enable { get; set; }

        public SpreadsheetTextAlign? TextAlign { get; set; }

        public SpreadsheetVerticalAlign? VerticalAlign { get; set; }
    }
}
