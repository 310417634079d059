// Part of the Kendo.Mvc stand-in: a row of a spreadsheet sheet.
using System.Collections.Generic;

namespace Kendo.Mvc.UI
{
    public class SpreadsheetSheetRow
    {
        public SpreadsheetSheetRow()
        {
            Cells = new List<SpreadsheetSheetRowCell>();
        }

        public double? Height { get; set; }

        public List<SpreadsheetSheetRowCell> Cells { get; set; }
    }
}
