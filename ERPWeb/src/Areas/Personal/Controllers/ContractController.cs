/*
 * Serves the contract screen with the same flow as the other personal lookup screens: a page, a
 * server-paged grid read, a form load, a form submit, a delete, and a full list as JSON, all
 * through the injected IApiPersonalService. It differs in one step: opening the form for a new
 * contract first asks the service for the next serial and places it in the model. The form load is
 * gated by privileges 4062 and 4063, but the submit uses a different privilege, 4065. A user can
 * therefore be allowed to open the form and still be refused on save.
 */
using BLL.Base;
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData.Resources;
using Models.Personal;
using DALTATOArchitectureBase.Paging;
using DALTATOWebClients;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using static BLL.Base.LogInterface;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class ContractController : BaseController
    {
        #region expression
        /// <summary>
        /// Service shared by every data action; it is assigned once in the constructor.
        /// </summary>
        private readonly IApiPersonalService _apiPersonlaService;
        #endregion
        #region Ctor
        public ContractController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }
        #endregion

        #region Action

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4061 })]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> Contract_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            // The Kendo request is converted into the paging request on the search model before
            // the call, so one object carries both the filter text and the page window.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            PagingResult<ContractModel> resultResponse = (await _apiPersonlaService.Contract_Read(searchModel)).Response;
            // A missing Response becomes an empty PagingResult, so the grid receives zero rows
            // rather than no result object.
            if (resultResponse == null)
            {
                resultResponse = new PagingResult<ContractModel>();
            }
            return Json(ConvertPagingResultToDataSourceResult(resultResponse), JsonRequestBehavior.AllowGet);

        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4062, 4063 })]
        public async Task<ActionResult> Save(int? id)
        {
            // For a new contract, the Response of GetContractNextSerial is copied into Serial, so
            // the form opens with the proposed number already filled in. For an existing id, the
            // stored contract is loaded instead.
            if (id == null)
            {
            var responseSerialResult = await _apiPersonlaService.GetContractNextSerial();
            var ContractModel = new ContractModel
            {
                Serial = responseSerialResult.Response
            };
                return PartialView(ContractModel);
            }
            else
            {
                var responseResult = await _apiPersonlaService.GetContract(id);
                // If the existing contract cannot be loaded, the service's message and status code
                // are returned instead of the partial view.
                if (!responseResult.IsSucceded)
                    return ResponseFailedMessage<CommonRes>(responseResult.Message, responseResult.StatusCode);

                return PartialView(responseResult.Response);
            }

        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4065 })]
        public async Task<ActionResult> Save(ContractModel model)

        {
           try { 
            // Validation sits inside the try, so a failure while building the model errors is also
            // caught and logged below.
            if (!ModelState.IsValid)
            {
                return Json(new { status = false, message = GetModelError() });
            }
            
             
                DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
                DALTATO.Integration.Dto.WebApiResponse<ContractModel> responseModelRResult;
                // A non-null ContractCode edits the contract with that code. A null ContractCode
                // adds a new one, which is the state of a form opened with a null id.
                if (model.ContractCode != null)
                {
                    responseModelRResult = await _apiPersonlaService.EditContract(model, model.ContractCode);
                }
                else
                {
                    responseModelRResult = await _apiPersonlaService.AddContract(model);
                }
                // Only a failure whose message is exactly "priorityExist" goes through
                // ResourceMessage<CommonRes>. Every other failure keeps the service's status code
                // through ResponseFailedMessage.
                if (!responseModelRResult.IsSucceded && responseModelRResult.Message == "priorityExist")
                {
                    return Json(new { status = false, message = ResourceMessage<CommonRes>(responseModelRResult.Message) }, JsonRequestBehavior.AllowGet);
                }
                else
                {
                    return responseModelRResult.IsSucceded ? Json(new { status = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<CommonRes>(responseModelRResult.Message, responseModelRResult.StatusCode);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged under ERPWEB and become a general error with status false,
                // so the page always gets the same JSON shape.
                WriteLog(ex.ToString(), LogInterface.LogCategory.ERPWEB, "Save Contract  Error");
                return Json(new { status = false, message = ValidationMessageRes.GeneralError });
            }
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4064 })]
        public async Task<ActionResult> Delete(int id)

        {
            try
            {
                var responseResult = await _apiPersonlaService.RemoveContract(id);
                // Delete failures are reported through ResponseFailedMessage with
                // OrganizationCategoryRes as the resource type.
                return responseResult.IsSucceded ? Json(new { status = true, message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<OrganizationCategoryRes>(responseResult.Message, responseResult.StatusCode);
            }
            catch (Exception ex)
            {
                WriteLog(ex.ToString(), LogInterface.LogCategory.ERPWEB, "Delete Contract   Error");
                return Json(new { status = false, message = ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        /// The list may be served from the browser's cache for up to 60 seconds, so recent saves or
        /// deletes can take that long to show up in it.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetContracts()
        {
            var result = (await _apiPersonlaService.GetContractList()).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }




        #endregion
    }
}
