/*
 * Lists requests whose signatures were auto-approved, in a grid paged by the API. The read action
 * turns the Kendo grid request into the API paging request. ToDataSourceResultPaging then turns
 * the returned page back into a grid result carrying the server's total count.
 */
#region Invoke

using BLL.Logging;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using DALTATO.Integration.Dto;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;


#endregion
namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class RequestSigAutoApprovedController : WorkFlowBaseController
    {
        private readonly IApiWorkFlowService _apiService;

        public RequestSigAutoApprovedController(IApiWorkFlowService workFlowService)
        {
            _apiService = workFlowService;
        }

        #region Actions

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15605 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15605 })]
        public async Task<ActionResult> RequestSigAutoApproved_Read([DataSourceRequest] DataSourceRequest request, EmpRequestSearch search, bool? isSearch)
        {
            // A new search restarts at page one before the paging request is built.
            if (isSearch == true)
                request.Page = 1;

            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // A null reply is replaced by an empty paging result, which ToDataSourceResultPaging
            // turns into an empty grid answer.
            var result = (await _apiService.GetRequestSigAutoApproved(search)).Response ?? new DALTATOArchitectureBase.Paging.PagingResult<RequestSigAutoApprovedModel>();
            return Json(ToDataSourceResultPaging(result, request), JsonRequestBehavior.AllowGet);
        }

        public Kendo.Mvc.UI.DataSourceResult ToDataSourceResultPaging(DALTATOArchitectureBase.Paging.PagingResult<RequestSigAutoApprovedModel> pagingResult, DataSourceRequest request)
        {

            if (pagingResult.Items == null)
            {
                return new DataSourceResult();
            }

            var _result = pagingResult.Items.ToList();
            // The items are already one server page, so Kendo must read them from page one. For
            // page 3 with 10 rows, keeping Page at 3 would skip 20 of the 10 rows and show
            // nothing. Total is then set from the server count so the pager still shows every
            // page.
            request.Page = 1;
            var dataRes = _result.ToDataSourceResult(request);
            dataRes.Total = pagingResult.Count;
            return dataRes;
        }




        #endregion
    }

}
