/*
 * Serves the item card report page: an index with an authorization check, a partial listing a
 * report's parameters, and a search action that turns the posted ranges into SQL WHERE text.
 * GetItemCardReportSerch adds one condition for each bound that is supplied. It passes the filter
 * and the chosen report's name to the SerchReport partial through ViewBag. Repositories are
 * created per call from the controller's connection string and current language.
 */
using ERPWeb.Controllers;
using Models.Base;
using Models.Common;
using BLL.Common;
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Inventory.Controllers
{
    public class ItemCardReportController : BaseController
    {
        #region Index
        [Audit]
        public ActionResult Index()
        {
            // The check runs inside the action, and an unauthorized user gets the UnAuthorized
            // view instead of the page. UserCode reaches the view only after the check passes.
            if (!CheckAuthorization((int)SecurityPrivilegeIDEnum.ItemCardReport))
                return View(UnAuthorized);
            ViewBag.UserCode = CurrentUser.UserCode;
            return View();
        }

        public ActionResult GetReportParameters(int? reportCode)
        {
            // A missing reportCode becomes 0 through GetValueOrDefault and is still sent to the
            // repository.
            var parameters = new ReportsRepository(ConnectionString, CurrentLanguage).GetReportParameters(reportCode.GetValueOrDefault());
            return PartialView("_ReportSearch", parameters);
        }
        
        public ActionResult GetItemCardReportSerch(Models.ERP.INV.SerchItemCardReportModel serchItemCardReport)
        {
            var serchString = new StringBuilder();
            // "1=1" is always true, so each later condition can start with "And" whether or not an
            // earlier one was added. With no bounds set, the filter is just this line.
            serchString.AppendLine("where 1=1");
            if (serchItemCardReport.FromTransactionDate != null)
            {
                // Dates are written as quoted yyyy-MM-dd literals, so any time of day in the bound
                // is dropped.
                serchString.AppendLine("And  Inv.StoreTransactionMaster.TransactionDate >= '" + serchItemCardReport.FromTransactionDate?.ToString("yyyy-MM-dd") + "'");
            }
            if (serchItemCardReport.ToTransactionDate != null)
            {
                serchString.AppendLine("And  Inv.StoreTransactionMaster.TransactionDate <= '" + serchItemCardReport.ToTransactionDate?.ToString("yyyy-MM-dd") + "'");
            }
            if (serchItemCardReport.FromTransactionStoreCode != null)
            {
                // From and To bounds are independent and inclusive, so either one alone gives an
                // open-ended range. Codes are appended unquoted, in their default string form.
                serchString.AppendLine("And  Inv.StoreTransactionMaster.TransactionStoreCode >= " + serchItemCardReport.FromTransactionStoreCode);
            }
            if (serchItemCardReport.ToTransactionStoreCode != null)
            {
                serchString.AppendLine("And  Inv.StoreTransactionMaster.TransactionStoreCode <= " + serchItemCardReport.ToTransactionStoreCode);
            }
            if (serchItemCardReport.FromSupplierCode != null)
            {
                serchString.AppendLine($"And  Inv.StoreTransactionMaster.SupplierCode >= {serchItemCardReport.FromSupplierCode}");
            }
            if (serchItemCardReport.ToSupplierCode != null)
            {
                serchString.AppendLine($"And  Inv.StoreTransactionMaster.SupplierCode <= {serchItemCardReport.ToSupplierCode}");
            }
            if (serchItemCardReport.FromItemCode != null)
            {
                // Example: FromItemCode 5 and ToItemCode 9 add two lines after "where 1=1":
                // "ItemCode >= 5" and "ItemCode <= 9". Together they select codes 5 through 9
                // inclusive.
                serchString.AppendLine($"And  Inv.StoreTransactionDetail.ItemCode >= {serchItemCardReport.FromItemCode}");
            }
            if (serchItemCardReport.ToItemCode != null)
            {
                serchString.AppendLine($"And  Inv.StoreTransactionDetail.ItemCode <= {serchItemCardReport.ToItemCode}");
            }
            if (serchItemCardReport.FromTransactionTypeCode != null)
            {
                serchString.AppendLine($"And  Inv.TransactionType.TransactionTypeCode >= {serchItemCardReport.FromTransactionTypeCode}");
            }
            if (serchItemCardReport.ToTransactionTypeCode != null)
            {
                serchString.AppendLine($"And  Inv.TransactionType.TransactionTypeCode <= {serchItemCardReport.ToTransactionTypeCode}");
            }
            if(serchItemCardReport.FromItemGroupCode != null)
            {
                serchString.AppendLine($"And  Inv.ItemCard.ItemGroupCode >= {serchItemCardReport.FromItemGroupCode}");
            }
            if (serchItemCardReport.ToItemGroupCode != null)
            {
                serchString.AppendLine($"And  Inv.ItemCard.ItemGroupCode <= {serchItemCardReport.ToItemGroupCode}");
            }
            // A null SrchReportCode falls back to report 0. The report row is used only for its
            // ReportName.
            var report = new ReportsRepository(ConnectionString, CurrentLanguage).GetReportById(serchItemCardReport.SrchReportCode.GetValueOrDefault());
            // ViewBag.Filter holds the StringBuilder itself, not a string. Its conditions are
            // separated by the line breaks that AppendLine added.
            ViewBag.Filter = serchString;
            ViewBag.ReportName = report.ReportName;
            return PartialView("SerchReport");
        }
        #endregion
    }
}
