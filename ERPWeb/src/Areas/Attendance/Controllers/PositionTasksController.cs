/*
 * Handles position tasks, which are read and written through the injected IApiWorkFlowService
 * rather than a local repository. Grid reads translate Kendo's request into a paging request for
 * the service and convert the paged result back for the grid. Add, edit and delete forward the
 * model or id to the service and turn a failed service response into an error through
 * ResponseFailedMessage. A bulk path lets users download an Excel template and upload a filled
 * copy that is already in their temporary archive folder. Its rows are parsed into models and
 * saved in one service call, after which the uploaded file is removed.
 */
using BLL.Base;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Common;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using OfficeOpenXml;
using DALTATOArchitectureBase.Paging;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.Helper;
using ERPWeb.Areas.WorkFlow;
using Models.WorkFlow.Resources;
using Models.Base.Resources;

namespace ERPWeb.Areas.Attendance.Controllers
{
    public class PositionTasksController : BaseController
    {
        /// <summary>
        /// Set once by constructor injection and used by every data action in this controller.
        /// </summary>
        private readonly IApiWorkFlowService _apiWorkFlowService;
        public PositionTasksController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
        }


        #region PositionTasks
        [Audit, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13115 })]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// search in position tasks
        /// </summary>
        /// <param name="request"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public async Task<ActionResult> PositionTasks_Read([DataSourceRequest] DataSourceRequest request, PositionTaskSerch searchModel)
        {
            // The grid request is translated into the PagingRequest form that the service expects.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = await _apiWorkFlowService.GetPositionTasks(searchModel);
            PagingResult<PositionTasksModel> list = response.Response;
            if (response.Response == null)
                response.Response = new PagingResult<PositionTasksModel>();
            // On success the paged result is converted back into a Kendo data source result; on
            // failure the service's message and status code are returned through
            // ResponseFailedMessage.
            return response.IsSucceded ? Json(this.ConvertPagingResultToDataSourceResult(list), JsonRequestBehavior.AllowGet) : ResponseFailedMessage<VacationRequestRes>(response.Message, response.StatusCode);
        }

        /// <summary>
        /// open screen to add / edit Position Tasks
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13116, 13117 })]
        public async Task<ActionResult> Save(int? id)
        {
            PositionTasksModel model = new PositionTasksModel();
            if (id.HasValue)
            {
                // An id loads the stored task from the service for editing; without one the form
                // starts from an empty model.
                model = (await _apiWorkFlowService.GetPositionTasks(id)).Response;
            }
            else
                model = new PositionTasksModel();

            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        /// <summary>
        /// save Position Tasks
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13119 })]
        public async Task<ActionResult> Save(PositionTasksModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new Generic<bool, string>(false, GetModelError()));
            }
            try
            {
                // A non-null PositionTasksCode marks an existing task to edit, while null means a
                // new task to add; each branch returns its own result.
                if (model.PositionTasksCode != null)
                {
                    var response = await _apiWorkFlowService.EditPositionTasks(model, model.PositionTasksCode);
                    if (!response.IsSucceded)
                        return ResponseFailedMessage<ValidationMessageRes>(response.Message, response.StatusCode);
                    return Json(new Generic<bool, string>(true, ValidationMessageRes.SaveSuccess));
                }
                else
                {
                    var response = await _apiWorkFlowService.AddPositionTasks(model);
                    if (!response.IsSucceded)
                        return ResponseFailedMessage<ValidationMessageRes>(response.Message, response.StatusCode);
                    return Json(new Generic<bool, string>(true, ValidationMessageRes.SaveSuccess));
                }


            }
            catch (Exception ex)
            {
                // Only thrown exceptions reach this point and the general error below; service
                // failures have already been reported above with the service's own message.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.System, "Save Position Tasks Error");
            }
            return Json(new Generic<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// delete Position Tasks
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13118 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // A failed service response returns its own message and status code, while a
                // thrown exception ends in the general error below.
                var response = await _apiWorkFlowService.RemovePositionTasks(id);
                if (!response.IsSucceded)
                    return ResponseFailedMessage<ValidationMessageRes>(response.Message, response.StatusCode);
                return Json(new Generic<bool, string>(true, ValidationMessageRes.DeleteSuccess));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.System, "Delete position Tasks Error");
            }
            return Json(new Generic<bool, string>(false, ValidationMessageRes.GeneralError));
        }
        #endregion


        #region Ajax Calls
        /// <summary>
        /// get list of PositionTasks for position
        /// </summary>
        /// <param name="positionCode"></param>
        /// <returns></returns>
        public async Task<JsonResult> GetAllByPositionAsync(string positionCode)
        {
            // A null or empty position code returns an empty list at once, without calling the
            // service.
            if (string.IsNullOrEmpty(positionCode))
            {
                return Json(new List<PositionTasksModel>(), JsonRequestBehavior.AllowGet);
            }
            var positionTaskList = new List<PositionTasksModel>();

            // The service's response list is returned as it is.
            var response = await _apiWorkFlowService.GetAllByPosition(positionCode);
            positionTaskList = response.Response;
            return Json(positionTaskList, JsonRequestBehavior.AllowGet);
        }
        #endregion


        #region position task upload
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13141 })]
        public ActionResult PositionTaskTemplateUpload()
        {
            return PartialView();
        }

        /// <summary>
        /// Sends the Excel template stored under the Template folder. The file is renamed with a
        /// 14-digit server-local timestamp in yyyyMMddHHmmss form, so each download's name shows
        /// when it was taken.
        /// </summary>
        public ActionResult DownloadPositionTaskFile()
        {
            string templatePath = Server.MapPath($"~/Template/Attendance/PositionTaskTemplate.xlsx");
            string timestamp = DateTime.Now.ToString("yyyyMMddHHmmss");
            string NewFileName = "PositionTaskTemplate" + '_' + timestamp + ".xlsx";
            Response.AppendHeader("Content-Disposition", "attachment; filename=" + NewFileName);
            return File(templatePath, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet");
        }

        /// <summary>
        /// Processes an Excel file that is already in the user's temporary archive folder; only the
        /// file name is posted. A name that is empty or does not end in .xlsx, in any letter case,
        /// skips straight to the general error.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> PositionTaskTemplateUpload(string fileName)
        {

            try
            {
                if (!string.IsNullOrEmpty(fileName) && Path.GetExtension(fileName).Equals(".xlsx", StringComparison.OrdinalIgnoreCase))
                {
                    // The folder and the file are both resolved to absolute paths, so segments
                    // such as .. are collapsed before the comparison.
                    string folder = Path.GetFullPath(Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName));
                    string sourceFile = Path.GetFullPath(Path.Combine(folder, fileName));
                    // A trailing separator is ensured on the prefix. Without it, a sibling folder
                    // whose name merely starts with the same text would pass the check.
                    string folderPrefix = folder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? folder : folder + Path.DirectorySeparatorChar;
                    // For example, a name like ..\other.xlsx resolves outside the folder, fails
                    // this prefix check and returns the general error without anything being read.
                    if (!sourceFile.StartsWith(folderPrefix, StringComparison.OrdinalIgnoreCase))
                    {
                        return Json(new Generic<bool, string>(false, ValidationMessageRes.GeneralError));
                    }
                    // The whole file is read into memory and opened from a MemoryStream, so the
                    // package does not hold the file open and the file can be deleted below.
                    byte[] bytes = System.IO.File.ReadAllBytes(sourceFile);
                    using (ExcelPackage package = new ExcelPackage(new MemoryStream(bytes)))
                    {
                        // Only the first worksheet is read; any other sheets are ignored.
                        ExcelWorksheet worksheet = package.Workbook.Worksheets[0];
                        var position_taskList = GetListDataFromUploadFile(worksheet);
                        var result = await _apiWorkFlowService.SavePositionTasksListDataFromExcel(position_taskList);
                        // The file is removed only after a successful save, so a failed import
                        // leaves it in place.
                        if (result.IsSucceded && System.IO.File.Exists(sourceFile))
                        {
                            System.IO.File.Delete(sourceFile);
                        }
                        // A failure that carries no service message falls back to the generic
                        // save-failed text.
                        return result.IsSucceded ? Json(new Generic<bool, string>(true, ValidationMessageRes.SaveSuccess)) : Json(new Generic<bool, string>(false, string.IsNullOrEmpty(result.Message) ? ValidationMessageRes.SaveFailed : result.Message));
                    }
                }
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.System, "Save Position Task Upload File Error");
            }
            return Json(new Generic<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        // read excel file
        private List<PositionTasksModel> GetListDataFromUploadFile(ExcelWorksheet worksheet)
        {
            List<PositionTasksModel> position_taskModelList = new List<PositionTasksModel>();

            // Row 1 holds the headers, so data starts at row 2 and runs to the last used row.
            // Columns 1 to 6 map in order to Arabic name, name, task code, department code,
            // position code and description. Cell Text gives the displayed value, so empty cells
            // become empty strings, and blank rows inside the used range still produce models.
            for (int row = 2; row <= worksheet.Dimension.End.Row; row++)
            {
                string TaskArabicName = worksheet.Cells[row, 1].Text;
                string TaskName = worksheet.Cells[row, 2].Text;
                string TaskCode = worksheet.Cells[row, 3].Text;
                string DepartmentCode = worksheet.Cells[row, 4].Text;
                string positionCode = worksheet.Cells[row, 5].Text;
                string Description = worksheet.Cells[row, 6].Text;

                PositionTasksModel position_task = new PositionTasksModel
                {
                    TaskArabicName = TaskArabicName,
                    TaskName = TaskName,
                    TaskCode = TaskCode,
                    DepartmentCode = DepartmentCode,
                    positionCode = positionCode,
                    Description = Description,
                };

                position_taskModelList.Add(position_task);
            }
            return position_taskModelList;
        }


        #endregion
    }
}
