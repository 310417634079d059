/*
 * MVC controller for employee grades that hands grid reads, form loads, saves, deletes and the
 * grade list to the injected personal API service, then turns each API response into a view or
 * JSON. The grid read turns the Kendo request into a paging request and back again. Save(int?)
 * returns the form partial, and the posted Save(model) chooses edit or add by whether
 * EmployeeGradeCode is set. API failures go through ResponseFailedMessage. Exceptions in save and
 * delete are logged and answered with a general error message.
 */
using Models.Security;
using Kendo.Mvc.UI;
using Models.Base;
using ERPWeb.Areas.Personal.IServices;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using Models.Base.Resources;
using Models.Personal;
using BLL.Base;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class EmployeeGradeController : ERPWeb.Controllers.BaseController
    {
        private readonly IApiPersonalService _apiPersonlaService;
        public EmployeeGradeController(IApiPersonalService apiPersonlaService)
        {
            this._apiPersonlaService = apiPersonlaService;
        }
        #region Construction ...
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.EmployeeGradeGridView })]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> EmployeeGrade_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // If the service returns no Response, an empty PagingResult is used, so the grid gets
            // an empty page rather than a null.
            var result = (await _apiPersonlaService.EmployeeGrade_Read(searchModel)).Response ?? new DALTATOArchitectureBase.Paging.PagingResult<EmployeeGradeModel>();
            return Json(ConvertPagingResultToDataSourceResult<EmployeeGradeModel>(result), JsonRequestBehavior.AllowGet);
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.EmployeeGradeEdit, (int)SecurityPrivilegeEnum.EmployeeGradeAdd })]
        public async Task<ActionResult> Save(int? id)
        {

            // A null id means a new grade, so an empty model is rendered without calling the API.
            if (id == null)
            {
                var model = new EmployeeGradeModel();
                return PartialView(model);
            }
            else
            {
                // On failure the API message and status code are passed on, and no partial view is
                // rendered.
                var modelRes = await _apiPersonlaService.GetEmployeeGrade(id);
                if (!modelRes.IsSucceded)
                    return ResponseFailedMessage<CommonRes>(modelRes.Message, modelRes.StatusCode);
                return PartialView(modelRes.Response);
            }
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.EmployeeGradeEdit, (int)SecurityPrivilegeEnum.EmployeeGradeAdd })]
        public async Task<ActionResult> Save(EmployeeGradeModel model)
        {
            // The attribute lets in either privilege, so this narrows it: a model with an
            // EmployeeGradeCode needs Edit, and one without needs Add.
            if (!CheckAuthorization(model.EmployeeGradeCode != null ? SecurityPrivilegeEnum.EmployeeGradeEdit : SecurityPrivilegeEnum.EmployeeGradeAdd))
                return View(UnAuthorized);
            try
            {

                // Validation runs inside the try, so only the API calls below can reach the catch
                // that logs.
                if (!ModelState.IsValid)
                    return Json(new { Success = false, Message = GetModelError() });
                var nowDate = GetClientDateTime(DateTime.UtcNow);

                // A non-null EmployeeGradeCode edits the grade with that code. A null one adds a
                // new grade.
                var apiRes = model.EmployeeGradeCode != null ?
                    await _apiPersonlaService.EditEmployeeGrade(model, (int)model.EmployeeGradeCode) : 
                    await _apiPersonlaService.AddEmployeeGrade(model);

                // A failure with the message "priorityExist" is answered directly as JSON with its
                // resource text. Any other failure goes through ResponseFailedMessage below.
                if (!apiRes.IsSucceded && apiRes.Message == "priorityExist")
                    return Json(new { Success = false, Message = ResourceMessage<CommonRes>(apiRes.Message) }, JsonRequestBehavior.AllowGet);

                return apiRes.IsSucceded ? Json(new { Success = true, Message = ValidationMessageRes.SaveSuccess }) :
                    ResponseFailedMessage<CommonRes>(apiRes.Message, apiRes.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Debug, "Save EmployeeGrade Error");
            }
            // Reached only after an exception has been caught and logged.
            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.EmployeeGradeDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var apiModelRes = await _apiPersonlaService.RemoveEmployeeGrade(id);
                // Failure messages here are resolved against OrganizationCategoryRes rather than
                // CommonRes.
                return apiModelRes.IsSucceded ? Json(new { Success = true, Message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<global::Models.BasicData.Resources.OrganizationCategoryRes>(apiModelRes.Message, apiModelRes.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Debug, "Delete EmployeeGrade Error");
            }
            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The response is cached on the client for 300 seconds, so a grade saved within that
        /// window may not show up in this list until the cache expires.
        /// </summary>
        [OutputCache(Duration = 300, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetEmployeeGrade()
        {
            // IsSucceded is not checked, so whatever Response holds is serialized.
            var gradeList = (await _apiPersonlaService.GetEmployeeGradeList()).Response;
            return Json(gradeList, JsonRequestBehavior.AllowGet);
        }

        #endregion
    }
}
