/*
 * Backs a dashboard drill-down of store transactions. Index renders a partial view for AJAX
 * requests and a full view otherwise. GetStoreTransaction_Read queries the dashboard repository
 * with the search filters and lets Kendo page the rows in memory. Excel_Export_Save sends an
 * export built on the client back as a file.
 */
using BLL.Dashboard.Inventory;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Dashboard;
using System;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Inventory.Controllers
{
    public class StoreTransactiondDetalisController : ERPWeb.Controllers.BaseController
    {
        [Audit]
        public ActionResult Index(DashboardModelSearch model)
        {
            ViewBag.RequestTypeId = model.RequestTypeId;
            if (Request.IsAjaxRequest())
            {
                
                return PartialView(model);
            }
            else
            {
                

                return View(model);
            }
        }

        public ActionResult GetStoreTransaction_Read([DataSourceRequest] DataSourceRequest request, DashboardModelSearch search)
        {
            var Result = new InventoryDashboardRepository(ConnectionString, CurrentLanguage).GetStoreTransactionDitalis(search);
            return Json(Result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }


        [HttpPost]
        public ActionResult Excel_Export_Save(string contentType, string base64, string fileName)
        {
            // Invalid base64 input makes FromBase64String throw a FormatException.
            var fileContents = Convert.FromBase64String(base64);

            Response.AppendHeader("X-Content-Type-Options", "nosniff");
            // Without a file name, the response is still marked as an attachment, and nosniff
            // stops browsers from guessing a type other than contentType.
            if (string.IsNullOrEmpty(fileName))
            {
                Response.AppendHeader("Content-Disposition", "attachment");
            }

            return File(fileContents, contentType, fileName);
        }

    }
}
