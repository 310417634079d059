/*
 * Shows a partial view of employee archive requests and feeds its Kendo grid with paged results
 * from IApiArchiveService, falling back to an empty page when the response is null.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Common;
using BLL.Base;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using Models.Archive;

namespace ERPWeb.Areas.Archive.Controllers
{
    public class ArcEmpRequestController : BaseController
    {
        private readonly IApiArchiveService _apiArchiveService;
        public ArcEmpRequestController(IApiArchiveService apiArchiveService)
        {
            _apiArchiveService = apiArchiveService;
        }
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9045 })]
        public ActionResult Index()
        {
            return PartialView();
        }

        public async Task<ActionResult> EmployeeRequest_Read([DataSourceRequest] DataSourceRequest request, ArcEmpRequestSearch search)
        {            
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = await _apiArchiveService.GetArcEmpRequest(search);
            var list = result.Response ?? new PagingResult<ArcEmpRequestModel>();
            return Json(ToDataSourceResultPaging(list, request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The service returns one page already, so Page is reset to 1 to stop Kendo skipping rows
        /// again; for page 2 with size 20, it would otherwise skip 20 of the 20 rows returned.
        /// Total is then replaced with the server count so the pager still spans every record.
        /// </summary>
        public DataSourceResult ToDataSourceResultPaging(PagingResult<ArcEmpRequestModel> pagingResult, DataSourceRequest request)
        {
            if (pagingResult.Items == null)
            {
                return new DataSourceResult();
            }

            var queryableData = pagingResult.Items.ToList();
            request.Page = 1;
            var result = queryableData.ToDataSourceResult(request);
            result.Total = pagingResult.Count;
            return result;
        }        
    }
}
