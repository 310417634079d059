/*
 * Serves the transaction-type maintenance screens: a grid read with paging done by the API, a form
 * for creating or editing one type, a delete action, and JSON endpoints for the lookup lists.
 * Every action forwards to IApiInventoryService and turns its response into JSON or view data on
 * success. On failure it returns ResponseFailedMessage with the API's message and status code. The
 * GET Save builds the form model, and the POST Save chooses between edit and add by whether the
 * posted model already carries a TransactionTypeCode.
 */
using BLL.Base;
using ERPWeb.Areas.Inventory.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.ERP.INV;
using Models.ERP.Resources.INV;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Inventory.Controllers
{
    public class TransactionTypeController : BaseController
    {
        private readonly IApiInventoryService _apiInventoryService;
        public TransactionTypeController(IApiInventoryService apiInventoryService)
        {
            _apiInventoryService = apiInventoryService;
        }
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 14169 })]
        public async Task<ActionResult> Index()
        {
            // Indicator types are set only when the call succeeds, leaving ViewBag.IndicatorTypes
            // null otherwise. Shown price types are set even when their call fails.
            var indicator = await _apiInventoryService.GetIndicatorType();
            if (indicator.IsSucceded)
                ViewBag.IndicatorTypes = indicator.Response;
            var priceType = await _apiInventoryService.GetShownPriceType();
            ViewBag.ShownPriceTypes = priceType.Response;
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 14169 })]
        public async Task<ActionResult> TransactionType_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The grid's paging, sorting and filter settings become a paging request so the API
            // does the paging. The paged result that comes back is converted into a
            // DataSourceResult for the grid.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var responseData = await _apiInventoryService.GetTransactionType_Read(search);
            return !responseData.IsSucceded ? ResponseFailedMessage<InventoryCommonRes>(responseData.Message, responseData.StatusCode) : Json(ConvertPagingResultToDataSourceResult(responseData.Response), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 14170, 14171 })]
        public async Task<ActionResult> Save(int? id)
        {
            // The form needs the indicator list for both new and existing types.
            var indicator = await _apiInventoryService.GetIndicatorType();
            if (indicator.IsSucceded)
                ViewBag.IndicatorTypes = indicator.Response;
            TransactionTypeModel model;

            // With an id the existing type is loaded, and a failed load returns the error instead
            // of the form. Without an id an empty model is shown for a new type.
            if (id.HasValue)
            {
                var response = await _apiInventoryService.GetTransactionType(id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
                }
                model = response.Response;
            }
            else
            {
                model = new TransactionTypeModel();
            }
            // Ajax requests get only the partial view, and other requests get the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 14170, 14171, 14173 })]
        public async Task<ActionResult> Save(TransactionTypeModel model)
        {
            // Validation errors are returned as JSON before any API call is made.
            if (!ModelState.IsValid)
            {
                return Json(new { Result = false, Message = GetModelError() });
            }
            try
            {
                // A non-null TransactionTypeCode means the record already exists, so it is edited
                // under that code. Otherwise a new type is added.
                if (model.TransactionTypeCode != null)
                {
                    var response = await _apiInventoryService.EditTransactionType(model, model.TransactionTypeCode);
                    return response.IsSucceded ? Json(new { Result = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
                }
                var responseAdd = await _apiInventoryService.AddTransactionType(model);
                return responseAdd.IsSucceded ? Json(new { Result = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<InventoryCommonRes>(responseAdd.Message, responseAdd.StatusCode);

            }
            catch (System.Exception ex)
            {
                // Exceptions are logged and end in the generic error JSON after the catch.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Item Unit Error");
            }

            return Json(new { Result = false, Message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 14172 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // When the API refuses the removal, its own message and status are returned.
                var response = await _apiInventoryService.RemoveTransactionType(id);

                return response.IsSucceded ? Json(new { Result = true, Message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
            }
            catch (System.Exception ex)
            {
                // Exceptions are logged and fall through to the generic failure reply.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Delete Item Unit Error");
            }

            return Json(new { Result = false, Message = ValidationMessageRes.GeneralError });
        }
        public async Task<ActionResult> GetTransactionType(bool? isNeedApprove = null)
        {
            // Calls the service overload that takes a bool?, which is separate from the int? id
            // lookup used by Save. A null filter is passed on as is.
            var response = await _apiInventoryService.GetTransactionType(isNeedApprove);
            return !response.IsSucceded ? ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode) : Json(response.Response, JsonRequestBehavior.AllowGet);
        }
        public async Task<ActionResult> GetIndicatorType()
        {
            var response = await _apiInventoryService.GetIndicatorType();
            return !response.IsSucceded ? ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode) : Json(response.Response, JsonRequestBehavior.AllowGet);
        }
        public async Task<ActionResult> GetShownPriceType()
        {
            var response = await _apiInventoryService.GetShownPriceType();
            return !response.IsSucceded ? ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode) : Json(response.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
