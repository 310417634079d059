/*
 * Drives the opening balance screens of the general ledger: a searchable Kendo grid, an add/edit
 * form with its detail lines, a details page, deletion, and posting or unposting of opening
 * balances as a whole. Each action wraps the injected ledger API service: it builds or decodes the
 * input, makes one or more service calls, and maps each WebApiResponse to a view, a Kendo result
 * or a BoolStringRes JSON reply. Record ids reach the Save and Details pages encrypted and are
 * decoded with GetDecryptedParam, where 0 is treated as "no record". The last two actions return
 * lookup lists of account category data and cost centers as JSON.
 */
using ERPWeb.Areas.GenerlLedger.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.ERP.Common;
using Models.ERP.GL;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using BLL.Logging;
using Models.ERP.Resources.GL;
using Models.Base.Resources;

namespace ERPWeb.Areas.GenerlLedger.Controllers
{
    public class OpeningBalanceController : BaseController
    {
        private readonly IApiGenerlLedgerService _apiService;
        public OpeningBalanceController(IApiGenerlLedgerService apiGenerlLedgerService)
        {
            _apiService = apiGenerlLedgerService;
        }
        #region Index
        [Audit, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23200 })]
        public async Task<ActionResult> Index()
        {
            var accountsCharts = await _apiService.GetAccountsChartNotMain();
            // Each list defaults to empty when the service returns no data, so the view can
            // enumerate it without a null check.
            ViewBag.AccountsCharts = accountsCharts.Response ?? new List<AccountsChartModel>();

            var financialBranch = await _apiService.GetFinancialBranchFromGenerlLedger();
            ViewBag.FinancialBranch = financialBranch.Response ?? new List<FinancialBranchModel>();

            var result = await _apiService.GetIsOpeningBalancesHasJournalEntries();
            // A failed check counts as true, so the view sees the state as having journal entries:
            // a failed call gives true, a successful call returning false gives false.
            ViewBag.IsOpeningBalancesHasJournalEntries = !result.IsSucceded || result.Response;

            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23200 })]
        public async Task<ActionResult> OpeningBalance_Read([DataSourceRequest] DataSourceRequest request, SearchOpeningBalanceModel searchOpeningBalance)
        {
            // The Kendo grid request is converted into the service's paging request and carried
            // inside the search model.
            searchOpeningBalance.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var resultOpeningBalance = await _apiService.SearchOpeningBalancesPaged(searchOpeningBalance);
            // A failed search is returned as an error response with the service's status code
            // rather than as grid data.
            if (!resultOpeningBalance.IsSucceded)
                return ResponseFailedMessage<GenerlLedgerCommonRes>(resultOpeningBalance.Message, resultOpeningBalance.StatusCode);

            return Json(ConvertPagingResultToDataSourceResult(resultOpeningBalance.Response), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Save
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23201, 23202 })]
        public async Task<ActionResult> Save(string strId)
        {
            // 0 stands for "no record": it stays 0 when strId is empty, and a decrypted 0 is
            // treated the same way.
            int? id = 0;
            if (!String.IsNullOrEmpty(strId))
            {
                id = GetDecryptedParam(strId);
            }
            // The client's local date, derived from UTC, becomes the default date of a new opening
            // balance.
            DateTime currentDate = GetClientDateTime(DateTime.UtcNow);
            // 0 becomes null, which selects the add branch below.
            id = id == 0 ? null : id;
            OpeningBalanceModel model;
            if (id != null)
            {
                // Edit path: the existing record is loaded, and a failed load ends the request
                // with an error response.
                var openningBalanceResult = await _apiService.GetOpeningBalance(id);
                if (!openningBalanceResult.IsSucceded)
                {
                    return ResponseFailedMessage<GenerlLedgerCommonRes>(openningBalanceResult.Message, openningBalanceResult.StatusCode);
                }
                model = openningBalanceResult.Response;
            }
            else
            {
                model = new OpeningBalanceModel();
                model.OpeningBalanceDate = currentDate;

                // The financial year containing the client's current date is looked up; if that
                // fails the model keeps its default FinancialYear instead of failing the page.
                WebApiResponse<FinancialYearModel> FinancialYearResult = await _apiService.getFinancialYearByDate(currentDate);
                if (FinancialYearResult.IsSucceded) {
                    model.FinancialYear = FinancialYearResult.Response;
                }
            }
            return View(model);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23201, 23202 })]
        public async Task<ActionResult> GetOpeningBalancesDetails(int openingBalanceCode)
        {
             // Reloads the whole opening balance but returns only its detail lines.
             var openningBalanceResult = await _apiService.GetOpeningBalance(openingBalanceCode);
            if (!openningBalanceResult.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(openningBalanceResult.Message, openningBalanceResult.StatusCode);
            }
            OpeningBalanceModel model = openningBalanceResult.Response;
            // Each detail line is projected to just the listed fields, and the result is sent as a
            // JSON array.
            return Json(model.OpeningBalancesDetails.Select(p =>  (new { p.OpeningBalancesDetailCode,p.OpeningBalanceCode, p.AccountsChartCategoryDataCode,p.CostCenterChartCode, p.DescriptionAr, p.DescriptionEn, p.Debit, p.Credit  })).ToArray(), JsonRequestBehavior.AllowGet);
        }


        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23204 })]
        public async Task<ActionResult> Save(OpeningBalanceModel model)
        {
            try
            {
                // Validation errors are returned as one message from GetModelError before any
                // service call is made.
                if (!ModelState.IsValid)
                {
                    return Json(new BoolStringRes(false, GetModelError()));
                }
                // A non-null OpeningBalanceCode means an existing record to edit; null means a new
                // one is added.
                if (model.OpeningBalanceCode != null)
                {
                    var resultEdit = await _apiService.EditOpeningBalance(model, model.OpeningBalanceCode);
                    // update تعديل 
                   return resultEdit.IsSucceded ?
                        Json(new BoolStringRes(true, String.Format(GenerlLedgerCommonRes.MsgSaveSuccessWithJournalSerial,resultEdit.Response))) :
                        ResponseFailedMessage<GenerlLedgerCommonRes>(resultEdit.Message, resultEdit.StatusCode);
                }
                // Add
                var resultAdd = await _apiService.AddOpeningBalance(model);
                // On success the service's response value is inserted by String.Format into the
                // localized MsgSaveSuccessWithJournalSerial text, as in the edit branch above.
                return resultAdd.IsSucceded ?
                    Json(new BoolStringRes(true, String.Format(GenerlLedgerCommonRes.MsgSaveSuccessWithJournalSerial, resultAdd.Response))) :
                    ResponseFailedMessage<GenerlLedgerCommonRes>(resultAdd.Message, resultAdd.StatusCode);
            }
            catch (Exception ex)
            {
                // The exception is logged and control falls through to the general error reply
                // below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Opening Balance  Error");
            }
              return Json(new BoolStringRes(false, ValidationMessageRes.GeneralError));
        }
        #endregion

        #region Delete
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23203 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var resultDelete = await _apiService.RemoveOpeningBalance(id);
                // A failed delete returns the service message with its status code through
                // ResponseFailedMessage.
                return resultDelete.IsSucceded ?
                     Json(new BoolStringRes(true, ValidationMessageRes.DeleteSuccess)) :
                     ResponseFailedMessage<GenerlLedgerCommonRes>(resultDelete.Message, resultDelete.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Delete Opening Balance Error");
            }
            return Json(new BoolStringRes(false, ValidationMessageRes.GeneralError));
        }
        #endregion

        #region Details
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23200 })]
        public async Task<ActionResult> Details(string strId)
        {
            OpeningBalanceModel model;

            // The id is decoded as in the GET Save, with 0 meaning no record.
            int? id = 0;
            if (!String.IsNullOrEmpty(strId))
            {
                id = GetDecryptedParam(strId);
            }
            DateTime currentDate = GetClientDateTime(DateTime.UtcNow);

            // Unlike Save there is no add branch: the service is asked even when id is null, and
            // its failure becomes an error response.
            id = id == 0 ? null : id;
            {
                var openningBalanceResult = await _apiService.GetOpeningBalance(id);
                if (!openningBalanceResult.IsSucceded)
                {
                    return ResponseFailedMessage<GenerlLedgerCommonRes>(openningBalanceResult.Message, openningBalanceResult.StatusCode);
                }
                model = openningBalanceResult.Response;
            }
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23205 })]
        public async Task<ActionResult> OpeningBalancesPosting()
        {
            try
            {
                if (!ModelState.IsValid)
                {
                    return Json(new BoolStringRes(false, GetModelError()));
                }
                // Posting covers the opening balances as a whole, so no record id is sent.
                var resultEdit = await _apiService.OpeningBalancesPosting();
                return resultEdit.IsSucceded ?
                     Json(new BoolStringRes(true, GenerlLedgerCommonRes.MsgOpeningBalancesPostingSave)) :
                     ResponseFailedMessage<GenerlLedgerCommonRes>(resultEdit.Message, resultEdit.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save JOpening Balances Posting Error");
            }
            return Json(new BoolStringRes(false, ValidationMessageRes.GeneralError));
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23206 })]
        public async Task<ActionResult> OpeningBalancesUnposting()
        {
            try
            {
                if (!ModelState.IsValid)
                {
                    return Json(new BoolStringRes(false, GetModelError()));
                }
                // Unposting works in the same way; success shows MsgOpeningBalancesUnPostingSave.
                var resultEdit = await _apiService.OpeningBalancesUnposting();
                return resultEdit.IsSucceded ?
                     Json(new BoolStringRes(true, GenerlLedgerCommonRes.MsgOpeningBalancesUnPostingSave)) :
                     ResponseFailedMessage<GenerlLedgerCommonRes>(resultEdit.Message, resultEdit.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Opening Balances Unposting Error");
            }
            return Json(new BoolStringRes(false, ValidationMessageRes.GeneralError));
        }
        #endregion


        #region Get Category Data


        public async Task<ActionResult> GetCategoryData(int accountsChartCode)
        {
            var lookupList = new List<LookupModel>();
            var lookupResult = await _apiService.GetCategoryDataByAccountsChartCode(accountsChartCode);
          // A failed lookup yields an empty JSON array, so the client receives [] rather than an
          // error.
          return Json(lookupResult.IsSucceded ? lookupResult.Response.ToArray() : Array.Empty<LookupModel>(), JsonRequestBehavior.AllowGet);
        }
        #endregion
        #region GetCostCenterChart
        public async Task<ActionResult> GetCostCenter()
        {
            List<LookupModel> lookupList = new List<LookupModel>();
            var bashicResult = await _apiService.GetCostCenterChartsNotMain();
            if (bashicResult.IsSucceded) {
                // Each cost center becomes a lookup pair: a null code becomes 0, and the name
                // follows the UI direction, Arabic_Name when right-to-left and Name otherwise.
                lookupList = bashicResult.Response.Select(x => new LookupModel()
                {
                    LookupCode = x.CostCenterChartCode.GetValueOrDefault(),
                    LookupName = Helper.CommonHelper.IsRtl ? x.Arabic_Name : x.Name
                }).ToList();
            }

            // If the service call failed, the initial empty list is returned as [].
            return Json(lookupList.ToArray(), JsonRequestBehavior.AllowGet);
        }
        #endregion

    }
}
