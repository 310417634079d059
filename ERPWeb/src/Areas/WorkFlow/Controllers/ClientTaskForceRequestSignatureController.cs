/*
 * Lets the signed-in user review and sign the client task-force requests assigned to them. Index
 * loads the request type's comment-mandatory flags into the view and resets a track-ordering flag
 * kept in TempData. The grid then calls ClientTaskForceRequestSignature_Read for the user's
 * signatures. The GET Save builds the signing form for one signature from encrypted ids. The POST
 * Save submits one or more decisions through the workflow service and then starts the workflow
 * hub.
 */
using BLL.Base;
using ERPWeb.WebModels;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.ClientRequestsDto;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class ClientTaskForceRequestSignatureController : WorkFlowBaseController
    {
        private const RequestType RequestTypeEnum = RequestType.ClientTaskForceRequest;
        private const int RequestTypeInt = (int)RequestType.ClientTaskForceRequest;
        private readonly IApiWorkFlowService _apiWorkFlowService;

        /// <summary>
        /// Peek reads the TempData value without marking it for removal, so it survives later
        /// requests; an absent value reads as false.
        /// </summary>
        private bool ClientTaskForceRequestTrackIsOrdered { get { return (bool)(TempData.Peek("ClientTaskForceRequestTrackIsOrdered") ?? false); } set { TempData["ClientTaskForceRequestTrackIsOrdered"] = value; } }

        private List<ApiClientMasterRequestsSignatureModel> ClientMatserRequestSignaturesList { get { return (List<ApiClientMasterRequestsSignatureModel>)(TempData.Peek("ClientMatserRequestSignaturesList") ?? new List<ApiClientMasterRequestsSignatureModel>()); } set { TempData["ClientMatserRequestSignaturesList"] = value; } }

        public ClientTaskForceRequestSignatureController(IApiWorkFlowService apiWFService)
        {
            _apiWorkFlowService = apiWFService;
            // Header data for the task-force request type is set once per controller instance,
            // before any action calls the service.
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15414 })]
        [Audit]
        public async Task<ActionResult> Index(int? requestId)
        {
            var response = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            // A null response renders the failure view before any request-type flags are read.
            if (response == null)
            {
                return View(ApiResponseFailure);
            }

            var requestTypeModel = response.Response;
            ViewBag.SignatureRefusedComentMandatory = requestTypeModel.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestTypeModel.SignatureApprovedCommentMandatory;


            ClientTaskForceRequestTrackIsOrdered = false;

            if (requestId.HasValue)
            {
                ViewBag.RequestId = requestId;
            }
            return View();
        }

        public async Task<ActionResult> ClientTaskForceRequestSignature_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // The user and request type are overwritten on the incoming search, so the grid only
            // asks for the signed-in user's signatures of this request type, whatever the client
            // sent.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            var data = (await _apiWorkFlowService.GetClientRequestSignaturesByUser(searchModel)).Response;

            // A null result becomes an empty list, so the grid gets an empty data set instead of
            // failing.
            if (data == null) data = new List<ApiClientMasterRequestsSignatureModel>();
            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15416, 15415 })]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids arrive encrypted in the URL and are decrypted before being converted to
            // integers.
            var signatureId = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            var requestId = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));
            var model = ApiClientMasterRequestsSignatureModel.CreateFactory(signatureId, requestId);

            var masterRequestResponse = await _apiWorkFlowService.GetClientTaskForceRequestDetails(model.MasterRequestCode);
            var masterRequestModel = masterRequestResponse.Response;
            // The step number comes from the request's own signature list; if no signature matches
            // signatureId, the step defaults to 0.
            var currentMasterRequestSignature = masterRequestModel.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == signatureId);
            model.StepNumber = currentMasterRequestSignature?.StepNumber ?? 0;

            ViewBag.TrackIsOrdered = masterRequestModel.TrackCodeNavigation.IsOrdered;
            ViewBag.EmployeeModel = masterRequestModel.EmployeeCodeNavigation;
            ViewBag.RequestModel = masterRequestModel;
            // The comment-mandatory flags here come from the task-force request type, the same
            // type that Index reads.
            var response = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            ViewBag.SignatureApprovedCommentMandatory = response.Response.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = response.Response.SignatureRefusedComentMandatory;
            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15416 })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiClientMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiClientMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            bool anyException = false;


            // Validation is all-or-nothing: if any row still has Approved equal to 0, no row in
            // the batch is saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
            {
                return Json(new Tuple<bool, string>(false, ValidationMessageRes.SelectAnotherOption));

            }


            // Rows are saved one at a time; a failed or throwing row is flagged and the loop goes
            // on, so the other rows are still saved.
            foreach (var model in lstRequestSignatureModel)
            {

                try
                {
                    // The client time and its Hijri form are computed for each row and stamped on
                    // the model, together with the signer and the request type.
                    var currentClientDateTime = GetClientDateTime(DateTime.UtcNow);
                    model.SetFactorBeforeSaveSig(currentClientDateTime, ERPWeb.Helper.DateUtilities.ConvertDateToHijri(currentClientDateTime), CurrentUser.UserCode, RequestTypeInt);
                    var response = await _apiWorkFlowService.SaveClientMasterRequestSignature(model);

                    if (response.IsSucceded is false)
                    {
                        anyException = true;
                    }
                }
                catch (Exception ex)
                {
                    anyException = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Employee Task Force Signature Error");
                }
            }



            // Only a single-row batch reports failure. With three rows where one fails, the result
            // is true with the partial-error message, and the same happens when all three fail.
            if (anyException && lstRequestSignatureModel.Count == 1) return Json(new Tuple<bool, string>(false, ValidationMessageRes.SaveFailed));


            // Any batch that gets here starts the hub, including an empty list, which also returns
            // the plain success message.
            StartWorkFlowHub((RequestType)RequestTypeInt);


            return anyException ? Json(new Tuple<bool, string>(true, ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows)) : Json(new Tuple<bool, string>(true, ValidationMessageRes.SaveSuccessWithSendingEmail));
        }

    }
}
