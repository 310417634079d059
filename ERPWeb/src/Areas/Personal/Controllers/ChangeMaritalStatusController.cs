/*
 * Handles change-of-marital-status records: an index page, a Kendo grid read, a partial-view form
 * for create and edit, the save post, and a lookup of an employee's marital status. Each action
 * delegates to IApiPersonalService. The save post chooses add or edit by whether the model carries
 * a ChangeMaritalStatusCode. It reports validation errors, success or a general error as a JSON
 * object with a success flag.
 */
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Controllers;
using BLL.Base;
using Kendo.Mvc.UI;
using Models.Personal.PersonalApi;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class ChangeMaritalStatusController : BaseController
    {

        private readonly IApiPersonalService _apiService;



        public ChangeMaritalStatusController(IApiPersonalService apiService)
        {
            _apiService = apiService;
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)eSecurityPrivilege.ViewChangeMaritalStatus })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)eSecurityPrivilege.ViewChangeMaritalStatus })]
        public async Task<ActionResult> ChangeMaritalStatus_Read([DataSourceRequest]DataSourceRequest request, ChangeMaritalStatusSearchModel searchModel)
        {
            // The grid's paging request is converted and attached to the search model before the
            // service call.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var responce = (await _apiService.ChangeMaritalStatus_Read(searchModel)).Response;

            // A null Response is replaced by an empty paging result, so the grid gets zero rows
            // instead of a null.
            return Json(ConvertPagingResultToDataSourceResult((responce ?? new DALTATOArchitectureBase.Paging.PagingResult<ChangeMaritalStatusGridApiModel>())), JsonRequestBehavior.AllowGet);

        }



        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)eSecurityPrivilege.AddChangeMaritalStatus,(int)eSecurityPrivilege.EditChangeMaritalStatus })]
        public async Task<ActionResult> Save(int? id)
        {
            if (!id.HasValue)
            {
                // A new record starts with EffectDate set to today's UTC date with the time
                // cleared. The form is returned as a partial view, not a full page.
                return PartialView(new ChangeMaritalStatusSaveApiModel() { EffectDate = DateTime.UtcNow.Date });
            }

            // For an existing id the saved record is loaded, and a failed load returns the failure
            // response instead of the form.
            var responce = await _apiService.GetChangeMaritalStatusById(id.GetValueOrDefault());
            if (!responce.IsSucceded)
                return ResponseFailedMessage(responce.Message, responce.StatusCode);


            return PartialView(responce.Response);

        }



        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)eSecurityPrivilege.AddChangeMaritalStatus, (int)eSecurityPrivilege.EditChangeMaritalStatus })]

        public async Task<ActionResult> Save(ChangeMaritalStatusSaveApiModel model)
        {



            try
            {

                if (!ModelState.IsValid)
                {
                    return Json(new { success = false, errorMessage = GetModelError() });
                }
                // Edit when the code has a value, otherwise add. Unlike the department status
                // save, the edit call takes only the model.
                var responce = model.ChangeMaritalStatusCode.HasValue ? await _apiService.EditChangeMaritalStatus(model) : await _apiService.AddChangeMaritalStatus(model);

                return responce.IsSucceded ? Json(new { success = true, successMessage = Models.Base.Resources.ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(responce.Message, responce.StatusCode);
            }
            catch (System.Exception ex)
            {
                // After logging, execution continues to the general error JSON below, so every
                // caught exception yields the same response.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, $"Save Change Marital Status Error");
            }
            return Json(new { success = false, errorMessage = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }



        public async Task<JsonResult> GetEmployeeMaritalStatus(int employeeCode)
        {
            var response = await _apiService.GetEmployeeMaritalStatus(employeeCode);
            // The service's Response is serialized directly; its success flag plays no part in
            // what is returned.
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

    }
}
