/*
 * An MVC controller for finger areas, where each area is a polygon of three to five
 * longitude/latitude points that the workflow API service stores. Every read and write goes
 * through that one injected service, apart from one direct SQL query for cost centers. Besides
 * add, edit, list and delete, the controller assigns employees to areas. While the user builds
 * that assignment, two lists of employee codes are kept in TempData across requests: the codes
 * picked to save and the codes shown or removed. Bulk import runs in a fixed order: UploadFile
 * opens a spreadsheet already in the user's temp folder, ValidateUploadFile checks every row and
 * collects it, and SaveUpload turns the rows into areas sent in one call.
 */
using BLL.Base;
using DAL.Base45;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.BasicData.Resources;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using OfficeOpenXml;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using System.IO;

namespace ERPWeb.Areas.Attendance.Controllers
{
    /// <summary>
    /// Most actions answer with JSON objects of the form { success, message }, and exceptions are
    /// logged and turned into the general error message rather than rethrown.
    /// </summary>
    public class FingerAreaController : BaseController
    {
        #region Fields
        /// <summary>
        /// The single gateway to the finger area API, injected once and shared by every action.
        /// </summary>
        private readonly IApiWorkFlowService _apiWorkFlowService;
        #endregion

        #region Constructors

        public FingerAreaController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
        }

