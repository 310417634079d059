// Part of the Kendo.Mvc stand-in: a sheet of a spreadsheet widget: columns, rows and frozen header rows.
using System.Collections.Generic;

namespace Kendo.Mvc.UI
{
    public class SpreadsheetSheet
    {
        public SpreadsheetSheet()
        {
            Rows = new List<SpreadsheetSheetRow>();
            Columns = new List<SpreadsheetSheetColumn>();
        }

        public int? FrozenRows { get; set; }

        public List<SpreadsheetSheetRow> Rows { get; set; }

        public List<SpreadsheetSheetColumn> Columns { get; set; }
    }
}
