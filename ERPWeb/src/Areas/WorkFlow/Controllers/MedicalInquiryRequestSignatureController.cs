/*
 * Handles signing of medical inquiry workflow requests by the current user. The constructor sets
 * the request type on the shared integration manager's header data, so every later workflow API
 * call carries it. Index reads the request type's comment rules and resets a TempData flag. The
 * grid read action pages through signatures scoped to the current user and request type. The GET
 * Save action decrypts the signature and request codes and gathers request, employee and
 * comment-rule data for the form. The POST Save action saves each posted signature on its own,
 * merges the outcomes into one JSON reply and notifies the workflow hub.
 */
using BLL.Base;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATOArchitectureBase;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
namespace ERPWeb.Areas.WorkFlow.Controllers
{

    public class MedicalInquiryRequestSignatureController : WorkFlowBaseController
    {
        private readonly IApiWorkFlowService _apiWorkFlowService;
        const RequestType RequestTypeEnum = RequestType.MedicalInquiryRequest;
        private const int RequestTypeInt = (int)RequestType.MedicalInquiryRequest;
        private bool MedicalInquiryRequestTrackIsOrdered
        {
            // Peek reads the value without marking it for removal, so it lasts across requests; a
            // missing or non-bool entry reads as false.
            get => TempData.Peek("MedicalInquiryRequestTrackIsOrdered") as bool? ?? false;

            set => TempData["MedicalInquiryRequestTrackIsOrdered"] = value;
        }
        #region Constructor

        public MedicalInquiryRequestSignatureController(IApiWorkFlowService apiWFService) : base()
        {
            _apiWorkFlowService = apiWFService;
            // Set once per controller instance, before any action calls the API.
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);

        }

        #endregion

        #region Actions
        [Audit, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15187 })]
        public async Task<ActionResult> Index(int? requestId)
        {
            // The API call and the flag reset below run before the privilege check, so they also
            // run for users who then get the UnAuthorized view.
            var apiResult = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            if (apiResult == null)
            {
                // A null API result ends the request with the failure view before any ViewBag
                // value is set.
                return View(ApiResponseFailure);
            }
            var requestTypeModel = apiResult.Response;
            MedicalInquiryRequestTrackIsOrdered = false;
            ViewBag.SignatureRefusedComentMandatory = requestTypeModel.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestTypeModel.SignatureApprovedCommentMandatory;
            if (requestId != null)
            {
                ViewBag.RequestId = requestId;
            }
            if (!(CheckAuthorization(15187)))
            {
                return View(UnAuthorized);
            }

            return View();
        }

        public async Task<ActionResult> MedicalInquiryRequestSignature_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {

            // Any user or request-type value posted by the grid is replaced, so results always
            // belong to the signed-in user and this request type.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var result = await _apiWorkFlowService.GetRequestSignaturesByUser(searchModel);

            // A null Response becomes an empty paging result, so the grid gets an empty list
            // instead of an error.
            var queryPagingResult = result.Response ?? new PagingResult<ApiMasterRequestsSignatureModel>();

            return Json(ConvertPagingResultToDataSourceResult(queryPagingResult), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15189, 15188 })]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both codes arrive encrypted in the URL; the decrypted text must parse as an integer,
            // or Convert.ToInt32 throws.
            int masterRequestSignatureCode = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            int masterRequestCode = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));

            var reqSig = ApiMasterRequestsSignatureModel.CreateFactory(masterRequestSignatureCode, masterRequestCode);
            var marq = await _apiWorkFlowService.GetMedicalInquiryRequest(reqSig.MasterRequestCode);
            var requestSignatureInfo = marq.Response.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == masterRequestSignatureCode);
            // When the request has no signature with this code, the step number falls back to 0.
            reqSig.StepNumber = requestSignatureInfo?.StepNumber ?? 0;

            // Assumes marq.Response and its TrackCodeNavigation are non-null.
            ViewBag.TrackIsOrdered = marq.Response.TrackCodeNavigation.IsOrdered;
            ViewBag.RequestModel = marq.Response;
            BLL.Personal.EmployeeRepository employeeRepository = new BLL.Personal.EmployeeRepository(ConnectionString, CurrentLanguage);

            var employeeModel = employeeRepository.GetEmployeeInfo(marq.Response.EmployeeCode.GetValueOrDefault());
            EmployeeModel employeeAdmin = employeeModel;
            employeeAdmin.UserImage = await this.GetEmployeeImage(employeeModel.EmployeeCode);
            ViewBag.EmployeeModel = employeeModel;
            // Reads the comment rules straight from WF_RequestType with Dapper, not through the
            // API as Index does; a row must exist, or the next line dereferences null.
            var requestType = DAL.Base45.DapperDataLayer.Query<RequestTypeModel>(ConnectionString, $"select * from WF_RequestType where RequestTypeId ={RequestTypeInt}").FirstOrDefault();
            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            return View(reqSig);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15189 })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            bool anyException = false;
            bool anySaved = false;

            // The whole batch is rejected before anything is saved if any row has Approved 0; for
            // example, three rows with one at 0 save nothing.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
            {
                return Json(new { success = false, msg = ValidationMessageRes.SelectAnotherOption });
            }

            foreach (var model in lstRequestSignatureModel)
            {
                try
                {
                    // The client time is taken again for each row, so each signature is stamped
                    // with the time it was saved.
                    var clientDateTime = GetClientDateTime(DateTime.UtcNow);
                    var hijiriDateTime = DateUtilities.ConvertDateToHijri(clientDateTime);
                    // Sets the dates, the signing user and the request type before the row is sent
                    // to the API.
                    model.SetFactorBeforeSaveSig(clientDateTime, hijiriDateTime, CurrentUser.UserCode, RequestTypeInt);

                    var result = await _apiWorkFlowService.SaveSignature(model);
                    int createdMasterRequestSignatureCode = result.Response;

                    if (result.IsSucceded)
                    {
                        anySaved = true;
                        var marq = await _apiWorkFlowService.GetMedicalInquiryRequest(model.MasterRequestCode);
                        var marqInfo = marq.Response;
                    }
                    else
                    {
                        // A reply that does not succeed counts as a failure, just like a thrown
                        // exception.
                        anyException = true;
                    }
                }
                catch (Exception exc)
                {
                    // A failure on one row is logged, and the loop goes on with the next row.
                    anyException = true;
                    LogInterface.WriteLog(exc.ToString(), LogInterface.LogCategory.Error, "Save Medical Inquiry Request Signature Error");
                }
            }

            // When no row was saved, any failure returns success=false; with several rows a partial
            // failure still reports success with a warning message.
            if (anyException && !anySaved)
            {
                return Json(new { success = false, msg = ValidationMessageRes.SaveFailed });
            }

            // Other users are notified whenever at least one row may have saved; this runs for any
            // batch in which not every row failed.
            StartWorkFlowHub(RequestType.MedicalInquiryRequest);
            // For example, two rows where one saves and one throws give success true with the
            // partial-error message.
            if (anyException)
            {
                return Json(new { success = true, msg = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });
            }
            // Reached when no row failed, and also for an empty list, which passes the Approved
            // check and saves nothing.
            return Json(new { success = true, msg = ValidationMessageRes.SaveSuccessWithSendingEmail });

        }

        #endregion
    }
}
