/*
 * Backs the finger-area check-point monitoring page through the workflow API: a grid read, an
 * Excel export and a sync of selected logs into time attendance. The grid read turns the grid's
 * paging into the search model's PagingRequest and sends the paged result back in grid form. The
 * export runs the same search, builds a ClosedXML workbook in a per-user temp folder, reads the
 * bytes back, deletes the file and returns the bytes inside JSON. The current language picks
 * Arabic or English names, the right-to-left sheet layout and the cell alignment.
 */
using BLL.Base;
using ClosedXML.Excel;
using Kendo.Mvc.UI;
using Models.Attendance;
using Models.Attendance.Resources;
using Models.Base.Resources;
using Models.WorkFlow;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using DALTATOArchitectureBase.Paging;
using Models.AdminComm;
using Models.Base;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using ERPWeb.Services;
using DAL;


namespace ERPWeb.Areas.Attendance.Controllers
{
    public class FingerAreaPointController : BaseController
    {
        /// <summary>
        /// Workflow API client from the constructor. Every data read and the sync call here go
        /// through it.
        /// </summary>
        private readonly IApiWorkFlowService _apiWorkFlowService;



        public FingerAreaPointController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
        }

        [Audit]
        public ActionResult Index()
        {
            // A user without the read privilege gets the UnAuthorized view, not an error status.
            if (!CheckAuthorization(SecurityPrivilegeConstant.FingerAreaPointMonitoringRead))
            {
                return View(UnAuthorized);
            }

            return View();
        }


        public async Task<ActionResult> EmployeeFingerArea_Read([DataSourceRequest] DataSourceRequest request, EmployeeFingerAreaPointSearch searchModel)
        {
            // The paging request is built from the grid request. Page and PageSize are then
            // written back so that the grid request matches the values the conversion settled on.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            request.Page = searchModel.PagingRequest.Page;
            request.PageSize = searchModel.PagingRequest.PageSize;
            var result = (await _apiWorkFlowService.GetEmployeeFingerAreaPoint(searchModel)).Response;
            // A null response becomes an empty paging result, so the grid gets zero rows instead
            // of a failure.
            if (result == null)
                result = new PagingResult<EmployeeFingerAreaPointModel>();
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }


