/*
 * Serves the screens where a user signs employee delegation requests, relaying workflow API data
 * and some direct database reads to Kendo grids and partial views. The constructor stamps this
 * request type into the service's integration header before any action calls the service. Index
 * loads the comment rules and resets a TempData flag. The read action pages the current user's
 * signatures. The GET Save builds the signing form, and the POST Save submits a batch of
 * signatures and reports one combined result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using BLL.Personal;
using DAL.Base45;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.WorkFlow;
using DALTATOArchitectureBase.Paging;
using static BLL.Base.LogInterface;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class EmployeeDelegationRequestSignatureController : WorkFlowBaseController
    {
        private readonly IApiWorkFlowService _apiWorkFlowService;
        private const RequestType RequestTypeEnum = RequestType.EmployeeDelegationRequest;
        /// <summary>
        /// Integer form of the request type, passed to the API calls, the hub and the SQL filter.
        /// </summary>
        private const int RequestTypeInt = (int)RequestTypeEnum;
        /// <summary>
        /// Backed by TempData. Peek keeps the value for later requests instead of consuming it, and
        /// a missing key reads as false.
        /// </summary>
        private bool EmployeeDelegationRequestTrackIsOrdered
        {
            get { return (bool?)TempData.Peek("EmployeeDelegationRequestTrackIsOrdered") ?? false; }
            set { TempData["EmployeeDelegationRequestTrackIsOrdered"] = value; }
        }
        public EmployeeDelegationRequestSignatureController(IApiWorkFlowService apiWFService)
        {
            _apiWorkFlowService = apiWFService;
            // Sets HeaderData on the integration manager exposed by the injected service, so it is
            // in place before any action runs.
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15423 })]
        public async Task<ActionResult> Index(int? requestId)
        {
            var response =await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            // A null API response ends here with the failure view.
            if (response is null)
            {
                return View(ApiResponseFailure);
            }
            var item = response.Response;
            ViewBag.SignatureRefusedComentMandatory = item.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = item.SignatureApprovedCommentMandatory;
            // Reset on every visit to the page.
            EmployeeDelegationRequestTrackIsOrdered = false;
            // The request id is optional and reaches the view only when supplied.
            if (requestId != null)
                ViewBag.RequestId = requestId;
            return View();

        }

        public async Task<ActionResult> EmployeeDelegationRequestSignature_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // User and request type are overwritten on the server, so whatever the client sent for
            // these filters is ignored.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = await _apiWorkFlowService.GetRequestSignaturesByUser(searchModel);
            var items = result.Response;
            // A null result becomes an empty paging result, so the grid receives an empty data
            // set.
            if (items is null)
                items = new PagingResult<ApiMasterRequestsSignatureModel>();
            return Json(ConvertPagingResultToDataSourceResult(items), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15425, 15424 })]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids arrive encrypted in the URL and are decrypted before conversion.
            int id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            int requestId = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));
            var model = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);

            var result =await _apiWorkFlowService.GetEmployeeDelegationRequest(model.MasterRequestCode);
            var request = result.Response;
            // Picks the signature whose code matches the decrypted id. If none matches, StepNumber
            // falls back to 0.
            var currentStepSig = request.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id);
            model.StepNumber = currentStepSig?.StepNumber ?? 0;
            ViewBag.TrackIsOrdered = request.TrackCodeNavigation.IsOrdered;
            ViewBag.RequestModel = request;
            var empdelegationRepo = new EmployeeDelegationRepositry(ConnectionString, CurrentLanguage);
            // The full request type list is handed to the repository for the delegation detail
            // lookup.
            var requestTypeList = DapperDataLayer.Query<RequestTypeModel>(ConnectionString, "select * from WF_RequestType").ToList();

            try
            {
                var Delegationdetails = empdelegationRepo.GetDelegationDetalsForReqSignById(request.EmployeeDelegationRequestNavigations.DelegationId, requestTypeList);
                ViewBag.DelegationDetails = Delegationdetails;

            }
            catch (Exception)
            {
                throw;
            }

            // These flags are read straight from the WF_RequestType table here, whereas Index
            // takes them from the API.
            var requestTypeModel = DapperDataLayer.Query<RequestTypeModel>(ConnectionString, string.Format("select * from WF_RequestType where RequestTypeId ={0}", RequestTypeInt)).FirstOrDefault();
            ViewBag.SignatureApprovedCommentMandatory = requestTypeModel.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = requestTypeModel.SignatureRefusedComentMandatory;
            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15425 })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            bool anyException = false;
            bool anySuccess = false;
            // If any row has Approved == 0, the whole batch is rejected before anything is saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
            {
                return Json(new
                {
                    success = false,
                    message = ValidationMessageRes.SelectAnotherOption
                });
            }
            // Each signature is saved on its own. A failed response or an exception marks
            // anyException, and the loop carries on.
            foreach (var item in lstRequestSignatureModel)
            {
                try
                {
                    // The timestamp is taken per item in client time, along with its Hijri form.
                    var currentDateTime = GetClientDateTime(DateTime.UtcNow);
                  var hijiriDateTime = DateUtilities.ConvertDateToHijri(currentDateTime, Lang.EN);
                    item.SetFactorBeforeSaveSig(currentDateTime, hijiriDateTime, CurrentUser.UserCode,RequestTypeInt);
                    var response = await _apiWorkFlowService.SaveSignature(item);
                    if (!response.IsSucceded)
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
                    WriteLog(e.ToString(), LogCategory.Exception, "Save  Employee Delegation Request Signature Error");
                }
            }
            // Only fails when nothing succeeded. For example, with 3 rows where 1 throws, both
            // flags are true, so the result is success with the partial-error message. An empty
            // list sets neither flag and is reported as a full success.
            if (anyException && !anySuccess)
            {
                return Json(new
                {
                    success = false,
                    message = ValidationMessageRes.SaveFailed
                });
            }
            // Reached whenever at least one row saved, or the list was empty.
            StartWorkFlowHub((RequestType)RequestTypeInt);
            return Json(new
            {
                success = true,
                message = anyException ? ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows : ValidationMessageRes.SaveSuccessWithSendingEmail,
            });

        }
        /// <summary>
        /// Looks up signatures by delegation id and shows them in the same status partial as
        /// RequestSignaturesStatus.
        /// </summary>
        public async Task<ActionResult> GetMasterRequestsSigsByDelegationId(int delegationId)
        {
            var result = await _apiWorkFlowService.GetMasterRequestsSigsByDelegationId(delegationId);
            var model = result.Response;
            return PartialView("_RequestSignaturesStatus", model);
        }

        /// <summary>
        /// Renders the status partial from the signatures the API returns for the given id.
        /// </summary>
        public async Task<ActionResult> RequestSignaturesStatus(int id)
        {
            var result = await _apiWorkFlowService.GetMasterRequestsSignatures(id);
            var model = result.Response;
            return PartialView("_RequestSignaturesStatus", model);
        }

    }
}
