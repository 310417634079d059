/*
 * Backs the overtime-request signature screens. It renders the signing index with the request
 * type's comment rules and feeds the Kendo grid one page at a time with the current user's
 * signatures. It also builds a signing form for one signature from encrypted ids and posts a batch
 * of signature decisions. Workflow data comes from the injected API service, whose integration
 * header is set for request type 3 in the constructor. Paging happens in the API, so the local
 * Kendo conversion only reshapes the page it receives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using AutoMapper;

using BLL.Base;

using ERPWeb.Helper;

using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;

using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.Personal;

using DALTATO.Integration.Dto;


using DALTATOWeb.Helper;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class OverTimeRequestSignatureApiController : WorkFlowBaseController
    {
        private readonly IApiWorkFlowService _apiWFService;

        private const RequestType RequestTypeEnum = RequestType.Overtime;
        /// <summary>
        /// Integer code sent to the API, both in the integration header and in the request type
        /// lookup in Index.
        /// </summary>
        private const int RequestTypeInt = 3;
        public OverTimeRequestSignatureApiController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            // The header is set once per controller instance, so the service calls made by this
            // controller's actions go out with this request type.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        /// <summary>
        /// Reads with Peek, so the cached grid result stays in TempData for the next request. When
        /// nothing is stored, it yields an empty result rather than null.
        /// </summary>
        private DALTATOArchitectureBase.Paging.PagingResult<OverTimeRequestSignatureGridDto> OverTimeRequestSignaturesModel
        {
            get { return (DALTATOArchitectureBase.Paging.PagingResult<OverTimeRequestSignatureGridDto>)(TempData.Peek("OverTimeRequestSignatureGridDto") ?? new DALTATOArchitectureBase.Paging.PagingResult<OverTimeRequestSignatureGridDto>()); }
            set { TempData["OverTimeRequestSignatureGridDto"] = value; }
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[]
            {
                    3060,
            })]
        public async Task<ActionResult> Index(int? requestId)
        {
            var apiResponse = await _apiWFService.GetRequestType(RequestTypeInt);
            // A null API response renders the failure view before any request type settings are
            // read.
            if (apiResponse == null)
            {
                return View(ApiResponseFailure);
            }
            var dto = apiResponse.Response;
            ViewBag.SignatureRefusedCommentMandatory = dto.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = dto.SignatureApprovedCommentMandatory;

            // The configured string is converted with Convert.ToBoolean. That flag picks which
            // overtime allowance types the view offers.
            var WorkingByAllowanceTypeMoneyAndBalance = Convert.ToBoolean(CommonHelper.GetConfigParameter("WF_WorkingByAllowanceTypeMoneyAndBalance").ConfigValue);

            ViewBag.OvertimeEffect = CommonHelper.GetOverTimeAllowanceType(WorkingByAllowanceTypeMoneyAndBalance);

            // The id is passed to the view only when the caller supplies one, for example a link
            // that opens a single request.
            if (requestId.HasValue)
                ViewBag.RequestId = requestId;

            return View();
        }

        public async Task<ActionResult> OverTimeRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {
            // The grid's page, size, sort and filter become the API paging request, and the search
            // is always narrowed to the signed-in user's code, whatever the client sent.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            searchModel.SrchUserId = CurrentUser.UserCode;

            // A missing payload becomes an empty result, so the grid shows zero rows instead of
            // failing in the conversion.
            var OverTimeRequestModel = (await _apiWFService.GetOverTimeRequestSignaturesByUser(searchModel)).Response ?? new DALTATOArchitectureBase.Paging.PagingResult<OverTimeRequestSignatureGridDto>();

            return Json(ToDataSourceResultPaging(OverTimeRequestModel, request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The API has already cut out the requested page. Resetting Page to 1 keeps Kendo from
        /// skipping again: for page 3 with size 10, the 10 returned items would otherwise be
        /// skipped by 20 and leave nothing. Total is then replaced with the API's full count so the
        /// pager still shows every page.
        /// </summary>
        public DataSourceResult ToDataSourceResultPaging(DALTATOArchitectureBase.Paging.PagingResult<OverTimeRequestSignatureGridDto> pagingResult, DataSourceRequest request)
        {
            if (pagingResult.Items == null) return new DataSourceResult();
            var source = pagingResult.Items.ToList();
            request.Page = 1;
            var dsResult = source.ToDataSourceResult(request);
            dsResult.Total = pagingResult.Count;
            return dsResult;
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[]
            {
                    3061,3062
            })]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids arrive encrypted in the URL. The signature id becomes an int and the
            // request id a long.
            int id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            var requestId = Convert.ToInt64(EncryptionManager.DecryptUrl(strRequestId));
            var apiResponse = await _apiWFService.GetDetailsForSign(requestId);
            var overtimeRequest = apiResponse.Response;
            // The signature being signed is chosen from the request's signature list by id, and
            // its step number is carried into the form model.
            var sig = overtimeRequest.WfOverTimeRequestSignatures.Where(p => p.OverTimeRequestSignatureId == id).FirstOrDefault();
            // Counts only the detail rows whose request id matches this request.
            ViewBag.DaysCount = overtimeRequest.OverTimeRequestDetails.Count(p => p.OverTimeRequestId == requestId);
            ViewBag.RequestModel = overtimeRequest;

            var employeeInfo = overtimeRequest.EmployeeInfo;
            // The employee image is fetched separately and attached before the employee info goes
            // to the view.
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;
            ViewBag.SignatureRefusedComentMandatory = overtimeRequest.RequestTypeCodeNavigation.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = overtimeRequest.RequestTypeCodeNavigation.SignatureApprovedCommentMandatory;

            ApiOverTimeRequestSignatureModel newApiModel = new ApiOverTimeRequestSignatureModel()
            {
                OverTimeRequestSignatureId = id,
                OverTimeRequestId = requestId,
                RequestFileName = overtimeRequest.FileName,
                EmployeeCode = overtimeRequest.EmployeeId,
                StepNumber = sig.StepNumber
            };

            return View(newApiModel);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[]
            {
                    3062
            })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiOverTimeRequestSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiOverTimeRequestSignatureModel> lstRequestSignatureModel)
        {
            bool anyException = false;
            bool anySaved = false;
            string message = string.Empty;
            // One client timestamp is taken for the whole batch, so every row gets the same
            // signature date, time and Hijri date.
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            // If any row has Approved equal to 0, the whole batch is rejected before anything is
            // saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
            {
                return Json(new { success = false, error = ValidationMessageRes.SelectAnotherOption });
            }
            foreach (var model in lstRequestSignatureModel)
            {
                try
                {
                    model.SignatureDate = clientDateTime;
                    model.SignatureTime = clientDateTime.ToString("HH:mm:ss");
                    model.SignatureDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime, 0);
                    model.UserId = CurrentUser.UserCode;
                    model.Turn = 1;
                    WebApiResponse<int> apiResponse2 = await _apiWFService.SaveOverTimeRequestSignature(model);
                    // The message is overwritten on each row, so only the last row's API message
                    // survives. For rows that succeed, fail and then succeed, the third row's
                    // message is the one returned.
                    message = apiResponse2.Message;
                    if (!apiResponse2.IsSucceded)
                    {
                        anyException = true;
                    }
                    else
                    {
                        anySaved = true;
                    }


                }
                catch (Exception ex)
                {
                    // A thrown call is logged and counted as a failed row, and the loop goes on
                    // with the next row.
                    anyException = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save OverTime Request Signature Error", false);
                }

            }

            // A save in which no row was saved returns success = false. A batch with some failures
            // still reports success with a partial-error message, since the other rows were saved.
            if (anyException && !anySaved)
            {
                return Json(new { success = false, error = !string.IsNullOrEmpty(message) ? message : ValidationMessageRes.SaveFailed });
            }

            // The hub is started only after at least one row has been saved. It is skipped
            // when no signature was saved.
            StartWorkFlowHub(RequestType.Overtime);


            // With mixed results, the response still reports success and carries the last API
            // message, or the generic partial-error text when that message is empty.
            if (anyException)
                return Json(new { success = true, msg = !string.IsNullOrEmpty(message) ? message : ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });

            // Reached only when every row was saved without error.
            return Json(new { success = true, msg = ValidationMessageRes.SaveSuccessWithSendingEmail });
        }

    }
}
