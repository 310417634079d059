/*
 * Serves country records from the workflow API, both as a paged grid search and as a full list for
 * lookups.
 */
using ERPWeb.Areas.WorkFlow;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Controllers
{
    public class ClientCountryController : BaseController
    {
        private readonly IApiWorkFlowService _apiService;
        // GET: ClientCountry
        public ClientCountryController(IApiWorkFlowService apiService)
        {
            _apiService = apiService;
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.ClientCountryLogin })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }
        public async Task<ActionResult> ClientCountry_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            // The grid request is converted to the API's paging request so paging happens in the
            // API, and the paged result is converted back for the grid.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = (await _apiService.GetClientCountrySearch(searchModel)).Response;
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The browser may reuse this list for 60 seconds without calling the server again.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetClientCountryList()
        {
            var result = await _apiService.GetAllListClientCountry();
            var list = result.Response ?? new List<ClientCountryModel>();
            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
