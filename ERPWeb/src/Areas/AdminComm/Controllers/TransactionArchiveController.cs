/*
 * Serves the archived-transactions page and the JSON data behind its Kendo grid. Index renders the
 * page with the incoming search, or a message view when the user has no authority list. The read
 * action adds server-side filters to the search and turns the grid request into a paging request.
 * It then fetches the page through the API service and returns it in the grid's result format.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.Areas.AdminComm.IServices;
using ERPWeb.Controllers;
using ERPWeb.WebModels;
using Kendo.Mvc.UI;
using Models.AdminComm;
using Models.Base.Resources;
using DALTATOArchitectureBase.Paging;
using TransactionModel = Models.AdminComm.TransactionModel;

namespace ERPWeb.Areas.AdminComm.Controllers
{
    public class TransactionArchiveController : BaseController
    {
        private readonly IApiAdminCommService _apiService;

        public TransactionArchiveController(IApiAdminCommService adminCommService)
        {
            _apiService  = adminCommService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 2100 })]
        public ActionResult Index(TransactionSearch search)
        {
            // A user with no authority list gets the shared message view instead of the search
            // page.
            if (CurrentUser.UserAuthorities == null)
            {
                WindowMessage errorMessage = new WindowMessage { Message = ValidationMessageRes.MsgUserAuthorityUndefined };
                return View("_ShowMessage", errorMessage);
            }

            return View(search);
        }

        public async Task<ActionResult> TransactionArchive_Read([DataSourceRequest] DataSourceRequest request, TransactionSearch search)
        {
            // A missing search binding is replaced so the filters below can still be set.
            if (search == null) search = new TransactionSearch();

            // These values overwrite anything the client posted, so the authority, location and
            // mode filters always come from the session user and the settings. A null location
            // becomes 0.
            search.MyAuthoritiesIdz = CurrentUser.UserAuthorities.Select(p => (int?)p.AuthorityCode);
            search.LocationCode = CurrentUser.LocationCode.GetValueOrDefault();
            search.SrchACMode = AppSettings.ACMode;

            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // A null response becomes an empty paging result, so the grid receives an empty page.
            DALTATOArchitectureBase.Paging.PagingResult<TransactionModel> pagedData = (await _apiService.GetArchivedTransactionsSearch(search)).Response ?? new PagingResult<TransactionModel>();

            return Json(ConvertPagingResultToDataSourceResult(pagedData), JsonRequestBehavior.AllowGet);
        }

    }
}
