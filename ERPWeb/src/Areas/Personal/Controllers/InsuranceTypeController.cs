/*
 * Serves the insurance-type screens: an index view, a paged grid read, a form that either starts a
 * new record with the next serial or loads an existing one by a decrypted id, and post actions
 * that add, edit or delete through IApiPersonalService. Every data action forwards to that service
 * and turns its WebApiResponse into a view model or into a JSON object carrying isSuccess and msg.
 * Each action is gated by DALTATOPermissionAction privilege IDs, except the cached list lookup at
 * the end.
 */
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData.Resources;
using Models.Personal;
using Models.Personal.Resources;
using Models.Security;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class InsuranceTypeController : BaseController
    {
        /// <summary>
        /// Injected service through which every read and write in this controller goes; assigned
        /// once in the constructor.
        /// </summary>
        private readonly IApiPersonalService _apiPersonlaService;

        public InsuranceTypeController(IApiPersonalService apiPersonlaService)
        {
            this._apiPersonlaService = apiPersonlaService;
        }

        [Audit()]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 4307 })]
        public  ActionResult Index()
        {
            return View();
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 4307 })]
        public async Task<ActionResult> InsuranceType_Read([DataSourceRequest] DataSourceRequest request, InsuranceTypeAPiSearchModel searchModel)
        {


            // The Kendo grid request is converted into the API's paging request and attached to
            // the search model, so one object carries both the search fields and the page wanted.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = (await _apiPersonlaService.InsuranceType_Read( searchModel)).Response;
            // A null Response is replaced by an empty PagingResult so the grid receives an empty
            // data set instead of a null JSON body.
            if (result == null)
            {
                result = new PagingResult<InsuranceTypeAPiGridModel>();
            }
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 4309, 4308 })]
        public async Task<ActionResult> Save(string strId)
        {
            // A null or empty strId means a new record; otherwise the encrypted value is decrypted
            // to a byte id, so keys reachable here lie in 0 to 255.
            byte? id = string.IsNullOrEmpty(strId) ? (byte?)null : GetToByteDecryptedParam(strId);


            if (id == null)
            {
                // For a new record the form is prefilled with the serial the API proposes, e.g. if
                // it answers 12 the form opens with Serial 12.
                var resultSerial = await _apiPersonlaService.GetNextSerialInsuranceType();
                var model = new InsurerTypeAPiModel() { Serial = resultSerial.Response };
                return View(model);
            }
            else
            {
                var result = await _apiPersonlaService.GetInsuranceType(id);
                return View(result.Response);
            }
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 4309, 4308 })]
        public async Task<ActionResult> Save(InsurerTypeAPiModel model)
        {
            try
            {
                // Validation failures are answered as JSON with isSuccess false and the collected
                // model errors rather than by re-rendering the view.
                if (!ModelState.IsValid)
                    return Json(new
                    {
                        isSuccess = false,
                        msg = GetModelError()
                    });

                WebApiResponse<InsurerTypeAPiModel> result;
                // A non-null InsuranceCode routes to edit with that code as the key; only null
                // adds, so an empty string would still take the edit path.
                if (model.InsuranceCode != null)
                {
                    result = await _apiPersonlaService.EditInsuranceType(model, model.InsuranceCode);
                }
                else
                {
                    result = await _apiPersonlaService.AddInsuranceType(model);
                }
                // The priorityExist failure is shown with its localized CommonRes text; any other
                // failure goes through ResponseFailedMessage with the API status code.
                if (result.IsSucceded == false && result.Message == "priorityExist")
                {
                    return Json(new { isSuccess = false, msg = this.ResourceMessage<CommonRes>(result.Message) }, JsonRequestBehavior.AllowGet);

                }
                return result.IsSucceded ? Json(new { isSuccess = true, msg = ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);

            }
            catch (Exception ex)
            {
                // Exceptions are logged under PRError and then fall through to the generic error
                // JSON below, so the client still receives an isSuccess and msg object.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.PRError, "Save InsuranceType Error");
            }
            return Json(new { isSuccess = false, msg = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 4310 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Success returns the delete message; failure passes the API message and status
                // code to ResponseFailedMessage.
                var result = await _apiPersonlaService.RemoveInsuranceType(id);
                return result.IsSucceded ? Json(new { isSuccess = true, msg = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<OrganizationCategoryRes>(result.Message, result.StatusCode);

            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.PRError, "Delete InsuranceType Error");

            }
            return Json(new { isSuccess = false, msg = ValidationMessageRes.GeneralError });

        }

        /// <summary>
        /// The browser caches this list for 60 seconds, so an add or delete may not show to a
        /// caller of this action until that cache expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async  Task<JsonResult> GetInsuranceType()
        {
            var result = (await _apiPersonlaService.GetInsuranceTypeList()).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }



    }
}
