/*
 * Handles the signing step for hire-candidate requests. The constructor tags the workflow
 * service's integration manager with this request type. Index loads the comment-mandatory flags,
 * resets the ordered-track flag and checks the privilege. The grid read lists the signatures
 * assigned to the current user. The GET Save fills the ViewBag with the request, its creator's
 * name and the candidate's details for the signing dialog. The POST Save stamps each submitted
 * signature, saves them one at a time and reports full, partial or no success.
 */
using ERPWeb.Areas.Recruitment.IServices;
using BLL.Recruitment.Services;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Recruitment;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class HireCandidateRequestSignatureController : WorkFlowBaseController
    {
        const RequestType RequestTypeEnum = RequestType.HireCandidateRequest;
        const int RequestTypeInt = (int)RequestType.HireCandidateRequest;
        private readonly IApiWorkFlowService _apiWFService;
        private readonly IApiRecruitmentService _apiRECService;

        /// <summary>
        /// Kept in TempData under a fixed key. Peek reads it without marking it for removal, so it
        /// survives past the next request. A missing or non-bool value reads as false.
        /// </summary>
        private bool HireCandidateRequestTrackIsOrdered
        {
            get { return (TempData.Peek("HireCandidateRequestTrackIsOrdered") as bool?) ?? false; }
            set { TempData["HireCandidateRequestTrackIsOrdered"] = value; }
        }

        public HireCandidateRequestSignatureController(IRecruitJobCandidatesService jobCandidatesService, IApiWorkFlowService apiWFService, IApiRecruitmentService apiRECService)
        {
            _apiWFService = apiWFService;
            _apiRECService = apiRECService;
            // Sets header data on the shared integration manager, built from this controller's
            // request type, before any action calls the service.
            _apiWFService._integrationManager.HeaderData =
                            DALTATO.Integration.Dto.HeaderData.CreateHeaderData(RequestTypeInt);
        }

        #region Actions

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { SecPrivilegeRes.HireCandidateRequestSignature })]
        [Audit]
        public async Task<ActionResult> Index(int? requestId)
        {

            var DataResponse = await _apiWFService.GetRequestType(RequestTypeInt);
            // A null API response returns the failure view before Response is dereferenced.
            if (DataResponse == null) return View(ApiResponseFailure);
            var requestType = DataResponse.Response;

            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;

            // Index always resets the flag to false, so each visit to the page starts unordered.
            HireCandidateRequestTrackIsOrdered =false;
            if(requestId.HasValue)
                ViewBag.RequestId =requestId;
            // The privilege is checked only after the request-type call and the ViewBag
            // assignments, so those run even for an unauthorized user.
            if (!CheckAuthorization(SecPrivilegeRes.HireCandidateRequestSignature))
                return View(UnAuthorized);
            return View();
        }

        public async Task<ActionResult> HireCandidateRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {

            // Overwrites any client-sent user and type, so the grid only ever lists this user's
            // signatures for hire-candidate requests.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;

            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var response = (await _apiWFService.GetRequestSignaturesByUser(searchModel)).Response;

            // A null Response becomes an empty paging result, so the grid receives an empty data
            // set instead of a null.
            response = response ?? new DALTATOArchitectureBase.Paging.PagingResult<ApiMasterRequestsSignatureModel>();

            return Json(ConvertPagingResultToDataSourceResult(response), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { SecPrivilegeRes.HireCandidateRequestSignature_Process, SecPrivilegeRes.HireCandidateRequestSignature_Preview })]
        public async Task<ActionResult> Save(int id, int requestId)
        {
            ApiMasterRequestsSignatureModel model = new ApiMasterRequestsSignatureModel
            {
                MasterRequestSignatureCode = id,
                MasterRequestCode = requestId
            };

            // Here id is the signature code and requestId is the master request. The signature is
            // looked up inside the request's signature list; if no entry matches, StepNumber falls
            // back to 0 and the inverse comment to null.
            var DataSignatureResponse = await _apiWFService.GetHireCandidateRequestDetails(requestId);

            var request = DataSignatureResponse.Response;

            var requestSignature = request.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id);
            model.StepNumber = requestSignature?.StepNumber ?? 0;
            model.SignatureCommentInverse = requestSignature?.SignatureCommentInverse;

            // Display names follow the UI language: Arabic_Name when the language is Arabic,
            // otherwise Name. The same rule is applied to the foreigner user below.
            request.CreatedByUser = CurrentLanguage == Languages.Arabic ? request.CreatedByNavigation.Arabic_Name : request.CreatedByNavigation.Name;

            // The candidate is resolved through the recruitment service by the request's foreigner
            // user code. That one response supplies both the user name and the candidate details.
            var HARllResponse = await _apiRECService.GetForeignerUserAndDetailsById(request.WF_HireCandidateRequest.ForeignerUserCode); 
            
            ForeignerUserModel foreignerUserModel = HARllResponse.Response.ForeignerUserNavigation;
            request.WF_HireCandidateRequest.ForeignerUserName = CurrentLanguage == Languages.Arabic ? foreignerUserModel.Arabic_Name : foreignerUserModel.Name;
            ViewBag.CandidateDetials = HARllResponse.Response.RecruitEmployeeNavigation;

            ViewBag.RequestModel = request;
            ViewBag.TrackIsOrdered = request.TrackCodeNavigation.IsOrdered;
            ViewBag.SignatureApprovedCommentMandatory = request.RequestTypeCodeNavigation.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = request.RequestTypeCodeNavigation.SignatureRefusedComentMandatory;

            
            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { SecPrivilegeRes.HireCandidateRequestSignature_Process })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]

        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            bool anyException = false;
            bool anySuccess = false;
            // If any row still has Approved == None, the whole batch is rejected before anything
            // is saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == (int)ApprovedStatus.None))
            {
                return Json(new { Success = false, Message = ValidationMessageRes.SelectAnotherOption });
            }

            String message = string.Empty;
            foreach (ApiMasterRequestsSignatureModel model in lstRequestSignatureModel)
            {
                try
                {
                    // Each row is stamped with the client-local date, a 24-hour time (for example
                    // 14:05:09), the Hijri date, the current user and Turn 1. The same date, Hijri
                    // date and user are also passed to SetFactorBeforeSaveSig.
                    var today = GetClientDateTime(DateTime.UtcNow);
                    model.SignatureDate = today;
                    model.SignatureTime = today.ToString("HH:mm:ss");
                    model.SignatureDateHijri = Helper.DateUtilities.ConvertDateToHijri(today);
                    model.UserCode = CurrentUser.UserCode;
                    model.Turn = 1;

                    

                    model.SetFactorBeforeSaveSig(today, Helper.DateUtilities.ConvertDateToHijri(today), CurrentUser.UserCode, RequestTypeInt);

                    var RSresponse = await _apiWFService.SaveSignature(model);
                    var ResponseResult = RSresponse.Response;
                    // A failed save only sets a flag; the loop continues with the remaining rows.
                    if (!RSresponse.IsSucceded)
                    {
                        anyException = true;
                    }
                    else
                    {
                        anySuccess = true;
                    }
                }
                catch (Exception e)
                {
                    anyException = true;
                    BLL.Base.LogInterface.WriteLog(e.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Hire Candidate Request Signature Error");
                }

            }
            // If every row failed, the action returns failure. If some rows failed, it returns
            // success with the partial-error message. If none failed, including an empty list, it
            // returns plain success. The workflow hub starts in both success cases.
            if (anyException && !anySuccess)
                return Json(new { Success = false, Message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message });

            StartWorkFlowHub((RequestType)RequestTypeInt);
            if (anyException)
                return Json(new { Success = true, Message = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });

            return Json(new { Success = true, Message = ValidationMessageRes.SaveSuccessWithSendingEmail });
        }

        #endregion

    }
}
