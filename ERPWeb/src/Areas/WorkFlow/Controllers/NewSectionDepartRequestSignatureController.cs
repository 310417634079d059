/*
 * Serves the signature screen for workflow requests of one fixed request type. Index loads that
 * type's comment rules into ViewBag and resets a TempData flag.
 * NewSectionDepartRequestSignature_Read pages the current user's signatures for the grid. The GET
 * Save decrypts a signature's URL ids and loads its master request for the view. The POST Save
 * stores a batch of approval decisions. Each call goes through the injected workflow API service,
 * whose integration header the constructor builds from this request type. After a batch is posted,
 * StartWorkFlowHub is called for that type.
 */
#region using

using System;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using System.Threading.Tasks;
using ERPWeb.Controllers;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow;
using System.Linq;
using BLL.Base;
using BLL.Logging;
using Models.Base;
using DALTATO.Integration.Services;
using Models.Base.Resources;
using System.Collections.Generic;
using Models.Common;
using ERPWeb.Helper;
using Models.DALTATOWebClients;
using DAL.Base45;

#endregion

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class NewSectionDepartRequestSignatureController : WorkFlowBaseController
    {
        /// <summary>
        /// Ties every lookup, search and save in this controller to one request type;
        /// RequestTypeInt is its integer form, passed to the API and used in the SQL query.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.NewSectionDepartRequest; // 43;
        private const int RequestTypeInt = (int)RequestTypeEnum; // 43;
        private readonly IApiWorkFlowService _apiWorkFlowService;

        #region Properties

        /// <summary>
        /// Reads with Peek, so the TempData entry is kept for later requests instead of being
        /// consumed; a missing entry reads as false.
        /// </summary>
        private bool NewSectionDepartRequestTrackIsOrdered
        {
            get => (bool?)TempData.Peek("NewSectionDepartRequestTrackIsOrdered") ?? false;
            set => TempData["NewSectionDepartRequestTrackIsOrdered"] = value;
        }

        #endregion Properties

        public NewSectionDepartRequestSignatureController(IApiWorkFlowService apiWFService)
        {
            _apiWorkFlowService = apiWFService;
            // Runs once per controller instance, before any action, so every later service call
            // from this controller uses a header built from this request type.
            _apiWorkFlowService._integrationManager.HeaderData = DALTATO.Integration.Dto.HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15066 })]
        public async Task<ActionResult> Index()
        {
            var apiResult = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            if (apiResult is null)
            {
                return View(ApiResponseFailure);
            }

            ApiRequestTypeModel model = apiResult.Response;

            ViewBag.SignatureApprovedComentMandatory = model.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = model.SignatureRefusedComentMandatory;

            NewSectionDepartRequestTrackIsOrdered = false;
            // Only privilege 15066 passing CheckAuthorization shows the page, but the API call and
            // ViewBag setup have already run before this check.
            return CheckAuthorization(15066) ? View() : View(UnAuthorized);
        }

        public async Task<ActionResult> NewSectionDepartRequestSignature_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // User and request type are overwritten on the server, so the client's search can only
            // narrow the current user's signatures of this type.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;

            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var apiResult = await _apiWorkFlowService
                .GetRequestSignaturesByUser(searchModel);

            // A null response becomes an empty paging result, so the grid receives an empty data
            // set.
            var requestResult = apiResult.Response ?? new DALTATOArchitectureBase.Paging.PagingResult<ApiMasterRequestsSignatureModel>();
            return Json(this.ConvertPagingResultToDataSourceResult(requestResult), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15068, 15067 })]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {

            // Both ids arrive encrypted in the URL; after decryption, Convert throws if the text
            // is not an integer.
            var id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            var requestId = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));

            var model = ApiMasterRequestsSignatureModel
                .CreateFactory(id, requestId);

            var apiResult = await _apiWorkFlowService.GetNewSectionDepartRequest(model.MasterRequestCode);

            ApiMasterRequestsModel requestModel = apiResult.Response;

            if (requestModel is null)
            {
                return View(ApiResponseFailure);
            }

            // When MainType is above zero, the detail is copied from the parent request and the
            // parent link is cleared, so the view model holds the detail directly.
            if (requestModel != null && requestModel.MainType > 0)
            {
                requestModel.NewSectionDepartRequest = requestModel.ParentRequestNavigation.NewSectionDepartRequest;
                requestModel.ParentRequestNavigation = null;
            }

            ApiMasterRequestsSignatureModel signatureResult = requestModel.WfMasterRequestsSignatures
                .FirstOrDefault(p => p.MasterRequestSignatureCode == id);

            // StepNumber comes from the signature entry whose code equals the decrypted id, or 0
            // when none matches.
            model.StepNumber = signatureResult?.StepNumber ?? 0;

            ViewBag.TrackIsOrdered = requestModel.TrackCodeNavigation.IsOrdered;
            ViewBag.RequestModel = requestModel;

            // Unlike Index, which uses the API, the comment-mandatory rules here are read directly
            // from the WF_RequestType table with Dapper.
            var reqType = DapperDataLayer
                .Query<RequestTypeModel>(ConnectionString, $"select * from WF_RequestType where RequestTypeId ={RequestTypeInt}")
                .FirstOrDefault();

            ViewBag.SignatureApprovedCommentMandatory = reqType.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = reqType.SignatureRefusedComentMandatory;

            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15068 })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {

            var anyException = false;

            // A decision of 0 on any row rejects the whole batch before anything is saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
            {
                return Json(new
                {
                    success = false,
                    message = ValidationMessageRes.SelectAnotherOption
                }, JsonRequestBehavior.AllowGet);
            }

            // Rows are saved one at a time; a failed API result or an exception sets anyException
            // but does not stop the remaining rows.
            foreach (var item in lstRequestSignatureModel)
            {
                try
                {
                    // get bi-time from clinet
                    var clientNow = GetClientDateTime(DateTime.UtcNow);
                    // The client's local time, its Hijri form, the current user and the request
                    // type are stamped on each row before sending.
                    item.SetFactorBeforeSaveSig(clientNow, clientNow.ConvertDateToHijri(0), CurrentUser.UserCode, RequestTypeInt);

                    var apiResult = await _apiWorkFlowService.SaveSignature(item);

                    if (!apiResult.IsSucceded)
                        anyException = true;
                }
                catch (Exception exc)
                {
                    anyException = true;
                    LogInterface.WriteLog(exc.ToString(),
                        LogInterface.LogCategory.ERPWebMvc,
                        "Save  NewSection Depart Request Signature Error");
                }
            }

            // Only a one-row batch reports failure. For example, with two rows where one fails,
            // the reply is success true with the some-rows-failed message.
            if (anyException && lstRequestSignatureModel.Count == 1)
                return Json(new
                {
                    success = false,
                    message = ValidationMessageRes.SaveFailed
                }, JsonRequestBehavior.AllowGet);

            // Runs for any batch that reaches this point, including one where some rows failed.
            StartWorkFlowHub(RequestTypeEnum);

            return Json(new
            {
                success = true,
                message = anyException
                ? ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows
                : ValidationMessageRes.SaveSuccessWithSendingEmail
            }, JsonRequestBehavior.AllowGet);
        }
    }
}
