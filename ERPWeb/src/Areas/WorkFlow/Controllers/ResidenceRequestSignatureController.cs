/*
 * Serves the workflow screens where the current user signs residence requests. Index and the GET
 * Save load the request-type settings and request details into ViewBag for the views,
 * ResidenceRequest_Read feeds the Kendo grid with the user's signatures from the workflow API, and
 * the POST Save stamps and submits one or more signatures. Every API call goes through
 * _apiWFService, whose integration header the constructor sets from the request type.
 */
using Kendo.Mvc.UI;
using ERPWeb.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using System.Web.Mvc;
using Models.Base;
using ERPWeb.Controllers;

using DALTATOArchitectureBase.Paging;
using DALTATO.Integration.Dto;
using Models.Base.Resources;
using Models.ERP;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using ERPWeb.Areas.WorkFlow.Controllers;
using BLL.Base;
using BLL.Common;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class ResidenceRequestSignatureController : WorkFlowBaseController
    {
        #region Puplic Properity

        /// <summary>
        /// Every API call and search in this controller is scoped to this request type, through its
        /// integer value RequestTypeInt.
        /// </summary>
        const RequestType RequestTypeEnum = RequestType.NewResidenceRequest;
        const int RequestTypeInt = (int)RequestTypeEnum;

        readonly IApiWorkFlowService _apiWFService;

        /// <summary>
        /// Kept in TempData so it can outlive a single request; Peek reads it without marking it
        /// for removal, and a missing value reads as false.
        /// </summary>
        bool ResidenceRequestTrackIsOrdered
        {
            get => (bool?)TempData.Peek("ResidenceRequestTrackIsOrdered") ?? false;
            set { TempData["ResidenceRequestTrackIsOrdered"] = value; }
        }

        #endregion

        #region Constructors


        public ResidenceRequestSignatureController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            // Set once per controller instance, before any action runs, so each later call through
            // the integration manager carries this request type's header.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);

        }

        #endregion

        // GET: RequestSignature
        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        /// <summary>
        /// Index 
        /// </summary>
        /// <param name="requestId"></param>
        /// <returns></returns>
        public async Task<ActionResult> Index(int? requestId)
        {
            var requestType = await _apiWFService.GetRequestType(RequestTypeInt);
            // Only a null result takes the failure view; otherwise the type's comment-mandatory
            // flags go to the view.
            if (requestType == null)
                return View(ApiResponseFailure);
            var oRequestType = requestType.Response;

            ViewBag.SignatureRefusedComentMandatory = oRequestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = oRequestType.SignatureApprovedCommentMandatory;

            // RequestId reaches the view only when the caller supplied one.
            if (requestId != null)
                ViewBag.RequestId = requestId;

            ResidenceRequestTrackIsOrdered = false;
            return View();
        }


        [DALTATOAuthorizationActionFilterBefore]
        /// <summary>
        /// Read Instance
        /// </summary>
        /// <param name="request"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public async Task<ActionResult> ResidenceRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // The user code and request type are set on the server and replace any values the
            // client posted, so the search covers only the current user and this request type.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;

            var resultApi = await _apiWFService.GetRequestSignaturesByUser(searchModel);
            var requestSignature = resultApi.Response;
            // A null response becomes an empty paging result.
            requestSignature ??= new PagingResult<ApiMasterRequestsSignatureModel>();

            requestSignature.Items.ForEach(x =>
            {
                // The empty property pattern matches any non-null navigation; a null group name
                // gets a localized label, English only when the current language is English and
                // Arabic otherwise.
                if (x.MasterRequestCodeNavigation?.ResidenceRequestNavigations is {  } residenceRequest)
                {
                    if (residenceRequest.GroupName == null)
                        residenceRequest.GroupName = CurrentLanguage == Languages.English ? "Without Group" : "بدون مجموعة";
                }
            });

            return Json(
                ToDataSourceResultPaging(requestSignature, request)
                , JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// To Data Source Result Paging
        /// </summary>
        /// <param name="pagingResult"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        public DataSourceResult ToDataSourceResultPaging(PagingResult<ApiMasterRequestsSignatureModel> pagingResult, DataSourceRequest request)
        {
            // The items are one page already cut by the server, so Page is reset to 1 to let Kendo
            // sort and filter them without skipping again, and Total takes the server count.
            // Example: page 3 of size 10 with a count of 45 returns 10 items; left at page 3,
            // Kendo would skip 20 of those 10 and show none, and the pager would see 10 rows
            // instead of 45.
            if (pagingResult.Items == null)
                return new DataSourceResult();
            var entityData = pagingResult.Items.ToList();
            request.Page = 1;
            var res = entityData.ToDataSourceResult(request);
            res.Total = pagingResult.Count;
            return res;
        }


        /// <summary>
        /// Runs the same steps as ToDataSourceResultPaging.
        /// </summary>
        public DataSourceResult ToDataSourceResultPagingx(PagingResult<ApiMasterRequestsSignatureModel> pagingResult, DataSourceRequest request)
        {
            if (pagingResult.Items == null)
                return new DataSourceResult();
            var entityData = pagingResult.Items.ToList();
            request.Page = 1;
            var res = entityData.ToDataSourceResult(request);
            res.Total = pagingResult.Count;
            return res;
        }


        [DALTATOAuthorizationActionFilterBefore]
        /// sign to Residence Request
        /// <param name="strId"></param>
        /// <param name="strRequestId"></param>
        /// <returns></returns>
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids arrive encrypted in the URL; a non-numeric decrypted value makes
            // Convert.ToInt32 throw.
            int id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            int requestId = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));

            var model = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);

            var allrequestsDetail = await _apiWFService.GetResidenceRequestDetails(requestId);
            var allRequestDetailsForSign = allrequestsDetail.Response;

            var oRequest = allRequestDetailsForSign;
            // Looks for the signature row whose code matches the decrypted id; with no match the
            // step number falls back to 0.
            var oFirst = oRequest.WfMasterRequestsSignatures
                .FirstOrDefault(p => p.MasterRequestSignatureCode == id);

            model.StepNumber = oFirst?.StepNumber ?? 0;

            ViewBag.TrackIsOrdered = oRequest.TrackCodeNavigation.IsOrdered;
            ViewBag.StepNumber = oFirst?.StepNumber ?? 0;
            ViewBag.MasterRequestsSignatureFiles = allRequestDetailsForSign.MasterRequestsSignatureFiles;

            // Shows the creator's Arabic name for Arabic users and the other name for everyone
            // else.
            oRequest.CreatedByUser = CurrentLanguage == Languages.Arabic ?
                oRequest.CreatedByNavigation.Arabic_Name :
                oRequest.CreatedByNavigation.Name;
            ViewBag.RequestModel = oRequest;
           
            var employee = allRequestDetailsForSign.EmployeeInfo;


            var employeeInfo = allRequestDetailsForSign.EmployeeInfo;
            // employee and employeeInfo hold the same reference, so the fetched image also shows
            // in the ViewBag model.
            employee.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);

            ViewBag.EmployeeModel = employeeInfo;

            // Stored in TempData so the fees are still available on a following request.
            TempData["TypeResidencyFees"] = allRequestDetailsForSign.ResidencyFees;
            // Loads the request type with a direct Dapper query on WF_RequestType, where Index
            // uses the API, and takes the first row.
            var oRequestType = DAL.Base45.DapperDataLayer.Query<RequestTypeModel>(ConnectionString, $"select * from WF_RequestType where RequestTypeId ={(int)RequestTypeEnum}").FirstOrDefault();

            ViewBag.SignatureApprovedCommentMandatory = oRequestType.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = oRequestType.SignatureRefusedComentMandatory;

            return View(model);
        }

      
        [HttpPost]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        [DALTATOAuthorizationActionFilterBefore]
        /// <summary>
        /// Save Method
        /// </summary>
        /// <returns></returns>
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            var anyException = false;
            string message = string.Empty;

            // One entry with Approved equal to 0 rejects the whole batch before any signature is
            // saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
                return Json(new { Result = false, Message = ValidationMessageRes.SelectAnotherOption });
            foreach (var model in lstRequestSignatureModel)
            {
                try
                {
                    // Each signature is stamped with the client's local time from the current UTC
                    // time, stored as a date, an HH:mm:ss string and a Hijri date.
                    var insertedDateTime = GetClientDateTime(DateTime.UtcNow);
                    model.SignatureDate = insertedDateTime;
                    model.SignatureTime = insertedDateTime.ToString("HH:mm:ss");
                    model.SignatureDateHijri = DateUtilities.ConvertDateToHijri(insertedDateTime);
                    model.UserCode = CurrentUser.UserCode;
                    model.Turn = 1;
                    model.RequestTypeCode = RequestTypeInt;
                    var resultApi = await _apiWFService.SaveSignature(model);
                    var result = resultApi.IsSucceded;
                    // Overwritten on every pass, so only the last signature's message is kept.
                    message = resultApi.Message;
                    if (!result)
                        anyException = true;
                }
                catch (Exception exp)
                {
                    // A thrown error is logged and the loop goes on with the remaining signatures.
                    anyException = true;
                    LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Exception, "Save Residence Request Signature Error");
                }
            }

            // A failure response is returned only for a single-signature batch; in a larger batch
            // with failures the hub still starts and Result is true with a partial-success
            // message.
            if (anyException)
                if (lstRequestSignatureModel.Count == 1)
                    return Json(new { Result = false,
                        Message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message });
            // Notifies the workflow hub for this request type once all signatures have been
            // processed.
            StartWorkFlowHub((global::Models.Base.RequestType)RequestTypeInt);
            if (anyException)
                return Json(new { Result = true,
                    Message = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });
            return Json(new { Result = true,
                    Message = ValidationMessageRes.SaveSuccessWithSendingEmail });
        }
    }
}
