/*
 * Serves the keeping records screen: an index view, a grid read paged by the personal API, a form
 * action that prepares new or existing records, and JSON endpoints for save and delete. All data
 * goes through the injected IApiPersonalService, and results come back as views, DataSourceResults
 * or { success, errorMessage } objects. A new form is pre-filled with the next serial from the
 * API, the current user's employee code and today's UTC date. When a save or delete fails and the
 * API gives no message, the general error text is sent instead.
 */
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Personal;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class KeepingController : BaseController
    {


        /// <summary>
        /// Set once by the constructor and used by every action for reads and writes.
        /// </summary>
        private readonly IApiPersonalService _apiPersonlaService;



        public KeepingController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4346 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4346 })]
        public async Task<ActionResult> Keeping_Read([DataSourceRequest] DataSourceRequest request, KeepingSearchModel searchModel)
        {
            // The grid's paging request travels inside the search model, so only one page comes
            // back from the API.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var apiRequest = await _apiPersonlaService.Keeping_Read(searchModel);

            // A null Response is swapped for an empty PagingResult, which the base conversion
            // turns into an empty grid result.
            var pagingresult = apiRequest.Response ?? new DALTATOArchitectureBase.Paging.PagingResult<KeepingGridApiModel>();
            return Json(ConvertPagingResultToDataSourceResult(pagingresult), JsonRequestBehavior.AllowGet);
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4348, 4347 })]
        public async Task<ActionResult> Save(int? id)
        {
            if (!id.HasValue)
            {
                // For a new record the serial is fetched first, so the form opens with its number
                // already filled.
                WebApiResponse<int> response = await _apiPersonlaService.GetNextSerialKeeping();
                var model = new KeepingApiSaveModel
                {
                    Serial = response.Response,
                    EmployeeCode = CurrentUser.EmployeeCode??0,
                    FromDate = DateTime.UtcNow.Date,
                };
                return PartialView(model);
            }
            WebApiResponse<KeepingApiSaveModel> res =
                await _apiPersonlaService.GetKeeping(id);
            // When loading an existing record fails, the API's message and status code are
            // returned instead of the form.
            if (res.IsSucceded == false)
            {
                return ResponseFailedMessage(res.Message, res.StatusCode);
            }

            var apiResult = res.Response;
            return PartialView(apiResult);

        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4348, 4347 })]
        public async Task<ActionResult> Save(KeepingApiSaveModel model)
        {
            try
            {
                if (!ModelState.IsValid)
                {
                    // Invalid input is answered before any API call, with the model errors as the
                    // message.
                    return Json(new { success = false, errorMessage = GetModelError() });
                }
                var syncDateNow = GetClientDateTime(DateTime.UtcNow);
                WebApiResponse<KeepingApiSaveModel> response;
                // A KeepingCode on the model selects edit with that code; without one the record
                // is added as new.
                if (model.KeepingCode.HasValue)
                {
                    response = await _apiPersonlaService.EditKeeping(model, model.KeepingCode);
                }
                else
                {
                    response = await _apiPersonlaService.AddKeeping(model);
                }

                if (response.IsSucceded)
                {
                    return Json(new { success = true, errorMessage = Models.Base.Resources.ValidationMessageRes.SaveSuccess }
                        );
                }

                // A null message is replaced by the general error so the client gets text even
                // when the API sends none.
                return ResponseFailedMessage(response.Message ?? Models.Base.Resources.ValidationMessageRes.GeneralError, response.StatusCode);


            }
            catch (Exception ex)
            {
                // Exceptions from validation or the service calls are logged here and then
                // answered by the general error reply below.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error,
                    "Save Keeping  Error");
            }

            return Json(new { success = false, errorMessage = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4349 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                WebApiResponse<bool> response = await _apiPersonlaService.RemoveKeeping(id);
                if (response.IsSucceded)
                {
                    return Json(new { success = true, errorMessage = Models.Base.Resources.ValidationMessageRes.DeleteSuccess });
                }

                // Same null-message fallback as in Save.
                return ResponseFailedMessage(response.Message ?? Models.Base.Resources.ValidationMessageRes.GeneralError, response.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error,
                    "Delete Keeping   Error");
            }

            return Json(new { success = false, errorMessage = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        public async Task<ActionResult> GetKeepingByEmployeeCode_Read(
       [DataSourceRequest] DataSourceRequest request, int? employeeCode)
        {
            // Without an employee code the API is not called and a bare empty JSON array is
            // returned.
            if (!employeeCode.HasValue)
            {
                var list = new List<KeepingGridApiModel>();
                return Json(list, JsonRequestBehavior.AllowGet);
            }
            var response = await _apiPersonlaService.GetKeepingByEmployeeCode(employeeCode.Value);
            return GetJsonResultFromResponseList(response);
        }
    }
}
