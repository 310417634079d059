/*
 * Serves the bus directions screen: Index returns the page, BusDirections_Read feeds a Kendo grid
 * with server-paged rows, the two Save actions load and then submit the edit form, Delete removes
 * a row, and GetBusDirectionss returns the full list as JSON. Every data action goes through the
 * single injected IApiPersonalService. The POST actions answer with a JSON object carrying status
 * and message, so the page can react without reloading. Most actions are gated by
 * DALTATOPermissionAction with the privilege numbers written on each.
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
    public class BusDirectionsController : BaseController
    {
        #region expression
        /// <summary>
        /// Service used by every data action in this controller; it is set once in the constructor
        /// and never replaced.
        /// </summary>
        private readonly IApiPersonalService _apiPersonlaService;
        #endregion
        #region Ctor
        public BusDirectionsController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }
        #endregion

        #region Action

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4043 })]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> BusDirections_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            // The Kendo paging, sorting and filtering request is converted and attached to the
            // quick-search model, so the service receives one object that holds both the search
            // text and the page window.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            PagingResult<BusDirectionsModel> resultResponse = (await _apiPersonlaService.BusDirections_Read(searchModel)).Response;
            // When the service returns no Response, an empty PagingResult is used instead, so the
            // grid conversion still gets an object and the grid shows no rows.
            if (resultResponse == null)
            {
                resultResponse = new PagingResult<BusDirectionsModel>();
            }
            return Json(ConvertPagingResultToDataSourceResult(resultResponse), JsonRequestBehavior.AllowGet);

        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4044, 4045 })]
        public async Task<ActionResult> Save(int? id)
        {
            // A null id opens the form for a new record with a blank model. Any other value loads
            // the existing record, and if that load fails the service's message and status code
            // are returned instead of the form.
            if (id == null)
            {
                BusDirectionsModel busDirections = new BusDirectionsModel();
                return PartialView(busDirections);
            }
            else
            {
                var responseResult = await _apiPersonlaService.GetBusDirections(id);
                if (!responseResult.IsSucceded)
                    return ResponseFailedMessage<CommonRes>(responseResult.Message, responseResult.StatusCode);

                return PartialView(responseResult.Response);
            }

        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4044, 4045 })]
        public async Task<ActionResult> Save(BusDirectionsModel model)

        {
            try
            {
                // Invalid posted fields stop the save before any service call and are returned as
                // status false with the model errors.
                if (!ModelState.IsValid)
                {
                    return Json(new { status = false, message = GetModelError() });
                }
                DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
                DALTATO.Integration.Dto.WebApiResponse<BusDirectionsModel> responseModelRResult;
                // DirectionCode decides the operation. A posted DirectionCode of 7 calls
                // EditBusDirections(model, 7), while a null code calls AddBusDirections.
                if (model.DirectionCode != null)
                {
                    responseModelRResult = await _apiPersonlaService.EditBusDirections(model, model.DirectionCode);
                }
                else
                {
                    responseModelRResult = await _apiPersonlaService.AddBusDirections(model);
                }
                // A failure whose message is exactly "priorityExist" is passed through
                // ResourceMessage<CommonRes> and returned as status false. Any other failure goes
                // through ResponseFailedMessage with the service's status code.
                if (!responseModelRResult.IsSucceded && responseModelRResult.Message == "priorityExist")
                {
                    return Json(new { status = false, message = ResourceMessage<CommonRes>(responseModelRResult.Message) }, JsonRequestBehavior.AllowGet);
                }
                else
                {
                    return responseModelRResult.IsSucceded ? Json(new { status = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<CommonRes>(responseModelRResult.Message, responseModelRResult.StatusCode);
                }
              }
                catch (Exception ex){ 
                // Any exception from validation or from the service call is logged under the
                // ERPWEB category and reported to the page as a general error with status false.
                WriteLog(ex.ToString(), LogInterface.LogCategory.ERPWEB, "Save BusDirections  Error");
                return Json(new { status = false, message = ValidationMessageRes.GeneralError });}
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4046 })]
        public async Task<ActionResult> Delete(int id)

        {
            try
            {
                var responseResult = await _apiPersonlaService.RemoveBusDirections(id);
                // Delete failures also go through ResponseFailedMessage, but with
                // OrganizationCategoryRes as the resource type, where Save uses CommonRes.
                return responseResult.IsSucceded ? Json(new { status = true, message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<OrganizationCategoryRes>(responseResult.Message, responseResult.StatusCode);
            }
            catch (Exception ex)
            {
                WriteLog(ex.ToString(), LogInterface.LogCategory.ERPWEB, "Delete BusDirections   Error");
                return Json(new { status = false, message = ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        /// The browser may reuse this response for 60 seconds, so a direction added or changed
        /// within that window can be missing from the list until the cached copy expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetBusDirectionss()
        {
            var result = (await _apiPersonlaService.GetBusDirectionsList()).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }




        #endregion
    }
}
