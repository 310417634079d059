/*
 * Builds an editable monthly attendance spreadsheet, saves the edited grid back, and closes
 * attendance for a period. AttendanceSheet_Read loads time-sheet rows and lookups through the API
 * service. CreateWorkbook lays out column widths and a dated header row, and FillWorkbook appends
 * one row per employee plus three summary rows. FillRowCell decides each day cell's value, color
 * and lock state. A day cell finds its date in the Comment of the header cell in the same column,
 * so the header and the rows must share one column order. Arabic mirrors the layout, and Save uses
 * that same layout to map cell positions back to C01..C31.
 */
using BLL.Base;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using System.Web.Mvc;
using Models.Base.Resources;
using Models.Common;
using Models.Personal;
using Models.Personal.AttendanceApi;
using Models.Personal.PersonalApi;
using Models.WorkFlow.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using ERPWeb.Areas.Personal.IServices;
using Models.Base;

namespace ERPWeb.Areas.Attendance.Controllers
{
    public class AttendanceSheetController : BaseController
    {
        /// <summary>
        /// Backend gateway for time sheets, lookups, saving and closing. Responses carry IsSucceded
        /// and Response, and several call sites fall back to empty lists when IsSucceded is false.
        /// </summary>
        private readonly IApiPersonalService _apiPersonalService;
        public AttendanceSheetController(IApiPersonalService apiPersonalService)
        {
            _apiPersonalService = apiPersonalService;
            
        }

        #region Methods

        /// <summary>
        /// Renders the attendance page after the view-permission check. The vacation types fetched
        /// with true are put in ViewBag for the view.
        /// </summary>
        [Audit]
        public async Task<ActionResult> Index()
        {
            if (!CheckAuthorization((int)AuthorizeOperationHrPersonalnel.AttendanceSheet))
                return View(UnAuthorized);
            var result = await _apiPersonalService.GetVacationTypesAttendance(true);

            ViewBag.vacationTypes = result.Response;
            return View();
        }