        #endregion
        #region Finger Area
        /// <summary>
        /// Only renders the page shell; the grid on it loads its rows afterwards through
        /// FingerArea_Read.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)Privileges.FingerAreaView })]
        [Audit()]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// A missing Response is replaced by an empty list, so the Kendo grid still gets a valid,
        /// empty page of results.
        /// </summary>
        public async Task<ActionResult> FingerArea_Read([DataSourceRequest] DataSourceRequest request,
              FingerAreaProjectsSerchModel searchModel)
        {
            var lstFingerArea = (await _apiWorkFlowService.GetAllFingerArea(searchModel)).Response ??
                                new List<FingerAreaModel>();
            return Json(lstFingerArea.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// With no id this returns a blank model for the add form; with an id it loads the stored
        /// area for editing.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)Privileges.FingerAreaDetails })]
        public async Task<ActionResult> Save(int? id)
        {
            FingerAreaModel fingerArea;
            if (id != null)
            {
                fingerArea = (await _apiWorkFlowService.GetFingerAreaById(id.Value)).Response;
                //get all employee for finger area
                bool canAddEmployeesForFingerArea = Convert.ToBoolean(CommonHelper.GetConfigParameter("CanAddEmployeesForFingerArea").ConfigValue);
                // Employees in the area are attached only when the configuration parameter parses
                // as true; otherwise ListAreaEmployees stays as the service returned it.
                if (canAddEmployeesForFingerArea)
                {
                    var employeesForFingerArea = (await _apiWorkFlowService.GetEmployeesIdZInAreaByFingerAreaId(id.Value)).Response;
                    fingerArea.ListAreaEmployees = employeesForFingerArea;
                }
            }
            else
            {
                fingerArea = new FingerAreaModel();
            }
            // An AJAX request, such as a popup, gets the partial view without the layout, and a
            // normal navigation gets the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(fingerArea);
            }
            else
            {
                return View(fingerArea);
            }
        }

        /// <summary>
        /// One POST action serves both add and edit, and the permission check accepts either
        /// privilege. The model's FingerAreaCode picks the branch.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)Privileges.FingerAreaAdd, (int)Privileges.FingerAreaEdit })]
        public async Task<ActionResult> Save(FingerAreaModel FingerArea)
        {
            // Validation errors go back as a failed JSON result, so the service is never called
            // with an invalid model.
            if (!ModelState.IsValid)
            {
                return Json(new
                {
                    success = false,
                    message = GetModelError()
                });
            }
            try
            {
                WebApiResponse<int> response;
                // A non-null FingerAreaCode means the record already exists, so it is edited. A
                // null code means a new record.
                if (FingerArea.FingerAreaCode != null)
                {
                    response = await _apiWorkFlowService.EditFingerArea(FingerArea);
                }
                else
                {
                    // New areas are always created visible; on edit, the posted IsVisible value is
                    // sent unchanged.
                    FingerArea.IsVisible = true;
                    response = await _apiWorkFlowService.AddFingerArea(FingerArea);
                }

                // On failure the service's own message and status code are passed on through
                // ResponseFailedMessage rather than the general error.
                return response.IsSucceded ? Json(new
                {
                    success = true,
                    message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess
                }) : ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception exc)
            {
                // Any exception ends with the general error response after the return below, so
                // the client always gets JSON.
                LogInterface.WriteLog(exc.ToString(), LogInterface.LogCategory.Exception, "Save Finger Area Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }


        /// <summary>
        /// Deletes by primary id and reports success or the service's failure message in the same
        /// JSON shape as Save.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)Privileges.FingerAreaDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await _apiWorkFlowService.DeleteFingerArea(id);
                return response.IsSucceded ? Json(new
                {
                    success = true,
                    message = global::Models.Base.Resources.ValidationMessageRes.DeleteSuccess
                }) : ResponseFailedMessage<OrganizationCategoryRes>(response.Message, response.StatusCode);
            }
            catch (Exception exc)
            {
                LogInterface.WriteLog(exc.ToString(), LogInterface.LogCategory.Exception, "Delete Finger Area Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Returns the service list as-is, with no paging, for GET callers such as client-side
        /// lists.
        /// </summary>
        public async Task<ActionResult> GetAllActiveAreaWithCode()
        {

            List<FingerAreaModel> fingerArea = (await _apiWorkFlowService.GetAllActiveAreaWithCode()).Response;
            return Json(fingerArea, JsonRequestBehavior.AllowGet);
        }
        #endregion


        #region Finger Area Employee 


        /// <summary>
        /// Authorization is checked inside the action instead of through the attribute, and an
        /// unauthorized user gets the UnAuthorized view.
        /// </summary>
        [HttpGet]
        public async Task<ActionResult> FingerAreaEmployee()
        {
            if (!CheckAuthorization((int)Privileges.FingerAreaEmployeeView))
                return View(UnAuthorized);
            // to clear employee's data on view init session_Start.
            TempData["lstSelectedEmployeeToSave"] = null;
            // Both TempData lists are reset on each fresh load of the page, so a selection from an
            // earlier visit does not leak into this one.
            TempData["lstDeletedSelectedEmployee"] = null;

            //Get filter form data
            var actionResult = await _apiWorkFlowService.GetAllActiveAreaForLists();
            // The active areas fill the area picker of the filter form through ViewBag.
            ViewBag.ActiveFingerAreas = actionResult.Response;

            FingerAreaEmployeesModel fingerAreaEmployees = new FingerAreaEmployeesModel();
            return View(fingerAreaEmployees);
        }

        /// <summary>
        /// Feeds the grid of candidate employees, leaving out anyone already picked into
        /// lstSelectedEmployeeToSave.
        /// </summary>
        public async Task<ActionResult> FingerAreaEmployee_Read([DataSourceRequest] DataSourceRequest request,
              EmployeeSearchModel employeeSearch)
        {
            // No search runs when the status filter is 1 or when none of the division, department,
            // section, section list or employee code filters is set. For example, a search with
            // only EmpCode set goes ahead, while an empty filter returns the no-data message.
            if (employeeSearch.SrchFingerAreaStatus == 1 || !(employeeSearch.SrchDivisionCode != null || employeeSearch.SrchDepartmentCode != null || employeeSearch.SrchSectionCode != null || employeeSearch.EmpCode != null || employeeSearch.SrchSectionCodeLst != null))
            {

                return Json(CommonRes.MsgNoDataAvailable);


            }
            List<EmployeeModel> lstEmployeeForgvEmployee = (await _apiWorkFlowService.GetEmployeesFilteres(employeeSearch)).Response;
            // Peek reads the selection without marking it for removal, so it survives into the
            // later requests of the same workflow.
            var lstSelectedEmployeeToSave = TempData.Peek("lstSelectedEmployeeToSave") as List<int>;
            if (lstSelectedEmployeeToSave != null)
            {
                // Each already-selected employee code is removed from the result. If 5 and 9 were
                // picked and the search returns 3, 5 and 9, only 3 is shown.
                lstEmployeeForgvEmployee = lstEmployeeForgvEmployee.Where(p => !lstSelectedEmployeeToSave.Contains(p.EmployeeCode)).ToList();
            }
            //TempData["lstDeletedSelectedEmployee"]holding the employees that showen in the first grid(gvEmployee) that we may need to delete. But we drop this part because we handel deletion depend on Personal Code.
            TempData["lstDeletedSelectedEmployee"] = lstEmployeeForgvEmployee.Select(p => p.EmployeeCode).ToList();
            // The codes just shown are written to lstDeletedSelectedEmployee before the filtered
            // list is returned as a grid result.
            return Json(lstEmployeeForgvEmployee.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// For each chosen area, one list is built that pairs it with every posted employee code,
        /// and that list is saved in one service call.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> FingerAreaEmployee(FingerAreaEmployeesModel fingerAreaEmployees)
        {
            // The flag only changes in the catch block, where it switches the response to the
            // general error.
            bool success = true;

            try
            {
                //Save Finger Area for Employee
                foreach (var fingerAreaCode in fingerAreaEmployees.FingerAreaCodes)
                {
                    // When no employee codes are posted, nothing is saved for any area, and the
                    // action still reports success.
                    if (fingerAreaEmployees.EmployeeCodes != null && fingerAreaEmployees.EmployeeCodes.Count > 0)
                    {
                        var lstFingerAreaEmployee = fingerAreaEmployees.EmployeeCodes.Select(x => new FingerAreaEmployeeModel
                        {
                            EmployeeCode = x,
                            FingerAreaCode = fingerAreaCode
                        }).ToList();

                        // The first area whose save fails stops the loop and returns the failure;
                        // areas saved in earlier iterations stay saved.
                        var result = await _apiWorkFlowService.SaveFingerAreaForEmployeeLst(lstFingerAreaEmployee);
                        if (!result.IsSucceded)
                            return ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
                    }
                }
                return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
            }
            catch (Exception exc)
            {
                success = false;
                LogInterface.WriteLog(exc.ToString(), LogInterface.LogCategory.Exception, "Save Finger Area List Error");
            }
            if (!success)
                return Json(new { success = success, message = ValidationMessageRes.GeneralError });

            return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });

        }

        #endregion

        #region Import Finger Area

        /// <summary>
        /// Serves the Excel import template from the application folder under a name made unique
        /// with the server's local time.
        /// </summary>
        public ActionResult DownloadFile()
        {
            //Get the absolute file path
            string fullPath = Server.MapPath("~/Template/Attendance/FingerAreaTemplate.xlsx");
            string timestamp = DateTime.Now.ToString("yyyyMMddHHmmss");
            // The extension is taken from the template path, so the download name always ends like
            // the file on disk.
            var ext = Path.GetExtension(fullPath);
            // The timestamp has fourteen digits (year, month, day, hour, minute, second) between
            // the prefix and the extension.
            string fileName = "FingerAreaTemplate_" + timestamp + ext;

            //Return the full file path as a result to user to the client browser
            Response.AppendHeader("Content-Disposition", "attachment; filename=" + fileName);
            // The Content-Disposition header set just above makes the browser save the file
            // instead of opening it.
            return File(fullPath, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet");

        }

        /// <summary>
        /// Returns the upload dialog as a partial view for embedding in the page.
        /// </summary>
        public ActionResult FingerAreasTemplateUpload()
        {
            return PartialView();
        }

        /// <summary>
        /// The posted value is only a file name. The file must already be in the current user's
        /// folder under the branch temp archive folder, and only .xlsx names, in any letter case,
        /// are accepted.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> UploadFile(string fileName)
        {
            //EPPlus Nuget Extentions
            //https://docs.microsoft.com/en-us/aspnet/web-pages/overview/data/working-with-excel-files-using-the-epplus-library
            try
            {
                if ((!string.IsNullOrEmpty(fileName)) && Path.GetExtension(fileName).Equals(".xlsx", StringComparison.OrdinalIgnoreCase))
                {
                    // The folder is per branch and per user, so one user cannot import another
                    // user's files by name alone.
                    var uploadFolder = Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName);
                    // GetFullPath resolves segments such as ".." before the containment check
                    // below, so a name like "..\other.xlsx" gets its real location.
                    var sourceFile = Path.GetFullPath(Path.Combine(uploadFolder, fileName));
                    // A resolved path outside the upload folder is refused with the general error
                    // and is never read.
                    if (!IsPathInsideFolder(uploadFolder, sourceFile))
                    {
                        return Json(new { success = false, message = ValidationMessageRes.GeneralError });
                    }
                    // The whole file is read into memory and the package is opened on a
                    // MemoryStream, so the file on disk is not held open by the package.
                    var buffer = System.IO.File.ReadAllBytes(sourceFile);
                    using (var package = new ExcelPackage(new MemoryStream(buffer)))
                    {
                        // Only this one worksheet is read; any others in the workbook are ignored.
                        var worksheet = package.Workbook.Worksheets[0];

                        List<FingerAreasTemplateExcelDataUpload> excelDataList = new List<FingerAreasTemplateExcelDataUpload>();

                        // All rows are validated before anything is saved, so one bad row means no
                        // area from the file is created.
                        var validationResult = await ValidateUploadFile(worksheet, excelDataList);
                        if (!validationResult.IsValid)
                        {
                            return Json(new { success = false, message = validationResult.ErrorMessage });
                        }
                        // SaveUpload gets only the rows that ValidateUploadFile collected, and by
                        // this point all of them passed.
                        var saveResult = await SaveUpload(excelDataList);
                        if (saveResult.IsSucceded)
                        {
                            // The source file is deleted only after a successful save; after a
                            // validation or save failure it stays in the folder.
                            if (System.IO.File.Exists(sourceFile))
                            {
                                System.IO.File.Delete(sourceFile);
                            }

                            return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
                        }
                        // A failed save returns the service's message and status code.
                        return ResponseFailedMessage<OrganizationCategoryRes>(saveResult.Message, saveResult.StatusCode);
                    }
                }
            }
            catch (Exception exc)
            {
                LogInterface.WriteLog(exc.ToString(), LogInterface.LogCategory.Exception, "Save Finger Area Upload File Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        private static bool IsPathInsideFolder(string folder, string fullPath)
        {
            var fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns at the first row that fails, with a message naming that row's serial number or
        /// offending value. Only rows before it are added to excelDataList. Lookups are loaded once
        /// before the loop and reused for every row.
        /// </summary>
        private async Task<ValidateUploadFileResult> ValidateUploadFile(ExcelWorksheet worksheet, List<FingerAreasTemplateExcelDataUpload> excelDataList)
        {
            // Cost center codes come from a direct Dapper query on the CostCenter table. Areas and
            // projects come from the API service.
            string connectionString = ConnectionString;
            //start validation for each row in excel file
            var costCenters = DapperDataLayer.Query<LookUpModel>(connectionString, "select CostCenter as LookUpCodeStr , Name as Name , Arabic_Name as Arabic_Name from CostCenter").ToList();
            var apiResult = await _apiWorkFlowService.GetAllFingerArea(new FingerAreaProjectsSerchModel());
            var fingerAreaLst = apiResult.Response;
            var fingerAreaProjects = (await _apiWorkFlowService.GetAllFingerAreaProject()).Response;
            // Row 1 is the template's header row; data runs from row 2 to the last row EPPlus
            // reports as used.
            for (int row = 2; row <= worksheet.Dimension.End.Row; row++)
            {
                // Column layout: 1 serial, 2 cost center, 3 and 4 the English and Arabic names, 5
                // to 14 five longitude/latitude pairs with longitude first, 15 project code, 16
                // area code, 17 short name. Text is the cell's displayed text.
                string fingerAreasSerialNo = worksheet.Cells[row, 1].Text;
                string fingerAreasCostCenter = worksheet.Cells[row, 2].Text;
                string fingerAreasFingerAreaNameEn = worksheet.Cells[row, 3].Text;
                string fingerAreasFingerAreaNameAr = worksheet.Cells[row, 4].Text;
                string fingerAreasPointlongitude1 = worksheet.Cells[row, 5].Text;
                string fingerAreasPointlatitude1 = worksheet.Cells[row, 6].Text;
                string fingerAreasPointlongitude2 = worksheet.Cells[row, 7].Text;
                string fingerAreasPointlatitude2 = worksheet.Cells[row, 8].Text;
                string fingerAreasPointlongitude3 = worksheet.Cells[row, 9].Text;
                string fingerAreasPointlatitude3 = worksheet.Cells[row, 10].Text;
                string fingerAreasPointlongitude4 = worksheet.Cells[row, 11].Text;
                string fingerAreasPointlatitude4 = worksheet.Cells[row, 12].Text;
                string fingerAreasPointlongitude5 = worksheet.Cells[row, 13].Text;
                string fingerAreasPointlatitude5 = worksheet.Cells[row, 14].Text;
                string fingerAreaProjectsCode = worksheet.Cells[row, 15].Text;
                string fingerAreasAreaCode = worksheet.Cells[row, 16].Text;
                string fingerAreasShortName = worksheet.Cells[row, 17].Text;


                // The serial number is required here because later messages use it to name the
                // row; it is parsed with int.Parse only when the row is built.
                if (string.IsNullOrEmpty(fingerAreasSerialNo))
                {
                    return new ValidateUploadFileResult(false, AttendanceRes.SerialNoRequired);
                }
                // Both names are required. The duplicate checks below compare them exactly against
                // existing areas, not against other rows of the same file.
                if (string.IsNullOrEmpty(fingerAreasFingerAreaNameEn) || string.IsNullOrEmpty(fingerAreasFingerAreaNameAr))
                {
                    return new ValidateUploadFileResult(false, string.Format(AttendanceRes.FingerprintSpaceNameEmptyMsg, fingerAreasSerialNo));
                }
                if (fingerAreaLst.Any(x => x.Arabic_Name == fingerAreasFingerAreaNameAr))
                {
                    return new ValidateUploadFileResult(false, string.Format(AttendanceRes.FingerAreaNameArIsExist, fingerAreasSerialNo));

                }
                if (fingerAreaLst.Any(x => x.Name == fingerAreasFingerAreaNameEn))
                {
                    return new ValidateUploadFileResult(false, string.Format(AttendanceRes.FingerAreaNameEnIsExist, fingerAreasSerialNo));

                }
                // An area code already used by an existing area is rejected. Two rows of this file
                // may share a code, and SaveUpload merges those rows into one area.
                if (fingerAreaLst.Any(x => x.AreaCode == fingerAreasAreaCode))
                {
                    return new ValidateUploadFileResult(false, string.Format(AttendanceRes.AreaCodeIsExist, fingerAreasAreaCode));

                }
                // Column 15 holds the project's ProjectCode. It is mapped below to that project's
                // FingerAreaProjectsCode, which is the value stored.
                if (string.IsNullOrEmpty(fingerAreaProjectsCode))
                {
                    return new ValidateUploadFileResult(false, AttendanceRes.ProjectCodeRequired);
                }
                var fingerAreaProject = fingerAreaProjects.FirstOrDefault(x => x.ProjectCode == fingerAreaProjectsCode);
                if (fingerAreaProject == null)
                {
                    return new ValidateUploadFileResult(false, string.Format(AttendanceRes.ProjectCodeNotFoundFingerAreaProjectMsg, fingerAreaProjectsCode));
                }

                // Points 1 to 3 are required, so every area has at least a triangle; points 4 and
                // 5 are optional.
                if (string.IsNullOrEmpty(fingerAreasPointlongitude1) || string.IsNullOrEmpty(fingerAreasPointlatitude1) || string.IsNullOrEmpty(fingerAreasPointlongitude2) || string.IsNullOrEmpty(fingerAreasPointlatitude2) || string.IsNullOrEmpty(fingerAreasPointlongitude3) || string.IsNullOrEmpty(fingerAreasPointlatitude3))
                {
                    return new ValidateUploadFileResult(false, string.Format(AttendanceRes.ThereBlankNumberInTheLatitudeORlongitudePointMsg, fingerAreasSerialNo));
                }

                // An existing area counts as a duplicate when it contains all three first points,
                // each matched exactly on both coordinates and in any order; points 4 and 5 are
                // not compared. Non-numeric text makes double.Parse throw, which ends in
                // UploadFile's general error.
                foreach (var finger in fingerAreaLst)
                {
                    var latDuplicated = finger.FingerAreaPoints.Any(x => x.Latitude == double.Parse(fingerAreasPointlatitude1) && x.Longitude == double.Parse(fingerAreasPointlongitude1))
                        && finger.FingerAreaPoints.Any(x => x.Latitude == double.Parse(fingerAreasPointlatitude2) && x.Longitude == double.Parse(fingerAreasPointlongitude2))
                        && finger.FingerAreaPoints.Any(x => x.Latitude == double.Parse(fingerAreasPointlatitude3) && x.Longitude == double.Parse(fingerAreasPointlongitude3));
                    if (latDuplicated)
                    {
                        return new ValidateUploadFileResult(false, string.Format(AttendanceRes.PointsForSerialAlreadyExistInArea, fingerAreasSerialNo, finger.Arabic_Name));
                    }
                }
                // The cost center is optional; when given, it must equal one of the CostCenter
                // codes from the query above.
                if (!string.IsNullOrEmpty(fingerAreasCostCenter) && !costCenters.Any(x => x.LookUpCodeStr == fingerAreasCostCenter))
                {
                    return new ValidateUploadFileResult(false, string.Format(AttendanceRes.NotExistsCostCenterMsg, fingerAreasCostCenter, fingerAreasSerialNo));
                }
                // end validation
                FingerAreasTemplateExcelDataUpload data = new FingerAreasTemplateExcelDataUpload()
                {
                    SerialNo = int.Parse(fingerAreasSerialNo),
                    CostCenter = fingerAreasCostCenter,
                    FingerAreaNameEn = fingerAreasFingerAreaNameEn,
                    FingerAreaNameAr = fingerAreasFingerAreaNameAr,
                    Pointlongitude1 = double.Parse(fingerAreasPointlongitude1),
                    Pointlatitude1 = double.Parse(fingerAreasPointlatitude1),
                    Pointlongitude2 = double.Parse(fingerAreasPointlongitude2),
                    Pointlatitude2 = double.Parse(fingerAreasPointlatitude2),
                    Pointlongitude3 = double.Parse(fingerAreasPointlongitude3),
                    Pointlatitude3 = double.Parse(fingerAreasPointlatitude3),
                    Pointlongitude4 = string.IsNullOrWhiteSpace(fingerAreasPointlongitude4) ? (double?)null : double.Parse(fingerAreasPointlongitude4),
                    Pointlatitude4 = string.IsNullOrWhiteSpace(fingerAreasPointlatitude4) ? (double?)null : double.Parse(fingerAreasPointlatitude4),
                    Pointlongitude5 = string.IsNullOrWhiteSpace(fingerAreasPointlongitude5) ? (double?)null : double.Parse(fingerAreasPointlongitude5),
                    Pointlatitude5 = string.IsNullOrWhiteSpace(fingerAreasPointlatitude5) ? (double?)null : double.Parse(fingerAreasPointlatitude5),
                    FingerAreaProjectsCode = fingerAreaProject.FingerAreaProjectsCode,
                    AreaCode = fingerAreasAreaCode,
                    ShortName = fingerAreasShortName,
                };
                // Blank or whitespace cells for points 4 and 5 were stored as null above, which is
                // what SaveUpload tests to decide whether to add those points.
                excelDataList.Add(data);
            }
            // An empty message marks success; by now excelDataList holds one entry per data row.
            return new ValidateUploadFileResult(true, string.Empty);
        }


        /// <summary>
        /// Builds one FingerAreaModel per area and sends the whole batch to AddFingerAreaList in a
        /// single call. Rows sharing an area code become one area built from the group's first row,
        /// and each row without a code becomes its own area.
        /// </summary>
        public async Task<WebApiResponse<int>> SaveUpload(List<FingerAreasTemplateExcelDataUpload> excelDataList)
        {
            // Every area in the batch gets the same creation time, converted from UTC to the
            // client's time.
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            // Serial numbers start at the value this returns and grow by one per area. The postfix
            // increment gives the current value first, so if it returns 40, the first area gets 40
            // and the next 41.
            var result = (await _apiWorkFlowService.GetLastSerialNo()).Response;
            List<FingerAreaModel> FingerAreas = new List<FingerAreaModel>();

            // here we get the finger prints with areacode (Addition) and these are assigned to two-dimensional array Grouped by the AreaCode
            var lstFingersWithAreaCode = excelDataList.Where(x => !string.IsNullOrEmpty(x.AreaCode)).GroupBy(x => x.AreaCode).Select(group => new
            {
                group.Key,
                FDetailsList = group.ToList()
            }).ToList();
            // Grouped areas are numbered first, so they take the lowest serials of the batch. For
            // example, rows A(code X, project 3), B(code X, project 5) and C(no code) give area X
            // with projects 3 and 5 and A's points, then area C.
            if (lstFingersWithAreaCode.Count > 0)
            {
                foreach (var fd in lstFingersWithAreaCode)
                {
                    // Names, cost center, short name and points come only from the group's first
                    // row; the other rows of the group add only their project codes.
                    FingerAreaModel fingerAreaModel = new FingerAreaModel
                    {
                        CostCenter = fd.FDetailsList.FirstOrDefault().CostCenter,
                        SerialNo = result++,
                        Name = fd.FDetailsList.FirstOrDefault().FingerAreaNameEn,
                        Arabic_Name = fd.FDetailsList.FirstOrDefault().FingerAreaNameAr,
                        AreaCode = fd.FDetailsList.FirstOrDefault().AreaCode,
                        CreatedBy = CurrentUser.UserCode.ToString(),
                        CreationDate = clientDateTime,
                        IsVisible = true,
                        ShortName = fd.FDetailsList.FirstOrDefault().ShortName,
                    };
                    fingerAreaModel.FingerAreaPoints = new List<FingerAreaPointModel>();
                    var p1 = new FingerAreaPointModel() { Longitude = fd.FDetailsList.FirstOrDefault().Pointlongitude1, Latitude = fd.FDetailsList.FirstOrDefault().Pointlatitude1 };
                    fingerAreaModel.FingerAreaPoints.Add(p1);
                    var p2 = new FingerAreaPointModel() { Longitude = fd.FDetailsList.FirstOrDefault().Pointlongitude2, Latitude = fd.FDetailsList.FirstOrDefault().Pointlatitude2 };
                    fingerAreaModel.FingerAreaPoints.Add(p2);
                    var p3 = new FingerAreaPointModel() { Longitude = fd.FDetailsList.FirstOrDefault().Pointlongitude3, Latitude = fd.FDetailsList.FirstOrDefault().Pointlatitude3 };
                    fingerAreaModel.FingerAreaPoints.Add(p3);
                    // A fourth point is added only when both of its coordinates are present. One
                    // coordinate without the other drops the point, and the same rule applies to
                    // the fifth.
                    if (fd.FDetailsList.FirstOrDefault().Pointlongitude4 != null)
                    {
                        if (fd.FDetailsList.FirstOrDefault().Pointlatitude4 != null)
                        {
                            var p4 = new FingerAreaPointModel() { Longitude = fd.FDetailsList.FirstOrDefault().Pointlongitude4.GetValueOrDefault(), Latitude = fd.FDetailsList.FirstOrDefault().Pointlatitude4.GetValueOrDefault() };
                            fingerAreaModel.FingerAreaPoints.Add(p4);
                        }
                    }
                    if (fd.FDetailsList.FirstOrDefault().Pointlongitude5 != null)
                    {
                        if (fd.FDetailsList.FirstOrDefault().Pointlatitude5 != null)
                        {
                            var p5 = new FingerAreaPointModel() { Longitude = fd.FDetailsList.FirstOrDefault().Pointlongitude5.GetValueOrDefault(), Latitude = fd.FDetailsList.FirstOrDefault().Pointlatitude5.GetValueOrDefault() };
                            fingerAreaModel.FingerAreaPoints.Add(p5);
                        }
                    }
                    // The model is added to the batch before its project details are filled; the
                    // list holds the same object, so the details added below are still sent.
                    FingerAreas.Add(fingerAreaModel);
                    fingerAreaModel.FingerAreaProjectDetails = new List<FingerAreaProjectDetailModel>();
                    // Each row of the group adds one project detail, so two rows naming the same
                    // project give that project twice.
                    foreach (var item in fd.FDetailsList.Select(x => x.FingerAreaProjectsCode).ToList())
                    {
                        if (item.HasValue)
                        {
                            var fap = new FingerAreaProjectDetailModel
                            {
                                FingerAreaProjectsCode = item
                            };
                            fingerAreaModel.FingerAreaProjectDetails.Add(fap);
                        }
                    }
                }
            }
            // here we get the finger prints with NULL areacode (New) and all these are added to the one-dimensional array that holds the finger prints with areacode(Addition)
            var lstFingersWithNullAreaCode = excelDataList.Where(x => string.IsNullOrEmpty(x.AreaCode)).ToList();
            // Rows with an empty area code each become a separate area, numbered after the grouped
            // ones, and keep that empty AreaCode.
            if (lstFingersWithNullAreaCode.Count > 0)
            {
                foreach (var fd in lstFingersWithNullAreaCode)
                {
                    FingerAreaModel fingerAreaModel = new FingerAreaModel
                    {
                        CostCenter = fd.CostCenter,
                        SerialNo = result++,
                        Name = fd.FingerAreaNameEn,
                        Arabic_Name = fd.FingerAreaNameAr,
                        AreaCode = fd.AreaCode,
                        CreatedBy = CurrentUser.UserCode.ToString(),
                        CreationDate = clientDateTime,
                        IsVisible = true,
                        ShortName = fd.ShortName
                    };
                    fingerAreaModel.FingerAreaPoints = new List<FingerAreaPointModel>();
                    var p1 = new FingerAreaPointModel() { Longitude = fd.Pointlongitude1, Latitude = fd.Pointlatitude1 };
                    fingerAreaModel.FingerAreaPoints.Add(p1);
                    var p2 = new FingerAreaPointModel() { Longitude = fd.Pointlongitude2, Latitude = fd.Pointlatitude2 };
                    fingerAreaModel.FingerAreaPoints.Add(p2);
                    var p3 = new FingerAreaPointModel() { Longitude = fd.Pointlongitude3, Latitude = fd.Pointlatitude3 };
                    fingerAreaModel.FingerAreaPoints.Add(p3);
                    if (fd.Pointlongitude4 != null)
                    {
                        if (fd.Pointlatitude4 != null)
                        {
                            var p4 = new FingerAreaPointModel() { Longitude = fd.Pointlongitude4.GetValueOrDefault(), Latitude = fd.Pointlatitude4.GetValueOrDefault() };
                            fingerAreaModel.FingerAreaPoints.Add(p4);
                        }
                    }
                    if (fd.Pointlongitude5 != null)
                    {
                        if (fd.Pointlatitude5 != null)
                        {
                            var p5 = new FingerAreaPointModel() { Longitude = fd.Pointlongitude5.GetValueOrDefault(), Latitude = fd.Pointlatitude5.GetValueOrDefault() };
                            fingerAreaModel.FingerAreaPoints.Add(p5);
                        }
                    }
                    FingerAreas.Add(fingerAreaModel);
                    fingerAreaModel.FingerAreaProjectDetails = new List<FingerAreaProjectDetailModel>();
                    // A row without a project code yields an area with an empty project details
                    // list.
                    if (fd.FingerAreaProjectsCode != null)
                    {
                        var fap = new FingerAreaProjectDetailModel
                        {
                            FingerAreaProjectsCode = fd.FingerAreaProjectsCode.Value
                        };
                        fingerAreaModel.FingerAreaProjectDetails.Add(fap);
                    }
                }
            }
            // The service's response, success or failure, is returned unchanged for UploadFile to
            // report.
            return await _apiWorkFlowService.AddFingerAreaList(FingerAreas);
        }

        #endregion


        #region Finger Area Employee


        /// <summary>
        /// Turns the picked codes held in TempData into full employee rows for the second grid;
        /// with no picked codes it returns an empty result without calling the service.
        /// </summary>
        public async Task<ActionResult> GridSelectedEmployeesToSave_Read([DataSourceRequest] DataSourceRequest request)
        {
            List<EmployeeModel> lstSelectedEmployeeToSave = new List<EmployeeModel>();
            var employeeCodeList = TempData.Peek("lstSelectedEmployeeToSave") as List<int>;
            if (employeeCodeList != null && employeeCodeList.Count > 0)
            {
                var result = await _apiWorkFlowService.GetEmployeesByIDs(employeeCodeList);
                if (!result.IsSucceded)
                    return ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
                lstSelectedEmployeeToSave = result.Response;
            }

            return Json(lstSelectedEmployeeToSave.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// JsonFilter binds the posted JSON array to the list of employee codes, which is added to
        /// any earlier selection.
        /// </summary>
        [HttpPost]
        [JsonFilter(Param = "lstSelectedEmployeeToSave", JsonDataType = typeof(List<int>))]
        public ActionResult SaveSelectedEmployeeToSave(List<int> lstSelectedEmployeeToSave)
        {
            try
            {
                var preLstSelectedEmployeeToSave = TempData.Peek("lstSelectedEmployeeToSave") as List<int>;
                if (preLstSelectedEmployeeToSave != null)
                {
                    // Earlier picks are appended to the new ones without removing duplicates, so a
                    // code posted twice appears twice.
                    lstSelectedEmployeeToSave.AddRange(preLstSelectedEmployeeToSave);
                }

                // Writing the merged list back keeps it in TempData for the reads that follow.
                TempData["lstSelectedEmployeeToSave"] = lstSelectedEmployeeToSave;

                //remove every EmployeeCode in lstSelectedEmployeeToSave from lstDeletedSelectedEmployee(which will not delete anything because handeling deletion depend on PersonalCode)
                foreach (var item in lstSelectedEmployeeToSave)
                {
                    // Peek returns the list object held in TempData, so removing from it changes
                    // the stored list in place without writing it back.
                    var lstDeletedSelectedEmployee = TempData.Peek("lstDeletedSelectedEmployee") as List<int>;
                    if (lstDeletedSelectedEmployee != null && lstDeletedSelectedEmployee.Contains(item))
                    {
                        // Only one occurrence of the code is removed per selected employee.
                        lstDeletedSelectedEmployee.Remove(lstDeletedSelectedEmployee.FirstOrDefault(x => x == item));
                    }
                }

                return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
            }
            catch (Exception exc)
            {
                LogInterface.WriteLog(exc.ToString(), LogInterface.LogCategory.Exception, "Save To Selected Employee Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Moves one employee out of the selection and records the code in
        /// lstDeletedSelectedEmployee. The deleted list is created on first use.
        /// </summary>
        [HttpPost]
        public ActionResult DeleteSelectedEmployee(int employeeCode)
        {
            try
            {
                //First: Delete it from the "lstSelectedEmployeeToSave" if it is exited
                var lstSelectedEmployeeToSave = TempData.Peek("lstSelectedEmployeeToSave") as List<int>;
                if (lstSelectedEmployeeToSave != null && lstSelectedEmployeeToSave.Contains(employeeCode))
                {
                    // List.Remove drops only the first occurrence, so a code that was picked twice
                    // stays selected once.
                    lstSelectedEmployeeToSave.Remove(employeeCode);
                    TempData["lstSelectedEmployeeToSave"] = lstSelectedEmployeeToSave;
                }
                //Second: Add this employee to the "lstDeletedSelectedEmployee", so, we know what to remove when save this form in db
                var lstDeletedSelectedEmployee = TempData.Peek("lstDeletedSelectedEmployee") as List<int>;
                if (lstDeletedSelectedEmployee != null)
                {
                    // The code is appended even if it is already in the list.
                    lstDeletedSelectedEmployee.Add(employeeCode);
                    TempData["lstDeletedSelectedEmployee"] = lstDeletedSelectedEmployee;
                }
                else
                {
                    TempData["lstDeletedSelectedEmployee"] = new List<int> { employeeCode };
                }

                return Json(new { success = true, message = ValidationMessageRes.DeleteSuccess });
            }
            catch (Exception exc)
            {
                LogInterface.WriteLog(exc.ToString(), LogInterface.LogCategory.Exception, "Delete Specific Employee");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        #endregion

        #region Finger Area Employee edit


        /// <summary>
        /// The reverse of FingerAreaEmployee_Read: rows are returned only when the status filter
        /// equals 1, and any other status gives the no-data message.
        /// </summary>
        public async Task<ActionResult> FingerAreaEmployeeEdit_Read([DataSourceRequest] DataSourceRequest request,
              EmployeeSearchModel employeeSearch)
        {
            if (employeeSearch.SrchFingerAreaStatus == 1)
            {
                WebApiResponse<List<EmployeeFingerAreaModel>> response = await _apiWorkFlowService.GetEmployeesFilteresForEdit(employeeSearch);
                if (!response.IsSucceded)
                    return ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);
                List<EmployeeFingerAreaModel> lstEmployeeForgvEmployee = response.Response;
                return Json(lstEmployeeForgvEmployee.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }
            else
            {
                return Json(CommonRes.MsgNoDataAvailable);
            }
        }


        /// <summary>
        /// The posted rows go to the service unchanged; any changes are decided by
        /// EditFingerAreaForEmployeeLst, not here.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> FingerAreaEmployeeEdit(List<FingerAreaEmployeesPostModel> fingerAreaEmployees)
        {
            try
            {
                //Save Finger Area for Employee
                var result = await _apiWorkFlowService.EditFingerAreaForEmployeeLst(fingerAreaEmployees);
                return result.IsSucceded ? Json(new
                {
                    success = true,
                    message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess
                }) : ResponseFailedMessage<OrganizationCategoryRes>(result.Message, result.StatusCode);
            }
            catch (Exception exc)
            {
                LogInterface.WriteLog(exc.ToString(), LogInterface.LogCategory.Exception, "Edit Finger Area Employee Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        #endregion

    }
}