        [HttpGet]
        public async Task<ActionResult> WriteDataToExcel(EmployeeFingerAreaPointSearch searchModel)
        {
            // The search model goes to the API as bound, with no paging request set here. A null
            // Items list becomes an empty list, which gives a sheet with only the title and header
            // rows.
            var data = (await _apiWorkFlowService.GetEmployeeFingerAreaPoint(searchModel)).Response.Items ?? new List<EmployeeFingerAreaPointModel>();
            // The name is the localized report title plus a timestamp to the second, so repeated
            // exports get distinct names in the temp folder.
            string fileName = $"{AttendanceRes.ReportEmployeeFingerAreaPoint}_{DateTime.Now:yyyy-MM-dd_HH-mm-ss}.xlsx";
            byte[] fileContent = ExportExcel(data, fileName);
            // The workbook comes back as a field of a JSON object, not as a file response. The
            // client must build the download from FileName and FileContent.
            return Json(new { FileName = fileName, FileContent = fileContent }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// NonAction keeps this public method from being routed as an action.
        /// </summary>
        [NonAction]
        public byte[] ExportExcel(List<EmployeeFingerAreaPointModel> viewModel, string fileName)
        {
            // The temp folder is the selected branch's archive folder plus the current user's
            // folder name. It is created on first use.
            string path = Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName);
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            string filePath = Path.Combine(path, fileName);

            // vAlign is the horizontal alignment for the header and data cells: right when the
            // language is Arabic, left otherwise.
            var vAlign = CurrentLanguage == Languages.Arabic ? XLAlignmentHorizontalValues.Right : XLAlignmentHorizontalValues.Left;

            var wb = new XLWorkbook() { RightToLeft = CurrentLanguage == Languages.Arabic };
            var ws = wb.Worksheets.Add(Models.AdminComm.Resources.ReportInExelHederRes.Report);


            // Row 1 is the report title, merged across B to H.
            ws.Range("B1:H1").Merge();
            ws.Cell("B1").Value = AttendanceRes.ReportEmployeeFingerAreaPoint;
            ws.Cell("B1").Style.Alignment.SetHorizontal(XLAlignmentHorizontalValues.Center);
            ws.Cell("B1").Style.Font.Underline = XLFontUnderlineValues.Double;
            ws.Cell("B1").Style.Font.FontSize = 18;
            ws.Cell("B1").Style.Font.Bold = true;
            ws.Cell("B1").Style.Fill.PatternType = XLFillPatternValues.Solid;
            ws.Cell("B1").Style.Fill.BackgroundColor = XLColor.LightGray;
            ApplyAllBorders(ws.Range("B1:G1"));

            // Row 2 holds the nine column headings, A to I. They match the nine values written for
            // each item below.
            ws.Row(2).Style.Font.FontSize = 14;
            ws.Row(2).Style.Font.Bold = true;
            var headerRange = ws.Range("A2:I2");
            headerRange.Style.Fill.PatternType = XLFillPatternValues.DarkGray;
            headerRange.Style.Fill.BackgroundColor = XLColor.DarkGray;
            headerRange.Style.Fill.PatternColor = XLColor.LightGray;
            headerRange.Style.Alignment.SetHorizontal(vAlign);
            ws.Cell("A2").Value = CommonRes.MsgEmployeeCode;
            ws.Cell("B2").Value = CommonRes.MsgEmployeeName;
            ws.Cell("C2").Value = AttendanceRes.CostCenterLabel;
            ws.Cell("D2").Value = AttendanceRes.FingerAreaNameLabel;
            ws.Cell("E2").Value = AttendanceRes.ProjectLabel;
            ws.Cell("F2").Value = AttendanceRes.AttendanceDate;
            ws.Cell("G2").Value = AttendanceRes.AttendanceTime;
            ws.Cell("H2").Value = AttendanceRes.FingerprintStatusLabel;
            ws.Cell("I2").Value = AttendanceRes.DeviceMacAddress;
            ApplyAllBorders(headerRange);
            // row starts at 2 and is increased before each write, so the first item lands on row
            // 3. For example, three items fill rows 3, 4 and 5.
            int row = 2;
            foreach (EmployeeFingerAreaPointModel item in viewModel)
            {
                row++;
                ws.Cell("A" + row.ToString()).Value = item.EmployeeCode;
                ws.Cell("B" + row.ToString()).Value = (CurrentLanguage == Languages.Arabic) ? item.EmployeeNameAr : item.EmployeeNameEn;
                ws.Cell("C" + row.ToString()).Value = (CurrentLanguage == Languages.Arabic) ? item.CostCenterNameAr : item.CostCenterNameEn;
                ws.Cell("D" + row.ToString()).Value = (CurrentLanguage == Languages.Arabic) ? item.FingerAreaNameAr : item.FingerAreaNameEn;
                ws.Cell("E" + row.ToString()).Value = (CurrentLanguage == Languages.Arabic) ? item.ProjectNameAr : item.ProjectNameEn;
                // Column F keeps only the date part of CheckDateTime, shown as yyyy-MM-dd. The
                // time goes to column G from the model's formatted value.
                ws.Cell("F" + row.ToString()).Value = item.CheckDateTime.Date;
                ws.Cell("F" + row.ToString()).Style.NumberFormat.Format = "yyyy-MM-dd";

                ws.Cell("G" + row.ToString()).Value = item.CheckTimeFormatted;
                ws.Cell("G" + row.ToString()).Style.NumberFormat.Format = "HH:mm";
                ws.Cell("G" + row.ToString()).Style.Alignment.SetHorizontal(XLAlignmentHorizontalValues.Center);

                // A DirectionType of 0 maps to the In label. Every other value, not just one, maps
                // to the Out label.
                ws.Cell("H" + row.ToString()).Value = (item.DirectionType == 0) ? AttendanceRes.DirectIN : AttendanceRes.DirectOut;
                ws.Cell("I" + row.ToString()).Value = item.DeviceMacAddress;
                var rowRange = ws.Range($"A{row}:I{row}");
                rowRange.Style.Alignment.SetHorizontal(vAlign);
                ApplyAllBorders(rowRange);

            }

            // Column widths are fitted after all rows are written, so they account for every
            // value.
            foreach (string col in new[] { "A", "B", "C", "D", "E", "F", "G", "H", "I" })
            {
                ws.Column(col).AdjustToContents();
            }

            // The workbook is saved to disk, read back and deleted. If saving or reading throws,
            // the delete is not reached and the file stays in the temp folder.
            wb.SaveAs(filePath);
            byte[] fileBytes = System.IO.File.ReadAllBytes(filePath);
            System.IO.File.Delete(filePath);

            return fileBytes;
        }

        /// <summary>
        /// Draws a medium black outline around the range and thin black lines between its cells.
        /// </summary>
        private void ApplyAllBorders(IXLRange range)
        {

            range.Style.Border.OutsideBorder = XLBorderStyleValues.Medium;
            range.Style.Border.OutsideBorderColor = XLColor.Black;


            range.Style.Border.InsideBorder = XLBorderStyleValues.Thin;
            range.Style.Border.InsideBorderColor = XLColor.Black;
        }

        [HttpPost]
        public async Task<ActionResult> SyncFingerAreaLogsToTimeAttendance(List<int> fingerAreaCheckPointLogCodes)
        {
            // Without the privilege, the same generic error JSON comes back as for other failures,
            // not the UnAuthorized view.
            if (!CheckAuthorization(SecurityPrivilegeConstant.FingerAreaPointMonitoringRead))
                return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
            try
            {
                // A null or empty code list is rejected before any API call.
                if (fingerAreaCheckPointLogCodes == null || !fingerAreaCheckPointLogCodes.Any())
                    return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
                var response = await _apiWorkFlowService.SyncFingerAreaLogsToTimeAttendance(fingerAreaCheckPointLogCodes);
                // On API failure, the reply is built from the API's message and status code.
                return response.IsSucceded ? Json(new { Success = true, Message = ValidationMessageRes.SaveSuccess })
                                           : ResponseFailedMessage(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {

                // Any exception is logged and falls through to the generic error below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "SyncFingerAreaLogsToTimeAttendance Error");
            }
            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }
    }
}
