/*
 * Serves the signature screen for new job requests: a page, a grid read, a per-signature dialog
 * and a batch save. Every action goes through the injected workflow API service, whose integration
 * header is set to the new-job-request type in the constructor, before any action runs. The page
 * and the dialog both read the request type to learn whether approve or refuse comments are
 * mandatory. The batch save submits each signature separately, counts successes and failures, and
 * notifies the workflow hub only when at least one row was saved.
 */
using BLL.Base;
using BLL.Personal;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration.Dto;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using static ERPWeb.Helper.DateUtilities;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class NewJobRequestSignatureController : WorkFlowBaseController
    {
        const RequestType RequestTypeEnum = RequestType.NewJobRequest;
        const int RequestTypeInt = (int)RequestType.NewJobRequest;
        private readonly IApiWorkFlowService _apiWorkFlowService;
        public NewJobRequestSignatureController(IApiWorkFlowService apiWFService) {
            _apiWorkFlowService = apiWFService;
            // The header lives on the service's integration manager, so each API call made through
            // this controller carries the new job request type.
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [Audit, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { PrivilegeIds.JobRequestSignature })]
        public async Task<ActionResult> Index(int? requestId) { 
            var res = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            // A null result from the type lookup renders the shared failure view instead of the
            // page.
            if (res is null) { return View(ApiResponseFailure); }
            var reqModel = res.Response;
            ViewBag.SignatureRefusedComentMandatory = reqModel.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = reqModel.SignatureApprovedCommentMandatory;
            // ViewBag.RequestId stays unset when no id is passed in.
            if (requestId.HasValue) ViewBag.RequestId = requestId;
            return View();
        }

        public async Task<ActionResult> NewJobRequestSignature_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel) {
            // These values overwrite whatever the client sent, so the grid lists only signatures
            // of the current user for this request type.
            searchModel.SrchUserId = CurrentUser.UserCode; searchModel.SrchRequestType = RequestTypeInt;
            // Kendo paging, sorting and filtering are translated to the API's paging request here
            // and converted back when the result returns.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var res = await _apiWorkFlowService.GetRequestSignaturesByUser(searchModel);
            // A null Response becomes an empty paging result, so the grid receives an empty page.
            return Json(ConvertPagingResultToDataSourceResult(res.Response ?? new()), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { PrivilegeIds.ApproveRequest, PrivilegeIds.RefuseRequest })]
        public async Task<ActionResult> Save(int id, int requestId) {

            // The factory builds the model from both ids, and its MasterRequestCode selects which
            // request is loaded next.
            var model = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);
            var res = await _apiWorkFlowService.GetNewJobRequest(model.MasterRequestCode);
            var request = res.Response;
            var sig = request.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id);
            // When no signature of the request matches the id, the step number falls back to 0.
            model.StepNumber = sig?.StepNumber ?? 0; 
            model.MasterRequestCodeNavigation = request;

            ViewBag.TrackIsOrdered = request.TrackCodeNavigation.IsOrdered;
            EmployeeRepository repEmp = new EmployeeRepository(this.ConnectionString, this.CurrentLanguage);
            // Employee details come from the local repository, not the API; a null EmployeeCode is
            // looked up as 0.
            ViewBag.EmployeeModel = repEmp.GetEmployeeInfo(request.EmployeeCode.GetValueOrDefault());
            ViewBag.RequestModel = request;

            var resReqType = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            ViewBag.SignatureApprovedCommentMandatory = resReqType.Response.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = resReqType.Response.SignatureRefusedComentMandatory;

            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { PrivilegeIds.ApproveRequest })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel, string sectionCode)
        {
            bool anyException = false;
            bool anySaved = false;
            // One row with Approved equal to 0 rejects the whole batch before any row is saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
            {
                return Json(new { success = false, strMessage = ValidationMessageRes.SelectAnotherOption });
            }

            foreach (var masterRequestSignature in lstRequestSignatureModel)
            {
                try
                {
                    if (masterRequestSignature.Approved != 0)
                    {
                        // Each row gets the client-local time at its own save, the Hijri form of
                        // that same time and the current user as signer.
                        var now = GetClientDateTime(DateTime.UtcNow);
                        masterRequestSignature.SetFactorBeforeSaveSig(now, ConvertDateToHijri(now), CurrentUser.UserCode, RequestTypeInt);
                        // The one section code from the request is applied to every row in the
                        // batch.
                        masterRequestSignature.UpdateRequestExtraProperty = new ApiUpdateRequestExtraPropertyModel() { NewJobRequestSectionCode = sectionCode };
                        var result = await _apiWorkFlowService.SaveSignature(masterRequestSignature);
                        // A failed API result and a thrown exception both count as an error, and
                        // the loop moves on to the next row; for example, three rows with one
                        // failure and two saves return success with the partial-error message.
                        if (!result.IsSucceded) anyException = true;
                        else anySaved = true;
                    }
                }
                catch (System.Exception ex)
                {
                    anyException = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save New Job Request Signature Error");
                }
            }
            // A save in which no row was saved returns failure and skips the hub notification; a
            // batch with some saved rows reports success with a partial-error message.
            if (anyException && !anySaved)
                return Json(new { success = false, strMessage = ValidationMessageRes.SaveFailed });

            // The hub is started once per batch, after all rows are processed.
            StartWorkFlowHub(RequestTypeEnum);

            if (anyException)
                return Json(new { success = true, strMessage = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });
            
            return Json(new { success = true, strMessage = ValidationMessageRes.SaveSuccessWithSendingEmail });
        }

    }
}
