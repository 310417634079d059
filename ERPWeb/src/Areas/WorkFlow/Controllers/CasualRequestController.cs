/*
 * Serves the casual-request workflow screens: a paged grid search, a create/edit form, delete,
 * cancel, a signatures view and a details view. Every data operation goes to the injected workflow
 * API service. The constructor stamps that service's integration header with the casual-request
 * type before any action runs. Read actions return Kendo grid JSON, or views whose lookup lists
 * travel in ViewBag. Changing actions return a JSON object with a status and a message, and after
 * a successful save, delete or cancel they notify the workflow hub for this request type.
 */
using BLL.Base;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Attendance;
using Models.Base;
using Models.Base.Resources;
using Models.Logging;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using static BLL.Base.LogInterface;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class CasualRequestController : WorkFlowBaseController
    {
        private readonly IApiWorkFlowService apiWfService;

        /// <summary>
        /// The enum form is what StartWorkFlowHub takes; the int form below is what the search
        /// model and the track lookup take.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.CasualRequest;
        private const int RequestTypeInt = (int)RequestType.CasualRequest;
        public CasualRequestController(IApiWorkFlowService _ApiWfService)
        {
            apiWfService = _ApiWfService;
            // The header is set once on the service's integration manager here rather than inside
            // each action, so it is already in place when any action calls the service.
            apiWfService._integrationManager.HeaderData = HeaderData.CreateHeaderData((int)RequestType.CasualRequest);
        }

        /// <summary>
        /// Only renders the view; the attributes audit the call and gate it by the listed
        /// privilege.
        /// </summary>
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3112 })]

        public async Task<ActionResult> Index()
        {
            return View();
        }

        public async Task<ActionResult> CasualRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // User and request type are set on the server, replacing whatever the client sent in
            // these two fields, so the search is always limited to the current user and this
            // request type.
            searchModel.SrchUserId = CurrentUser.UserCode;
        
                searchModel.SrchRequestType = RequestTypeInt;
            
            // Converts Kendo's paging and sorting request into the API's paging request; the
            // result is converted back for the grid.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = (await apiWfService.GetSearchCasualRequest(searchModel)).Response;
            // A null response becomes an empty page, so the grid gets an empty result instead of a
            // null.
            result ??= new PagingResult<CasualRequestGridDto>();
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3114, 3113 })]
        public async Task<ActionResult> Save(int? id)
        {
            // All stamps in this action use the client's local time, and each Hijri field is
            // converted from that same value.
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            ApiCasualRequestModel model;
            if (id != null)
            {
                model = (await apiWfService.CasualRequestGetDetails((int)id)).Response;
                model.ModifiedBy = CurrentUser.UserCode;
                model.ModificationDate = clientDateTime;
                model.ModificationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime, 0);

                // The form is marked read-only when any approval exists, when the main type is
                // anything other than 0, or when the opener is not the creator. For example, a
                // request created by one user and opened by another gets CantEdit set to true.
                if (model.HaveAnyApproval || model.MainType != 0 || model.CreatedBy != CurrentUser.UserCode)
                {
                    model.CantEdit = true;

                }


            }
            else
            {
                model = new ApiCasualRequestModel();

                // A new request starts as a normal request with department and HR approval both
                // unconfirmed, created by the current user.
                model.MainType = (byte)CasualRequestMainType.Normal;
                model.DepartmentApproval = (byte)DepartmentApproval.NotConfirmed;
                model.HRApproval = (byte)HrApproval.NotConfirmed;
                model.CreatedBy = CurrentUser.UserCode;
                model.CreationDate = clientDateTime;
                model.CreationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime, 0);
                // The event range starts and ends at the current client time until the user
                // changes it.
                model.EventDateFrom = clientDateTime;
                model.EventDateFromHijri = DateUtilities.ConvertDateToHijri(clientDateTime, 0);
                model.EventDateTo = clientDateTime;
                model.EventDateToHijri = DateUtilities.ConvertDateToHijri(clientDateTime, 0);


                // The track is looked up only when the user is linked to an employee code. The
                // track name follows the current language, and a missing track id becomes 0.
                if (CurrentUser.EmployeeCode != null)
                {
                    var trackRes = (await apiWfService.GetEmployeeTrack((int)CurrentUser.EmployeeCode, RequestTypeInt, false)).Response;
                    if (trackRes != null)
                    {
                        model.TrackName = (CurrentLanguage == Languages.Arabic) ? trackRes.TrackName : trackRes.TrackNameEn;
                        model.TrackCode = trackRes.TrackId.GetValueOrDefault();
                    }
                }

            }



            // Section, position and budget lookups are loaded for the user's location and are
            // needed by both the new and the edit form.
            var sectionPostionAndBudget = (await apiWfService.GetSectionPostionAndBudget(CurrentUser.LocationCode)).Response;
            ViewBag.Sections = sectionPostionAndBudget.SectionNavigation;
            ViewBag.Positions = sectionPostionAndBudget.PositionNavigation;
            ViewBag.Budgets = sectionPostionAndBudget.BudgetNavigation;
            ViewBag.Gender = CommonHelper.GetGender();
            // Ajax calls get a partial view for embedding; normal navigation gets the full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            else
                return View(model);

        }


        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3116 })]
        public async Task<ActionResult> Save(ApiCasualRequestModel model)
        {
            // An invalid model returns the model errors before any API call is made.
            if (!ModelState.IsValid)
                return Json(new { status = false, message = GetModelError() });

            var response = new WebApiResponse<ApiCasualRequestModel>();

            var isSucceded = false;
            var message = string.Empty;

            if (model.CasualRequestCode != null)
            {
                // Edits re-read the stored request and refuse with a general error if it no longer
                // exists or fails the same checks as the form. This keeps the rule even when the
                // form is posted directly.
                var existing = (await apiWfService.CasualRequestGetDetails((int)model.CasualRequestCode)).Response;
                if (existing == null || existing.HaveAnyApproval || existing.MainType != 0 || existing.CreatedBy != CurrentUser.UserCode)
                    return Json(new { status = false, message = ValidationMessageRes.GeneralError });

                // Ownership, creation stamps, main type and approval states are copied from the
                // stored record, so any client-posted values for them are discarded.
                model.CreatedBy = existing.CreatedBy;
                model.CreationDate = existing.CreationDate;
                model.CreationDateHijri = existing.CreationDateHijri;
                model.MainType = existing.MainType;
                model.DepartmentApproval = existing.DepartmentApproval;
                model.HRApproval = existing.HRApproval;
                model.ModifiedBy = CurrentUser.UserCode;
              
                response = await apiWfService.EditCasualRequest(model, (int)model.CasualRequestCode);
           
            }
            else
            {
                // New requests always start as normal with both approvals unconfirmed, whatever
                // the client sent.
                model.MainType = (byte)CasualRequestMainType.Normal;
                model.DepartmentApproval = (byte)DepartmentApproval.NotConfirmed;
                model.HRApproval = (byte)HrApproval.NotConfirmed;
                model.CreatedBy = CurrentUser.UserCode;
              
                response = await apiWfService.AddCasualRequest(model);
            }

            // On success the API message is replaced by the save-with-email text; on failure the
            // API message is returned unchanged.
            isSucceded = response.IsSucceded;
            message = response.Message;

            if (isSucceded)
                message = ValidationMessageRes.SaveSuccessWithSendingEmail;

            if (!response.IsSucceded)
                return Json(new { status = false, message = response.Message });

            // The hub is notified only after a successful add or edit.
            this.StartWorkFlowHub(RequestTypeEnum);

            return Json(new { status = isSucceded, message = message });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3115 })]
        public async Task<ActionResult> Delete(int id)
        {
            bool isSucceded;
            string message;

            try
            {
              
                // A failed API result reports delete-failed, while an exception is logged under
                // user actions and reported as a general error.
                var response = await apiWfService.RemoveCasualRequest(id);
                if (response.IsSucceded)
                {
                    isSucceded = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    isSucceded = false;
                    message = ValidationMessageRes.DeleteFailed;
                }

            }
            catch (Exception ex)
            {
                isSucceded = false;
                message = ValidationMessageRes.GeneralError;
                WriteLog(ex.ToString(), LogCategory.UserActions, "Delete Casual Request Error");
            }

            // The hub is notified only when the removal succeeded.
            if (isSucceded)
                this.StartWorkFlowHub(RequestTypeEnum);

            return Json(new { status = isSucceded, message = message });

        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3117 })]
        public async Task<ActionResult> Cancel(int id)
        {
            bool isSucceded;
            string message = string.Empty;
          
                // The cancellation is stamped with the client's local time and its Hijri form.
                var currentDateAndTime = GetClientDateTime(DateTime.UtcNow);
                try
                {
                ApiCasualRequestModel model = new ApiCasualRequestModel();
                    // CreateFactoryForCancelRequest fills the model from the id, the current user
                    // and both timestamps; only this model is sent to the cancel API.
                    model.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, currentDateAndTime, DateUtilities.ConvertDateToHijri(currentDateAndTime,0));

                    var response = await apiWfService.CancelCasualRequest(model);
                    if (response.IsSucceded)
                    {

                        message = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                        isSucceded = true;

                    }
                    else
                    {

                        message = WFCommonRes.CancelRequestFailed;
                        isSucceded = false;
                       
                    }
                }
                catch (Exception ex)
                {
                    isSucceded = false;
                    message = ValidationMessageRes.GeneralError;
                    // Exceptions are logged with the full stack text, and the caller gets only the
                    // general error message.
                    WriteLog(ex.ToString(), LogCategory.UserActions, "Cancel Casual Request Error");

                }
            

            if (isSucceded)
                this.StartWorkFlowHub(RequestTypeEnum);

            return Json(new { status = isSucceded, message = message });
        }

        public async Task<ActionResult> CasualRequestSignatures(int id)
        {

            // Passes the API's signature payload straight to the view, as a partial for Ajax or as
            // a full page otherwise.
            var result = await apiWfService.GetCasualRequestsSignatures(id);
           

            if (Request.IsAjaxRequest())
                return PartialView(result.Response);
            else
                return View(result.Response);

        }

        public async Task<ActionResult> Details(int id)
        {
            // One call returns the request together with the section, position and security-user
            // lists for the user's location.
            var apiResultCasualRequestDetailsCustom = await apiWfService.GetCasualRequestAndSectionPositionSecurityUsers(CurrentUser.UserCode, CurrentUser.LocationCode, id);

            // The request itself becomes the view model, and the lookup lists go to the view
            // through ViewBag.
            var result = apiResultCasualRequestDetailsCustom.Response.CasualRequestNavigation;
            ViewBag.Sections = apiResultCasualRequestDetailsCustom.Response.SectionNavigation;
            ViewBag.Positions = apiResultCasualRequestDetailsCustom.Response.PositionNavigation;
            ViewBag.SecurityUsers = apiResultCasualRequestDetailsCustom.Response.SecurityUserNavigation;
            ViewBag.Gender = CommonHelper.GetGender();
            if (Request.IsAjaxRequest())
                return PartialView(result);
            else
                return View(result);
        }

    }
}
