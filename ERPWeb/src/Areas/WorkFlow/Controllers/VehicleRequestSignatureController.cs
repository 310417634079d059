/*
 * Serves the approver's side of vehicle requests: the signature page, a grid of signatures
 * assigned to the current user, a form for one signature, and a post that saves approve or refuse
 * decisions in bulk. As in the requester's controller, the constructor gives the API service its
 * integration header from RequestTypeInt. The signature form combines three sources: the request
 * from the API, employee data from EmployeeRepository, and the request type row queried directly
 * from WF_RequestType. The bulk save sends each signature on its own and reports success if at
 * least one was saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using BLL.Personal;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class VehicleRequestSignatureController : WorkFlowBaseController
    {
        #region Constants for VehicleRequestSignatureController

        private const RequestType RequestTypeEnum = RequestType.VehicleRequest;
        private const int RequestTypeInt = 16;

        #endregion


        private readonly IApiWorkFlowService _apiWorkFlowService;

        public VehicleRequestSignatureController(IApiWorkFlowService apiWFService)
        {
            _apiWorkFlowService = apiWFService;
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);

        }
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs =new[] { (int)WorkFlowPrivilege.WFVehicleSignature}) ]
        public async Task<ActionResult> Index(int? requestId)
        {
            // The request type's comment-mandatory flags from the API go into ViewBag. A null API
            // response returns View(ApiResponseFailure) before any flag is set.
            var apiReqResponse = await _apiWorkFlowService.GetRequestType(RequestTypeInt);

            if (apiReqResponse == null)
                return View(ApiResponseFailure);
            ApiRequestTypeModel response = apiReqResponse.Response;
            ViewBag.SignatureApprovedCommentMandatory = response.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = response.SignatureRefusedComentMandatory;
            if (requestId != null)
                ViewBag.RequestId = requestId;
            return View();
        }

        public async Task<ActionResult> VehicleRequest_Read([DataSourceRequest] DataSourceRequest request,
                                                                RequestSearch searchModel)
        {

            // The user and type are overwritten server-side, the same way as in the requester's
            // grid. A null result becomes an empty page.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;

            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var apiResonse = await _apiWorkFlowService.GetRequestSignaturesByUser(searchModel);
            var items = apiResonse.Response;
            if (items == null)
                items = new DALTATOArchitectureBase.Paging.PagingResult<ApiMasterRequestsSignatureModel>();
            return
                Json(
                    ConvertPagingResultToDataSourceResult(items), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)WorkFlowPrivilege.WFVehicleSignatureApproveRefuse, (int)WorkFlowPrivilege.WFVehicleSignatureReturn })]
        public async Task<ActionResult> Save(int id, int requestId)
        {
            // The step number comes from the loaded request's signature whose code equals id, or
            // is 0 when none matches.
            var model = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);
            var apiResponse = await _apiWorkFlowService.GetVehicleRequest(model.MasterRequestCode);
            var request = apiResponse.Response;

            var sig = request.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id);

            model.StepNumber = sig?.StepNumber ?? 0;

            //  يستخدم لاظهار اعداد متسلسلة ضمن المسار
            ViewBag.TrackIsOrdered = request.TrackCodeNavigation.IsOrdered;

            // Employee details come from the local database and the photo from GetEmployeeImage,
            // not from the workflow API. A request without an employee code is looked up as
            // employee 0.
            var empRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            EmployeeModel employeeInfo = empRepo.GetEmployeeInfo(request.EmployeeCode.GetValueOrDefault());
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;

            ViewBag.RequestModel = request;

            // Reads the same comment-mandatory flags that Index gets from the API, here through a
            // parameterised query on WF_RequestType by RequestTypeInt.
            RequestTypeModel reqTypeModel = DAL.Base45.DapperDataLayer.Query<RequestTypeModel>(ConnectionString,
                "select * from WF_RequestType where RequestTypeId = @RequestTypeId",
                new Dictionary<string, object> { { "RequestTypeId", RequestTypeInt } }).FirstOrDefault();
            ViewBag.SignatureApprovedCommentMandatory = reqTypeModel.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = reqTypeModel.SignatureRefusedComentMandatory;

            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)WorkFlowPrivilege.WFVehicleSignatureApproveRefuse })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel, double? vehicleCost)
        {
            // Authorization is checked again inside the action, besides the attribute. Failure
            // returns View(UnAuthorized).
            if (!base.CheckAuthorization((int)WorkFlowPrivilege.WFVehicleSignatureApproveRefuse))
                return View(UnAuthorized);

            bool anyException = false;
            bool anySaved = false;
            // One entry still set to WFActionType.None rejects the whole batch before anything is
            // saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == Convert.ToInt32(WFActionType.None)))
            {
                return Json(new { status = false, message = ValidationMessageRes.SelectAnotherOption }
                    );
            }

            // Each signature is saved independently. A failed response or an exception only sets
            // anyException, and the loop continues with the rest.
            foreach (ApiMasterRequestsSignatureModel model in lstRequestSignatureModel)
            {
                try
                {
                    if (model.Approved != Convert.ToInt32(WFActionType.None))
                    {
                        var clientDateTime = GetClientDateTime(DateTime.UtcNow);
                        // Each signature gets the client's local time, its Hijri form, the current
                        // user and RequestTypeInt. The same vehicleCost is attached to every
                        // signature in the batch.
                        model.SetFactorBeforeSaveSig(clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime, 0), CurrentUser.UserCode, RequestTypeInt);
                        model.UpdateRequestExtraProperty = new ApiUpdateRequestExtraPropertyModel();
                        model.UpdateRequestExtraProperty.VehicleRequestVehicleCost = vehicleCost;
                        var apiResponse = await _apiWorkFlowService.SaveSignature(model);
                        if (!apiResponse.IsSucceded)
                            anyException = true;
                        else
                            anySaved = true;

                    }

                }
                catch (System.Exception ex)
                {
                    anyException = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Data,
                                          "Save Vehicle Request Signature Error", false);
                }
            }
            // Example: three signatures with one failing give anyException and anySaved both true,
            // so the result is status true with SaveSuccessWithEmailAndErrorinSomeRows. Only when
            // none saved is SaveFailed returned. An empty list saves nothing yet reaches the
            // success branch.
            if (anyException && !anySaved)
            {
                return Json(new { status = false, message = ValidationMessageRes.SaveFailed });
            }

            // The hub starts whenever the batch is not a total failure, including partial success.
            StartWorkFlowHub(RequestTypeEnum);
            if (anyException)
            {
                return Json(new { status = true, message = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows }
                    );
            }
            return Json(new { status = true, message = ValidationMessageRes.SaveSuccessWithSendingEmail });

        }
    }
}
