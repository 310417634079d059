/*
 * Serves the introduction-letter workflow screens: the request grid, the create/edit form, delete,
 * cancel, details, signature status, the printed report, and the lookup lists the letter form
 * uses. Almost every action goes through the injected workflow API service, which the constructor
 * tags with this request type before any action runs. Save, Delete and Cancel answer with JSON
 * carrying a success flag and a localized message. Delete and Cancel then call StartWorkFlowHub,
 * and Save calls it only after a successful save. Save also checks that the request may still be
 * edited and that enough time has passed since the employee was hired before it sends anything to
 * the API.
 */
using BLL.Base;
using BLL.Common;
using BLL.WorkFlow;
using Kendo.Mvc.UI;
using ERPWeb.Helper;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Web.Mvc;


namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class IntroductionLetterRequestController : WorkFlowBaseController
    {
     
        /// <summary>
        /// Enum form of the request type, passed to StartWorkFlowHub; RequestTypeInt is the numeric
        /// code sent to the API and forced into searches and saved models.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.IntroductionLetter;
        private const int RequestTypeInt = 50;
  
        private readonly IApiWorkFlowService _apiWFService;

        public IntroductionLetterRequestController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            // Setting the header on the service's integration manager here means every later API
            // call from this controller carries the request-type header without each action
            // setting it.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15165 })]
        [Audit]
        public async Task<ActionResult> Index()
        {
            // A null response shows the failure view instead of the grid page; otherwise the print
            // settings go to the view through ViewBag.
            var requestTypePrintResponse = await _apiWFService.GetRequestTypePrint(RequestTypeInt);
            if (requestTypePrintResponse == null)
                return View(ApiResponseFailure);
            var requestTypePrint = requestTypePrintResponse.Response;
            ViewBag.RequestTypeRepoPrint = requestTypePrint;
            return View();
        }

        public async Task<ActionResult> IntroductionLetterRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // Overwrites whatever user and type filters the browser sent, so the grid only ever
            // lists the current user's requests of this type.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var paging = (await _apiWFService.GetSearchIntroductionLetterRequest(searchModel)).Response;
            // A null Response becomes an empty paging result, so the grid gets an empty data set
            // rather than an error.
            if (paging == null)
                paging = new PagingResult<IntroductionletterRequestOutPutGridModel>();
            return Json(ConvertPagingResultToDataSourceResult(paging), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15166, 15167 })]
        public async Task<ActionResult> Save(int? id)
        {
            // Client-local time derived from UTC; it and its Hijri conversion stamp the model as
            // created or edited.
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            ApiMasterRequestsModel model;
            if (id.HasValue)
            {
                model = (await _apiWFService.GetIntroductionLetterRequest(id.Value)).Response;
                // Editing an existing request stamps the editing user, both dates and the current
                // language onto the loaded model before the form is shown.
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime, 0), CurrentLanguage);
            }
            else
            {
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime, 0));

                // A user without an employee code gets the blank form without track data, because
                // the track lookup needs an employee id.
                if (!CurrentUser.EmployeeCode.HasValue)
                    return PartialView(model);

                var trackRes = await _apiWFService.GetEmployeeTrack(CurrentUser.EmployeeCode.Value, RequestTypeInt);
                if (trackRes != null && trackRes.Response != null)
                {
                    model.TrackName = trackRes.Response.TrackName;
                    // A missing TrackId becomes 0 through GetValueOrDefault.
                    model.TrackCode = trackRes.Response.TrackId.GetValueOrDefault();
                }
            }

            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15169 })]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);

            // if request not new, check if can edit
            if (model.MasterRequestCode.HasValue)
            {
                // An existing request may be edited only when it was found, has no approval yet,
                // has MainType 0 and was created by the current user; any other case returns the
                // can't-edit message before model validation runs.
                var storedRequest = (await _apiWFService.GetIntroductionLetterRequest(model.MasterRequestCode.Value))?.Response;

                //check if request can edit
                if (storedRequest == null || storedRequest.HaveAnyApproval || storedRequest.MainType != 0 || storedRequest.CreatedBy != CurrentUser.UserCode)
                    return Json(new { IsSucceded = false, Message = WFCommonRes.MsgCantEditRequestHaveAction });
            }

            // Validation runs after the edit check, so a locked request reports the lock message
            // even when the posted form is also invalid.
            if (!ModelState.IsValid)
                return Json(new { IsSucceded = false, Message = GetModelError() });

            #region Check if asking before hiring days

            string message = string.Empty;
            var wfNumberMonthsForAppointmentParameter = CommonHelper.GetConfigParameter("WFNumberMonthsAppointment");
            // The configured value is read as a number of months, since it is later passed to
            // AddMonths; Convert.ToInt32 throws on non-numeric text.
            var numberDaysForIntroductionLetter = Convert.ToInt32(wfNumberMonthsForAppointmentParameter.ConfigValue);
            var introductionLetterRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);
            // A missing employee code is looked up as 0, and a missing hiring date becomes
            // DateTime.MinValue, which pushes the computed date far into the past so the check
            // below passes.
            var employeHiringDate = introductionLetterRepository.GetHiringDate(model.EmployeeCode.GetValueOrDefault()).HiringDate.GetValueOrDefault();

            var dateAfterAddMonths = employeHiringDate.AddMonths(numberDaysForIntroductionLetter);
            // A value of zero or less turns the check off. With a value of 6, an employee hired
            // four months ago is rejected, and the message shows the hiring date plus six months
            // in yyyy-MM-dd format.
            if (numberDaysForIntroductionLetter > 0 & (dateAfterAddMonths) > clientDateTime)
            {
                message = string.Format(IntroductionLetterRequestRes.MsgNotPossibleSubmitApplicationAfterDay, dateAfterAddMonths.ToString("yyyy-MM-dd"));
                return Json(new { IsSucceded = false, Message = message });
            }

            #endregion

            // save
            model.RequestTypeCode = RequestTypeInt;
            // An existing MasterRequestCode sends the model to the edit endpoint; otherwise a new
            // request is added.
            WebApiResponse<MasterRequestPostResponseModel> result;
            if (model.MasterRequestCode.HasValue)
                result = await _apiWFService.EditIntroductionLetterRequest(model, model.MasterRequestCode);
            else
                result = await _apiWFService.AddIntroductionLetterRequest(model);

            // On failure the API's own message is returned and the hub is not notified.
            if (!result.IsSucceded)
                return Json(new { IsSucceded = false, result.Message });

            message = ValidationMessageRes.SaveSuccessWithSendingEmail;
            // The hub is told only after a successful add or edit, so listeners see only saved
            // changes.
            StartWorkFlowHub(RequestTypeEnum);
            return Json(new { IsSucceded = result.IsSucceded, Message = message });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15168 })]
        public async Task<ActionResult> Delete(int id)
        {
            bool isSucceded;
            string message;
            try
            {
                // A false IsSucceded yields DeleteFailed; an exception is logged and the user gets
                // the general error text.
                var result = await _apiWFService.RemoveIntroductionLetterRequest(id);
                if (result.IsSucceded)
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
            catch (Exception exp)
            {
                isSucceded = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Error, "Delete Introduction Letter Request Error");
            }
            // The hub is notified whatever the outcome, including failed or thrown deletes.
            StartWorkFlowHub(RequestTypeEnum);

            return Json(new { IsSucceded = isSucceded, Message = message });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15170 })]
        public async Task<ActionResult> Cancel(int id)
        {
            // Privilege 15170 is checked again inside the action; failing it returns the
            // UnAuthorized view rather than JSON.
            if (!CheckAuthorization(15170))
                return View(UnAuthorized);

            bool status = false;
            string message = string.Empty;
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);

            try
            {
                _ = (await _apiWFService.GetIntroductionLetterWithOutSigById(id)).Response;

                ApiMasterRequestsModel model = new ApiMasterRequestsModel();
                // Builds a cancellation model for the given id, stamped with the current user and
                // both the Gregorian and Hijri dates.
                model.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime, 0));

                var result = await _apiWFService.CancelRequest(model);
                // When the API reports failure, status stays false and the message stays empty,
                // because only success and exceptions set a message.
                if (result.IsSucceded)
                {
                    message = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    status = true;
                }
            }
            catch (Exception exp)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Error, "Cancel Introduction Letter Request Error");
            }
            StartWorkFlowHub(RequestTypeEnum);

            // Cancel answers with lowercase status and message keys, unlike the IsSucceded and
            // Message keys used by Save and Delete.
            return Json(new { status, message }, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> RequestSignaturesStatus(int id)
        {
            // Loads the signature list for the request into the shared _RequestSignaturesStatus
            // partial.
            var masterRequestsSignatures = (await _apiWFService.GetMasterRequestsSignatures(id)).Response;
            return PartialView("_RequestSignaturesStatus", masterRequestsSignatures);
        }

        public async Task<ActionResult> Details(int id)
        {
            // Loads the request details into the Details partial view.
            var request = (await _apiWFService.GetIntroductionLetterRequestDetails(id)).Response;
            return PartialView(request);
        }

        /// <summary>
        /// Client-side output caching lets the browser reuse this response for 60 seconds, so
        /// changes to the letter types list can take up to a minute to show, and a failure response
        /// is reused for that time too.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetLetterTypes()
        {
            var res = await _apiWFService.GetLetterTypes();
            if (!res.IsSucceded)
                return Json(new { status = false, message = res.Message });
            var model = res.Response;
            return Json(model, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetLetterAuthorities()
        {
            var res = await _apiWFService.GetLetterAuthorities();
            if (!res.IsSucceded)
                return Json(new { status = false, message = res.Message });
            var model = res.Response;
            return Json(model, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetLetterAuthentications()
        {
            var res = await _apiWFService.GetLetterAuthentications();
            if (!res.IsSucceded)
                return Json(new { status = false, message = res.Message });
            var model = res.Response;
            return Json(model, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public async Task<ActionResult> CheckIfSecUserHaveEmployeeFullOption(int employeeId, int masterRequestCode)
        {
            // get letter type 
            var masterRequestDetails = (await _apiWFService.GetIntroductionLetterRequest(masterRequestCode)).Response;
            // The permission check below applies only when the request's letter type has
            // IsShowAccordingFinancial set; other letter types pass immediately.
            int letterTypeCode = masterRequestDetails.IntroductionLetterRequest.LetterTypeCode;
            var isAccordingFinancial = (await _apiWFService.GetLetterType(letterTypeCode)).Response.IsShowAccordingFinancial;

            if (isAccordingFinancial)
            {
                var securityUserSectionRepo = new SecurityUserSectionRepository(ConnectionString, CurrentLanguage);
                var empSecurityUser = securityUserSectionRepo.GetSecurityUserForEmp(employeeId);
                // The current user passes outright when they are the security user linked to the
                // employee; otherwise they must hold the full option for that employee.
                if (empSecurityUser == CurrentUser.UserCode)
                    return Json(new { isSucceded = true });
                if (!securityUserSectionRepo.CheckIfSecUserHaveEmployeeFullOption(CurrentUser.UserCode, employeeId))
                {
                    var msg = IntroductionLetterRequestRes.MsgEmployeeDontHaveFullOption;
                    // Failure uses status and message keys, while success uses isSucceded, so
                    // callers must test for both shapes.
                    return Json(new { status = false, message = msg });

                }

            }
            return Json(new { isSucceded = true });
        }

        public async Task<ActionResult> SalaryDefinitionReportDetails(int masterRequestCode)
        {
            // The report view gets a where clause that limits the report to this master request's
            // row.
            ViewBag.Filter = " where [WF_MasterRequests].[MasterRequestCode] =" + masterRequestCode;
            // choose report according to letter type
            int letterTypeCode = (await _apiWFService.GetIntroductionLetterRequest(masterRequestCode)).Response.IntroductionLetterRequest.LetterTypeCode;
            var letterTypeRes = await _apiWFService.GetLetterType(letterTypeCode);
            // The letter type chooses which report is rendered, through its ReportName.
            ViewBag.ReportName = letterTypeRes.Response.ReportName;
            // Ajax calls get the report as a partial so it can be placed inside an existing page;
            // direct navigation gets the full view.
            if (Request.IsAjaxRequest())
                return PartialView("Report");
            return View("Report");
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15337 })]
        public async Task<ActionResult> SendEmailAfterApprovingRequest(int masterRequestCode)
        {
            string message = string.Empty;
            bool status;

            try
            {
                // There are three outcomes: API success sets the send-success message, API failure
                // sets the send-error message, and an exception is logged with the general error
                // text; status is false in the last two.
                var result = await _apiWFService.SendEmailAfterApprovingRequest(masterRequestCode);
                if (result.IsSucceded)
                {
                    status = true;
                    message = ValidationMessageRes.MsgSendEmailSuccess;
                }
                else
                {
                    status = false;
                    message = ValidationMessageRes.MsgErrorWhileSendEmail;
                }
            }
            catch (Exception e)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Send Email After Approving Request Error");
            }

            return Json(new { status, message }, JsonRequestBehavior.AllowGet);
        }

    }
}
