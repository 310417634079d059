/*
 * Serves the budget dashboard: an Index page, two POST actions that return comparison data by item
 * and by month as JSON, two actions that open a shared details partial, and a Kendo grid read
 * action for that partial. Each data action turns its inputs into a name/value dictionary and
 * forwards it to the injected budget API service. A failed call goes back through
 * ResponseFailedMessage, while a successful response is serialized as it is. The details partial
 * gets its keys through ViewBag, and its grid then calls GetBudgetCompareDetails_Read, which picks
 * the by-item or by-month details API by whether an item code was given.
 */
#region Using
using BLL.Base;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Budget;
using Models.Budget.Resources;
using Models.BasicData;
using Models.Logging;
using Models.Personal;
using Models.Base.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Transactions;
using System.Web;
using System.Web.Mvc;
using DALTATO.Integration.Dto;
using Microsoft.AspNet.SignalR.Infrastructure;
using Models.Dashboard.Budget;
using DALTATO.Integration.Interface;
using BLL.Dashboard.Budget;
#endregion
namespace ERPWeb.Areas.Budget.Controllers
{
    public class DashBoardController : BaseController
    {
        #region Constructors
        /// <summary>
        /// Set once by the constructor and used by each data action; every budget query in this
        /// controller goes through it.
        /// </summary>
        private readonly IApiBudgetService _apiBudgetService;

        public DashBoardController(
            IApiBudgetService apiBudgetService)
        {
            _apiBudgetService = apiBudgetService;
        }
        #endregion Constructors

        #region Methods
        
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 12035 })]
        public async Task<ActionResult> GetBudgetCompareByItem(SearchBudgetDashBoard model)
        {
            // When the model reports its by-item criteria as invalid, an empty list is returned
            // without calling the API, so the chart receives a well-formed empty array rather than
            // an error.
            if (!model.IsSearchCriteriaByItemValid)
            {
                return Json(new List<BudgetDashboardModel>());
            }
            // Multi-valued criteria travel as comma-joined strings; for example salary types A and
            // B become "A,B" and months 1, 2 and 3 become "1,2,3".
            Dictionary<string, object> parameters = new Dictionary<string, object>
            {
                { "budgetHeadCode", model.SearchBudgetHeadCodeByItem },
                { "budgetItemCode", model.SearchBudgetItemCodeByItem },
                { "year", model.SearchCostYearByItem },
                { "compareSalaryType", string.Join(",", model.SearchSalaryTypeForCompareByItem) },
                { "months", string.Join(",", model.SearchCostMonthByItem) ?? "" }
            };

            var result = await _apiBudgetService.GetBudgetDashboardGetBudgetCompareByItem(parameters);
            if (!result.IsSucceded)
                return ResponseFailedMessage<BudgetActualCostRes>(result.Message, result.StatusCode);

            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 12036 })]
        public async Task<ActionResult> GetBudgetCompareByMonth(SearchBudgetDashBoard model)
        {
            // Same guard as the by-item action, but checked against the by-month criteria.
            if (!model.IsSearchCriteriaByMonthValid)
            {
                return Json(new List<BudgetDashboardModel>());
            }
            // Unlike the by-item request, here the item codes are the joined list while month and
            // salary type are single values, and the current UI language is sent as its integer
            // value.
            Dictionary<string, object> parameters = new Dictionary<string, object>
            {
                { "budgetHeadCode", model.SearchBudgetHeadCodeByMonth },
                { "budgetItemCodes", string.Join(",", model.SearchBudgetItemCodeByMonth) },
                { "year", model.SearchCostYearByMonth },
                { "month", model.SearchCostMonthByMonth },
                { "compareSalaryType", model.SearchSalaryTypeForCompareByMonth },
                { "languageId", (int)CurrentLanguage }
            };

            var result = await _apiBudgetService.GetBudgetDashboardGetBudgetCompareByMonth(parameters);
            if (!result.IsSucceded)
                return ResponseFailedMessage<BudgetActualCostRes>(result.Message, result.StatusCode);

            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Passes the clicked cell's keys to the partial as strings through ViewBag; unlike the
        /// by-month variant, no item code is set here.
        /// </summary>
        public ActionResult GetBudgetCompareByItemDetails(int budgetHeadCode, int year, int month, string field)
        {
            ViewBag.BudgetHeadCode = budgetHeadCode.ToString();
            ViewBag.Year = year.ToString();
            ViewBag.Month = month.ToString();
            ViewBag.Field = field;
            return PartialView("_BudgetCompareDetails");
        }

        public ActionResult GetBudgetCompareByMonthDetails(int budgetHeadCode, int budgetItemCode, string field)
        {
            ViewBag.BudgetHeadCode = budgetHeadCode.ToString();
            ViewBag.BudgetItemCode = budgetItemCode.ToString();
            ViewBag.Field = field;
            return PartialView("_BudgetCompareDetails");
        }

        /// <summary>
        /// A budgetItemCode of 0 selects the by-item details (head, year and month); any other
        /// value selects the by-month details (head and item), and year and month are then not
        /// sent. For example head 4 with item 0 and month 6 calls the by-item API, while head 4
        /// with item 9 calls the by-month API. ToDataSourceResult applies the grid's paging,
        /// sorting and filtering to the list the API returns.
        /// </summary>
        public async Task<ActionResult> GetBudgetCompareDetails_Read([DataSourceRequest] DataSourceRequest request, 
            int budgetHeadCode, int budgetItemCode, int year, int month)
        {
            if (budgetItemCode == 0)
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>(){
                { "budgetHeadCode", budgetHeadCode },
                { "year", year },
                { "month", month },
                { "languageId", (int)CurrentLanguage }
            };

                var result = await _apiBudgetService.GetBudgetDashboardGetBudgetCompareByItemDetails(parameters);
                if (!result.IsSucceded)
                    return ResponseFailedMessage<BudgetActualCostRes>(result.Message, result.StatusCode);

                return Json(result.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }
            else
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>(){
                { "budgetHeadCode", budgetHeadCode },
                { "budgetItemCode", budgetItemCode },
                { "languageId", (int)CurrentLanguage }
            };

                var result = await _apiBudgetService.GetBudgetDashboardGetBudgetCompareByMonthDetails(parameters);
                if (!result.IsSucceded)
                    return ResponseFailedMessage<BudgetActualCostRes>(result.Message, result.StatusCode);

                return Json(result.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }
        }

        #endregion Methods
    }
}
