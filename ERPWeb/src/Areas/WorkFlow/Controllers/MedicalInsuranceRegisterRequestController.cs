/*
 * Serves the medical insurance registration request workflow screens. It lists the current user's
 * requests in a Kendo grid, prepares and saves draft requests, and deletes or cancels them. It
 * also shows request details, signature status and the status lookup list. Every data operation
 * goes through the injected workflow API service, and results come back as JSON or partial views.
 * Save (GET) builds a model either from an existing request or from a new factory with the
 * employee's workflow track. Save (POST) checks ownership, draft state and family member fields
 * before calling add or edit, and successful add, delete and cancel call StartWorkFlowHub for this
 * request type.
 */
using AutoMapper;
using BLL.Base;
using BLL.Common;
using ERPWeb.Helper;
using ERPWeb.WebModels;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Common;
using Models.Personal;
using Models.Recruitment;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Newtonsoft.Json;
using Resources = Models.WorkFlow.Resources;
using ValidationMessageRes = Models.Base.Resources.ValidationMessageRes;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class MedicalInsuranceRegisterRequestController : WorkFlowBaseController
    {
        private const global::Models.Base.RequestType RequestTypeEnum = global::Models.Base.RequestType.MedicalInsuranceRegisterRequest;
        /// <summary>
        /// Integer form of the request type. It is used as the search filter, in the track lookup
        /// and as RequestTypeCode on save, and it is cast back to the enum when notifying the
        /// workflow hub.
        /// </summary>
        private const int RequestTypeInt = (int)global::Models.Base.RequestType.MedicalInsuranceRegisterRequest;

        /// <summary>
        /// Workflow API client supplied through the constructor. It performs every read and write
        /// made by this controller's actions.
        /// </summary>
        private readonly IApiWorkFlowService _apiWFService;

        public MedicalInsuranceRegisterRequestController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
        }

        #region Main Load & Request
        /// <summary>
        /// Main Load for current functionality`s MVC page
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilege.MedicalInsuranceRegisterRequestView })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> MedicalInsuranceRegisterRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // Any user and type filters sent by the client are overwritten here, so the grid only
            // ever searches the current user's requests of this type.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            // Turns Kendo's page, size and sort settings into the paging request that the API
            // expects.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var data = (await _apiWFService.GetSearchMedicalInsuranceRequest(searchModel)).Response;

            // A null API response becomes an empty paging result, so the grid receives an empty
            // list instead of failing on null.
            if (data == null)
                data = new PagingResult<MedicalInsuranceRequestOutPutGridModel>();

            return Json(ConvertPagingResultToDataSourceResult<MedicalInsuranceRequestOutPutGridModel>(data)
                , JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Add & Edit
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilege.MedicalInsuranceRegisterRequestCreate, (int)SecurityPrivilege.MedicalInsuranceRegisterRequestEdit })]
        public async Task<ActionResult> Save(int? id)
        {
            // Uses the client's local date, not UTC. The same value is also passed in its Hijri
            // form so that both calendar dates are set on the model.
            var today = GetClientDateTime(DateTime.UtcNow);
            ApiMasterRequestsModel model;


            if (id.HasValue)
            {
                // Edit path: loads the stored request, then resets its edit-time fields for the
                // current user, date and language.
                model = (await _apiWFService.GetMedicalInsuranceRequest(id.GetValueOrDefault())).Response;
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, today, today.ConvertDateToHijri(), CurrentLanguage);
            }
            else
            {
                // New path: creates a master request for the current user and employee, then gives
                // it an empty insurance request with an empty family member list for the form to
                // fill.
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode, today, today.ConvertDateToHijri());

                model.MedicalInsuranceRequest = new MedicalInsuranceRegisterRequestModel();
                model.MedicalInsuranceRequest.MedicalInsuranceRequestFamilyMembers = new List<MedicalInsuranceRequestFamilyMemberModel>();

                // A user with no employee code gets the form straight away, with no track and no
                // RelativeTypes in ViewBag, because the track lookup needs an employee.
                if (CurrentUser.EmployeeCode == null)
                    return PartialView(model);

                // Looks up the employee's workflow track for this request type. If there is no
                // track, TrackName and TrackCode keep their factory values.
                var track = await _apiWFService.GetEmployeeTrack(CurrentUser.EmployeeCode.GetValueOrDefault(), RequestTypeInt, false);
                if (track != null && track.Response != null)
                {
                    model.TrackName = track.Response.TrackName;
                    model.TrackCode = track.Response.TrackId.GetValueOrDefault();
                }
            }

            // Relative types are loaded for the view on both the edit path and the new path.
            var relativeType = new RelativeTypeRepository(ConnectionString, CurrentLanguage);

            ViewBag.RelativeTypes = relativeType.GetAll();

            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilege.MedicalInsuranceRegisterRequestCreate })]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {

            // When a code is posted, the request is treated as an edit. It is refused if the
            // stored request is missing, has any approval, is not a draft, or was created by a
            // different user.
            if (model.MasterRequestCode != null)
            {
                var existing = (await _apiWFService.GetMedicalInsuranceRequest(model.MasterRequestCode.GetValueOrDefault())).Response;
                if (existing == null || existing.HaveAnyApproval || existing.MainType != MainType.Draft || existing.CreatedBy != CurrentUser.UserCode)
                    return Json(new { success = false, resultMessage = Resources.WFCommonRes.MsgCantEditRequestHaveAction });
            }

            // Family members are checked in order for Name, then Arabic_Name, then IdNumber, and
            // only the first failing check's message is returned. For example, a member with both
            // names set but IdNumber null gets IdNumberRequired.
            if (model.MedicalInsuranceRequest.MedicalInsuranceRequestFamilyMembers != null)
            {
                if (model.MedicalInsuranceRequest.MedicalInsuranceRequestFamilyMembers.Any(p => p.Name == null))
                    return Json(new { success = false, resultMessage = Resources.WFCommonRes.NameRequired });

                if (model.MedicalInsuranceRequest.MedicalInsuranceRequestFamilyMembers.Any(p => p.Arabic_Name == null))
                    return Json(new { success = false, resultMessage = Resources.WFCommonRes.Arabic_NameRequired });

                if (model.MedicalInsuranceRequest.MedicalInsuranceRequestFamilyMembers.Any(p => p.IdNumber == null))
                    return Json(new { success = false, resultMessage = Resources.MedicalInsuranceRegisterRequestRes.IdNumberRequired });
            }

            // Model state is checked only after the family member checks, so those messages take
            // priority over binding errors.
            if (!ModelState.IsValid)
                return Json(new { success = false, resultMessage = GetModelError() });

            // For status codes 2 and 3, ID numbers must be unique among the members. For example,
            // IDs A, A, B give 2 distinct values against 3 members, so the save is rejected.
            if ((model.MedicalInsuranceRequest.MedicalInsuranceRequestStatusCode == 3 || model.MedicalInsuranceRequest.MedicalInsuranceRequestStatusCode == 2) && model.MedicalInsuranceRequest.MedicalInsuranceRequestFamilyMembers != null)
            {
                if (model.MedicalInsuranceRequest.MedicalInsuranceRequestFamilyMembers.Select(p => p.IdNumber).Distinct().Count() != model.MedicalInsuranceRequest.MedicalInsuranceRequestFamilyMembers.Count())
                    return Json(new { success = false, resultMessage = Resources.MedicalInsuranceRegisterRequestRes.MsgCantAddMoreThanFamilyMembersBysameIdNumber });
            }
            // Captured before the API call so that only a newly created request triggers the hub
            // notification below.
            var isAdd = model.MasterRequestCode == null;
            model.RequestTypeCode = RequestTypeInt;

            WebApiResponse<MasterRequestPostResponseModel> response;
            if (model.MasterRequestCode != null)
            {
                // For status codes 2 and 3 on edit, each family member is stamped with the parent
                // request code before the API call.
                if (model.MedicalInsuranceRequest.MedicalInsuranceRequestStatusCode == 3 || model.MedicalInsuranceRequest.MedicalInsuranceRequestStatusCode == 2)
                {
                    model.MedicalInsuranceRequest.MedicalInsuranceRequestFamilyMembers?.ForEach(p =>
                    {
                        p.MasterRequestCode = model.MasterRequestCode.GetValueOrDefault();
                    });
                }
                
                response = await _apiWFService.EditMedicalInsuranceRequest(model, model.MasterRequestCode);
            }
            else
                response = await _apiWFService.AddMedicalInsuranceRequest(model);

            // On failure, the API's own message is returned and no notification is sent.
            if (!response.IsSucceded)
                return Json(new { success = false, resultMessage = response.Message });

            if (isAdd)
                StartWorkFlowHub((global::Models.Base.RequestType)RequestTypeInt);

            // Reached only on success, so success is true here.
            return Json(new { success = response.IsSucceded, resultMessage = ValidationMessageRes.SaveSuccess });
        }

        #endregion

        #region Delete
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilege.MedicalInsuranceRegisterRequestDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            // Three outcomes: API success, an API-reported failure with DeleteFailed, or an
            // exception, which is logged and reported as GeneralError. Only success notifies the
            // hub.
            bool status = false;
            string message;
            try
            {
                var response = await _apiWFService.RemoveMedicalInsuranceRequest(id);
                if (response.IsSucceded)
                {
                    status = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    status = false;
                    message = ValidationMessageRes.DeleteFailed;
                }
            }
            catch (Exception ex)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Controller, "Delete Medical Insurance Register Request Error", false);
            }
            if (status)
                StartWorkFlowHub((global::Models.Base.RequestType)RequestTypeInt);


            return Json(new { success = status, resultMessage = message });
        }
        #endregion

        #region Cancel Request
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.MedicalInsuranceRegisterRequestCancel })]
        public async Task<ActionResult> Cancel(int id)
        {
            var status = false;
            // Stays empty on success, so a successful cancel returns no message.
            var message = string.Empty;
            var today = GetClientDateTime(DateTime.UtcNow);
            try
            {
                var obj = (await _apiWFService.GetMedicalInsuranceWithOutSigById(id)).Response;

                var model = new ApiMasterRequestsModel();
                // The cancel model carries only the request id, the acting user and the client's
                // date in both calendars.
                model.CreateFactoryForCancelRequest(id, CurrentUser.UserCode,
                   today, today.ConvertDateToHijri());

                var response = await _apiWFService.CancelRequest(model);
                status = response.IsSucceded;
                // On an API failure, the API's message is passed through unchanged.
                if (!status)
                    message = response.Message;
            }
            catch (Exception ex)
            {
                // Any exception is logged and reported as a general error, and the hub is not
                // notified.
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Controller, "Cancel Medical Insurance Register Request Error", false);
            }
            if (status)
                StartWorkFlowHub((global::Models.Base.RequestType)RequestTypeInt);

            return Json(new { success = status, resultMessage = message });
        }
        #endregion

        #region Summary Page
        /// <summary>
        /// Get view for partial view page
        /// </summary>
        public async Task<ActionResult> RequestSignaturesStatus(int id)
        {
            // Loads the signature status for the given request and renders it in the shared
            // _RequestSignaturesStatus partial.
            var model = (await _apiWFService.GetMasterRequestsSignatures(id)).Response;

            return PartialView("_RequestSignaturesStatus", model);
        }
        #endregion

        #region Details
        public async Task<ActionResult> Details(int id)
        {
            // Details loads the request and relative types the same way as the edit form, so
            // relative type values can be shown in the view.
            var model = (await _apiWFService.GetMedicalInsuranceRequestDetails(id)).Response;

            var relativeType = new RelativeTypeRepository(ConnectionString, CurrentLanguage);
            ViewBag.RelativeTypes = relativeType.GetAll();

            return PartialView(model);
        }
        #endregion

        #region Json Functions
        /// <summary>
        /// The output is cached for 60 seconds, so status list changes may take up to a minute to
        /// appear.
        /// </summary>
        [OutputCache(Duration = 60)] // 1 minutes
        public async Task<ActionResult> GetMedicalInsuranceRequestStatus()
        {
            var medicalInsuranceRequestStatus = await _apiWFService.GetMedicalInsuranceRequestStatus();
            if (!medicalInsuranceRequestStatus.IsSucceded)
            {
                return Json(new { success = false, resultMessage = medicalInsuranceRequestStatus.Message });
            }
            // On success, the status list itself is returned with GET allowed.
            return Json(medicalInsuranceRequestStatus.Response, JsonRequestBehavior.AllowGet);
        }
        #endregion



    }
}
