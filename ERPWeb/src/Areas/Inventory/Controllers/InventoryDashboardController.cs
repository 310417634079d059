/*
 * Supplies the inventory dashboard page and, by POST, store-transaction chart data for a date
 * range. GetStoreTransaction wraps the two dates in a search model and queries a repository built
 * per request from the controller's connection string and current language.
 */
using System;
using System.Web;
using System.Web.Mvc;
using BLL.Dashboard.Inventory;
using ERPWeb.Controllers;
using Models.Base;
using Models.Dashboard;
using Models.ERP.INV;

namespace ERPWeb.Areas.Inventory.Controllers
{
    public class InventoryDashboardController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        #region Store Transaction Chart
        [HttpPost]
        public ActionResult GetStoreTransaction(DateTime fromDate, DateTime toDate)
        {
            var customSearchModel = new DashboardModelSearch
                                        {
                                            FromDate = fromDate,
                                            ToDate = toDate
                                        };

            // The dates are passed through unchecked, so a fromDate later than toDate reaches the
            // repository as given.
            var result = new InventoryDashboardRepository(ConnectionString, CurrentLanguage).GetStoreTransaction(customSearchModel);
            return Json(result);
        }
        #endregion
    }
}
