/*
 * Serves the insurer types screen: Index returns the page, InsurerTypes_Read pages a Kendo grid,
 * the two Save actions open and submit the form, Delete removes a type, and GetInsurers returns
 * every type as JSON. Every data action relies on the injected IApiPersonalService, and the POST
 * actions reply with a status and message object. The form load needs privileges 4074 and 4075,
 * the submit needs 4077, and delete needs 4076.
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
    public class InsurerTypesController : BaseController
    {
        #region expression
        /// <summary>
        /// Service shared by all data actions; it is assigned once in the constructor.
        /// </summary>
        private readonly IApiPersonalService _apiPersonlaService;
        #endregion
        #region Ctor
        public InsurerTypesController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }
        #endregion

        #region Action

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4073 })]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> InsurerTypes_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            // The Kendo paging request is converted and stored on the search model, so the service
            // gets the search text and the page window in one call.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            PagingResult<InsurerTypesModel> resultResponse = (await _apiPersonlaService.InsurerTypes_Read(searchModel)).Response;
            // If the service returns no Response, an empty PagingResult stands in so the grid
            // receives an empty result.
            if (resultResponse == null)
            {
                resultResponse = new PagingResult<InsurerTypesModel>();
            }
            return Json(ConvertPagingResultToDataSourceResult(resultResponse), JsonRequestBehavior.AllowGet);

        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4074, 4075 })]
        public async Task<ActionResult> Save(int? id)
        {
            // A null id opens a blank InsurerTypesModel. Any id loads the stored type, and a
            // failed load returns the service's message and status code instead of the form.
            if (id == null)
            {
                InsurerTypesModel insurerType = new InsurerTypesModel();
                return PartialView(insurerType);
            }
            else
            {
                var responseResult = await _apiPersonlaService.GetInsurerType(id);
                if (!responseResult.IsSucceded)
                    return ResponseFailedMessage<CommonRes>(responseResult.Message, responseResult.StatusCode);

                return PartialView(responseResult.Response);
            }

        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4077 })]
        public async Task<ActionResult> Save(InsurerTypesModel model)

        {
            // Validation runs before the try here, so only the service-side steps below are
            // covered by the exception handler.
            if (!ModelState.IsValid)
            {
                return Json(new { status = false, message = GetModelError() });
            }
            try
            {
                DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
                DALTATO.Integration.Dto.WebApiResponse<InsurerTypesModel> responseModelRResult;
                // InsurerCode decides the call. A posted InsurerCode of 5 calls
                // EditInsurerType(model, 5), and a null code calls AddInsurerType.
                if (model.InsurerCode != null)
                {
                    responseModelRResult = await _apiPersonlaService.EditInsurerType(model, model.InsurerCode);
                }
                else
                {
                    responseModelRResult = await _apiPersonlaService.AddInsurerType(model);
                }
                // A failure with the exact message "priorityExist" is resolved via
                // ResourceMessage<CommonRes> and returned as status false. Any other failure keeps
                // the service's status code.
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
                // Exceptions from the service calls are logged under ERPWEB as an insurer type
                // save error and reported as a general error.
                WriteLog(ex.ToString(), LogInterface.LogCategory.ERPWEB, "Save Insurer Type Error");
                return Json(new { status = false, message = ValidationMessageRes.GeneralError });
            }
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4076 })]
        public async Task<ActionResult> Delete(int id)

        {
            try
            {
                var responseResult = await _apiPersonlaService.RemoveInsurerType(id);
                // A failed delete is described with OrganizationCategoryRes resources rather than
                // CommonRes.
                return responseResult.IsSucceded ? Json(new { status = true, message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<OrganizationCategoryRes>(responseResult.Message, responseResult.StatusCode);
            }
            catch (Exception ex)
            {
                WriteLog(ex.ToString(), LogInterface.LogCategory.ERPWEB, "Delete Insurer Type Error");
                return Json(new { status = false, message = ValidationMessageRes.GeneralError });
            }
        }


        /// <summary>
        /// The full insurer type list may be served from the browser's cache for 60 seconds, so a
        /// recent change can take that long to appear.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetInsurers()
        {
            var result = (await _apiPersonlaService.GetInsurerTypesList()).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
