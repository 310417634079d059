/*
 * MVC controller where users sign, that is approve or refuse, new employees requests. Index reads
 * the request type's mandatory-comment settings into ViewBag. The grid read gets one server-paged
 * page for the current user and wraps it for Kendo without paging it again. The Save GET builds a
 * signature form from the request details, the stored signature, the track and the request type.
 * The Save POST signs a batch row by row and reports one combined outcome.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class NewEmployeesRequestSignatureController : WorkFlowBaseController
    {
        private const RequestType RequestTypeEnum = RequestType.NewEmployeesRequest;
        private const int RequestTypeInt = (int)RequestType.NewEmployeesRequest;
        private readonly IApiWorkFlowService _apiWorkFlowService;
        public NewEmployeesRequestSignatureController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }
        // GET: WorkFlow/NewEmployeeRequestSignature
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3236 })]
        public async Task<ActionResult> Index()
        {
            var result = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            // Only a null result goes to the failure view; the Response inside is read directly.
            if (result is null)
                return View(ApiResponseFailure);

            var requestType = result.Response;
            // These flags tell the view whether a comment is required when approving or refusing.
            ViewBag.SignatureApprovedComentMandatory = requestType.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;

            return View();
        }


        #region Data
        public async Task<ActionResult> NewEmployeesRequestSignature_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // Signatures are always searched for the current user, whatever user id the client
            // sent.
            searchModel.SrchUserId = CurrentUser.UserCode;
            var result = (await _apiWorkFlowService.GetNewEmployeesRequestSignaturesByUser(searchModel)).Response ?? new PagingResult<NewEmployeesRequestSignatureGridModel>();

            return Json(ToDataSourceResultPaging(result, request), JsonRequestBehavior.AllowGet);
        }
        public DataSourceResult ToDataSourceResultPaging(PagingResult<NewEmployeesRequestSignatureGridModel> pagingResult, DataSourceRequest request)
        {
            // A result with no items becomes an empty DataSourceResult with a total of 0.
            if (pagingResult.Items == null)
                return new DataSourceResult();

            var items = pagingResult.Items.ToList();

            // The API has already returned only the requested page. With a page size of 10, page 3
            // comes back as 10 items; left at Page 3, Kendo would skip 20 of those 10 and show
            // nothing.
            request.Page = 1; // it's set to paging directly in the api we don't need it anymore here 

            var result = items.ToDataSourceResult(request);
            // Total is taken from the API's full count, not the page size, so the grid pager shows
            // every page.
            result.Total = pagingResult.Count;
            return result;
        }
        #endregion

        #region Save Signature

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3238, 3237 })]
        public async Task<ActionResult> Save(int id, int requestId)
        {
            // The form model carries both ids. Its step number and budget-overload flag are copied
            // from the stored signature below.
            var model = new NewEmployeesRequestSignatureModel()
            {
                NewEmployeesRequestSignatureCode = id,
                NewEmployeesRequestCode = requestId
            };

            var result = await _apiWorkFlowService.GetNewEmployeesRequestDetails(model.NewEmployeesRequestCode);
            var request = result.Response;
            ViewBag.RequestModel = request;


            var responseSig = await _apiWorkFlowService.GetNewEmployeesRequestsSignaturesById(id);
            var signature = responseSig.Response;
            model.StepNumber = signature.StepNumber;
            model.IsOverloadBudget = signature.IsOverloadBudget;

            var track = request.TrackCodeNavigation;


            // The track's ordered flag goes to the view together with the two mandatory-comment
            // flags.
            ViewBag.TrackIsOrdered = track.IsOrdered;
            var reqType = (await _apiWorkFlowService.GetRequestType(RequestTypeInt)).Response;
            ViewBag.SignatureRefusedComentMandatory = reqType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = reqType.SignatureApprovedCommentMandatory;


            // AJAX callers get the partial view; direct navigation gets the full view.
            return (Request.IsAjaxRequest()) ? (ActionResult)PartialView(model) : View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3238 })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<NewEmployeesRequestSignatureModel>))]
        public async Task<ActionResult> Save(List<NewEmployeesRequestSignatureModel> lstRequestSignatureModel)
        {
            var anyException = false;
            var anySuccess = false;
            var message = string.Empty;


            //  Get track 
            var result = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            var request = result.Response;

            // If any row is still pending, the whole batch is rejected before anything is saved.
            var any = lstRequestSignatureModel.Any(p => p.Approved == (int)SignatureState.Pending);

            if (any) { return Json(new { success = false, Msg = ValidationMessageRes.SelectAnotherOption }); }

            foreach (var signature in lstRequestSignatureModel)
            {
                try
                {
                    // Each row gets its own client-local timestamp, time string, Hijri date and
                    // signer, and Turn is fixed at 1.
                    var currentDate = GetClientDateTime(DateTime.UtcNow);
                    signature.SignatureDate = currentDate;
                    signature.SignatureTime = currentDate.ToString("HH:mm:ss");
                    signature.SignatureDateHijri = currentDate.ConvertDateToHijri();
                    signature.UserCode = CurrentUser.UserCode;
                    signature.Turn = 1;

                    // The model's own factory makes its final adjustments, using the date, user
                    // and request type, before the row is sent.
                    signature.SetFactorBeforeSaveSig(currentDate, currentDate.ConvertDateToHijri(), CurrentUser.UserCode, RequestTypeInt);

                    var saveResult = await _apiWorkFlowService.SaveNewEmployeesRequestSignature(signature);
                    if (!saveResult.IsSucceded)
                    {
                        anyException = true;
                    }
                    else
                    {
                        anySuccess = true;
                    }
                }

                catch (Exception exception)
                {
                    // A thrown row is logged and counted like a failed row, so the loop moves on
                    // to the next signature.
                    anyException = true;
                    LogInterface.WriteLog(exception.ToString(), LogInterface.LogCategory.Exception, "Save New Employees Request Signature Error");
                }
            }
            // The batch fails only if no row succeeded. Three rows with one failure return success
            // with the some-rows-failed message. An empty list returns plain success and still
            // starts the hub.
            if (anyException && !anySuccess)
                return Json(new { success = false, Msg = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message });

            StartWorkFlowHub((RequestType)RequestTypeInt);
            return Json(new { success = true, Msg = anyException ? ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows : ValidationMessageRes.SaveSuccessWithSendingEmail });
        }
        #endregion
    }
}
