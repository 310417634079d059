/*
 * Lets a user search posted cash transactions and cancel their posting through the general ledger
 * API service. Index fills the ViewBag with the three lookup lists the search form uses. The read
 * action queries transactions with posting forced on and pages the result for the grid. The POST
 * Save validates the cancellation model, sends it to the service and replies with JSON, logging
 * any exception.
 */
using BLL.Base;
using ERPWeb.Areas.GenerlLedger.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.ERP.GL;
using Models.ERP.Resources.GL;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.GenerlLedger.Controllers
{
    public class CancelFinancialTransactionPostingController : BaseController
    {
        private readonly IApiGenerlLedgerService _apiService;
        public CancelFinancialTransactionPostingController(IApiGenerlLedgerService apiGenerlLedgerService)
        {
            this._apiService = apiGenerlLedgerService;
        }

        #region Kendo

        [Audit, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23067 })]
        public async Task<ActionResult> Index()
        {

            var cashTransactionTargetTypeResult = await _apiService.GetCashTransactionTargetType();

            // A null Response is replaced by an empty list so the view always receives a list to
            // enumerate, and the two lookups below are handled the same way.
            ViewBag.CashTransactionTargetType = cashTransactionTargetTypeResult.Response ?? new List<LookupModel>();

            var cashTransactionTypeResult = await _apiService.GetCashTransactionType();

            ViewBag.CashTransactionType = cashTransactionTypeResult.Response ?? new List<LookupModel>();

            var financialBranchResult = await _apiService.GetFinancialBranchFromGenerlLedger();

            ViewBag.FinancialBranch = financialBranchResult.Response ?? new List<Models.ERP.Common.FinancialBranchModel>();

            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23067 })]
        public async Task<ActionResult> CancelFinancialTransactionPosting_Read([DataSourceRequest] DataSourceRequest request, SearchCashTransactionModel search)
        {
            // IsPosting is set to true whatever the client sent, so every search asks the service
            // for posted transactions.
            search.IsPosting = true;

            var result = await _apiService.SearchCashTransactions(search);

            if (!result.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(result.Message, result.StatusCode);
            }

            // Unlike the paged grids in the other controllers, the whole service result is
            // filtered, sorted and paged here in memory by Kendo's ToDataSourceResult, using the
            // grid request.
            return Json(result.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Save
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23073 })]
        public async Task<ActionResult> Save(CancelFinancialTransactionPostingModel model)
        {
            try
            {
                // Validation sits inside the try here, so an exception from the service call is
                // logged and ends in the general error reply below.
                if (ModelState.IsValid)
                {
                    var result = await _apiService.CancelFinancialTransactionPosting(model);
                    if (result.IsSucceded)
                        return Json(new { success = true, responseText = GenerlLedgerCommonRes.MsgFinancialTransactionUnPostingSave });
                    else
                        return ResponseFailedMessage<GenerlLedgerCommonRes>(result.Message, result.StatusCode);
                }
                else
                {
                    return Json(new { success = false, responseText = GetModelError() });
                }
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Cancel Financial Transactions Posting Error");
            }

            return Json(new { success = false, responseText = ValidationMessageRes.GeneralError });
        }
        #endregion
    }
}
