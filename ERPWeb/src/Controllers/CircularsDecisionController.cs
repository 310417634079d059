/*
 * Serves the circulars decision screens: an index page, Kendo grid reads for decisions and their
 * target employees, a create/edit form, a details view, and POST actions for save, hard delete,
 * soft delete and e-mail resend. Every data operation is forwarded to the injected workflow API
 * service, and each POST action converts its result into a JSON object with success and message
 * fields. The save path first moves staged upload files from the current user's temp archive
 * folder into the model as bytes, then calls edit or add depending on whether the decision already
 * has a code.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Web.Mvc;
using System.Web.UI;

namespace ERPWeb.Controllers
{
    public class CircularsDecisionController : BaseController
    {
        /// <summary>
        /// Single gateway for all reads and writes; it is assigned once by the constructor and is
        /// not replaced afterwards.
        /// </summary>
        private readonly IApiWorkFlowService _apiWorkFlowService;
        public CircularsDecisionController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
        }
        [Audit, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilege.CircularsDecisionRead })]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilege.CircularsDecisionRead })]
        public async Task<ActionResult> CircularsDecision_Read([DataSourceRequest] DataSourceRequest request, CircularsDecisionSearch search)
        {
            // A null Response is replaced with an empty list so that ToDataSourceResult always
            // gets a collection and the grid shows zero rows.
            var response = (await _apiWorkFlowService.CircularsDecision_Read(search)).Response;
            if (response == null)
            {
                response = new List<CircularsDecisionModel>();
            }
            return Json(response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilege.CircularsDecisionAdd })]
        public async Task<ActionResult> Save(int? id)
        {
            CircularsDecisionModel response;
            // Converts the server's UTC now to the client's local time; the result is used only as
            // the default EventDate of a new record.
            var clientDate = GetClientDateTime(DateTime.UtcNow);
            // With an id the existing decision is loaded from the API; without one a new draft is
            // built that is dated to the client's current time.
            if (id != null)
            {
                response = (await _apiWorkFlowService.GetCircularsDecision(id)).Response;

            }
            else
            {
                response = new CircularsDecisionModel();
                response.EventDate = clientDate;
                response.IsDraft = true;
            }
            // AJAX callers get the partial view, and normal navigation gets the full page with the
            // same model.
            if (Request.IsAjaxRequest())
            {
                return PartialView(response);
            }

            return View(response);
        }
        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilege.CircularsDecisionSave })]
        public async Task<ActionResult> Save(CircularsDecisionModel model)
        {
            try
            {
                // Validation failures return before any staged file is read or deleted and before
                // the API is called.
                if (!ModelState.IsValid)
                {
                    return Json(new { success = false, message = GetModelError() });

                }
                // Each attachment's FilePath is taken as relative to the per-user temp folder.
                // GetFullPath resolves segments such as "..", so a FilePath of "..\x.pdf" resolves
                // to the parent of folderPath and fails the IsInsideFolder test. Entries that fail
                // the test or whose file does not exist keep their FileContent unchanged.
                foreach (var item in model.CircularsDecisionFilesNavigations)
                {
                    var folderPath = Path.GetFullPath(Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName));
                    var filePath = Path.GetFullPath(Path.Combine(folderPath, item.FilePath));
                    if (IsInsideFolder(filePath, folderPath) && System.IO.File.Exists(filePath))
                    {
                        var fileInfo = new FileInfo(filePath);
                        // The bytes are copied into the model, and then the temp file is removed.
                        // Because of this, the file is already gone even if the API call below
                        // fails, and a later save that uses the same FilePath will skip it.
                        item.FileContent = System.IO.File.ReadAllBytes(filePath);
                        System.IO.File.Delete(filePath);
                    }
                }

                // A non-null CircularsDecisionCode means an edit of that existing record; a null
                // code means an add.
                var apiResponse = model.CircularsDecisionCode != null ? await _apiWorkFlowService.EditCircularsDecision(model, model.CircularsDecisionCode) : await _apiWorkFlowService.AddCircularsDecision(model);
                // On failure the API's own message and status code are passed through
                // ResponseFailedMessage instead of a fixed text.
                return apiResponse.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<CommonRes>(apiResponse.Message, statusCode: apiResponse.StatusCode);

            }
            catch (Exception er)
            {
                // Any exception, including file I/O errors above, is logged and falls through to
                // the generic error JSON below.
                LogInterface.WriteLog(er.ToString(), LogInterface.LogCategory.Error, "Save Circulars Decision  Error");

            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilege.CircularsDecisionDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var apiResponse = await _apiWorkFlowService.RemoveCircularsDecision(id);
                return apiResponse.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<ValidationMessageRes>(apiResponse.Message, statusCode: apiResponse.StatusCode);

            }
            catch (Exception er)
            {
                LogInterface.WriteLog(er.ToString(), LogInterface.LogCategory.Error, "Delete Circulars Decision   Error");

            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilege.CircularsDecisionDelete })]
        public async Task<ActionResult> SoftDelete(int id)
        {
            try
            {
                // This differs from Delete only in the API call. Both actions require the same
                // Delete privilege and return the same DeleteSuccess message.
                var apiResponse = await _apiWorkFlowService.SoftDeleteCircularsDecision(id);
                return apiResponse.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<ValidationMessageRes>(apiResponse.Message, statusCode: apiResponse.StatusCode);

            }
            catch (Exception er)
            {
                LogInterface.WriteLog(er.ToString(), LogInterface.LogCategory.Error, "Delete Circulars Decision   Error");

            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilege.CircularsDecisionRead })]
        public async Task<ActionResult> ResendEMail(int id)
        {
            try
            {
                // Resending the e-mail needs only the Read privilege, not Save.
                var apiResponse = await _apiWorkFlowService.ResendEmailCircularsDecision(id);
                return apiResponse.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccessWithSendingEmail }) : ResponseFailedMessage<ValidationMessageRes>(apiResponse.Message, statusCode: apiResponse.StatusCode);

            }
            catch (Exception er)
            {
                LogInterface.WriteLog(er.ToString(), LogInterface.LogCategory.Error, " Resend EMail Circulars Decision   Error");

            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        public async Task<ActionResult> CircularsDecisionEmployees_Read([DataSourceRequest] DataSourceRequest request,
            int? circularsDecisionCode,
            List<byte?> locationCodeList,
            List<string> divisionCodeList,
            List<string> departmentCodeList,
            List<string> sectionCodeList,
            List<string> positionCodeList,
            List<byte?> levelCodeList)
        {

            // When every filter is null, an empty grid result is returned without calling the API.
            // An empty list is not null, so it still triggers a search.
            if (circularsDecisionCode == null && locationCodeList == null && divisionCodeList == null && departmentCodeList == null && sectionCodeList == null && positionCodeList == null && levelCodeList == null)
            {
                return Json(new List<CircularsDecisionEmployeeModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }
            // The current user's LocationCode is always added to the search next to the caller's
            // filters.
            var search = new CircularsDecisionEmployeeSearch
            {
                CircularsDecisionCode = circularsDecisionCode,
                LocationCodeList = locationCodeList,
                DivisionCodeList = divisionCodeList,
                DepartmentCodeList = departmentCodeList,
                SectionCodeList = sectionCodeList,
                PositionCodeList = positionCodeList,
                LevelCodeList = levelCodeList,
                LocationCode = CurrentUser.LocationCode

            };
            var response = await _apiWorkFlowService.GetCircularsDecisionEmployeesSearch(search);
            return Json(response.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        private static bool IsInsideFolder(string path, string folder)
        {
            var root = folder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? folder : folder + Path.DirectorySeparatorChar;
            return path.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        public async Task<ActionResult> CircularsDecisionDetails(int id)
        {
            // Loads by id through the same API call as the edit form, and renders a partial or
            // full view in the same way.
            var model = (await _apiWorkFlowService.GetCircularsDecision(id: id)).Response;

            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }

    }
}
