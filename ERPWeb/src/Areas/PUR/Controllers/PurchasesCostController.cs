/*
 * Lists, creates, edits and deletes purchases cost entries through the PUR API service, backing a
 * Kendo grid page. Index renders the page, and PurchasesCost_Read feeds the grid one page of rows.
 * The GET Save prepares a form model, while the POST Save and Delete send changes and answer with
 * JSON carrying isSuccess and a message. CheckExisteddefaultPurchasesCost lets the form ask
 * whether another entry is already the default, and GetPurchasesCostList returns the list as plain
 * JSON. API failures go through ResponseFailedMessage with the PurchaseRes resources.
 */
using Models.ERP.PUR;
using Models.ERP.Resources.PUR;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using DALTATOArchitectureBase.Paging;
using ERPWeb.Areas.PUR.IServices;
using BLL.Base;
using Models.Base;
using Models.Base.Resources;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.PUR.Controllers
{
    public class PurchasesCostController : ERPWeb.Controllers.BaseController
    {
        private readonly IApiServicePUR _apiServicePUR;

        public PurchasesCostController(IApiServicePUR apiPURServicePUR)
        {
            _apiServicePUR = apiPURServicePUR;
        }
        #region Purchases Cost

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 22033 })]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 22033 })]
        public async Task<ActionResult> PurchasesCost_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The grid's DataSourceRequest is converted to a paging request and attached to the
            // quick-search model, so the API gets the search and the page in one object. The paged
            // result is converted back into a DataSourceResult for the grid.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = await _apiServicePUR.GetPurchasesCost_Read(search);

            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<PurchaseRes>(response.Message, response.StatusCode);
            }

            return Json(ConvertPagingResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 22034, 22035 })]
        public async Task<ActionResult> Save(int? id)
        {
            PurchasesCostModel purchasesCost;
            // With an id, the existing entry is loaded for editing; for example, id 5 loads entry
            // 5. With no id, a blank model is shown, so the same view serves for adding.
            if (id != null)
            {
                var response = await _apiServicePUR.GetPurchasesCost(id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<PurchaseRes>(response.Message, response.StatusCode);
                }

                purchasesCost = response.Response;
            }
            else
            {
                purchasesCost = new PurchasesCostModel();
            }
            if (Request.IsAjaxRequest())
                return PartialView(purchasesCost);
            return View(purchasesCost);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 22034, 22035, 22037 })]
        public async Task<ActionResult> Save(PurchasesCostModel model)
        {
            if (!ModelState.IsValid)
                return Json(new { isSuccess = false, messsage = GetModelError() });
            try
            {
                // A non-null PurchasesCostCode marks an existing entry: code 7 calls
                // EditPurchasesCost(model, 7), while a null code calls AddPurchasesCost.
                var response = model.PurchasesCostCode != null
                    ? await _apiServicePUR.EditPurchasesCost(model, model.PurchasesCostCode)
                    : await _apiServicePUR.AddPurchasesCost(model);

                return response.IsSucceded
                    ? Json(new { isSuccess = true, messsage = ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage<PurchaseRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // Exceptions from the API call are logged and fall through to the general error
                // reply.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Purchases Cost Error");
            }
            return Json(new { isSuccess = false, messsage = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 22036 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await _apiServicePUR.RemovePurchasesCost(id);

                return response.IsSucceded
                    ? Json(new { isSuccess = true, messsage = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<PurchaseRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Purchases Cost Error");
            }
            return Json(new { isSuccess = false, messsage = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        public async Task<ActionResult> CheckExisteddefaultPurchasesCost(int? purchasesCostCode)
        {
            try
            {
                // The current entry's code is sent along with the check, and it is null when the
                // entry is new.
                var checkSiblingsNamesResponse = await _apiServicePUR.PurchasesCostCheckIfThereIsOtherDefaultItem(purchasesCostCode);
                var checkSiblingsNames = checkSiblingsNamesResponse.Response;
                // A true Response means another default exists, so isSuccess true carries the API
                // message for the client. A false Response gives isSuccess false with an empty
                // message.
                if (checkSiblingsNames)
                {
                    return Json(new { isSuccess = true, messsage = checkSiblingsNamesResponse.Message });
                }

                return Json(new { isSuccess = false, messsage = string.Empty });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Check Existed default Purchases Cost Error");
            }
            return Json(new { isSuccess = false, messsage = ValidationMessageRes.GeneralError });
        }


        /// <summary>
        /// Returns the whole list unpaged as JSON, with GET allowed.
        /// </summary>
        public async Task<ActionResult> GetPurchasesCostList()
        {
            var response = await _apiServicePUR.GetPurchasesCostList();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<PurchaseRes>(response.Message, response.StatusCode);
            }
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        #endregion
    }
}
