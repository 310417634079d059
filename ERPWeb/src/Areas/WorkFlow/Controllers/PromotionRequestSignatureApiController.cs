/*
 * Serves the promotion-request signature screens: an index page, a paged grid of signatures for
 * the current user, a detail form for one signature, and a batch save of decisions. Every data
 * call goes through the injected workflow service. Its integration manager's header is set to the
 * promotion request type in the constructor, before any action runs. The POST Save stamps each
 * decided row with the client time and the current user, saves the rows one at a time, and then
 * reports one overall outcome.
 */
using BLL.Base;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
   
    public class PromotionRequestSignatureApiController : WorkFlowBaseController
    {

        /// <summary>
        /// The enum form is passed to StartWorkFlowHub; the int form below is used for the header
        /// data and the service calls.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.PromotionRequest;
        private const int RequestTypeInt = (int)RequestType.PromotionRequest;

        private readonly IApiWorkFlowService _apiWFService;

        public PromotionRequestSignatureApiController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;

            // This is set once per controller instance, on the integration manager the service
            // exposes, so it is already in place when any action calls the service.
            _apiWFService._integrationManager.HeaderData = DALTATO.Integration.Dto.HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privilege.PromotionRequestSignature })]
        public async Task<ActionResult> Index(int? requestId)
        {
            var requestTypeResponse = await _apiWFService.GetRequestType(RequestTypeInt);

            if (requestTypeResponse == null)
            {
                return View(ApiResponseFailure);
            }

            var requestType = requestTypeResponse.Response;

            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = requestType.SignatureApprovedCommentMandatory;

            // ViewBag.RequestId is set only when a request id is supplied; otherwise it stays
            // unset.
            if (requestId != null)
                ViewBag.RequestId = requestId;

            return View();
        }

        public async Task<ActionResult> PromotionRequest_Read([DataSourceRequest]DataSourceRequest request, RequestSearch searchModel)
        {
            // Whatever user and request type the client sent are overwritten with the current user
            // and the promotion type.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            // The search dates arrive as SrchFromDate and SrchToDate and are copied into the
            // request-date fields.
            searchModel.FromRequestDate = searchModel.SrchFromDate;
            searchModel.ToRequestDate = searchModel.SrchToDate;
            // The Kendo grid's paging and sorting state is turned into the service's paging
            // request.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);


            var signaturesResponse = await _apiWFService.GetPromotionRequestSignaturesByUser(searchModel);

            var result = signaturesResponse.Response;

            if (result == null)
            {
                // A null result becomes an empty paging result, so the grid receives an empty data
                // set instead of null.
                result = new DALTATOArchitectureBase.Paging.PagingResult<PromotionRequestSignatureGridModel>();
            }

            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privilege.PromotionRequestSignature_Save, (int)Privilege.PromotionRequestSignature_Details })]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids arrive URL-encrypted; if the decrypted text is not numeric, Convert.ToInt32
            // throws.
            var signatureCode = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            var requestCode = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));

            var model = new ApiPromotionRequestSignatureModel { PromotionRequestSignatureCode = signatureCode, PromotionRequestCode = requestCode };

            var requestDetailsResponse = await _apiWFService.GetPromotionRequestDetails(requestCode);

            var requestDetails = requestDetailsResponse.Response;
            var request = requestDetails.PromotionRequest;

            // The step comes from the signature whose code matches. For example, signature 5 in a
            // list with codes 4 and 5 at steps 1 and 2 gives step 2. If no signature matches, the
            // step is 0.
            model.StepNumber = request.PromotionRequestSignatureNavigation.FirstOrDefault(p => p.PromotionRequestSignatureCode == signatureCode)?.StepNumber ?? 0;

            ViewBag.TrackIsOrdered = request.TrackCodeNavgation.IsOrdered;

            EmployeeModel employeeInfo = requestDetails.EmployeeInfo;

            // The employee's position and hiring dates are copied onto the request model the view
            // displays.
            request.PositionName = employeeInfo.PositionName;
            request.HiringDate= employeeInfo.HiringDate;
            request.HiringDateHijri = employeeInfo.HiringDateHijri;

            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;
            ViewBag.RequestModel = request;

            PositionModel position = requestDetails.Position;
            // The position's salary range is passed to the view.
            ViewBag.MinimumSalary = position.MinimumSalary;
            ViewBag.MaximumSalary = position.MaximumSalary;


            var requestType = requestDetails.RequestType;
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;

            var currenciesResponse = await _apiWFService.GetCurrencies();

            ViewBag.Currencies = currenciesResponse.Response;

            // An Ajax call gets a partial view; any other call gets the full view.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            else
                return View(model);

        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privilege.PromotionRequestSignature_Save })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiPromotionRequestSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiPromotionRequestSignatureModel> lstRequestSignatureModel)
        {
            // These two flags summarize the whole batch and choose the response below.
            var anyException = false;
            var anySaved = false;

            foreach (ApiPromotionRequestSignatureModel requestSignatureModel in lstRequestSignatureModel)
            {

                try
                {
                    // Undecided rows are skipped: they are not saved and touch neither flag. If
                    // every row is undecided, or the list is empty, the hub still starts and the
                    // plain success message is returned.
                    if (requestSignatureModel.Approved != EnumStatus.Undecided)
                    {
                        // The date, the 24-hour time and the Hijri date all come from this one
                        // client-time instant, so they agree with each other. Turn is always 1.
                        var signatureDate = GetClientDateTime(DateTime.UtcNow);

                        requestSignatureModel.SignatureDate = signatureDate;
                        requestSignatureModel.SignatureTime = signatureDate.ToString("HH:mm:ss");
                        requestSignatureModel.SignatureDateHijri = DateUtilities.ConvertDateToHijri(signatureDate);
                        requestSignatureModel.UserCode = CurrentUser.UserCode;
                        requestSignatureModel.Turn = 1;

                        var saveResponse = await _apiWFService.SavePromotionRequestSignature(requestSignatureModel);

                        var isSucceded = saveResponse.IsSucceded;

                        // A failure reported by the service counts the same as a thrown exception.
                        if (!isSucceded) anyException = true;
                        else anySaved = true;

                    }
                }
                catch (Exception e)
                {
                    anyException = true;
                    // The row's error is logged and the loop goes on to the next row.
                    LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Promotion Request Signature Error", false);
                }

            }

            // When no row was saved, any failure is reported as a plain save failure and the workflow
            // hub is not started; with several rows, partial failure still returns Success true so
            // the rows that did save are acknowledged.
            if (anyException && !anySaved)
            {
                return Json(
                new { Success = false, Message = ValidationMessageRes.SaveFailed },
                JsonRequestBehavior.AllowGet);
            }

            // The workflow hub is started after any save attempt in which not every row failed.
            StartWorkFlowHub(RequestTypeEnum);

            // For example, three decided rows with two saved and one failed give Success true with
            // the partial-error message.
            return
                anyException
                ? Json(new { Success = true, Message = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows }, JsonRequestBehavior.AllowGet)
                : Json(new { Success = true, Message = ValidationMessageRes.SaveSuccessWithSendingEmail }, JsonRequestBehavior.AllowGet);
        }

    }
}
