/*
 * Plain data holder that carries Kendo spreadsheet sheets together with shift types, vacation
 * types, a month day count and an attendance-closed flag.
 */
using System.Collections.Generic;
using Kendo.Mvc.UI;
using Models.Personal;
using AttendanceApi = Models.Personal.AttendanceApi;

namespace ERPWeb.Areas.Attendance.Controllers
{
    public class SpreadsheetSheetsModel
    {
        public IEnumerable<SpreadsheetSheet> SpreadsheetSheets { get; set; }

        public IEnumerable<AttendanceApi.ShiftTypeModel> ShiftTypes { get; set; }

        public IEnumerable<VacationTypeModel> VacationTypes { get; set; }

        public int MonthDaysCount { get; set; }

        public bool AttandanceClosed { get; set; }
    }
}
