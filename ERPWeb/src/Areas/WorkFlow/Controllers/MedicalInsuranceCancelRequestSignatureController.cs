/*
 * Serves the signature screens for medical insurance cancel requests. Index loads the request
 * type's comment rules, the grid endpoint pages the current user's signatures, the first Save
 * builds a partial view of one request with its employee data, and the posted Save stores a batch
 * of signatures. Every workflow call goes through the injected service, whose integration header
 * is bound to this request type in the constructor. A track-ordering flag is kept in TempData and
 * reset each time Index runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.Remoting.Messaging;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.UI.WebControls;
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using BLL.Recruitment;
using BLL.WorkFlow;
using DAL.Base45;
using ERPWeb.App_Start;
using ERPWeb.Helper;
using Kendo.Mvc.Infrastructure;
using Kendo.Mvc.UI;
using Microsoft.AspNet.SignalR.Json;
using Models.Attendance;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Security;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATOArchitectureBase.Paging;
using DALTATOWeb.Helper;
using Telerik.Reporting.Processing;
using Telerik.Reporting.Services;
using ConnectionInfo = CrystalDecisions.Shared.ConnectionInfo;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class MedicalInsuranceCancelRequestSignatureController : WorkFlowBaseController
    {
        /// <summary>
        /// Workflow API client shared by every action; its header is fixed in the constructor.
        /// </summary>
        private readonly IApiWorkFlowService _apiWorkFlowService;
        /// <summary>
        /// One request type drives the API header, the grid filter, the table lookup in Save and
        /// each saved signature.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.MedicalInsuranceCancelRequest;
        private const int RequestTypeInt = (int)RequestTypeEnum;

        /// <summary>
        /// Peek reads the flag without marking it for removal, so it survives further requests; a
        /// missing entry reads as false.
        /// </summary>
        private bool MedicalInsuranceCancelRequestTrackIsOrdered
        {
            get => Convert.ToBoolean(TempData.Peek("MedicalInsuranceCancelRequestTrackIsOrdered") ?? false);
            set => TempData["MedicalInsuranceCancelRequestTrackIsOrdered"] = value;
        }
        public MedicalInsuranceCancelRequestSignatureController(IApiWorkFlowService apiWFService)
        {
            _apiWorkFlowService = apiWFService;
            // Binding the header here means every later service call in this controller carries
            // this request type without passing it again.
            _apiWorkFlowService._integrationManager.HeaderData = DALTATO.Integration.Dto.HeaderData.CreateHeaderData(RequestTypeInt);

        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privileges.ViewMedicalInsuranceCancelRequestSignature })]
        public async Task<ActionResult> Index()
        {
            // A null result stops with the failure view before any ViewBag value or the flag is
            // set.
            var requestTypeResult = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            if (requestTypeResult == null)
                return View(ApiResponseFailure);
            var response = requestTypeResult.Response;
            ViewBag.SignatureReSfusedComentMandatory = response.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = response.SignatureApprovedCommentMandatory;
            MedicalInsuranceCancelRequestTrackIsOrdered = false;

            // The privilege check runs after the API call and the flag reset, so both happen even
            // when the user ends on the UnAuthorized view.
            if (!CheckAuthorization((int)Privileges.ViewMedicalInsuranceCancelRequestSignature))
                return View(UnAuthorized);
            return View();
        }

        public async Task<ActionResult> MedicalInsuranceCancelRequestSignature_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // User and request type are overwritten on the server, so values sent by the grid
            // cannot widen the search.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var requestTypeResult = await _apiWorkFlowService.GetRequestSignaturesByUser(searchModel);
            var response = requestTypeResult.Response;
            // A null response becomes an empty paging result, so the grid shows no rows.
            PagingResult<ApiMasterRequestsSignatureModel> data = response ?? new PagingResult<ApiMasterRequestsSignatureModel>();
            return Json(ConvertPagingResultToDataSourceResult(data), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privileges.EditMedicalInsuranceCancelRequestSignature, (int)Privileges.AddMedicalInsuranceCancelRequestSignature })]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids arrive encrypted in the URL and are decrypted before numeric conversion.
            int id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            int requestId = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));

            var model = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);
            var requestResult = await _apiWorkFlowService.GetMedicalInsuranceRequest(model.MasterRequestCode);
            var requestApi = requestResult.Response;
            // For a request with MainType above zero and a parent, the insurance details come from
            // the parent and the parent link is cleared. For example, a cancel request whose
            // parent holds the original insurance record shows that record as its own.
            if (requestApi != null && requestApi.MainType > 0 && requestApi.ParentRequestNavigation != null)
            {
                requestApi.MedicalInsuranceRequest = requestApi.ParentRequestNavigation.MedicalInsuranceRequest;
                requestApi.ParentRequestNavigation = null;
            }

            // The step number comes from the signature whose code matches the decrypted id, and is
            // 0 when none matches.
            var signature = requestApi.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id);
            model.StepNumber = signature?.StepNumber ?? 0;

            ViewBag.TrackIsOrdered = requestApi.TrackCodeNavigation.IsOrdered;
            ViewBag.RequestModel = requestApi;

            var relativeTypeRepository = new RelativeTypeRepository(ConnectionString, CurrentLanguage);
            ViewBag.RelativeTypes = relativeTypeRepository.GetAll();
            //***********Employee Data*************************
            EmployeeRepository employeeRep = new EmployeeRepository(ConnectionString, CurrentLanguage);
            // A request with no employee code looks up employee 0.
            var employeeInfo = employeeRep.GetEmployeeInfo(requestApi.EmployeeCode ?? 0); 
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;
            // The comment rules are read from the WF_RequestType table here, whereas Index takes
            // them from the workflow API.
            var requestTypeModel = DapperDataLayer.Query<RequestTypeModel>(ConnectionString, $"select * from WF_RequestType where RequestTypeId ={RequestTypeInt}").FirstOrDefault();
            ViewBag.SignatureApprovedCommentMandatory = requestTypeModel.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = requestTypeModel.SignatureRefusedComentMandatory;
            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)Privileges.EditMedicalInsuranceCancelRequestSignature })]
        [JsonFilter(Param = "lstRequestSignatureModel",
            JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            bool anyException = false;
            bool anySuccess = false;

            // A single row still set to Select rejects the whole batch before anything is saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == (int)ApprovedStatus.Select))
            {
                return Json(new
                {
                    IsSucced = false,
                    Message = ValidationMessageRes.SelectAnotherOption
                });
            }


            foreach (var sigModel in lstRequestSignatureModel)
            {

                try
                {
                    // The signature is stamped with the client's local time and its Hijri form.
                    DateTime now = GetClientDateTime(DateTime.UtcNow);
                 

                    // Factor Before Save Signature
                    sigModel.SetFactorBeforeSaveSig(now, now.ConvertDateToHijri(), CurrentUser.UserCode, RequestTypeInt);

                    var signatureResult = await _apiWorkFlowService.SaveSignature(sigModel);
                    var result = signatureResult.Response;
                    // Success is judged by IsSucceded alone; the returned response is not
                    // inspected.
                    if (!signatureResult.IsSucceded)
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
                    // A thrown exception is logged and the loop goes on, so later rows are still
                    // saved.
                    anyException = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save  Medical Insurance Cancel Request Signature Error");
                }

            }
           
          
            // A failure is reported as a failed save only when no row was saved; with several
            // rows the batch still counts as saved and the hub is notified, so partial failures
            // surface through the mixed-result message instead.
            if (anyException && !anySuccess)
            {
                // Reached only when every row failed. For example, two rows that both throw give
                // anyException true and anySuccess false.
                return Json(new
                {
                    IsSucced = false,
                    Message = ValidationMessageRes.SaveFailed
                });

            }
          
            // The hub is started after any row saved, and also for an empty list, where both flags
            // stay false.
            StartWorkFlowHub((RequestType)RequestTypeInt);
            if (anyException)
            {


                // Mixed outcome: for example, three rows with one failure still report success,
                // with the partial-error message.
                return Json(new
                {
                    IsSucced = true,
                    Message = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows
                });

            }
            // All rows saved, or the list was empty.
            return Json(new
            {
                IsSucced = true,
                Message = ValidationMessageRes.SaveSuccessWithSendingEmail
            });
        }


    }
}
