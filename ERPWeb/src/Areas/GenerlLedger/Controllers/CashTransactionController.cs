/*
 * Serves the cash transaction pages of the general ledger area by passing each request to the
 * injected ledger API service and turning its WebApiResponse into a view or JSON. Index loads the
 * transaction types for the page, CashTransaction_Read feeds a Kendo grid with paged search
 * results, and the GET Save builds a new or existing transaction for one of three type-specific
 * views. The POST Save, Delete and the types list return JSON. Every API failure that is checked
 * is passed to ResponseFailedMessage with the service's message and status code.
 */
using System;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using BLL.Base;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.ERP.GL;
using Models.ERP.Resources.GL;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.GenerlLedger.Controllers
{
    public class CashTransactionController : BaseController
    {
        /// <summary>
        /// Single dependency for all data access; every action goes through it and it is set once
        /// in the constructor.
        /// </summary>
        private readonly IServices.IApiGenerlLedgerService _apiService;

        #region Constructor

        public CashTransactionController(IServices.IApiGenerlLedgerService apiGenerlLedgerService)
        {
            _apiService = apiGenerlLedgerService;
        }

        #endregion Constructor

        #region Index

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23059 })]
        public async Task<ActionResult> Index()
        {
            // The response's success flag is not checked here; whatever Response holds is passed
            // to the view as the type list.
            var cashTransactionTypeResponse = await _apiService.GetCashTransactionTypesList();
            ViewBag.CashTransactionType = cashTransactionTypeResponse.Response;
            return View();
        }

        #endregion Index

        #region CashTransaction Grid

        public async Task<ActionResult> CashTransaction_Read([DataSourceRequest] DataSourceRequest request, SearchCashTransactionModel searchCashTransaction)
        {
            // Kendo's paging and sorting request is copied onto the search model so the API pages
            // the results, and the paged result is converted back into a Kendo DataSourceResult
            // for the grid.
            searchCashTransaction.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var searchResultResponse = await _apiService.SearchCashTransactionsPaged(searchCashTransaction);
            if (!searchResultResponse.IsSucceded)
                return ResponseFailedMessage<GenerlLedgerCommonRes>(searchResultResponse.Message, searchResultResponse.StatusCode);
            else
                return Json(ConvertPagingResultToDataSourceResult(searchResultResponse.Response), JsonRequestBehavior.AllowGet);
        }

        #endregion CashTransaction Grid

        #region Save

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23060, 23061 })]
        public async Task<ActionResult> Save(string strId, string transactionTypeCode, string isDetails)
        {
            //لتحديد سند جديد او عرض
            int? id = 0;
            // With no encrypted id, id stays 0, which the normalization below turns into null,
            // meaning a new transaction.
            if (!string.IsNullOrEmpty(strId))
                id = GetDecryptedParam(strId);

            //نوع سند الصرف او القبض او التحويل
            int inttransactionTypeCode = GetDecryptedParam(transactionTypeCode);
            // The flag arrives URL-encoded and encrypted, so it is decoded, decrypted, then parsed
            // as a boolean.
            bool _isViewDetails = Convert.ToBoolean(EncryptionManager.DecryptUrl(HttpUtility.UrlDecode(isDetails)));

            // Maps 0 to null so that HasValue alone separates a new transaction from an existing
            // one.
            id = id == 0 ? null : id;

            WebApiResponse<CashTransactionModel> response;
            CashTransactionModel model;
            if (id.HasValue)
            {
                //عدم اظهار ازرار الحفظ وعرض الحقول للقراءة فقط
                response = await _apiService.GetCashTransaction(id);
                if (!response.IsSucceded)
                    return ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
                model = response.Response;
                // For an existing transaction the decrypted flag is replaced: read-only mode is on
                // exactly when the transaction already has a journal header code.
                _isViewDetails = model.JournalHeaderCode != null ? true : false;
                ViewBag.IsViewDetails = _isViewDetails;
            }
            else
            {
                // A new transaction gets the client's local date, the next serial from the API and
                // the type code from the URL.
                DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
                model = new CashTransactionModel();

                WebApiResponse<int> seialResponse = await _apiService.GetCashTransactionSerial();
                model.CashTransactionSerial = seialResponse.Response;
                model.CashTransactionDate = clientDateTime;
                model.CashTransactionTypeCode = inttransactionTypeCode;
                ViewBag.IsViewDetails = false;
            }

            //تحديد نوع السند
            var viewTitle = "";
            // The type code chooses the view: 1 gives SaveReceiptVoucher, 2 gives
            // SavePaymentVoucher and 3 gives SaveTransfer; any other code leaves the name empty,
            // so MVC uses the action's own view.
            switch (inttransactionTypeCode)
            {
                case 1:
                    viewTitle = "SaveReceiptVoucher";
                    break;

                case 2:
                    viewTitle = "SavePaymentVoucher";
                    break;

                case 3:
                    viewTitle = "SaveTransfer";
                    break;
            }

            return View(viewTitle, model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23063 })]
        public async Task<ActionResult> Save(CashTransactionModel model)
        {
            try
            {
                // Invalid input returns a failure result with the model errors and never reaches
                // the API.
                if (!ModelState.IsValid)
                {
                    return Json(new OperationResult(false, GetModelError()));
                }

                // A non-null CashTransactionCode marks an existing record to edit; a null one
                // means add. Either way, the API's response value is formatted into the success
                // message as the journal serial.
                if (model.CashTransactionCode != null)
                {
                    var response = await _apiService.EditCashTransaction(model, model.CashTransactionCode);
                    if (response.IsSucceded)
                        return Json(new OperationResult(true, string.Format(GenerlLedgerCommonRes.MsgSaveSuccessWithJournalSerial, response.Response)));
                    else
                        return ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
                }
                else
                {
                    var response = await _apiService.AddCashTransaction(model);
                    if (response.IsSucceded)
                        return Json(new OperationResult(true, string.Format(GenerlLedgerCommonRes.MsgSaveSuccessWithJournalSerial, response.Response)));
                    else
                        return ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and control falls through to the general error result
                // below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Cash Transaction Error");
            }
            return Json(new OperationResult(false, ValidationMessageRes.GeneralError));
        }

        #endregion Save

        #region Delete CashTransaction

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23062 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Success returns the standard delete message; API failures go through
                // ResponseFailedMessage, and exceptions are logged before the general error
                // result.
                var response = await _apiService.RemoveCashTransaction(id);
                if (response.IsSucceded)
                    return Json(new OperationResult(true, ValidationMessageRes.DeleteSuccess));
                else
                    return ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Journal Header Error");
            }
            return Json(new OperationResult(false, ValidationMessageRes.GeneralError));
        }

        #endregion Delete CashTransaction

        #region Other

        /// <summary>
        /// Returns the transaction type list as JSON; GET is allowed so client scripts can fetch it
        /// directly.
        /// </summary>
        public async Task<ActionResult> GetCashTransactionTypesList()
        {
            var response = await _apiService.GetCashTransactionTypesList();
            if (!response.IsSucceded)
                return ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
            else
                return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        #endregion Other
    }
}
