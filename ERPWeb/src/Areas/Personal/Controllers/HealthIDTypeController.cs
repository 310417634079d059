/*
 * Serves the health ID type screen through the same set of actions as the other personal lookups:
 * the page, a paged Kendo grid read, loading and submitting the form, deleting, and returning the
 * full list. All data comes from the injected IApiPersonalService. POST responses are JSON objects
 * with status and message. Here the form load and the submit check the same privileges, 4190 and
 * 4191, and Delete checks 4192.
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
    public class HealthIDTypeController : BaseController
    {
        #region expression
        /// <summary>
        /// Service used by every data action; it is assigned once in the constructor.
        /// </summary>
        private readonly IApiPersonalService _apiPersonlaService;
        #endregion
        #region Ctor
        public HealthIDTypeController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }
        #endregion

        #region Action

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4189 })]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> HealthIDType_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            // The Kendo request is converted into the paging request on the search model, so a
            // single object carries the filter text and the page to fetch.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            PagingResult<HealthIDTypeModel> resultResponse = (await _apiPersonlaService.HealthIDType_Read(searchModel)).Response;
            // A null Response is replaced by an empty PagingResult, so the grid conversion always
            // works on an object and the grid shows no rows.
            if (resultResponse == null)
            {
                resultResponse = new PagingResult<HealthIDTypeModel>();
            }
            return Json(ConvertPagingResultToDataSourceResult(resultResponse), JsonRequestBehavior.AllowGet);

        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4190, 4191 })]
        public async Task<ActionResult> Save(int? id)
        {
            // A null id returns a blank HealthIDTypeModel for a new entry. A given id loads the
            // stored entry, and a failed load returns the service's message and status code in
            // place of the form.
            if (id == null)
            {
                HealthIDTypeModel insurerType = new HealthIDTypeModel();
                return PartialView(insurerType);
            }
            else
            {
                var responseResult = await _apiPersonlaService.GetHealthIDType(id);
                if (!responseResult.IsSucceded)
                    return ResponseFailedMessage<CommonRes>(responseResult.Message, responseResult.StatusCode);

                return PartialView(responseResult.Response);
            }

        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4190, 4191 })]
        public async Task<ActionResult> Save(HealthIDTypeModel model)

        {
           try { 
                // Invalid input is rejected inside the try before any service call, returning
                // status false with the model errors.
                if (!ModelState.IsValid)
            {
                return Json(new { status = false, message = GetModelError() });
            }

                
                DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
                DALTATO.Integration.Dto.WebApiResponse<HealthIDTypeModel> responseModelRResult;
                // HealthIDTypeCode chooses between edit and add. With a code of 3 the model goes
                // to EditHealthIDType(model, 3), and with null it goes to AddHealthIDType.
                if (model.HealthIDTypeCode != null)
                {
                    responseModelRResult = await _apiPersonlaService.EditHealthIDType(model, model.HealthIDTypeCode);
                }
                else
                {
                    responseModelRResult = await _apiPersonlaService.AddHealthIDType(model);
                }
                // The one failure handled separately is the exact message "priorityExist", which
                // is passed through ResourceMessage<CommonRes>. All other failures go to
                // ResponseFailedMessage with the service's status code.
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
                // Any exception is logged under ERPWEB with a save label and shown to the user as
                // a general error.
                WriteLog(ex.ToString(), LogInterface.LogCategory.ERPWEB, "Save HealthIDType  Error");
                return Json(new { status = false, message = ValidationMessageRes.GeneralError });
            }
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4192 })]
        public async Task<ActionResult> Delete(int id)

        {
            try
            {
                var responseResult = await _apiPersonlaService.RemoveHealthIDType(id);
                // A failed delete is described using OrganizationCategoryRes resources.
                return responseResult.IsSucceded ? Json(new { status = true, message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<OrganizationCategoryRes>(responseResult.Message, responseResult.StatusCode);
            }
            catch (Exception ex)
            {
                WriteLog(ex.ToString(), LogInterface.LogCategory.ERPWEB, "Delete HealthIDType   Error");
                return Json(new { status = false, message = ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        /// Although named in the singular, this action returns the whole list from
        /// GetHealthIDTypeList, and the browser may reuse the response for 60 seconds.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetHealthIDType()
        {
            var result = (await _apiPersonlaService.GetHealthIDTypeList()).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }




        #endregion
    }
}
