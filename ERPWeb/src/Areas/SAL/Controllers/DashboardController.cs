/*
 * Serves the sales dashboard: Index prepares the page with the financial year list and a
 * preselected year, and the two POST actions return item sales figures for a chosen year as JSON.
 * Every action gets its data from the injected service interfaces. The year code chosen by Index
 * is what the page is expected to pass back as financialYearCode. A failed service call on the
 * data actions becomes a ResponseFailedMessage result instead of JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.Areas.GenerlLedger.IServices;
using ERPWeb.Areas.SAL.IServices;
using ERPWeb.Controllers;
using Models.Base;
using Models.Security;
using Models.Dashboard;
using Models.ERP.GL;
using Models.ERP.Resources.GL;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.SAL.Controllers
{
    public class DashboardController : BaseController
    {
        private readonly IApiServiceSAL _apiServiceSAL;
        private readonly IApiGenerlLedgerService _apiGenerlLedgerService;

        public DashboardController(IApiServiceSAL apiServiceSAL, IApiGenerlLedgerService apiGenerlLedgerService)
        {
            _apiServiceSAL = apiServiceSAL;
            _apiGenerlLedgerService = apiGenerlLedgerService;
        }

        // GET: SAL/Dashboard

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityPrivilegeEnum.SalesDashboard_List })]
        public async Task<ActionResult> Index()
        {
            var financialYearsRes = await _apiGenerlLedgerService.GetFinancialYearList();
            // On a failed call the view still gets an empty list, so it never receives a null year
            // collection.
            ViewBag.FinancialYears = financialYearsRes.IsSucceded ? financialYearsRes.Response : new List<FinancialYearModel>();
            // Picks the first year whose start and end dates include today. If the call failed or
            // no year matches, it falls back to a new FinancialYearModel, and GetValueOrDefault
            // turns an empty code into the type's default.
            ViewBag.SelectedFinancialYearCode = (financialYearsRes.IsSucceded
                                              ? financialYearsRes.Response.FirstOrDefault(p => p.StartingYearDate <= DateTime.Today && p.EndingYearDate >= DateTime.Today) ?? new FinancialYearModel()
                                              : new FinancialYearModel()).FinancialYearCode.GetValueOrDefault();

            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityPrivilegeEnum.SalesDashboard_List, SecurityPrivilegeEnum.SalesDashboard_View })]
        [HttpPost]
        public async Task<ActionResult> GetMaxItemsSales(int financialYearCode)
        {
            // The second argument is fixed at 10 and is not taken from the request. The JSON body
            // is whatever the service returned.
            var response = await _apiServiceSAL.GetMaxItemsSales(financialYearCode, 10);
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
            }
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityPrivilegeEnum.SalesDashboard_List, SecurityPrivilegeEnum.SalesDashboard_Print })]
        [HttpPost]
        public async Task<ActionResult> GetMinItemsSales(int financialYearCode)
        {
            // Same flow as GetMaxItemsSales, including the fixed argument of 10, but it calls the
            // service's minimum counterpart.
            var response = await _apiServiceSAL.GetMinItemsSales(financialYearCode, 10);
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
            }
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
