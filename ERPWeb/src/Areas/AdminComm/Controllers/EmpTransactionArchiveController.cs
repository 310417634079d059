/*
 * Serves the employee transaction archive. Index returns the page, EmpTransactionArchive_Read
 * feeds its grid through the API search, and Details loads one transaction by id. The grid search
 * is scoped to the current user's code and location. Null API results are replaced with empty
 * objects before they reach the client.
 */
using System;
using System.Web;
using System.Threading.Tasks;
using System.Web.Mvc;

using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;

using ERPWeb.WebModels;
using ERPWeb.Controllers;
using ERPWeb.Helper;

using Models.Base;
using BLL.Base;
using Common.Logging;
using DALTATO.Integration.Dto;
using ERPWeb.Areas.AdminComm.IServices;
using Models.AdminComm;

namespace ERPWeb.Areas.AdminComm.Controllers
{
    public class EmpTransactionArchiveController : BaseController
    {
        private readonly IApiAdminCommService _apiService;

        public EmpTransactionArchiveController(IApiAdminCommService adminCommService) {
            _apiService = adminCommService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommPrivileges.EmpTransactionArchive })]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> EmpTransactionArchive_Read([DataSourceRequest] DataSourceRequest request, EmpTransactionSearch search)
        {
            // A null search is replaced with an empty one, so the user scope and paging below can
            // still be set.
            if (search == null)
                search = new EmpTransactionSearch();

            // User code and location always come from the current user and overwrite whatever the
            // request sent for them.
            search.SrchUserCode = CurrentUser.UserCode;
            search.SrchLocationCode = CurrentUser.LocationCode;
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var response = (await _apiService.GetEmpTransactionArchiveSearch(search)).Response;

            // An empty paging result stands in for a null response, so the grid gets an empty set.
            if (response == null)
                response = new DALTATOArchitectureBase.Paging.PagingResult<EmpTransactionModel>();

            return Json(this.ConvertPagingResultToDataSourceResult<EmpTransactionModel>(response), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommPrivileges.EmpTransactionArchive })]
        public async Task<ActionResult> Details(int id)
        {
            var model = (await _apiService.GetEmpTransactionDetails(id, false)).Response;
            // A null response becomes an empty model, so the view renders with blank fields rather
            // than failing.
            if (model == null)
                model = new EmpTransactionModel();

            // Ajax requests get the partial view; other requests get the full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

    }
}
