/*
 * Manages vacation calculation method records through IApiPersonalService, mapping its
 * WebApiResponse results to views or JSON. Record ids arrive encrypted: the GET Save decrypts its
 * string parameter to a byte and treats a null or empty string as a request for a new record. Its
 * results render as full views rather than partial ones. Permissions are split by action: 4201 for
 * the page and grid read, 4202 and 4203 for both Save actions, and 4204 for Delete.
 */
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Personal.Controllers.BasicData
{
    public class VacationCalculationMethodsController : BaseController
    {
        private readonly IApiPersonalService _apiPersonlaService;

        public VacationCalculationMethodsController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 4201 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 4201 })]
        public async Task<ActionResult> VacationCalculationMethods_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            // The Kendo request is translated into the search model's PagingRequest before
            // querying.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var responseResult = await _apiPersonlaService.VacationCalculationMethods_Read(searchModel);
            var users = responseResult.Response;
            // An empty result page stands in for a null Response, so the grid JSON is never built
            // from null.
            if (users == null)
            {
                users = new DALTATOArchitectureBase.Paging.PagingResult<VacationCalculationMethodsGridModel>();
            }

            return Json(ConvertPagingResultToDataSourceResult(users),
                JsonRequestBehavior.AllowGet);
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 4203, 4202 })]
        public async Task<ActionResult> Save(string strId)
        {
            // id stays null for a null or empty strId, which sends the request to the new-record
            // branch below.
            byte? id = null;
            if (!string.IsNullOrEmpty(strId))
            {
                // A non-empty strId is decrypted into the byte key passed to
                // GetVacationCalculationMethods.
                id = GetToByteDecryptedParam(strId);
            }


            if (id == null) // new 
            {
                // For a new record, only Serial is prefilled, from the next-serial call.
                var nextSerial = await _apiPersonlaService.GetNextSerialVacationCalculationMethods();
                var model = new VacationCalculationMethodsModel
                {
                    Serial = nextSerial.Response,
                };
                // Both branches return a full View, unlike the partial views returned by the
                // cities and time schedule type controllers.
                return View(model);
            }

            var responseResult = await _apiPersonlaService.GetVacationCalculationMethods(id);

            return View(responseResult.Response);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 4203, 4202 })]
        public async Task<ActionResult> Save(VacationCalculationMethodsModel model)
        {

            try
            {
                // Model errors are returned as JSON before either service call.
                if (!ModelState.IsValid)
                {
                    return Json(new { success = false, value = GetModelError() });
                }
                var responseResult = new DALTATO.Integration.Dto.WebApiResponse<VacationCalculationMethodsModel>();

                // A non-null VacationCalcCode edits that record, and a null one adds a new record.
                if (model.VacationCalcCode != null)
                {
                    responseResult = await _apiPersonlaService.EditVacationCalculationMethods(model, model.VacationCalcCode);
                }
                else
                {
                    responseResult = await _apiPersonlaService.AddVacationCalculationMethods(model);
                }

                // The "priorityExist" failure maps to its localized CommonRes text; other failures
                // go through ResponseFailedMessage.
                if (!responseResult.IsSucceded && responseResult.Message == "priorityExist")
                    return Json(new { success = false, value = ResourceMessage<CommonRes>(responseResult.Message) }, JsonRequestBehavior.AllowGet);

                return responseResult.IsSucceded
                    ? Json(new { success = true, value = ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage<CommonRes>(responseResult.Message, responseResult.StatusCode);

            }
            catch (Exception ex)
            {
                // After logging, execution reaches the general-error JSON at the end of the
                // method.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Vacation Calculation Methods  Error", false);
            }
            return Json(new { success = false, value = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 4204 })]
        public async Task<ActionResult> Delete(byte id)
        {
            try
            {
                var responseResult = await _apiPersonlaService.RemoveVacationCalculationMethods(id);

                // Failure text comes from the OrganizationCategoryRes resources.
                return responseResult.IsSucceded
                    ? Json(new { success = true, value = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<global::Models.BasicData.Resources.OrganizationCategoryRes>(responseResult.Message, responseResult.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Vacation Calculation Methods   Error", false);
            }
            return Json(new { success = false, value = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Clients may reuse this list for 60 seconds after fetching it.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetVacationCalculationMethodsList()
        {
            var response = await _apiPersonlaService.GetVacationCalculationMethodsList();
            var data = response.Response;
            return Json(data, JsonRequestBehavior.AllowGet);
        }
    }
}