        /// <summary>
        /// Returns the spreadsheet partial for the chosen period. It returns an empty JSON string
        /// when the time-sheet query yields no rows, which includes a failed API call, because a
        /// failed result is replaced by an empty list.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> AttendanceSheet_Read(List<string> sectionCodes, int year, int month,
            int? employeeCode, string departmentCode, string divisionCode, bool isCasual)
        {

            if (!CheckAuthorization((int)AuthorizeOperationHrPersonalnel.AttendanceSheet))
                return View(UnAuthorized);
            // Casual and regular staff read different config keys for the period start day.
            // ConfigValue must parse as an integer, or int.Parse throws.
            var workFlowConfig = isCasual ? CommonHelper.GetConfigParameter("WFStartPeriodCasual") 
                : CommonHelper.GetConfigParameter("WFStartPeriodTransaction");

            // Font size for header, day and formula cells. Static text cells use a fixed 14
            // instead.
            var fontSize = 11;

            var startDayOfMonth = int.Parse(workFlowConfig.ConfigValue);

            // A mid-month start means the period begins on startDayOfMonth of the previous month
            // and ends the day before it in the selected month, so its length is that of the
            // previous month. A start day of 1 means the calendar month itself. Example: month 5
            // with start 21 uses DaysInMonth of month 4, which is 30. For month 1 the previous
            // month is 12, which has 31 days.
            var monthDaysCount = DateTime.DaysInMonth(year, startDayOfMonth == 1 ? month : month == 1 ? 12 : month - 1);
            var isArabic = (CurrentLanguage == Languages.Arabic);
            // An empty or null selection falls back to the current user's sections instead of
            // sending an empty filter.
            var section = sectionCodes?.Any() == true ? sectionCodes : CurrentUser.UserSections;

            var searchModel = new SearchTimeSheetModel()
            {
                SectionCodes = section,
                Year = year,
                Month = month,
                EmployeeCode = employeeCode,
                DepartmentCode = departmentCode,
                DivisionCode = divisionCode,
                IsCasual = isCasual
            };

            var resultResponse = await _apiPersonalService.GetTimeSheet(searchModel);
            var result = resultResponse.IsSucceded ? resultResponse.Response : new List<TimeSheetModel>();

            var vacationTypesResponse = await _apiPersonalService.GetVacationTypesAttendance(true);
            var vacationTypes = vacationTypesResponse.Response;
            // This full shift type list drives the COUNTIF terms of the formulas and the font
            // colors of day cells. The narrower list by section goes to the view.
            var shiftTypesResponse = await _apiPersonalService.GetShiftTypesAttendance(false);

            var shiftTypes = shiftTypesResponse.Response.ToList();
            if (result.Count > 0)
            {
                // Only the shift types of the queried sections are handed to the partial for
                // editing.
                var shiftTypesBySectionsResponse = await _apiPersonalService.GetShiftTypesBySections(section);
                var sectionShiftTypes = shiftTypesBySectionsResponse.Response;
                // Types flagged ForShowOnlyInAttendanceSystem are left out of the editable list.
                // The .Value call assumes the flag is set on every type, since .Value on a null
                // flag throws.
                var vacationTypeAvailable = vacationTypes.Where(x => !x.ForShowOnlyInAttendanceSystem.Value).ToList();
                List<int> empClosedAttandanceList = new List<int>();
                // Despite its name, this list holds each row's SectionCode, one per employee with
                // duplicates kept. It is used to ask which employees already have closed
                // attendance for the same year and month. A failed call yields no closed
                // employees.
                var empCodes = result.Select(p => p.SectionCode).ToList();
                searchModel = new SearchTimeSheetModel()
                {
                    SectionCodes = empCodes,
                    Year = year,
                    Month = month
                };
                var closedAttandanceResponse = await _apiPersonalService.GetEmployeeClosedAttandance(searchModel);
                empClosedAttandanceList.AddRange(closedAttandanceResponse.IsSucceded ? closedAttandanceResponse.Response.Select(p => p.EmployeeCode.GetValueOrDefault()) : new List<int>());

                // The workbook, with its widths and dated header row, must exist before
                // FillWorkbook runs, because every day cell reads its date from the header cell at
                // the same index.
                var workbook = await CreateWorkbook(year, month, startDayOfMonth, monthDaysCount, fontSize, isArabic);

                await FillWorkbook(result, vacationTypes, shiftTypes, workbook, monthDaysCount, fontSize, isArabic,
                    empClosedAttandanceList, startDayOfMonth);

                // The sheet is marked closed only when the employee codes and the closed codes
                // have the same count and no loaded employee is missing from the closed list.
                // Example: employees 5, 7 and 9 with closed codes 5, 7 and 9 give true; closed
                // codes 5 and 7 give false. Duplicate codes on either side change the count and
                // therefore the result.
                var r = result.Select(p => p.EmployeeCode).ToList();

                var attandanceClosed = false;

                if (r.Count == empClosedAttandanceList.Count && !r.Except(empClosedAttandanceList).Any())
                {
                    attandanceClosed = true;
                }


                // The partial receives a single sheet, the period length, the section shift types,
                // the closed flag and the editable vacation types.
                return PartialView("_SpreadSheet", new SpreadsheetSheetsModel()
                {
                    SpreadsheetSheets = new List<SpreadsheetSheet> { workbook },
                    MonthDaysCount = monthDaysCount,
                    ShiftTypes = sectionShiftTypes,
                    AttandanceClosed = attandanceClosed,
                    VacationTypes = vacationTypeAvailable
                });

            }

            // Reached only when the time-sheet query produced no rows.
            return Json("", JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Appends one row per employee in result order, then the employee-count, total-present and
        /// percentage rows, and finally freezes the header. Result index r ends up in sheet row r +
        /// 2 (1-based), which the per-row total formula and the summary ranges 2..result.Count + 1
        /// depend on. Config flags and lookups are loaded once here and passed to FillRowCell for
        /// every day cell.
        /// </summary>
        private async Task FillWorkbook(List<TimeSheetModel> result, List<VacationTypeModel> vacationTypes,
            List<ShiftTypeModel> shiftTypes, SpreadsheetSheet workbook, int monthDaysCount, double fontSize, bool isArabic,
            List<int> empClosedAttandanceList, int startDayOfMonth)
        {

            // Column letter of the last day column. It is set for each row from monthDaysCount
            // before the total formula is built.
            string firstCell = "";

            // Each flag must be a string that Convert.ToBoolean accepts. The flags decide whether
            // unsaved days are pre-filled with holiday and day-off markers.
            var autoHolidaysConfig = CommonHelper.GetConfigParameter("DisplayHolidaysAutomaticInAttendance");
            var displayHoliday = Convert.ToBoolean(autoHolidaysConfig.ConfigValue);


            var autoDayOffConfig = CommonHelper.GetConfigParameter("DisplayDayOffAutomaticInAttendance");
            var displayDayOff = Convert.ToBoolean(autoDayOffConfig.ConfigValue);
            // Holiday dates are reduced to DateTime values. A null DayDate becomes
            // DateTime.MinValue, which cannot match a period date.
            var holidaysResponse = await _apiPersonalService.GetHolidaysMapsList();
            var holidays = holidaysResponse.IsSucceded
                ? holidaysResponse.Response.Select(p => p.DayDate.GetValueOrDefault()).ToList()
                : new List<DateTime>();

            // Schedule types supply two weekly day-off numbers per schedule code. FillRowCell
            // compares these numbers against the result of GetDayNo.
            var dayOffListResponse = await _apiPersonalService.GetTimeScheduleTypeList();
            var dayOffList = dayOffListResponse.IsSucceded
                ? dayOffListResponse.Response.ToList()
                : new List<TimeScheduleTypeListModel>();

            // Edit-window limits for the current user. A failed call gives an empty model. When
            // the user has no record, FirstOrDefault yields null and FillRowCell skips the window
            // checks.
            var userModifyAttendance = new UserModifyAttendanceModel();
            var userModifyAttendanceResponse = await _apiPersonalService.GetUserModifyAttendance(new List<int>() { CurrentUser.UserCode });
            userModifyAttendance = userModifyAttendanceResponse.IsSucceded
                ? userModifyAttendanceResponse.Response.FirstOrDefault()
                : new UserModifyAttendanceModel();

            for (var rowIndex = 0; rowIndex < result.Count; rowIndex++)
            {
                var resultItem = result[rowIndex];
                // Every day cell of an employee whose attendance is already closed starts locked.
                // With an empty closed list all rows start editable, subject to the per-cell rules
                // in FillRowCell.
                var enableCell = true;
                if (empClosedAttandanceList.Count > 0)
                {
                    enableCell = !empClosedAttandanceList.Contains(resultItem.EmployeeCode);
                }
                var rowCell = new SpreadsheetSheetRow()
                {
                    Cells = new List<SpreadsheetSheetRowCell>(),
                    Height = 25
                };

                // Arabic rows are the mirror image. The total is at column A, the days run from
                // the last period day down to C01, then come three blank spacers, and position,
                // name and employee code sit at the far right.
                if (isArabic)
                {

                    // A holds the total and B the last period day, so the last day column is AC
                    // for 28 days, AD for 29, AE for 30 and AF for 31.
                    if (monthDaysCount == 28)
                    {
                        firstCell = "AC";
                    }
                    else if (monthDaysCount == 29)
                    {
                        firstCell = "AD";
                    }
                    else if (monthDaysCount == 30)
                    {
                        firstCell = "AE";
                    }
                    else
                    {
                        firstCell = "AF";
                    }

                    // Sheet rows are 1-based and row 1 is the header, so result index 0 sits in
                    // row 2.
                    var rowNo = rowIndex + 2;
                    // Counts days marked P, left blank, or holding any shift code. Example: with
                    // shift codes 1 and 2, in row 2 of a 30-day period this gives
                    // COUNTIF(B2:AE2,"P")+COUNTIF(B2:AE2,"")+COUNTIF(B2:AE2,"1")+COUNTIF(B2:AE2,"2").
                    var totalCell = $"COUNTIF(B{rowNo}:{firstCell}{rowNo},\"P\")+COUNTIF(B{rowNo}:{firstCell}{rowNo},\"\")";
                    foreach (var shiftType in shiftTypes)
                    {
                        totalCell +=
                            $"+COUNTIF(B{rowNo}:{firstCell}{rowNo},\"{shiftType.ShiftCode}\")";
                    }

                    // The read-only total goes first, so the day cells that follow occupy indexes
                    // 1 onward, matching the Arabic header.
                    rowCell.Cells.Add(FillRowFormulaCell(totalCell, fontSize, "#fff", "#000"));

                    // Each day cell takes the header Comment at the index it is about to fill,
                    // which is the current cell count. Header and row must therefore be built in
                    // the same order. Days beyond the period length are skipped, so the row stays
                    // as long as the header. The order argument is the day's position in the
                    // period, not its calendar day.
                    if (monthDaysCount > 30)
                        rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C31, fontSize,
                            enableCell, resultItem, 31, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment,
                            displayHoliday, displayDayOff, holidays, dayOffList, userModifyAttendance));

                    if (monthDaysCount > 29)
                        rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C30, fontSize,
                            enableCell, resultItem, 30, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment,
                            displayHoliday, displayDayOff, holidays, dayOffList, userModifyAttendance));

                    if (monthDaysCount > 28)
                        rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C29, fontSize,
                            enableCell, resultItem, 29, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment,
                            displayHoliday, displayDayOff, holidays, dayOffList, userModifyAttendance));

                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C28, fontSize, enableCell, resultItem,
                        28, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C27, fontSize, enableCell, resultItem,
                        27, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C26, fontSize, enableCell, resultItem,
                        26, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C25, fontSize, enableCell, resultItem,
                        25, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C24, fontSize, enableCell, resultItem,
                        24, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C23, fontSize, enableCell, resultItem,
                        23, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C22, fontSize, enableCell, resultItem,
                        22, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C21, fontSize, enableCell, resultItem,
                        21, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C20, fontSize, enableCell, resultItem,
                        20, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C19, fontSize, enableCell, resultItem,
                        19, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C18, fontSize, enableCell, resultItem,
                        18, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C17, fontSize, enableCell, resultItem,
                        17, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C16, fontSize, enableCell, resultItem,
                        16, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C15, fontSize, enableCell, resultItem,
                        15, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C14, fontSize, enableCell, resultItem,
                        14, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C13, fontSize, enableCell, resultItem,
                        13, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C12, fontSize, enableCell, resultItem,
                        12, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C11, fontSize, enableCell, resultItem,
                        11, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C10, fontSize, enableCell, resultItem,
                        10, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C09, fontSize, enableCell, resultItem,
                        9, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C08, fontSize, enableCell, resultItem,
                        8, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C07, fontSize, enableCell, resultItem,
                        7, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C06, fontSize, enableCell, resultItem,
                        6, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C05, fontSize, enableCell, resultItem,
                        5, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C04, fontSize, enableCell, resultItem,
                        4, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C03, fontSize, enableCell, resultItem,
                        3, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C02, fontSize, enableCell, resultItem,
                        2, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C01, fontSize, enableCell, resultItem,
                        1, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));

                    // Three blank spacers match the narrow columns from SetColumns. They are
                    // followed by position, name and code, and Save reads the employee code from
                    // this last cell.
                    rowCell.Cells.Add(FillRowStaticCell("", isArabic, "#fff", "#000"));
                    rowCell.Cells.Add(FillRowStaticCell("", isArabic, "#fff", "#000"));
                    rowCell.Cells.Add(FillRowStaticCell("", isArabic, "#fff", "#000"));
                    rowCell.Cells.Add(FillRowStaticCell(resultItem.PositionName, isArabic, "#fff", "#000"));
                    rowCell.Cells.Add(FillRowStaticCell(resultItem.EmployeeName, isArabic, "#fff", "#000"));
                    rowCell.Cells.Add(FillRowStaticCell(resultItem.EmployeeCode, isArabic, "#fff", "#000"));
                    workbook.Rows.Add(rowCell);
                }
                else
                {
                    // English rows hold code, name, position and three spacers, then C01 onward
                    // from index 6, with the total formula last.
                    rowCell.Cells.Add(FillRowStaticCell(resultItem.EmployeeCode, isArabic, "#fff", "#000"));
                    rowCell.Cells.Add(FillRowStaticCell(resultItem.EmployeeName, isArabic, "#fff", "#000"));
                    rowCell.Cells.Add(FillRowStaticCell(resultItem.PositionName, isArabic, "#fff", "#000"));
                    rowCell.Cells.Add(FillRowStaticCell("", isArabic, "#fff", "#000"));
                    rowCell.Cells.Add(FillRowStaticCell("", isArabic, "#fff", "#000"));
                    rowCell.Cells.Add(FillRowStaticCell("", isArabic, "#fff", "#000"));

                    // Order 1 is the first day of the period. Under a mid-month start that is
                    // startDayOfMonth of the previous month, and the header cell at index 6
                    // carries that date.
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C01, fontSize, enableCell, resultItem,
                        1, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C02, fontSize, enableCell, resultItem,
                        2, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C03, fontSize, enableCell, resultItem,
                        3, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C04, fontSize, enableCell, resultItem,
                        4, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C05, fontSize, enableCell, resultItem,
                        5, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C06, fontSize, enableCell, resultItem,
                        6, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C07, fontSize, enableCell, resultItem,
                        7, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C08, fontSize, enableCell, resultItem,
                        8, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C09, fontSize, enableCell, resultItem,
                         9, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C10, fontSize, enableCell, resultItem,
                        10, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C11, fontSize, enableCell, resultItem,
                        11, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C12, fontSize, enableCell, resultItem,
                        12, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C13, fontSize, enableCell, resultItem,
                        13, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C14, fontSize, enableCell, resultItem,
                        14, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C15, fontSize, enableCell, resultItem,
                        15, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C16, fontSize, enableCell, resultItem,
                        16, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C17, fontSize, enableCell, resultItem,
                        17, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C18, fontSize, enableCell, resultItem,
                        18, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C19, fontSize, enableCell, resultItem,
                        19, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C20, fontSize, enableCell, resultItem,
                        20, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C21, fontSize, enableCell, resultItem,
                        21, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C22, fontSize, enableCell, resultItem,
                        22, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C23, fontSize, enableCell, resultItem,
                        23, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C24, fontSize, enableCell, resultItem,
                        24, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C25, fontSize, enableCell, resultItem,
                        25, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C26, fontSize, enableCell, resultItem,
                        26, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C27, fontSize, enableCell, resultItem,
                        27, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C28, fontSize, enableCell, resultItem,
                        28, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment, displayHoliday, displayDayOff,
                        holidays, dayOffList, userModifyAttendance));
                    // Trailing days exist only in longer periods. Skipping them keeps day cells
                    // aligned with the header and leaves the total formula at the next index.
                    if (monthDaysCount > 28)
                        rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C29, fontSize,
                            enableCell, resultItem, 29, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment,
                            displayHoliday, displayDayOff, holidays, dayOffList, userModifyAttendance));
                    if (monthDaysCount > 29)
                        rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C30, fontSize,
                            enableCell, resultItem, 30, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment,
                            displayHoliday, displayDayOff, holidays, dayOffList, userModifyAttendance));
                    if (monthDaysCount > 30)
                        rowCell.Cells.Add(FillRowCell(vacationTypes, shiftTypes, resultItem.C31, fontSize,
                            enableCell, resultItem, 31, workbook.Rows[0].Cells[rowCell.Cells.Count].Comment,
                            displayHoliday, displayDayOff, holidays, dayOffList, userModifyAttendance));

                    // English day columns start at G (index 6), so the last day column is AH for
                    // 28 days, AI for 29, AJ for 30 and AK for 31.
                    if (monthDaysCount == 28)
                    {
                        firstCell = "AH";
                    }
                    else if (monthDaysCount == 29)
                    {
                        firstCell = "AI";
                    }
                    else if (monthDaysCount == 30)
                    {
                        firstCell = "AJ";
                    }
                    else
                    {
                        firstCell = "AK";
                    }

                    // Same present count as the Arabic branch, taken over G to the last day column
                    // of this row.
                    var totalCell = $"COUNTIF(G{rowIndex + 2}:{firstCell}{rowIndex + 2},\"P\")+COUNTIF(G{rowIndex + 2}:{firstCell}{rowIndex + 2},\"\")";

                    foreach (var shiftType in shiftTypes)
                    {
                        totalCell +=
                            $"+COUNTIF(G{rowIndex + 2}:{firstCell}{rowIndex + 2},\"{shiftType.ShiftCode}\")";
                    }

                    rowCell.Cells.Add(FillRowFormulaCell(totalCell, fontSize, "#fff", "#000"));

                    workbook.Rows.Add(rowCell);
                }
            }

            // The three summary rows are appended in this order after all employee rows. Save
            // drops exactly the last three rows, so adding or removing a summary row requires
            // changing Save as well.
            SetRowEmployeeSummary(result, workbook, monthDaysCount, fontSize, "#fff", "#000", isArabic);

            SetRowPresentSummary(result, workbook, monthDaysCount, fontSize, "#fff", "#000", isArabic, shiftTypes);

            SetRowPercentageSummary(result, workbook, monthDaysCount, fontSize, "#fff", "#000", isArabic, shiftTypes);

            // Keeps the dated header row fixed while scrolling.
            workbook.FrozenRows = 1;
        }

        /// <summary>
        /// Adds a row whose day cells give the share of employees present that day, as
        /// FLOOR.MATH(100*present/employees). Present counts P and shift codes in rows
        /// 2..result.Count + 1 of that day's column. Unlike the other counts in this file, it does
        /// not count blanks. Example: 10 employees with 7 P and 1 shift code gives
        /// FLOOR.MATH(100*(8)/10) = 80.
        /// </summary>
        private static void SetRowPercentageSummary(List<TimeSheetModel> result, SpreadsheetSheet workbook, int monthDaysCount, double fontSize, string backgroundColor,
            string color, bool isArabic, List<ShiftTypeModel> shiftTypes)
        {
            // Maps zero-based column index to column letter. Index 1 is B, the first Arabic day
            // column, and index 6 is G, the first English day column. A 31-day English sheet
            // reaches index 36, which is AK.
            var cellColumns = new[]
            { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z",
             "AA", "AB", "AC", "AD", "AE", "AF", "AG", "AH", "AI", "AJ", "AK" ,
             "AH", "AI", "AJ", "AK" };
            SpreadsheetSheetRow rowCell = new SpreadsheetSheetRow()
            {
                Cells = new List<SpreadsheetSheetRowCell>(),
                Height = 25
            };

            // Despite its name, this is the number of employee rows and serves as the divisor. It
            // is non-zero when this method is reached from AttendanceSheet_Read.
            double actualMonthDaysCount = result.Count;

            // The resource label sits in the name column and an empty blue cell in the code
            // column. transparentCel fills the position column and the three spacers. One instance
            // is added several times.
            var cellLabelAr = FillHeaderCell(CommonRes.PercentagePresent, fontSize, "#0011FF", null);
            var cellLabelEn = FillHeaderCell(String.Empty, fontSize, "#0011FF", null);
            var transparentCel = FillHeaderCell(String.Empty, 0, "#FFFFFF", null);

            if (isArabic)
            {
                // Arabic column A holds the total in employee rows, so here it gets an empty
                // header-styled cell.
                rowCell.Cells.Add(FillHeaderCell(string.Empty, fontSize, "", null));

                for (int c = 0; c < monthDaysCount; c++)
                {
                    // Arabic day columns start at B, so day position c maps to cellColumns[c + 1].
                    var cellIndex = c + 1;

                    string rowTotalPresentCell =
                        $"FLOOR.MATH({100}*(COUNTIF({cellColumns[cellIndex]}{2}:{cellColumns[cellIndex]}{result.Count + 1},\"P\")";

                    foreach (var shiftType in shiftTypes)
                    {
                        rowTotalPresentCell +=
                            $"+COUNTIF({cellColumns[cellIndex]}{2}:{cellColumns[cellIndex]}{result.Count + 1},\"{shiftType.ShiftCode}\")";
                    }

                    rowTotalPresentCell += $")/{actualMonthDaysCount})";

                    rowCell.Cells.Add(FillRowFormulaCell(rowTotalPresentCell, fontSize, backgroundColor, color));
                }

                rowCell.Cells.Add(transparentCel);
                rowCell.Cells.Add(transparentCel);
                rowCell.Cells.Add(transparentCel);
                rowCell.Cells.Add(transparentCel);
                rowCell.Cells.Add(cellLabelAr);
                rowCell.Cells.Add(cellLabelEn);
            }
            else
            {
                rowCell.Cells.Add(cellLabelEn);
                rowCell.Cells.Add(cellLabelAr);
                rowCell.Cells.Add(transparentCel);
                rowCell.Cells.Add(transparentCel);
                rowCell.Cells.Add(transparentCel);
                rowCell.Cells.Add(transparentCel);

                for (var d = 0; d < monthDaysCount; d++)
                {
                    // English day columns start at G, index 6, so day position d maps to
                    // cellColumns[d + 6].
                    var cellIndex = d + 6;
                    string rowTotalPresentCell =
                        $"FLOOR.MATH({100}*(COUNTIF({cellColumns[cellIndex]}{2}:{cellColumns[cellIndex]}{result.Count + 1},\"P\")";

                    foreach (var shiftType in shiftTypes)
                    {
                        rowTotalPresentCell +=
                            $"+ COUNTIF({cellColumns[cellIndex]}{2}:{cellColumns[cellIndex]}{result.Count + 1},\"{shiftType.ShiftCode}\")";
                    }

                    rowTotalPresentCell += $")/{actualMonthDaysCount})";

                    rowCell.Cells.Add(FillRowFormulaCell(rowTotalPresentCell, fontSize, backgroundColor, color));
                }
            }

            workbook.Rows.Add(rowCell);
        }

        /// <summary>
        /// Adds a row of per-day counts of employees marked present: P, any shift code, or blank,
        /// matching the per-employee total formula. The P and shift-code counts cover rows
        /// 2..result.Count + 1. The blank count runs to row result.Count + 2.
        /// </summary>
        private static void SetRowPresentSummary(List<TimeSheetModel> result, SpreadsheetSheet workbook, int monthDaysCount, double fontSize, string backgroundColor,
            string color, bool isArabic, List<ShiftTypeModel> shiftTypes)
        {
            var cellColumns = new[]
            {   "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z",
                "AA", "AB", "AC", "AD", "AE", "AF", "AG", "AH", "AI", "AJ", "AK" };
            SpreadsheetSheetRow rowCell = new SpreadsheetSheetRow()
            {
                Cells = new List<SpreadsheetSheetRowCell>(),
                Height = 25
            };

            // Used as the last row number of the blank-count range. With 10 employees, the blank
            // count covers rows 2..12 of the column.
            double actualMonthDaysCount = result.Count + 2;

            var cellLabelAr = FillHeaderCell(CommonRes.MsgTotalPresent, fontSize, "#0011FF", null);
            var cellLabelEn = FillHeaderCell(String.Empty, fontSize, "#0011FF", null);
            var transparentCel = FillHeaderCell(String.Empty, 0, "#FFFFFF", null);

            if (isArabic)
            {
                rowCell.Cells.Add(FillHeaderCell(string.Empty, fontSize, "", null));

                for (var c = 0; c < monthDaysCount; c++)
                {
                    var cellIndex = c + 1;
                    // Example for English day index 6 with 10 employees: COUNTIF(G2:G11,"P"), then
                    // one COUNTIF per shift code over the same range, then +COUNTIF(G2:G12,"").
                    string rowTotalPresentCell =
                        $"COUNTIF({cellColumns[cellIndex]}{2}:{cellColumns[cellIndex]}{result.Count + 1},\"P\")";

                    foreach (var shiftType in shiftTypes)
                    {
                        rowTotalPresentCell +=
                            $"+COUNTIF({cellColumns[cellIndex]}{2}:{cellColumns[cellIndex]}{result.Count + 1},\"{shiftType.ShiftCode}\")";
                    }

                    rowTotalPresentCell +=
                        $"+COUNTIF({cellColumns[cellIndex]}{2}:{cellColumns[cellIndex]}{actualMonthDaysCount},\"\")";

                    rowCell.Cells.Add(FillRowFormulaCell(rowTotalPresentCell, fontSize, backgroundColor, color));
                }

                rowCell.Cells.Add(transparentCel);
                rowCell.Cells.Add(transparentCel);
                rowCell.Cells.Add(transparentCel);
                rowCell.Cells.Add(transparentCel);
                rowCell.Cells.Add(cellLabelAr);
                rowCell.Cells.Add(cellLabelEn);
            }
            else
            {
                rowCell.Cells.Add(cellLabelEn);
                rowCell.Cells.Add(cellLabelAr);
                rowCell.Cells.Add(transparentCel);
                rowCell.Cells.Add(transparentCel);
                rowCell.Cells.Add(transparentCel);
                rowCell.Cells.Add(transparentCel);

                for (var d = 0; d < monthDaysCount; d++)
                {
                    var cellIndex = d + 6;
                    string rowTotalPresentCell =
                        $"COUNTIF({cellColumns[cellIndex]}{2}:{cellColumns[cellIndex]}{result.Count + 1},\"P\")";

                    foreach (var shiftType in shiftTypes)
                    {
                        rowTotalPresentCell +=
                            $"+COUNTIF({cellColumns[cellIndex]}{2}:{cellColumns[cellIndex]}{result.Count + 1},\"{shiftType.ShiftCode}\")";
                    }

                    rowTotalPresentCell +=
                        $"+COUNTIF({cellColumns[cellIndex]}{2}:{cellColumns[cellIndex]}{actualMonthDaysCount},\"\")";

                    rowCell.Cells.Add(FillRowFormulaCell(rowTotalPresentCell, fontSize, backgroundColor, color));
                }
            }

            workbook.Rows.Add(rowCell);
        }

        /// <summary>
        /// Bold, centered, read-only cell for row totals and summary formulas. The text is stored
        /// exactly as built, with no leading equals sign added.
        /// </summary>
        private static SpreadsheetSheetRowCell FillRowFormulaCell(string formula, double fontSize, string backgroundColor,
            string color)
        {
            return new SpreadsheetSheetRowCell()
            {
                Formula = formula,
                TextAlign = SpreadsheetTextAlign.Center,
                VerticalAlign = SpreadsheetVerticalAlign.Center,
                FontSize = fontSize,
                Bold = true,
                Enable = false,
                Background = backgroundColor,
                Color = color
            };
        }

        /// <summary>
        /// Adds a row that repeats the employee count in every day column, laid out like the other
        /// summary rows. It is appended first, directly below the last employee row.
        /// </summary>
        private static void SetRowEmployeeSummary(List<TimeSheetModel> result, SpreadsheetSheet workbook, int monthDaysCount,
            double fontSize, string backgroundColor, string color, bool isArabic)
        {
            SpreadsheetSheetRow rowCell = new SpreadsheetSheetRow()
            {
                Cells = new List<SpreadsheetSheetRowCell>(),
                Height = 25
            };

            double monthDaysCountTemp = result.Count;

            var cellLabelAr = FillHeaderCell(CommonRes.EmployeeCount, fontSize, "#0011FF", null);
            var cellLabelEn = FillHeaderCell(String.Empty, fontSize, "#0011FF", null);
            var transparentCel = FillHeaderCell(String.Empty, 0, "#FFFFFF", null);

            if (isArabic)
            {
                rowCell.Cells.Add(FillHeaderCell(string.Empty, fontSize, "", null));

                // The loop runs monthDaysCount times. Every cell holds the same count, so the loop
                // direction does not affect the output.
                for (int c = monthDaysCount; c >= 1; c--)
                {
                    rowCell.Cells.Add(FillRowFormulaCell(
                        monthDaysCountTemp, fontSize, backgroundColor, color));
                }

                rowCell.Cells.Add(transparentCel);
                rowCell.Cells.Add(transparentCel);
                rowCell.Cells.Add(transparentCel);
                rowCell.Cells.Add(transparentCel);
                rowCell.Cells.Add(cellLabelAr);
                rowCell.Cells.Add(cellLabelEn);
            }
            else
            {
                rowCell.Cells.Add(cellLabelEn);
                rowCell.Cells.Add(cellLabelAr);
                rowCell.Cells.Add(transparentCel);
                rowCell.Cells.Add(transparentCel);
                rowCell.Cells.Add(transparentCel);
                rowCell.Cells.Add(transparentCel);

                for (int c = 0; c < monthDaysCount; c++)
                {
                    rowCell.Cells.Add(FillRowFormulaCell(
                        monthDaysCountTemp, fontSize, backgroundColor, color));
                }
            }

            workbook.Rows.Add(rowCell);
        }

        /// <summary>
        /// Overload that stores a number, rounded to one decimal, as text in the Formula field; a
        /// count of 12 becomes "12". ToString uses the current culture, so a fractional value would
        /// use that culture's decimal separator.
        /// </summary>
        private static SpreadsheetSheetRowCell FillRowFormulaCell(double formula, double fontSize, string backgroundColor, string color)
        {
            return new SpreadsheetSheetRowCell()
            {
                Formula = Math.Round(formula, 1).ToString(),
                TextAlign = SpreadsheetTextAlign.Center,
                VerticalAlign = SpreadsheetVerticalAlign.Center,
                FontSize = fontSize,
                Bold = true,
                Enable = false,
                Background = backgroundColor,
                Color = color
            };
        }

        /// <summary>
        /// Read-only bold cell for codes, names and spacers. Its alignment follows the language,
        /// right for Arabic and left otherwise. The font size is fixed at 14 whatever the sheet
        /// font size is.
        /// </summary>
        private static SpreadsheetSheetRowCell FillRowStaticCell(object value, bool isArabic, string backgroundColor,
            string color)
        {
            return new SpreadsheetSheetRowCell()
            {
                Value = value,
                Enable = false,
                Bold = true,
                FontSize = 14,
                Background = backgroundColor,
                Color = color,
                TextAlign = isArabic ? SpreadsheetTextAlign.Right : SpreadsheetTextAlign.Left
            };
        }

        /// <summary>
        /// Builds one day cell for one employee in three steps. When the employee has no saved time
        /// sheet (TimeEmployeeCode null), the value is pre-filled from holidays, weekly day-offs or
        /// the default shift. The value then picks a background (vacation abbreviation) or a font
        /// color (numeric shift code). Finally, the cell is locked and shown as "-" outside the
        /// employment span or outside the user's edit window. currentDateTime is the Comment of the
        /// header cell in the same column.
        /// </summary>
        private SpreadsheetSheetRowCell FillRowCell(List<VacationTypeModel> vacationTypes, List<ShiftTypeModel> shiftTypes, string dayValue,
            double fontSize, bool enable, TimeSheetModel item, int order, string currentDateTime, bool dsplayHolidays,
            bool displayDayOff, List<DateTime> holidays, List<TimeScheduleTypeListModel> dayOffList, UserModifyAttendanceModel userModifyAttendance)
        {
            // Pre-filling applies only to employees without saved data. Saved values pass through
            // unchanged, even when empty.
            if (item.TimeEmployeeCode == null)
            {
                //Displaying Holidays and dayoffs automatically
                if (currentDateTime != "" & dsplayHolidays)
                {
                    // Parses the header Comment, which FillHeaderCell wrote with
                    // DateTime.ToString, under the same current culture.
                    DateTime currentDate = Convert.ToDateTime(currentDateTime);

                    // Holidays match on the date part only.
                    var holidayExists = holidays.Any(p => p.Date == currentDate);
                    if (holidayExists)
                    {
                        // The holiday marker is the abbreviation of vacation type 3. That type
                        // must be in the list, or the next line throws on null.
                        var holiday = vacationTypes.Where(p => p.VacationCode == 3)
                            .FirstOrDefault();

                        dayValue = holiday.Abbreviation;

                    }
                }

                // Day-off pre-fill runs only when the holiday step left the value empty, so a
                // holiday wins over a day off on the same date.
                if (currentDateTime != "" & displayDayOff && string.IsNullOrEmpty(dayValue))
                {
                    // A schedule code of zero or less means no schedule, so no day off is applied.
                    if (item.TimeScheduleTypeCode > 0)
                    {
                        DateTime currentDate = Convert.ToDateTime(currentDateTime);

                        var dayOff = dayOffList
                            .Where(p => p.TimeScheduleTypeCode == item.TimeScheduleTypeCode).FirstOrDefault();

                        DayOfWeek dayname = currentDate.DayOfWeek;
                        // DayOfWeek.ToString gives the English name, which GetDayNo maps from
                        // Saturday = 1 to Friday = 7. DayoffNumber1 and DayoffNumber2 must use the
                        // same numbering. Example: a Friday gives 7 and matches a schedule whose
                        // DayoffNumber2 is 7.
                        int dayNo = GetDayNo(dayname.ToString());

                        if (dayOff != null && (dayOff.DayoffNumber1 == dayNo || dayOff.DayoffNumber2 == dayNo))
                        {
                            // Day-offs use the abbreviation of vacation type 2, which must be in
                            // the list.
                            var dayOffItem = vacationTypes.Where(p => p.VacationCode == 2)
                      .FirstOrDefault();

                            dayValue = dayOffItem.Abbreviation;
                        }
                    }
                }
                // Anything still empty gets the employee's default shift code, or "1" when none is
                // set.
                if (string.IsNullOrEmpty(dayValue))
                    dayValue = item.DefaultShiftCode == null ? "1" : item.DefaultShiftCode;
            }

            var background = string.Empty;
            var color = string.Empty;

            if (!string.IsNullOrEmpty(dayValue))
            {
                // Numeric values are shift codes and other values are vacation abbreviations. An
                // empty value gets neither color.
                if (!int.TryParse(dayValue, out var shiftCode))
                {
                    // The background comes from the vacation type with this abbreviation. An
                    // unknown abbreviation leaves it null.
                    background = vacationTypes.FirstOrDefault(p => p.Abbreviation == dayValue)?.ConvertColorToHex();
                    // A marker whose type is flagged ForShowOnlyInAttendanceSystem locks the cell.
                    // This matches the exclusion of such types from the editable list in
                    // AttendanceSheet_Read.
                    if (vacationTypes.FirstOrDefault(p => p.Abbreviation == dayValue)?.ForShowOnlyInAttendanceSystem == true)
                    {
                        enable = false;
                    }

                }
                else
                {
                    // Shift codes color the text rather than the background. An unknown code
                    // leaves the color null.
                    color = shiftTypes
                        .FirstOrDefault(p => p.ShiftCode == shiftCode)
                        ?.ConvertColorToHex();

                }
            }
            if (enable)
            {
                // A resignation strictly between BeginDate and EndDate locks the resignation day
                // and every later day. remainingDays is the 1-based position of the resignation
                // date. Example: with BeginDate on day 21 and resignation on day 26 it is 6, so
                // orders 6 and up become "-".
                if (item.EndDate > item.ResignationDate && item.ResignationDate > item.BeginDate)
                {
                    double remainingDays = (Convert.ToDateTime(item.ResignationDate) -
                                            item.BeginDate).TotalDays + 1;
                    if (order >= remainingDays)
                    {
                        enable = false;
                        dayValue = "-";
                        background = string.Empty;
                    }

                }
            }
            if (enable)
            {
                // A hiring date strictly between BeginDate and EndDate locks the days before it.
                // Example: with BeginDate on day 21 and hiring on day 26, remainingDays is 5, so
                // orders 1..5 are locked and the hiring day, order 6, stays editable.
                if (item.EndDate > item.HiringDate && item.HiringDate > item.BeginDate)
                {
                    double remainingDays = (Convert.ToDateTime(item.HiringDate) -
                                            item.BeginDate).TotalDays;
                    if (remainingDays >= order)
                    {
                        enable = false;
                        dayValue = "-";
                        background = string.Empty;
                    }

                }
            }

            // The edit window is computed from today, not from the requested period. It runs from
            // BeginDate's day in the previous month to the day before it in the current month, or
            // covers the whole current month when that day is 1. Example: BeginDate day 21 with
            // today in month 5 gives day 21 of month 4 through day 20 of month 5.
            DateTime currentDateMod = Convert.ToDateTime(currentDateTime);
            var year = DateTime.Now.Year;
            var month = DateTime.Now.Month;
            var day = item.BeginDate.Day;

            var beforelastMonth = day == 1 ? month : (month == 1 ? 12 : month - 1);
            var beforelastYear = day == 1 ? year : (month == 1 ? year - 1 : year);
            DateTime beforelastDate = new DateTime(beforelastYear, beforelastMonth, day);
            DateTime nextMonth;
            if (day == 1)
                nextMonth = new DateTime(year, month, day).AddMonths(1);
            else
                nextMonth = new DateTime(year, month, day - 1);

            // Dates outside that window, cells already locked, and users without a limits record
            // skip the per-user checks.
            if ((currentDateMod >= beforelastDate && nextMonth >= currentDateMod) && enable && userModifyAttendance != null)
            {
                // A positive before-limit locks dates older than that many days. Example: with a
                // limit of 3 and today the 14th, the 10th is locked because 14 > 13, while the
                // 11th stays open. Zero means no limit.
                if (userModifyAttendance.PeriodAllowedModifiedBeforeTodayDate > 0)
                    if (DateTime.Now.Date > currentDateMod.AddDays(userModifyAttendance.PeriodAllowedModifiedBeforeTodayDate))
                    {
                        enable = false;
                        dayValue = "-";
                        background = string.Empty;
                    }

                // A positive after-limit locks dates more than that many days ahead. Example: with
                // a limit of 2 and today the 14th, the 17th is locked while the 16th stays open.
                if (userModifyAttendance.PeriodAllowedModifiedAfterTodayDate > 0)
                    if (currentDateMod > DateTime.Now.Date.AddDays(userModifyAttendance.PeriodAllowedModifiedAfterTodayDate))
                    {
                        enable = false;
                        dayValue = "-";
                        background = string.Empty;
                    }
            }


            // A locked "-" cell has its background cleared but keeps any font color already set
            // from a shift code.
            return new SpreadsheetSheetRowCell()
            {
                Value = dayValue,
                Background = background,
                Color = color,
                TextAlign = SpreadsheetTextAlign.Center,
                VerticalAlign = SpreadsheetVerticalAlign.Center,
                FontSize = fontSize,
                Enable = enable
            };
        }

        /// <summary>
        /// Creates the sheet with column widths and the dated header row only. This makes the
        /// header row 0, the row FillRowCell indexes for dates.
        /// </summary>
        private async Task<SpreadsheetSheet> CreateWorkbook(int year, int month, int startDayOfMonth, int monthDaysCount,
            double fontSize, bool isArabic)
        {
            SpreadsheetSheet workbook = new SpreadsheetSheet();

            SetColumns(workbook, monthDaysCount, isArabic);
            await SetRows(workbook, year, month, startDayOfMonth, monthDaysCount, fontSize, isArabic);
            return workbook;
        }

        /// <summary>
        /// Widths follow the cell layout: 60 for the code or total, 200 each for name and position,
        /// 2 for each of the three spacers, and 30 per day. The Arabic order is total, days,
        /// spacers, position, name, code. The English order is code, name, position, spacers, days.
        /// </summary>
        private static void SetColumns(SpreadsheetSheet workbook, int monthDaysCount, bool isArabic)
        {
            if (isArabic)
            {
                workbook.Columns.Add(new SpreadsheetSheetColumn() { Width = 60 });

                for (var c = 0; c < monthDaysCount; c++)
                {
                    workbook.Columns.Add(new SpreadsheetSheetColumn() { Width = 30 });
                }

                workbook.Columns.Add(new SpreadsheetSheetColumn() { Width = 2 });
                workbook.Columns.Add(new SpreadsheetSheetColumn() { Width = 2 });
                workbook.Columns.Add(new SpreadsheetSheetColumn() { Width = 2 });
                workbook.Columns.Add(new SpreadsheetSheetColumn() { Width = 200 });
                workbook.Columns.Add(new SpreadsheetSheetColumn() { Width = 200 });
                workbook.Columns.Add(new SpreadsheetSheetColumn() { Width = 60 });
            }
            else
            {
                workbook.Columns.Add(new SpreadsheetSheetColumn() { Width = 60 });
                workbook.Columns.Add(new SpreadsheetSheetColumn() { Width = 200 });
                workbook.Columns.Add(new SpreadsheetSheetColumn() { Width = 200 });
                workbook.Columns.Add(new SpreadsheetSheetColumn() { Width = 2 });
                workbook.Columns.Add(new SpreadsheetSheetColumn() { Width = 2 });
                workbook.Columns.Add(new SpreadsheetSheetColumn() { Width = 2 });

                for (var c = 0; c < monthDaysCount; c++)
                {
                    workbook.Columns.Add(new SpreadsheetSheetColumn() { Width = 30 });
                }
            }
        }

        /// <summary>
        /// Builds the header row with one cell per column. Day cells are labelled "day\nweekday"
        /// and carry their full date in Comment for FillRowCell. Holiday days take the color of
        /// vacation type 3 instead of the default blue. A failed lookup leaves an empty model to
        /// color from.
        /// </summary>
        private async Task SetRows(SpreadsheetSheet workbook, int year, int month, int startDayOfMonth, int monthDaysCount,
            double fontSize, bool isArabic)
        {

            var backgroundColor = "#0011FF";

            var vacationResponse = await _apiPersonalService.GetVacationType(3);
            var vacation = vacationResponse.IsSucceded ? vacationResponse.Response : new VacationTypeModel();

            // This holiday list is loaded separately from the copy in FillWorkbook. Both are
            // matched against the same period dates.
            var holidaysResponse = await _apiPersonalService.GetHolidaysMapsList();
            var holidays = holidaysResponse.IsSucceded
                ? holidaysResponse.Response.Select(p => p.DayDate.GetValueOrDefault()).ToList()
                : new List<DateTime>();

            if (isArabic)
            {
                workbook.Rows.Add(new SpreadsheetSheetRow()
                {
                    Height = 30
                });

                workbook.Rows[0].Cells.Add(FillHeaderCell(CommonRes.MsgTotalPresent, fontSize, backgroundColor, null));

                // Arabic runs backward. It first covers the selected month's days before the start
                // day, from startDayOfMonth - 1 down to 1, then the period-start month from its
                // last day down to the start day. With start day 1 the first loop is empty, and
                // the second covers the whole selected month from its last day down to 1.
                for (var d = startDayOfMonth - 1; d >= 1; d--)
                {

                    backgroundColor = "#0011FF";

                    DateTime date = new DateTime(year, month, d);
                    var holidayExists = holidays.Any(p => p.Date == date);
                    if (holidayExists)
                        backgroundColor = vacation.ConvertColorToHex();

                    workbook.Rows[0].Cells.Add(FillHeaderCell(
                        $"{d}\n{DateUtilities.GetDayOfWeekName(year, month, d, true)}", fontSize, backgroundColor, date));
                }

                // Month and year in which the period starts. This is the previous month for a
                // mid-month start, rolling back a year from month 1, and otherwise the selected
                // month. Example: month 1 with start 21 gives month 12 of year - 1.
                var lastMonth = startDayOfMonth == 1 ? month : (month == 1 ? 12 : month - 1);
                var lastYear = (startDayOfMonth == 1 || month != 1) ? year : year - 1;

                for (var d = monthDaysCount; d >= startDayOfMonth; d--)
                {
                    backgroundColor = "#0011FF";

                    DateTime date = new DateTime(lastYear, lastMonth, d);
                    var holidayExists = holidays.Any(p => p.Date == date);
                    if (holidayExists)
                        backgroundColor = vacation.ConvertColorToHex();

                    workbook.Rows[0].Cells.Add(FillHeaderCell(
                        $"{d}\n{DateUtilities.GetDayOfWeekName(lastYear, lastMonth, d, true)}", fontSize, backgroundColor, date));
                }

                workbook.Rows[0].Cells.Add(FillHeaderCell(string.Empty, fontSize, backgroundColor, null));
                workbook.Rows[0].Cells.Add(FillHeaderCell(string.Empty, fontSize, backgroundColor, null));
                workbook.Rows[0].Cells.Add(FillHeaderCell(string.Empty, fontSize, backgroundColor, null));
                workbook.Rows[0].Cells.Add(FillHeaderCell(WFCommonRes.MsgPositionName, fontSize, backgroundColor, null));
                workbook.Rows[0].Cells.Add(FillHeaderCell(CommonRes.MsgEmployeeName, fontSize, backgroundColor, null));
                workbook.Rows[0].Cells.Add(FillHeaderCell(WFCommonRes.EmployeeCodeLabel, fontSize, backgroundColor, null));
            }
            else
            {

                // The English header starts with code, name, position and three spacers, matching
                // the English employee rows.
                workbook.Rows.Add(new SpreadsheetSheetRow()
                {
                    Height = 30,
                    Cells = new List<SpreadsheetSheetRowCell>()
                    {
                        FillHeaderCell(WFCommonRes.EmployeeCodeLabel, fontSize, backgroundColor, null),
                        FillHeaderCell(CommonRes.MsgEmployeeName, fontSize, backgroundColor, null),
                        FillHeaderCell(WFCommonRes.MsgPositionName, fontSize, backgroundColor, null),
                        FillHeaderCell(String.Empty, fontSize, backgroundColor, null),
                        FillHeaderCell(String.Empty, fontSize, backgroundColor, null),
                        FillHeaderCell(String.Empty, fontSize, backgroundColor, null)
                    }
                });

                var lastMonth = startDayOfMonth == 1 ? month : (month == 1 ? 12 : month - 1);
                var lastYear = (startDayOfMonth == 1 || month != 1) ? year : year - 1;

                // The period runs forward, from the start day through the last day of the
                // period-start month, then days 1..startDayOfMonth - 1 of the selected month.
                // Example: month 5 with start 21 gives days 21..30 of month 4, then 1..20 of month
                // 5, which is 30 columns matching monthDaysCount.
                for (var d = startDayOfMonth; d <= monthDaysCount; d++)
                {
                    backgroundColor = "#0011FF";

                    DateTime date = new DateTime(lastYear, lastMonth, d);
                    var holidayExists = holidays.Any(p => p.Date == date);
                    if (holidayExists)
                        backgroundColor = vacation.ConvertColorToHex();

                    workbook.Rows[0].Cells.Add(FillHeaderCell(
                        $"{d}\n{DateUtilities.GetDayOfWeekName(lastYear, lastMonth, d, true)}", fontSize, backgroundColor, date));
                }


                for (var d = 1; d < startDayOfMonth; d++)
                {
                    backgroundColor = "#0011FF";

                    DateTime date = new DateTime(year, month, d);
                    var holidayExists = holidays.Any(p => p.Date == date);
                    if (holidayExists)
                        backgroundColor = vacation.ConvertColorToHex();

                    workbook.Rows[0].Cells.Add(FillHeaderCell(
                        $"{d}\n{DateUtilities.GetDayOfWeekName(year, month, d, true)}", fontSize, backgroundColor, date));
                }

                // The total header comes last in English and first in Arabic, matching where the
                // total formula sits in each row.
                workbook.Rows[0].Cells.Add(FillHeaderCell(CommonRes.MsgTotalPresent, fontSize, backgroundColor, null));
            }
        }

        /// <summary>
        /// Read-only wrapped header cell. For day columns, Comment holds actualDate.ToString() in
        /// the current culture; for other columns it is an empty string. Summary rows reuse this
        /// method for labels and spacers, with font size 0 for spacers.
        /// </summary>
        private static SpreadsheetSheetRowCell FillHeaderCell(object value, double fontSize, string backgroundColor, DateTime? actualDate)
        {
            return new SpreadsheetSheetRowCell()
            {
                Value = value,
                Wrap = true,
                TextAlign = SpreadsheetTextAlign.Center,
                Background = backgroundColor,
                Bold = true,
                Enable = false,
                VerticalAlign = SpreadsheetVerticalAlign.Center,
                FontSize = fontSize,
                Comment = actualDate == null ? "" : actualDate.ToString()
            };
        }

        /// <summary>
        /// Converts each employee row of the posted sheet into a TimeSheetModel with values
        /// C01..C31 for the given year and month. It expects the layout built here: header first,
        /// employee rows next, three summary rows last. Any exception in this block, such as a cell
        /// with a null Value or a code not boxed as int, is logged and answered as a failed save.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> Save(SpreadsheetSheet workbook, int month, int year)
        {
            if (!CheckAuthorization((int)AuthorizeOperationHrPersonalnel.SaveAttendanceSheet))
                return View(UnAuthorized);

            try
            {
                // Drops the dated header row, so the first remaining row becomes row 0.
                workbook.Rows.RemoveAt(0);

                // Removing rows whose first cell has no enable state
                workbook.Rows.RemoveAll(p => p.Cells.Any(x => x.Index == 0 && !x.Enable.HasValue));

                //Removing Summary Rows:
                //Employee Summary + Total Present Summary + Total Percentage
                int rows = 3;
                // Relies on the three summary rows being last, as FillWorkbook appends them. If
                // fewer than three rows remain, RemoveAt throws, and the save is reported as
                // failed.
                for (int i = 0; i < rows; i++)
                {
                    workbook.Rows.RemoveAt(workbook.Rows.Count - 1);
                }

                var isArabic = (CurrentLanguage == Languages.Arabic);
                var timeSheetViewItems = new List<TimeSheetModel>();

                // The cell count of the first remaining row gives the layout width, 1 + days + 6
                // in both languages: 38 for 31 days and 35 for 28. It locates the Arabic day cells
                // and decides whether days 29..31 exist.
                var count = workbook.Rows[0].Cells.Count;
                if (isArabic)
                {
                    // Arabic rows end with the code at count - 1 and with name, position and
                    // spacers at count - 2..count - 6. C01 is therefore at count - 7, and each
                    // later day is one index further left. Example with 31 days (count 38): C01 is
                    // at 31 and C31 at 1. For 28 days (count 35), C29 would land on index 0, the
                    // total, so it is set to null. Cells are found by their Index property, so
                    // missing cells give null. Only the text before the first underscore is kept.
                    timeSheetViewItems =
                         workbook.Rows.Where(p => p.Cells[count - 1].Value != null).Select(x => new TimeSheetModel
                         {
                             PYear = (short)year,
                             Period = (byte)month,
                             EmployeeCode = ((int?)x.Cells.Find(y => y.Index == count - 1)?.Value).GetValueOrDefault(),
                             C01 = x.Cells.Find(y => y.Index == count - 7)?.Value.ToString().Split('_')[0],
                             C02 = x.Cells.Find(y => y.Index == count - 8)?.Value.ToString().Split('_')[0],
                             C03 = x.Cells.Find(y => y.Index == count - 9)?.Value.ToString().Split('_')[0],
                             C04 = x.Cells.Find(y => y.Index == count - 10)?.Value.ToString().Split('_')[0],
                             C05 = x.Cells.Find(y => y.Index == count - 11)?.Value.ToString().Split('_')[0],
                             C06 = x.Cells.Find(y => y.Index == count - 12)?.Value.ToString().Split('_')[0],
                             C07 = x.Cells.Find(y => y.Index == count - 13)?.Value.ToString().Split('_')[0],
                             C08 = x.Cells.Find(y => y.Index == count - 14)?.Value.ToString().Split('_')[0],
                             C09 = x.Cells.Find(y => y.Index == count - 15)?.Value.ToString().Split('_')[0],
                             C10 = x.Cells.Find(y => y.Index == count - 16)?.Value.ToString().Split('_')[0],
                             C11 = x.Cells.Find(y => y.Index == count - 17)?.Value.ToString().Split('_')[0],
                             C12 = x.Cells.Find(y => y.Index == count - 18)?.Value.ToString().Split('_')[0],
                             C13 = x.Cells.Find(y => y.Index == count - 19)?.Value.ToString().Split('_')[0],
                             C14 = x.Cells.Find(y => y.Index == count - 20)?.Value.ToString().Split('_')[0],
                             C15 = x.Cells.Find(y => y.Index == count - 21)?.Value.ToString().Split('_')[0],
                             C16 = x.Cells.Find(y => y.Index == count - 22)?.Value.ToString().Split('_')[0],
                             C17 = x.Cells.Find(y => y.Index == count - 23)?.Value.ToString().Split('_')[0],
                             C18 = x.Cells.Find(y => y.Index == count - 24)?.Value.ToString().Split('_')[0],
                             C19 = x.Cells.Find(y => y.Index == count - 25)?.Value.ToString().Split('_')[0],
                             C20 = x.Cells.Find(y => y.Index == count - 26)?.Value.ToString().Split('_')[0],
                             C21 = x.Cells.Find(y => y.Index == count - 27)?.Value.ToString().Split('_')[0],
                             C22 = x.Cells.Find(y => y.Index == count - 28)?.Value.ToString().Split('_')[0],
                             C23 = x.Cells.Find(y => y.Index == count - 29)?.Value.ToString().Split('_')[0],
                             C24 = x.Cells.Find(y => y.Index == count - 30)?.Value.ToString().Split('_')[0],
                             C25 = x.Cells.Find(y => y.Index == count - 31)?.Value.ToString().Split('_')[0],
                             C26 = x.Cells.Find(y => y.Index == count - 32)?.Value.ToString().Split('_')[0],
                             C27 = x.Cells.Find(y => y.Index == count - 33)?.Value.ToString().Split('_')[0],
                             C28 = x.Cells.Find(y => y.Index == count - 34)?.Value.ToString().Split('_')[0],
                             C29 = count - 35 <= 0 ? null : x.Cells.Find(y => y.Index == count - 35)?.Value.ToString().Split('_')[0],
                             C30 = count - 36 <= 0 ? null : x.Cells.Find(y => y.Index == count - 36)?.Value.ToString().Split('_')[0],
                             C31 = count - 37 <= 0 ? null : x.Cells.Find(y => y.Index == count - 37)?.Value.ToString().Split('_')[0],
                         }).ToList();
                }
                else
                {
                    // English rows start with the code at index 0 and C01 at index 6, so day n
                    // sits at index n + 5. Days 29..31 are read only when the row is long enough.
                    // Count 35 means 28 days (6 + 28 + total), so C29 is null, while count 36
                    // reads C29 from index 34.
                    timeSheetViewItems =
                workbook.Rows.Where(p => p.Cells[0].Value != null).Select(x => new TimeSheetModel
                {
                    PYear = (short)year,
                    Period = (byte)month,
                    EmployeeCode = ((int?)x.Cells.Find(y => y.Index == 0)?.Value).GetValueOrDefault(),
                    C01 = x.Cells.Find(y => y.Index == 6)?.Value.ToString().Split('_')[0],
                    C02 = x.Cells.Find(y => y.Index == 7)?.Value.ToString().Split('_')[0],
                    C03 = x.Cells.Find(y => y.Index == 8)?.Value.ToString().Split('_')[0],
                    C04 = x.Cells.Find(y => y.Index == 9)?.Value.ToString().Split('_')[0],
                    C05 = x.Cells.Find(y => y.Index == 10)?.Value.ToString().Split('_')[0],
                    C06 = x.Cells.Find(y => y.Index == 11)?.Value.ToString().Split('_')[0],
                    C07 = x.Cells.Find(y => y.Index == 12)?.Value.ToString().Split('_')[0],
                    C08 = x.Cells.Find(y => y.Index == 13)?.Value.ToString().Split('_')[0],
                    C09 = x.Cells.Find(y => y.Index == 14)?.Value.ToString().Split('_')[0],
                    C10 = x.Cells.Find(y => y.Index == 15)?.Value.ToString().Split('_')[0],
                    C11 = x.Cells.Find(y => y.Index == 16)?.Value.ToString().Split('_')[0],
                    C12 = x.Cells.Find(y => y.Index == 17)?.Value.ToString().Split('_')[0],
                    C13 = x.Cells.Find(y => y.Index == 18)?.Value.ToString().Split('_')[0],
                    C14 = x.Cells.Find(y => y.Index == 19)?.Value.ToString().Split('_')[0],
                    C15 = x.Cells.Find(y => y.Index == 20)?.Value.ToString().Split('_')[0],
                    C16 = x.Cells.Find(y => y.Index == 21)?.Value.ToString().Split('_')[0],
                    C17 = x.Cells.Find(y => y.Index == 22)?.Value.ToString().Split('_')[0],
                    C18 = x.Cells.Find(y => y.Index == 23)?.Value.ToString().Split('_')[0],
                    C19 = x.Cells.Find(y => y.Index == 24)?.Value.ToString().Split('_')[0],
                    C20 = x.Cells.Find(y => y.Index == 25)?.Value.ToString().Split('_')[0],
                    C21 = x.Cells.Find(y => y.Index == 26)?.Value.ToString().Split('_')[0],
                    C22 = x.Cells.Find(y => y.Index == 27)?.Value.ToString().Split('_')[0],
                    C23 = x.Cells.Find(y => y.Index == 28)?.Value.ToString().Split('_')[0],
                    C24 = x.Cells.Find(y => y.Index == 29)?.Value.ToString().Split('_')[0],
                    C25 = x.Cells.Find(y => y.Index == 30)?.Value.ToString().Split('_')[0],
                    C26 = x.Cells.Find(y => y.Index == 31)?.Value.ToString().Split('_')[0],
                    C27 = x.Cells.Find(y => y.Index == 32)?.Value.ToString().Split('_')[0],
                    C28 = x.Cells.Find(y => y.Index == 33)?.Value.ToString().Split('_')[0],
                    C29 = count - 35 <= 0 ? null : x.Cells.Find(y => y.Index == 34)?.Value.ToString().Split('_')[0],
                    C30 = count - 36 <= 0 ? null : x.Cells.Find(y => y.Index == 35)?.Value.ToString().Split('_')[0],
                    C31 = count - 37 <= 0 ? null : x.Cells.Find(y => y.Index == 36)?.Value.ToString().Split('_')[0]
                }).ToList();
                }

                // All rows are sent in a single call. The JSON answer carries the success flag and
                // a localized message.
                var response = await _apiPersonalService.AttendanceSheetSave(timeSheetViewItems);

                return Json(new
                {
                    Success = response.IsSucceded,
                    Message = response.IsSucceded ?
                        ValidationMessageRes.SaveSuccess :
                            ValidationMessageRes.SaveFailed
                });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Time Sheet Error");
                return Json(new
                {
                    Success = false,
                    Message = ValidationMessageRes.SaveFailed
                });
            }
        }

        /// <summary>
        /// Closes attendance for the same filter the sheet is read with, falling back to the user's
        /// sections as AttendanceSheet_Read does. It requires the save permission. Exceptions are
        /// logged and returned as a failed result.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> Close(List<string> sectionCodes, int year, int month, int? employeeCode, string departmentCode,
            string divisionCode, bool isCasual)
        {
            if (!CheckAuthorization((int)AuthorizeOperationHrPersonalnel.SaveAttendanceSheet))
                return View(UnAuthorized);

            try
            {

                var section = sectionCodes?.Any() == true ? sectionCodes : CurrentUser.UserSections;

                var searchModel = new SearchTimeSheetModel()
                {
                    SectionCodes = section,
                    Year = year,
                    Month = month,
                    EmployeeCode = employeeCode,
                    DepartmentCode = departmentCode,
                    DivisionCode = divisionCode,
                    IsCasual = isCasual
                };


                var result = await _apiPersonalService.CloseAttendances(searchModel);


                return Json(new
                {
                    Success = result.IsSucceded,
                    Message = result.IsSucceded ?
                    ValidationMessageRes.SaveSuccess :
                        ValidationMessageRes.SaveFailed
                });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Close Attendance Error");

                return Json(new
                {
                    Success = false,
                    Message = ValidationMessageRes.SaveFailed
                });
            }

        }

        #endregion

        #region Helper Methods


        /// <summary>
        /// Maps a weekday name, English or Arabic, onto a week numbered from Saturday = 1 to Friday
        /// = 7, the numbering that day-off schedules are compared against. FillRowCell passes only
        /// English names from DayOfWeek. Unrecognized names give 0.
        /// </summary>
        private int GetDayNo(string dayName)
        {
            var dayNumber = 0;

            switch (dayName)
            {
                case "Saturday":
                case "السبت":
                    dayNumber = 1;
                    break;
                case "Sunday":
                case "الأحَد":
                    dayNumber = 2;
                    break;
                case "Monday":
                case "الإثنين":
                    dayNumber = 3;
                    break;
                case "الثلاثاء":
                case "Tuesday":
                    dayNumber = 4;
                    break;
                case "الأربعاء":
                case "Wednesday":
                    dayNumber = 5;
                    break;
                case "Thursday":
                case "الخميس":
                    dayNumber = 6;
                    break;
                case "Friday":
                case "الجمعة":
                    dayNumber = 7;
                    break;

            }

            return dayNumber;

        }
        #endregion
    }
}
