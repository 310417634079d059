/*
 * Manages finger-area projects through the attendance API: a grid read, load-and-save forms,
 * delete, cached lookup lists and bulk Excel uploads of projects and project units. Save on POST
 * edits when the model carries a FingerAreaProjectsCode and adds otherwise. Each upload action
 * gets the name of a file already in the current user's temp folder. It checks the extension,
 * keeps the resolved path inside that folder, sends the bytes to the API and deletes the file only
 * after the API succeeds. Exceptions are logged and answered with a generic error JSON.
 */
using BLL.Base;
using DAL;
using ERPWeb.Areas.Attendance.IServices;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using ERPWeb.Services;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Kendo.Mvc.UI.Fluent;
using Models.AdminComm.Resources;
using Models.Attendance.Resources;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Transactions;
using System.Web;
using System.Web.Mvc;


namespace ERPWeb.Areas.Attendance.Controllers
{
    public class FingerAreaProjectsController : BaseController
    {
        /// <summary>
        /// Attendance API client from the constructor. Every data operation in this controller is
        /// delegated to it.
        /// </summary>
        private readonly IApiAttendanceService _apiAttendanceService;
        public FingerAreaProjectsController(IApiAttendanceService apiAttendanceService)
        {
            _apiAttendanceService = apiAttendanceService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { SecurityPrivilegeConstant.FingerAreaProjectRead })]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { SecurityPrivilegeConstant.FingerAreaProjectRead })]
        public async Task<ActionResult> FingerAreaProjects_Read([DataSourceRequest] DataSourceRequest request, FingerAreaProjectsSerchModel searchModel)
        {
            // Only the search model goes to the API. The grid request is not passed on, and the
            // whole returned list is turned into the grid result.
            var response = await _apiAttendanceService.GetFingerAreaProjects_Read(searchModel);
            // Failures are shaped from the API's message and status code, with WFCommonRes as the
            // resource type.
            if (!response.IsSucceded)
                return ResponseFailedMessage<WFCommonRes>(response.Message, response.StatusCode);

            return Json(ConvertListResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { SecurityPrivilegeConstant.FingerAreaProjectAdd, SecurityPrivilegeConstant.FingerAreaProjectEdit })]

        public async Task<ActionResult> Save(int? id)
        {
            FingerAreaProjectsModel viewmodel = new FingerAreaProjectsModel();
            // With no id, an empty model is shown for adding. If the lookup fails, the empty model
            // is shown as well, so a failed load looks like a new record.
            if (id.HasValue)
            {
                var fingerAreaProjects = await _apiAttendanceService.GetFingerAreaProjects(id.Value);

                if (fingerAreaProjects.IsSucceded)
                {
                    viewmodel = fingerAreaProjects.Response;
                }
            }

            // AJAX callers get the partial view for a dialog; direct navigation gets the full
            // view.
            if (Request.IsAjaxRequest())
            {
                return PartialView(viewmodel);
            }
            else
            {
                return View(viewmodel);
            }
        }

        /// <summary>
        /// The POST accepts three privileges, one more than the GET form: the VFinger privilege.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { SecurityPrivilegeConstant.FingerAreaProjectAdd, SecurityPrivilegeConstant.FingerAreaProjectEdit , SecurityPrivilegeConstant.FingerAreaProjectVFinger})]
        [HttpPost]
        public async Task<ActionResult> Save(FingerAreaProjectsModel fingerAreaProject)
        {
            // Model validation errors return early, before any API call.
            if (!ModelState.IsValid)
            {
                return Json(new { Success = false, Message = GetModelError() });
            }
            try
            {

                // A non-null FingerAreaProjectsCode means edit, and the code is passed separately
                // as the record key. A null code means add.
                if (fingerAreaProject.FingerAreaProjectsCode != null)
                {
                    var ResponseEdit = await _apiAttendanceService.EditFingerAreaProjects(fingerAreaProject, fingerAreaProject.FingerAreaProjectsCode);
                    if (ResponseEdit.IsSucceded)
                        return Json(new { Success = true, Message = ValidationMessageRes.SaveSuccess });
                    else
                        return ResponseFailedMessage<WFCommonRes>(ResponseEdit.Message, ResponseEdit.StatusCode);
                }
                var response = await _apiAttendanceService.AddFingerAreaProjects(fingerAreaProject);
                if (response.IsSucceded)
                    return Json(new { Success = true, Message = ValidationMessageRes.SaveSuccess });
                else
                    return ResponseFailedMessage<WFCommonRes>(response.Message, response.StatusCode);


            }

            catch (Exception ex)
            {
                // Any exception from either branch is logged and falls through to the generic
                // error.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Finger Area Project Error");
            }
            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { SecurityPrivilegeConstant.FingerAreaProjectDelete })]
        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {

                // A failed delete returns the API's message and status code, not the generic
                // error.
                var response = await _apiAttendanceService.RemoveFingerAreaProjects(id);
                if (response.IsSucceded)
                    return Json(new { Success = true, Message = ValidationMessageRes.DeleteSuccess });
                else
                    return ResponseFailedMessage<WFCommonRes>(response.Message, response.StatusCode);
            }

            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Finger Area Project Error");
            }

            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The browser may cache the response for 60 seconds. Within that window it can still show
        /// a list from before a save or delete.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetFingerAreaProjects()
        {
            var response = await _apiAttendanceService.GetFingerAreaProjectsList();
            // A failed call returns an empty list, so dropdowns bind to nothing rather than to an
            // error.
            return Json(response.IsSucceded ? response.Response : new List<FingerAreaProjectsModel>(), JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Unauthorized users get the UnAuthorized view, while authorized users get a partial view.
        /// </summary>
        public ActionResult FingerAreaProjectUpload()
        {
            if (!CheckAuthorization(SecurityPrivilegeConstant.FingerAreaProjectUploadFile))
            {
                return View(UnAuthorized);
            }

            return PartialView();
        }


        public ActionResult DownloadFingerAreaProjectFile()
        {
            // Sends a static template from the application folder. The download name adds a
            // yyyyMMddHHmmss timestamp, for example FingerAreaProjectTemplate_ followed by 14
            // digits.
            var filePath = Server.MapPath("~/Template/Attendance/FingerAreaProjectTemplate.xlsx");
            var date = DateTime.Now.ToString("yyyyMMddHHmmss");
            var newFileName = $"FingerAreaProjectTemplate_{date}.xlsx";

            // The Content-Disposition header is set by hand as an attachment, because File with
            // only a path and content type adds no download name.
            Response.AppendHeader("Content-Disposition", "attachment; filename=" + newFileName);
            return File(filePath, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet");
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { SecurityPrivilegeConstant.FingerAreaProjectUploadFile })]
        [HttpPost]
        public async Task<ActionResult> UploadProjectFile(string fileName)
        {
            try
            {
                // Only non-empty names ending in .xlsx, in any letter case, go on. Anything else
                // skips to the generic error at the end.
                if (!string.IsNullOrEmpty(fileName) && Path.GetExtension(fileName).Equals(".xlsx", StringComparison.OrdinalIgnoreCase))
                {
                    string folder = Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName);
                    string sourceFile = Path.Combine(folder, fileName);
                    // Names that resolve outside the user's temp folder, such as one starting with
                    // ..\, are rejected before any file is read.
                    if (!IsInsideFolder(folder, sourceFile))
                    {
                        return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
                    }
                    byte[] fileBytes = System.IO.File.ReadAllBytes(sourceFile);
                    var response = await _apiAttendanceService.UploadProjectFile(fileBytes);
                    // The temp file is deleted only when the API succeeded. A failed upload leaves
                    // it in the folder.
                    if (response.IsSucceded && System.IO.File.Exists(sourceFile))
                    {
                        System.IO.File.Delete(sourceFile);
                    }
                    return response.IsSucceded ? Json(new { Success = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<WFCommonRes>(response.Message, response.StatusCode);

                }
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Finger Area Projects Upload File Error");
            }

            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }

        public ActionResult ProjectUnitUpload()
        {
            if (!CheckAuthorization(SecurityPrivilegeConstant.FingerAreaProjectUnitUploadFile))
            {
                return View(UnAuthorized);
            }

            return PartialView();
        }


        public ActionResult DownloadUploadProjectUnitFile()
        {
            var filePath = Server.MapPath("~/Template/Attendance/FingerAreaProjectsUnitTemplate.xlsx");
            var date = DateTime.Now.ToString("yyyyMMddHHmmss");
            var newFileName = $"FingerAreaProjectsUnitTemplate_{date}.xlsx";

            Response.AppendHeader("Content-Disposition", "attachment; filename=" + newFileName);
            return File(filePath, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet");
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { SecurityPrivilegeConstant.FingerAreaProjectUnitUploadFile })]
        [HttpPost]
        public async Task<ActionResult> UploadProjectUnitFile(string fileName)
        {
            try
            {
                // Same name, extension and folder checks as the project upload. The bytes go to
                // UploadProjectUnitFile instead.
                if (!string.IsNullOrEmpty(fileName) && Path.GetExtension(fileName).Equals(".xlsx", StringComparison.OrdinalIgnoreCase))
                {
                    string folder = Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName);
                    string sourceFile = Path.Combine(folder, fileName);
                    if (!IsInsideFolder(folder, sourceFile))
                    {
                        return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
                    }
                    byte[] fileBytes = System.IO.File.ReadAllBytes(sourceFile);
                    var response = await _apiAttendanceService.UploadProjectUnitFile(fileBytes);
                    // As with project uploads, the file is removed only after the API accepts it.
                    if (response.IsSucceded && System.IO.File.Exists(sourceFile))
                    {
                        System.IO.File.Delete(sourceFile);
                    }
                    return response.IsSucceded ? Json(new { Success = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<WFCommonRes>(response.Message, response.StatusCode);
                }
            }

            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Finger  Projects Unit Upload File Error");
            }

            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Cached on the client for 60 seconds. A failed call gives an empty list.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetFingerAreaProjectsByFingerAreaCode(int fingerAreaCode)
        {
            var response = await _apiAttendanceService.GetAllFingerAreaProjectsByFingerAreaCode(fingerAreaCode);
            return Json(response.IsSucceded ? response.Response : new List<FingerAreaProjectsModel>(), JsonRequestBehavior.AllowGet);
        }

        private static bool IsInsideFolder(string folder, string filePath)
        {
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(filePath).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}
