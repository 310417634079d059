/*
 * Carries the sheets for a Kendo Spreadsheet together with a month's day count.
 */
using Kendo.Mvc.UI;
using System.Collections.Generic;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class SpreadsheetSheetsModel
    {
        public IEnumerable<SpreadsheetSheet> SpreadsheetSheets { get; set; }

        public int MonthDaysCount { get; set; }
    }
}
