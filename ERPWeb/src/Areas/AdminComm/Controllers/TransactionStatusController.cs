/*
 * Maintains transaction status records through a grid list and a create/edit form. The read action
 * passes the grid's paging request to the API service and returns that page. The GET Save either
 * loads a status by id or prepares a new one, and AJAX callers get a partial view. The POST Save
 * validates the model, then edits when a status code is present and adds when it is null. It
 * answers with JSON holding a result flag and a message. The index, form and post actions each
 * require their own privilege ID.
 */
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.Areas.AdminComm.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.AdminComm;
using Models.Base.Resources;
using BLL.Base;
using DALTATO.Integration.Dto;
using TransactionStatusModel = Models.AdminComm.TransactionStatusModel;


namespace ERPWeb.Areas.AdminComm.Controllers
{
    public class TransactionStatusController : BaseController
    {
        private readonly IApiAdminCommService _apiService;
        public TransactionStatusController(IApiAdminCommService adminCommService)
        {
            _apiService = adminCommService;
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 2070 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> TransactionStatus_Read([DataSourceRequest] DataSourceRequest request)
        {
            // The grid request is converted to a paging request, so paging happens in the API
            // rather than in memory here.
            DALTATOArchitectureBase.Paging.PagingResult<TransactionStatusModel> pagedData = (await _apiService.GetTransactionStatus(ConvertDataSourceRequestToPagingRequest(request))).Response;
            
            return Json(ConvertPagingResultToDataSourceResult(pagedData), JsonRequestBehavior.AllowGet);
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 2071 })]

        public async Task<ActionResult> Save(int? id)
        {
            

            TransactionStatusModel trans;
            // A null id means create mode, while any value loads the existing record.
            if (id != null)
            {
                WebApiResponse<TransactionStatusModel> res = await _apiService.GetTransactionStatusById((int)id);
                // When the lookup fails, the form is not rendered and the service's message and
                // status code are returned through ResponseFailedMessage.
                if (!res.IsSucceded)
                    return ResponseFailedMessage(res.Message, res.StatusCode);

                trans = res.Response;

            }
            else
            {
                // New statuses start with IsVisible set to true.
                trans = new TransactionStatusModel() { IsVisible = true };
            }

            // AJAX callers get the form without the layout, while direct navigation gets the full
            // view.
            return Request.IsAjaxRequest() ? PartialView(trans) : View(trans);
        }



        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 2072 })]
        public async Task<ActionResult> Save(TransactionStatusModel model)
        {
            // An invalid model is rejected with the model errors and no API call is made.
            if (!ModelState.IsValid)
                return Json(new { result = false, msg = GetModelError() });

            try
            {
                // The presence of a code selects edit over add. For example, code 5 calls
                // EditTransactionStatus(model, 5).
                if (model.TransactionStatusCode != null)
                {



                    WebApiResponse<int> res = await _apiService.EditTransactionStatus(model, (int)model.TransactionStatusCode);
                    return res.IsSucceded ? Json(new { result = true, msg = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(res.Message, res.StatusCode);


                }
                else
                {
                    // New records are sent with a code of 0 instead of null.
                    model.TransactionStatusCode = 0;
                    WebApiResponse<int> res = await _apiService.AddTransactionStatus(model);
                    return res.IsSucceded ? Json(new { result = true, msg = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(res.Message, res.StatusCode);

                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and then fall through to the generic error below. Service
                // failures that do not throw are returned earlier with the service's own message.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERPWeb, "Save Transaction Status Error", false);
            }
            // Only reached after an exception, because every branch of the try returns.
            return Json(new { result = false, msg = ValidationMessageRes.GeneralError});
        }
    }
}
