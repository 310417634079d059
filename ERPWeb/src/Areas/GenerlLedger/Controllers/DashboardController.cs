/*
 * Serves the general ledger dashboard. Index loads the financial year list and picks the year that
 * covers today. Each of the four POST actions then returns chart data as JSON for a chosen
 * financial year code. Every data action calls the injected ledger service once. It either returns
 * the service's Response as JSON or passes its Message and StatusCode to ResponseFailedMessage.
 */
using BLL.Base;
using ERPWeb.Areas.GenerlLedger.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.ERP.GL;
using Models.ERP.Resources.GL;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration.Dto;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.GenerlLedger.Controllers
{
    /// <summary>
    /// General Ledge Dashboard controller for generating charts of banks totals, expenses, etc.
    /// </summary>
    public class DashboardController : BaseController
    {
        #region Fields

        /// <summary>
        /// Injected service through which all dashboard data is fetched; it is set once in the
        /// constructor.
        /// </summary>
        private readonly IApiGenerlLedgerService _apiGenerlLedgerService;

        #endregion Fields

        #region Constructors

        public DashboardController
            (IApiGenerlLedgerService apiGenerlLedgerService)
        {
            _apiGenerlLedgerService = apiGenerlLedgerService;
        }

        #endregion Constructors

        #region General Ledger Dashboard Screen

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23229 })]
        public async Task<ActionResult> Index()
        {
            var listResult = await _apiGenerlLedgerService.GetFinancialYearList();

            // A failed call gives the view an empty list instead of a missing value, so the view
            // always receives a list.
            ViewBag.FinancialYears = listResult.IsSucceded ? listResult.Response : new List<FinancialYearModel>();
            // Picks the year whose start and end dates enclose today; for example, a year running
            // from 1 January to 31 December holds any day in between. If the call failed or no
            // year matches, an empty FinancialYearModel is used, and its null code becomes 0
            // through GetValueOrDefault.
            ViewBag.SelectedFinancialYearCode = (listResult.IsSucceded ? (listResult.Response.FirstOrDefault(p => p.StartingYearDate <= DateTime.Today && p.EndingYearDate >= DateTime.Today) ?? new FinancialYearModel()) : new FinancialYearModel()).FinancialYearCode.GetValueOrDefault();

            return View();
        }

        #endregion General Ledger Dashboard Screen

        #region Data Source

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23229, 23230 })]
        public async Task<ActionResult> GetBanksTotals(int financialYearCode)
        {
            var model = await _apiGenerlLedgerService.GetBanksTotals(financialYearCode);
            // Failure is reported with the service's own message and status code under the ledger
            // resource type; success sends the raw response as JSON.
            return model.IsSucceded == false
                ? ResponseFailedMessage<GenerlLedgerCommonRes>(model.Message, model.StatusCode)
                : Json(model.Response, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23229, 23231 })]
        public async Task<ActionResult> GetExpensesCategoryTotals(int financialYearCode)
        {
            var model = await _apiGenerlLedgerService.GetExpensesCategoryTotals(financialYearCode);
            return model.IsSucceded == false
                ? ResponseFailedMessage<GenerlLedgerCommonRes>(model.Message, model.StatusCode)
                : Json(model.Response, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23229, 23232 })]
        public async Task<ActionResult> GetTopCustomersIndebtedness(int financialYearCode)
        {
            // The fixed 10 limits the list to the top ten customers; the supplier action passes
            // the same limit.
            var model = await _apiGenerlLedgerService.GetTopCustomersIndebtedness(financialYearCode, 10);
            return model.IsSucceded == false
                ? ResponseFailedMessage<GenerlLedgerCommonRes>(model.Message, model.StatusCode)
                : Json(model.Response, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23229, 23233 })]
        public async Task<ActionResult> GetTopSuppliersCreditBalances(int financialYearCode)
        {
            var model = await _apiGenerlLedgerService.GetTopSuppliersCreditBalances(financialYearCode, 10);
            return model.IsSucceded == false
                ? ResponseFailedMessage<GenerlLedgerCommonRes>(model.Message, model.StatusCode)
                : Json(model.Response, JsonRequestBehavior.AllowGet);
        }

        #endregion Data Source
    }
}
