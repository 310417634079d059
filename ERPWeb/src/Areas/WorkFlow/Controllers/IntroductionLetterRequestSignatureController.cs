/*
 * Serves the signing screen for IntroductionLetter workflow requests: an index page, a paged grid
 * of signatures filtered by the current user, a partial dialog for one signature, and a bulk save
 * of signature decisions. Workflow data goes through the injected API service, whose integration
 * header is set once in the constructor for this request type. The employee record and the request
 * type's comment rules for the dialog are read straight from the database. When a save has at
 * least one successful row, the workflow hub is started.
 */
using BLL.Base;
using BLL.Common;
using BLL.Logging;
using BLL.Personal;
using BLL.Recruitment;
using BLL.WorkFlow;
using DAL.Base45;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData;
using Models.Logging;
using Models.Personal;
using Models.Recruitment;
using Models.DALTATOWebClients;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase;
using DALTATOArchitectureBase.Paging;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class IntroductionLetterRequestSignatureController : WorkFlowBaseController
    {
        private const RequestType RequestTypeEnum = RequestType.IntroductionLetter;
        private const int RequestTypeInt = (int)RequestType.IntroductionLetter;
        private readonly IApiWorkFlowService _apiWorkFlowService;

        /// <summary>
        /// Kept in TempData and read with Peek so the value is not consumed by the first read and
        /// survives later requests; an absent entry reads as false.
        /// </summary>
        private bool IntroductionLetterRequestTrackIsOrdered
        {
            get => (bool)(TempData.Peek("IntroductionLetterRequestTrackIsOrdered") ?? false);
            set => TempData["IntroductionLetterRequestTrackIsOrdered"] = value;
        }

        public IntroductionLetterRequestSignatureController(IApiWorkFlowService apiWFService)
        {
            _apiWorkFlowService = apiWFService;
            // Every API call made through this service instance carries the header built from the
            // request type number.
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15172 })]
        public async Task<ActionResult> Index(int? requestId)
        {
            var apiRes = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            // A null API response renders the failure view instead of the index page.
            if (apiRes == null)
                return View(ApiResponseFailure);

            var requestTypeModel = apiRes.Response;
            ViewBag.SignatureRefusedComentMandatory = requestTypeModel.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestTypeModel.SignatureApprovedCommentMandatory;
            IntroductionLetterRequestTrackIsOrdered = false;
            if (requestId != null)
                ViewBag.RequestId = requestId;

            return View();
        }

        public async Task<ActionResult> IntroductionLetterRequestSignature_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // The user and request type are overwritten on the server, so the client controls only
            // the other search fields and the paging, which is converted from the Kendo grid
            // request.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var apiRes = await _apiWorkFlowService.GetRequestSignaturesByUser(searchModel);
            var pagingResult = apiRes.Response;
            if (pagingResult == null)
                pagingResult = new PagingResult<ApiMasterRequestsSignatureModel>();

            return Json(ConvertPagingResultToDataSourceResult(pagingResult), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15174, 15173 })]
        public async Task<ActionResult> Save(int id, int requestId)
        {
            ApiMasterRequestsSignatureModel model = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);

            var apiRes = await _apiWorkFlowService.GetIntroductionLetterRequest(model.MasterRequestCode);

            var request = apiRes.Response;

            // Looks up the signature row whose code equals id inside the loaded request; when none
            // matches, StepNumber falls back to 0.
            var commonApiSign = request.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id);

            model.StepNumber = commonApiSign != null ? commonApiSign.StepNumber : 0;
            ViewBag.TrackIsOrdered = request.TrackCodeNavigation.IsOrdered;

            EmployeeRepository employeeRepo = new EmployeeRepository(this.ConnectionString, CurrentLanguage);
            // GetValueOrDefault turns a missing employee code into 0 before the lookup.
            EmployeeModel employeeInfo = employeeRepo.GetEmployeeInfo(request.EmployeeCode.GetValueOrDefault());
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;

            ViewBag.RequestModel = request;
            ViewBag.MasterRequestsSignatureFiles = request.MasterRequestsSignatureFiles;

            // Unlike Index, which takes the comment-mandatory flags from the API, this action
            // reads them directly from WF_RequestType and uses the first row returned.
            RequestTypeModel requestType = DapperDataLayer
                .Query<RequestTypeModel>(ConnectionString, $"select * from WF_RequestType where RequestTypeId ={RequestTypeInt}")
                .FirstOrDefault();

            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;

            return PartialView(model);
        }

        #region Actions Save
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15174 })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            // Together the two flags give three outcomes. For example, with three rows where one
            // save fails and two succeed, both flags are true, so the result is true with the
            // partial-error message.
            var anyException = false;
            var anySuccess = false;

            // A single row with Approved equal to 0 rejects the whole batch before anything is
            // saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
                return Json(new { Result = false, Message = ValidationMessageRes.SelectAnotherOption });

            foreach (var requestSignatureModel in lstRequestSignatureModel)
            {
                try
                {
                    // Each row is stamped with the client-local current time, its Hijri form, the
                    // current user and the request type before it is sent.
                    var dateIsLatin = GetClientDateTime(DateTime.UtcNow);
                    var dateInHijriFormat = dateIsLatin.ConvertDateToHijri(0);
                    requestSignatureModel
                        .SetFactorBeforeSaveSig(dateIsLatin, dateInHijriFormat, CurrentUser.UserCode, RequestTypeInt);

                    var apiRes = await _apiWorkFlowService.SaveSignature(requestSignatureModel);
                    if (!apiRes.IsSucceded)
                    {
                        anyException = true;
                    }
                    else
                    {
                        anySuccess = true;
                    }
                }
                catch (Exception ex)
                {
                    anyException = true;
                    // A failure on one row is logged and the loop moves on to the next row, so one
                    // bad row does not stop the others.
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ExecutionError, "Save  Introduction Letter Request Signature Error");
                }
            }

            //Failed
            if (anyException && !anySuccess)
            {
                return Json(new { Result = false, Message = ValidationMessageRes.SaveFailed });
            }

            //Success
            StartWorkFlowHub(RequestType.IntroductionLetter);
            if (anyException)
                return Json(new { Result = true, Message = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });
            else
                return Json(new { Result = true, Message = ValidationMessageRes.SaveSuccessWithSendingEmail });
        }
        #endregion Actions Save
    }
}
