/*
 * Shows pending transactions for a given type and an optional authority, as a page and as a
 * report. Index and Report each check privilege 7026 and place the type and authority code in
 * ViewBag. AJAX callers get a partial view. The read action asks the API service for the whole
 * pending list, then pages, sorts and filters it in memory with Kendo's ToDataSourceResult.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Areas.AdminComm.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.AdminComm;
using DALTATO.Integration.Dto;
using TransactionModel = Models.AdminComm.TransactionModel;

namespace ERPWeb.Areas.AdminComm.Controllers
{
    public class TransactionsPendingStatisticsController : BaseController
    {
        private readonly IApiAdminCommService _apiService;
        public TransactionsPendingStatisticsController(IApiAdminCommService adminCommService)
        {
            _apiService= adminCommService;
        }

        [Audit]
        public ActionResult Index(int type, int? authorityCode)
        {
           
            // Authorization is checked inside the action, and failure renders the UnAuthorized
            // view rather than the page.
            if (!CheckAuthorization(7026))
                return View(UnAuthorized);
            // The view receives the type and authority code only through ViewBag.
            ViewBag.Type = type;
            ViewBag.AuthorityCode = authorityCode;

            return Request.IsAjaxRequest() ? PartialView() : View();
        }


        public async Task<ActionResult> TransPendingStatistics_Read([DataSourceRequest] DataSourceRequest request, int type, int? authorityCode)
        {

            // A null authority code is passed through as is, a null location becomes 0, and a null
            // response becomes an empty list.
            var tranpendingstatisticsrec = (await _apiService.GetTransactionModelsPending(authorityCode, CurrentUser.ACAuthorityCode, CurrentUser.CEOAuthorityCode, AppSettings.ACMode, type,CurrentUser.LocationCode.GetValueOrDefault())).Response ??
                                           new List<TransactionModel>();

            // The full list is loaded each time and the grid request is applied to it here.
            return Json(tranpendingstatisticsrec.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }


        public ActionResult Report(int type, int? authorityCode)
        {

            // Report applies the same privilege check and ViewBag values as Index.
            if (!CheckAuthorization(7026))
                return View(UnAuthorized);
            ViewBag.Type = type;
            ViewBag.AuthorityCode = authorityCode;

            return Request.IsAjaxRequest() ? PartialView() : View();
        }
    }
}
