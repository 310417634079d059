/*
 * Backs the financial transaction posting screen, which works through the injected general ledger
 * API service rather than a local repository. Index fills the view's lookup lists from three API
 * calls and sets a default posting date. The read action searches cash transactions through the
 * API and lets Kendo page the returned list. Save sends the posting request and turns the API
 * outcome into the JSON the client expects.
 */
using ERPWeb.Areas.GenerlLedger.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.ERP.GL;
using Models.ERP.Resources.GL;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Http.Headers;
using System.Web.Mvc;
using Models.Common.Resources;
using Models.ERP.Common;
using Models.WorkFlow;
using Models.Base;
using BLL.Base;
using System.Net.Http;

namespace ERPWeb.Areas.GenerlLedger.Controllers
{
    public class FinancialTransactionPostingController : BaseController
    {
        private readonly IApiGenerlLedgerService _apiService;
        /// <summary>
        /// The service is supplied through the constructor, so the controller relies on the
        /// dependency resolver to build it.
        /// </summary>
        public FinancialTransactionPostingController(IApiGenerlLedgerService apiGenerlLedgerService)
        {
            _apiService = apiGenerlLedgerService;
        }

        [Models.Common.Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { SecurityPrivileges.FinancialTransactionPosting })]
        public async Task<ActionResult> Index()
        {
            // The three lookups are awaited one after another. A null Response is replaced by an
            // empty list, so the view always gets a list even when the API returns no data.
            var cashTransactionTargetType = await _apiService.GetCashTransactionTargetType();
            ViewBag.CashTransactionTargetType = cashTransactionTargetType.Response ?? new List<Models.Base.LookupModel>();

            var cashTransactionType = await _apiService.GetCashTransactionType();
            ViewBag.CashTransactionType = cashTransactionType.Response ?? new List<Models.Base.LookupModel>();


            var financialBranch = await _apiService.GetFinancialBranchFromGenerlLedger();
            ViewBag.FinancialBranch = financialBranch.Response ?? new List<FinancialBranchModel>();


            FinancialTransactionPostingModel model = new FinancialTransactionPostingModel();
            // The default posting date is the current UTC time converted by GetClientDateTime, so
            // it matches the client's clock rather than the server's.
            DateTime date = GetClientDateTime(DateTime.UtcNow);
            model.PostingDate = date;
            return View(model);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { SecurityPrivileges.FinancialTransactionPosting })]
        public async Task<ActionResult> FinancialTransactionPosting_Read([DataSourceRequest] DataSourceRequest request, SearchCashTransactionModel search)
        {
            var apiResponseResult = await _apiService.SearchCashTransactions(search);
            // A failed API call is passed to ResponseFailedMessage with the API's message and
            // status code, using the general ledger resources for the text.
            if (!apiResponseResult.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(apiResponseResult.Message, apiResponseResult.StatusCode);
            }
            // ToDataSourceResult applies the grid's paging, sorting and filtering in memory to the
            // full list the API returned.
            var result = apiResponseResult.Response.ToDataSourceResult(request);
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { SecurityPrivileges.FinancialTransactionPostingSave })]
        public async Task<ActionResult> Save(FinancialTransactionPostingModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, Message = GetModelError() });
            }
            try
            {
                // Only IsSucceded decides the outcome. An exception thrown during the call is
                // logged in the catch, and the generic error message is returned.
                var apiResponseResult = await _apiService.FinancialTransactionPosting(model);
                if (apiResponseResult.IsSucceded)
                {
                    return Json(new { success = true, Message = GenerlLedgerCommonRes.MsgFinancialTransactionPostingSave });
                }
                else
                {
                    return ResponseFailedMessage<GenerlLedgerCommonRes>(apiResponseResult.Message, apiResponseResult.StatusCode);
                }
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Financial Transactions Posting Error", false);

            }
            return Json(new { success = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }


    }
}
