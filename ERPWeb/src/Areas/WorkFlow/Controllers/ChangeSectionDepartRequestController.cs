/*
 * Serves change-section/department workflow requests: a paged grid of the signed-in user's
 * requests, an add/edit form, and save, delete, cancel, signature-status and details actions.
 * Every data call goes through the injected workflow API service, whose integration header the
 * constructor stamps with this request type before any action runs. An existing request can only
 * be re-saved when the stored copy has no approvals, is FromCenter, and was created by the current
 * user. A successful add, delete or cancel calls StartWorkFlowHub with the request type, but an
 * edit does not. Actions answer with partial views or with JSON carrying status and message.
 */
using System.Collections.Generic;
using BLL.Base;
using BLL.Logging;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATO.Integration.Interface;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using DALTATO.Integration.Dto;
using Models.Base.Resources;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class ChangeSectionDepartRequestController : WorkFlowBaseController
    {
        /// <summary>
        /// Shared by every action; the constructor mutates its integration manager's header, so all
        /// calls from this controller carry that header.
        /// </summary>
        private readonly IApiWorkFlowService _apiWFService;
        /// <summary>
        /// The same request type is kept twice: as the enum for StartWorkFlowHub, and as an int for
        /// search models, API payloads and the header.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.ChangeSectionDepartRequest;
        private const int RequestTypeInt = (int)RequestType.ChangeSectionDepartRequest;


        public ChangeSectionDepartRequestController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            // Runs once per controller instance, before any action, so each service call made here
            // is tagged with this request type.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);

        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PrivilegeIDs.ViewChangeSectionDepartRequest })]
        [Audit]

        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Grid read for the Kendo data source. Whatever the client posts for user and request type
        /// is overwritten with the signed-in user's code and this request type.
        /// </summary>
        public async Task<ActionResult> ChangeSectionDepartRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;

            // Kendo paging and sorting are translated into the API's paging request, so paging
            // happens on the API side.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var model = (await _apiWFService.GetSearchChangeSectionDepartRequest(searchModel)).Response;
            // A null API response becomes an empty paging result, so the grid still receives a
            // well-formed data source result instead of null.
            if (model == null)
            {
                model = new DALTATOArchitectureBase.Paging.PagingResult<ChangeSectionDepartRequestOutPutGridModel>();
            }

            return Json(ConvertPagingResultToDataSourceResult(model), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PrivilegeIDs.AddChangeSectionDepartRequest, (int)PrivilegeIDs.EditChangeSectionDepartRequest })]
        public async Task<ActionResult> Save(int? id)
        {
            // The client time is computed once and used for both the Gregorian and the Hijri
            // stamp, so the two dates always describe the same moment.
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            ApiMasterRequestsModel model;
            if (id != null)
            {
                // The ?? 0 only unwraps the nullable; id is known to be non-null inside this
                // branch.
                model = (await _apiWFService.GetChangeSectionDepartRequest(id ?? 0)).Response;

                model.SetFactoryBeforeEdit(CurrentUser.UserCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime), CurrentLanguage);

            }
            else
            {
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime));

                // The track lookup is keyed by employee code, so a user without one gets the blank
                // form with no track filled in.
                if (CurrentUser.EmployeeCode == null) return PartialView(model);

                var track = await _apiWFService.GetEmployeeTrack(CurrentUser.EmployeeCode ?? 0, RequestTypeInt);

                // The track is optional. When the API returns nothing, the factory's values stay.
                // A null TrackId becomes TrackCode 0.
                if (track != null && track.Response != null)
                {
                    model.TrackName = track.Response.TrackName;
                    model.TrackCode = track.Response.TrackId ?? 0;
                }

            }

            return PartialView(model);
        }

        [System.Web.Mvc.HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PrivilegeIDs.SaveChangeSectionDepartRequest })]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            if (model.MasterRequestCode != null)
            {
                var storedRequest = (await _apiWFService.GetChangeSectionDepartRequest(model.MasterRequestCode ?? 0)).Response;
                // Any one condition blocks the edit. For example, a request with no approvals that
                // another user created is still refused, and so is a request whose stored copy
                // cannot be loaded.
                if (storedRequest == null || storedRequest.HaveAnyApproval || storedRequest.MainType != RequestMainType.FromCenter || storedRequest.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new { status = false, message = WFCommonRes.MsgCantEditRequestHaveAction });
                }
            }
            string message = string.Empty;

            var employeesEmails = new List<EmployeeModel>();
            // Captured before the API call, so that only new requests later trigger the workflow
            // hub.
            var isAdd = model.MasterRequestCode == null;

            // The request type is set on the server, whatever value the form posted.
            model.RequestTypeCode = RequestTypeInt;

            WebApiResponse<MasterRequestPostResponseModel> result;
            if (model.MasterRequestCode != null)
            {
                result = await _apiWFService.EditChangeSectionDepartRequest(model, model.MasterRequestCode);
            }
            else
            {
                result = await _apiWFService.AddChangeSectionDepartRequest(model);
            }

            if (!result.IsSucceded)
            {
                return Json(new { status = false, message = result.Message });
            }

            message = ValidationMessageRes.SaveSuccessWithSendingEmail;

            if (isAdd)
            {
                StartWorkFlowHub(RequestTypeEnum);
            }
            // Reaching this line means the call succeeded, because failures returned above, so
            // status is true.
            return Json(new { status = result.IsSucceded, message = message });
        }

        [System.Web.Mvc.HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PrivilegeIDs.DeleteChangeSectionDepartRequest })]
        public async Task<ActionResult> Delete(int id)
        {
            bool isDeleted;
            string message;
            try
            {
                if ((await _apiWFService.RemoveChangeSectionDepartRequest(id)).IsSucceded)
                {
                    isDeleted = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    isDeleted = false;
                    message = ValidationMessageRes.DeleteFailed;
                }
            }
            catch (Exception e)
            {
                isDeleted = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Controller, "Delete Change Section Depart Request Error", false);
            }
            if (isDeleted)
                StartWorkFlowHub(RequestTypeEnum);
            
            return Json(new { status = isDeleted, message = message });
        }

        [System.Web.Mvc.HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PrivilegeIDs.CancelChangeSectionDepartRequest })]
        public async Task<ActionResult> Cancel(int id)
        {
            var status = false;
            var message = string.Empty;

            var employeesEmails = new List<EmployeeModel>();

            var clientDateTime = GetClientDateTime(DateTime.UtcNow);

            try
            {
                var CancelResult = (await _apiWFService.GetChangeSectionDepartWithOutSigById(id)).Response;

                ApiMasterRequestsModel MasterRequestsModel = new ApiMasterRequestsModel();
 
                MasterRequestsModel.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime));

                
                var response = await _apiWFService.CancelRequest(MasterRequestsModel);

                var resultResponse = response.Response;
                if (response.IsSucceded)
                {
                    message = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    status = true;
                }
            }
            catch (Exception e)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Controller, "Cancel Change Section Depart Request Error", false);
            }

            // The hub is notified only after a confirmed cancel. A failed or thrown cancel sends
            // no notification.
            if (status)
                StartWorkFlowHub(RequestTypeEnum);

            return Json(new { status = status, message = message });


        }

        /// <summary>
        /// Loads the signature list for the request and renders it in the shared
        /// _RequestSignaturesStatus partial.
        /// </summary>
        public async Task<ActionResult> RequestSignaturesStatus(int id)
        {
            var model = (await _apiWFService.GetMasterRequestsSignatures(id)).Response;
            return PartialView("_RequestSignaturesStatus", model);

        }

        public async Task<ActionResult> Details(int id)
        {
            var model = (await _apiWFService.GetChangeSectionDepartRequestDetails(id)).Response;

            // For requests that are not FromCenter, the change-section data is copied up from the
            // parent request and the parent link is cleared. The view then reads
            // ChangeSectionDepartRequest from the model itself in both cases.
            if(model != null && model.MainType != RequestMainType.FromCenter)
            {
                model.ChangeSectionDepartRequest = model.ParentRequestNavigation.ChangeSectionDepartRequest;
                model.ParentRequestNavigation = null;
            }


            return PartialView(model);
        }


    }
}
