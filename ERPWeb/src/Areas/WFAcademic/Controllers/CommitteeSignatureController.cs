/*
 * Backs the committee-request signature screen of the academic workflow. It lists the current
 * user's committee signatures in a Kendo grid, opens a partial view for one signature, and saves
 * one or many approve/reject decisions through the academic workflow API. Each save stamps the
 * decision with the client's Gregorian and Hijri date and the user code, then reloads the
 * committee request. It then mails people from database templates: the requester, track
 * recipients, the creator and the next signer. Both saves use the shared MailBody and SendMail
 * helpers, and both copy a sub-request's committee data from its parent before building mails.
 */
using BLL.Base;
using BLL.Personal;
using BLL.WorkFlow;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Areas.WorkFlow.Controllers;
using ERPWeb.Areas.WFAcademic.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Common;
using Models.Dashboard;
using Models.Personal;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.AcademicDto;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Areas.Base.Controllers;
using DAL.Base45;
using System.Data;
using BLL.Common;
namespace ERPWeb.Areas.WFAcademic.Controllers
{
    public class CommitteeSignatureController : WorkFlowBaseController
    {
        /// <summary>
        /// Fixes the request type to Committee; it is used for the API header, the grid search
        /// filter, the signature stamp and the sender helper.
        /// </summary>
        const RequestType RequestTypeEnum = RequestType.Committee;
        const int RequestTypeInt = (int)RequestType.Committee;
        /// <summary>
        /// Template codes looked up by MailBody: 188 for a pending (Wait) signature, 189 for
        /// approval, 190 for rejection.
        /// </summary>
        const int CommitteeWaitEmailTemplate = 188;
        const int CommitteeApprovedEmailTemplate = 189;
        const int CommitteeRejectedEmailTemplate = 190;
        private readonly IApiWFAcademicService _apiWFAcademicService;
        private readonly ERPWeb.Areas.WorkFlow.IApiWorkFlowService _apiWorkFlowService;
        /// <summary>
        /// Peek reads TempData without marking the entry for removal, so the flag outlives the next
        /// request; a missing entry reads as false.
        /// </summary>
        private bool CommitteeRequestTrackIsOrdered
        {
            get { return (bool)(TempData.Peek("CommitteeRequestTrackIsOrdered") ?? false); }
            set { TempData["CommitteeRequestTrackIsOrdered"] = value; }
        }
        /// <summary>
        /// Same Peek pattern as the flag above; a missing entry yields a new, empty paging result
        /// rather than null.
        /// </summary>
        private PagingResult<ApiMasterRequestsSignatureModel> CommitteeSignaturesList
        {
            get { return (PagingResult<ApiMasterRequestsSignatureModel>)(TempData.Peek("CommitteeSignaturesList") ?? new PagingResult<ApiMasterRequestsSignatureModel>()); }
            set { TempData["CommitteeSignaturesList"] = value; }
        }
        /// <summary>
        /// Header data built from the Committee request type is set on the academic service's
        /// integration manager before any action runs.
        /// </summary>
        public CommitteeSignatureController(IApiWFAcademicService apiWFAcademicService, ERPWeb.Areas.WorkFlow.IApiWorkFlowService apiWorkFlowService)
        {
            this._apiWFAcademicService = apiWFAcademicService;
            this._apiWorkFlowService = apiWorkFlowService;
            _apiWFAcademicService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }
        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            CommitteeRequestTrackIsOrdered = false;
            if (CheckAuthorization(ScreenEnum.CommitteeSignature))
                return View();
            return View(UnAuthorized);
        }
        /// <summary>
        /// The user and request type are overwritten on the posted search, so the grid lists only
        /// the current user's committee signatures whatever the client sends.
        /// </summary>
        public async Task<ActionResult> CommitteeSignature_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var requests = (await _apiWFAcademicService.GetRequestSignaturesByUser(searchModel)).Response;
            // A null API response becomes an empty page, so the grid gets empty data instead of a
            // null result.
            if (requests == null) requests = new PagingResult<ApiMasterRequestsSignatureModel>();
            return Json(ConvertPagingResultToDataSourceResult(requests), JsonRequestBehavior.AllowGet);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int id, int requestId)
        {
            var model = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);
            var res = await _apiWFAcademicService.GetCommitteeRequest(model.MasterRequestCode);
            var request = res.Response;

            // A request with MainType above zero takes its committee details from its parent
            // request; a MainType of 0 keeps its own.
            if (request != null && request.MainType > 0)
            {
                request.AcademicCommittee = request.ParentRequestNavigation.AcademicCommittee;
                // The parent reference is dropped once its committee data is copied, so later code
                // sees only the copied committee.
                request.ParentRequestNavigation = null;
            }
            var currentSig = request.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id);
            // Falls back to step 0 when no signature on the request matches the given id.
            model.StepNumber = currentSig?.StepNumber ?? 0;

            ViewBag.TrackIsOrdered = request.TrackCodeNavigation.IsOrdered;
            var resEmployee = await _apiWorkFlowService.GetEmployeeInfo(request.EmployeeCode ?? 0);
            ViewBag.EmployeeModel = resEmployee.Response;
            ViewBag.RequestModel = request;
            return PartialView(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(Models.WorkFlow.ApiDto.ApiMasterRequestsSignatureModel model)
        {
            try
            {
                // An Approved value of 0 means no option was picked, so the call stops before
                // anything is saved.
                if (model.Approved == 0)
                    return Json(new { success = false, error = ValidationMessageRes.SelectAnotherOption });
                // Converts UTC to the client's local time; SetFactorBeforeSaveSig stamps that
                // time, its Hijri form, the user code and the request type onto the model.
                var currentDate = this.GetClientDateTime(DateTime.UtcNow);
                model.SetFactorBeforeSaveSig(currentDate, DateUtilities.ConvertDateToHijri(currentDate), CurrentUser.UserCode, RequestTypeInt);

                var responseSave = await _apiWFAcademicService.SaveSignature(model);
                // The save returns an int that is later used as a user code for the next person to
                // notify; 0 means no next signer.
                var userId = responseSave.Response;
                bool isSucceded;
                string message;
                if (responseSave.IsSucceded)
                {
                    // The signing user's employee record fills the signatory name in every mail
                    // sent below.
                    var empUserRespons = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)EmployeeUserType.UserEmployee, CurrentUser.UserCode);
                    var currentEmployee = empUserRespons.Response;

                    // The request is read again after the save, and its sub-request committee data
                    // is copied from the parent as in the GET action.
                    var requestResponse = await _apiWFAcademicService.GetCommitteeRequest(model.MasterRequestCode);
                    ApiMasterRequestsModel request = requestResponse.Response;
                    var requestTypeRes = await _apiWorkFlowService.GetRequestType((int)RequestType.Committee);
                    var requestTypes = requestTypeRes.Response;
                    if (request != null && request.MainType > 0)
                    {
                        request.AcademicCommittee = request.ParentRequestNavigation.AcademicCommittee;
                        request.ParentRequestNavigation = null;
                    }
                    // Maps the requester's employee code to a security user code, or null if no
                    // row exists. It is compared with CreatedBy so the creator is not mailed twice
                    // when the creator is the requester.
                    var userEmployeeCode = DapperDataLayer.Query<int?>(ConnectionString,
                    "Select SecurityUserCode from SecurityUser where EmployeeCode = @EmployeeCode",
                    new Dictionary<string, object> { { "EmployeeCode", request.EmployeeCode ?? 0 } })
                    .FirstOrDefault();
                    // The requester gets a decision mail only when the Committee request type has
                    // email notification switched on.
                    if (requestTypes.SendEmailNotification)
                    {
                        var employeeRequestRes = await _apiWorkFlowService.GetEmployeeInfo(request.EmployeeCode ?? 0);
                        var employeeRequest = employeeRequestRes.Response;
                        var temp = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                        SendMail(employeeRequest, temp, request.TrackCode);
                    }
                    // Track-level mails go out whenever DepartmentApproval is 1, whether or not
                    // the request type's notification switch is on.
                    if (request.DepartmentApproval == 1)
                    {
                        var track = (await _apiWorkFlowService.GetTrackById(request.TrackCode)).Response;
                        if (!String.IsNullOrEmpty(track.SendEmailAfterTrack))
                        {
                            // A blank employee carrying only the track's address is used, so this
                            // mail has no receiver name.
                            EmployeeModel employee = new EmployeeModel();
                            var tempTrackEmailResult = await MailBody(request, model.Approved, currentEmployee);
                            employee.EMail = track.SendEmailAfterTrack;
                            SendMail(employee, tempTrackEmailResult, request.TrackCode);
                        }
                        if (!String.IsNullOrEmpty(track.SendEmailAfterTrackToUserTypes))
                        {
                            // The setting is a comma-separated list of user-type numbers, e.g.
                            // "3,5" gives [3,5] and two lookups and mails. A non-numeric entry
                            // throws, and the outer catch turns that into GeneralError even though
                            // the signature was already saved.
                            var trackTypes = track.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();
                            foreach (var trackType in trackTypes)
                            {
                                var usersResult = await _apiWorkFlowService.GetEmployeeByUserType(request.EmployeeCode ?? 0, trackType);
                                var emp = usersResult.Response;
                                var tempTrackEmailResult = await MailBody(request, model.Approved, currentEmployee, emp);
                                SendMail(emp, tempTrackEmailResult, request.TrackCode);
                            }
                        }
                    }

                    // On rejection the creator is also told, unless the creator is the requester
                    // who was already mailed above.
                    if (model.Approved == (byte)ApprovedType.NotApproved && requestTypes.SendEmailNotification)
                    {
                        if (userEmployeeCode != request.CreatedBy)
                        {
                            var requestCreatorRes = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)EmployeeUserType.UserEmployee, request.CreatedBy);
                            var employeeRequest = requestCreatorRes.Response;
                            var temp = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                            SendMail(employeeRequest, temp, request.TrackCode);
                        }
                    }

                    // If the save named a next signer, that person gets the Wait template. Only
                    // when there is none does an approval reach the creator. For example, userId
                    // 42 sends a Wait mail to user 42 and no approval mail; userId 0 with Approved
                    // sends the approval mail.
                    if (userId != 0 && requestTypes.SendEmailNotification)
                    {
                        var users = (await _apiWorkFlowService.GetEmployeeByUserType(0, (int)EmployeeUserType.UserEmployee, userId)).Response;
                        var temp = await MailBody(request, (byte)EmployeeSignatureStatus.Wait, currentEmployee, users);
                        SendMail(users, temp, request.TrackCode);
                    }
                    else if (model.Approved == (byte)ApprovedType.Approved)
                    {
                        if (userEmployeeCode != request.CreatedBy && requestTypes.SendEmailNotification)
                        {
                            var requestCreatorRes = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)EmployeeUserType.UserEmployee, request.CreatedBy);
                            var employeeRequest = requestCreatorRes.Response;
                            var temp = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                            SendMail(employeeRequest, temp, request.TrackCode);
                        }
                    }
                    isSucceded = true;
                    message = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    isSucceded = false;
                    message = ValidationMessageRes.SaveFailed;
                }
                return Json(new { success = isSucceded, error = message });
            }
            catch (Exception e)
            {
                // The error is logged, and control falls through to the GeneralError response
                // below.
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save  Committee Request Signature Error");
            }
            return Json(new { success = false, error = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Wraps the single recipient in a list and hands the subject and body to the shared
        /// workflow sender, tagged with the Committee request type and the track.
        /// </summary>
        private void SendMail(EmployeeModel employee, EmailTemplateModel emailTemplate, int trackId)
        {
            var sendTo = new List<EmployeeModel>() { employee };
            this.SendMailWithEmbeddedImageWFAcademic((RequestType)RequestTypeInt, trackId, sendTo, null, null, emailTemplate.Subject, emailTemplate.Body);
        }
        /// <summary>
        /// Builds a mail from the template that matches the status byte and the requester's level
        /// code (0 when null), then fills the committee and employee placeholders. A status other
        /// than Wait, Approved or NotApproved leaves a new, empty template.
        /// </summary>
        private async Task<EmailTemplateModel> MailBody(ApiMasterRequestsModel model, byte emptype, EmployeeModel signatoryEmployee = null, EmployeeModel receiverUser = null)
        {
            // Template and placeholders always describe the requester, looked up from the
            // request's employee code (0 when null), whoever receives the mail.
            var requestEmployee = (await _apiWorkFlowService.GetEmployeeInfo(model.EmployeeCode ?? 0)).Response;
            var repo = new EmailTemplateRepository(this.ConnectionString, CurrentLanguage);
            EmailTemplateModel emailTemp = new EmailTemplateModel();
            switch (emptype)
            {
                case (byte)EmployeeSignatureStatus.Wait:
                    emailTemp = repo.GetEmailTemplate(CommitteeWaitEmailTemplate, requestEmployee.LevelCode ?? 0);
                    break;
                case (byte)EmployeeSignatureStatus.Approved:
                    emailTemp = repo.GetEmailTemplate(CommitteeApprovedEmailTemplate, requestEmployee.LevelCode ?? 0);
                    break;
                case (byte)EmployeeSignatureStatus.NotApproved:
                    emailTemp = repo.GetEmailTemplate(CommitteeRejectedEmailTemplate, requestEmployee.LevelCode ?? 0);
                    break;
            }
            var fields = new CommitteeRequestFields();
            // Committee type names come from its navigation only when a type code is set;
            // otherwise both names are empty strings.
            if (model.AcademicCommittee.CommitteeTypeCode.HasValue)
            {
                fields.CommitteeTypeAr = model.AcademicCommittee.CommitteeTypeCodeNavigation.Arabic_Name;
                fields.CommitteeTypeEn = model.AcademicCommittee.CommitteeTypeCodeNavigation.Name;
            }
            else
            {
                fields.CommitteeTypeAr = string.Empty;
                fields.CommitteeTypeEn = string.Empty;
            }
            // A null amount or hour count renders as "0"; a null request date renders as
            // "0001-01-01".
            fields.BudgetAmount = model.AcademicCommittee.BudgetAmount.GetValueOrDefault().ToString();
            fields.TotalWorkHoursDuration = model.AcademicCommittee.TotalWorkHoursDuration.GetValueOrDefault().ToString();
            fields.CouncilTitle = model.AcademicCommittee.CouncilTitle;
            fields.Title = model.AcademicCommittee.Title;
            fields.EmployeeName = requestEmployee.English_Name;
            fields.EmployeeNameAr = requestEmployee.Arabic_Name;
            fields.DepartmentName = requestEmployee.DepartmentName;
            fields.DepartmentNameAr = requestEmployee.DepartmentNameAr;
            fields.SectionName = requestEmployee.SectionName;
            fields.SectionNameAr = requestEmployee.SectionNameAr;
            fields.RequestDate = model.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd");
            fields.PositionName = requestEmployee.PositionName;
            fields.PositionNameAr = requestEmployee.PositionNameAr;
            fields.EmployeeCode = requestEmployee.EmployeeCode.ToString();
            // A missing signatory or receiver leaves its name placeholders empty, as in the
            // track-address mail, which passes no receiver.
            fields.SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name;
            fields.SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name;
            fields.ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name;
            fields.ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name;
            // RazorParse fills the template's placeholders from the fields object.
            emailTemp.Body = emailTemp.Body.RazorParse(fields);
            // When the template asks for a subject suffix, the requester's Arabic or English name
            // is appended after a space. Any other code appends an empty string, leaving only the
            // trailing space.
            if (emailTemp.SubjectAppendCode != null)
            {
                var subjectAppend = string.Empty;
                switch ((SubjectAppendItems)emailTemp.SubjectAppendCode)
                {
                    case SubjectAppendItems.ReceiverUserArName:
                        subjectAppend = requestEmployee.Arabic_Name;
                        break;
                    case SubjectAppendItems.ReceiverUserEnName:
                        subjectAppend = requestEmployee.English_Name;
                        break;
                }
                emailTemp.Subject = emailTemp.Subject + " " + subjectAppend;
            }
            return emailTemp;
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> SaveRequestSignatureLst(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            bool anyException = false;
            foreach (var model in lstRequestSignatureModel)
            {
                try
                {
                    // Rows with no option chosen are skipped silently and do not count as
                    // failures.
                    if (model.Approved == 0) continue;
                    int userId = 0;
                    var currentDate = this.GetClientDateTime(DateTime.UtcNow);
                    model.SetFactorBeforeSaveSig(currentDate, DateUtilities.ConvertDateToHijri(currentDate), CurrentUser.UserCode, RequestTypeInt);
                    var responseSave = await _apiWFAcademicService.SaveSignature(model);
                    userId = responseSave.Response;
                    // A failed API save marks the batch and skips that row's mails.
                    if (!responseSave.IsSucceded)
                    {
                        anyException = true;
                        continue;
                    }
                    var empUserRespons = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)EmployeeUserType.UserEmployee, CurrentUser.UserCode);
                    var currentEmployee = empUserRespons.Response;
                    var requestResponse = await _apiWFAcademicService.GetCommitteeRequest(model.MasterRequestCode);
                    ApiMasterRequestsModel request = requestResponse.Response;
                    if (request != null && request.MainType > 0)
                    {
                        request.AcademicCommittee = request.ParentRequestNavigation.AcademicCommittee;
                        request.ParentRequestNavigation = null;
                    }
                    // As in the single save, the requester is mailed only when the request type
                    // turns notifications on, and the creator only when not the requester.
                    var requestTypes = (await _apiWorkFlowService.GetRequestType((int)RequestType.Committee)).Response;
                    var userEmployeeCode = DapperDataLayer.Query<int?>(ConnectionString,
                    "Select SecurityUserCode from SecurityUser where EmployeeCode = @EmployeeCode",
                    new Dictionary<string, object> { { "EmployeeCode", request.EmployeeCode ?? 0 } })
                    .FirstOrDefault();
                    // Computed once so the rejection and approval branches below share the same
                    // creator check.
                    bool notifyCreator = userEmployeeCode != request.CreatedBy && requestTypes.SendEmailNotification;
                    EmployeeModel employeeRequest;
                    EmailTemplateModel temp;
                    // This loop mails the requester, the creator and the next signer; it has no
                    // DepartmentApproval step, so track addresses and track user types get nothing
                    // here.
                    if (requestTypes.SendEmailNotification)
                    {
                        employeeRequest = (await _apiWorkFlowService.GetEmployeeInfo(request.EmployeeCode ?? 0)).Response;
                        temp = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                        SendMail(employeeRequest, temp, request.TrackCode);
                    }
                    if (model.Approved == (byte)ApprovedType.NotApproved && notifyCreator)
                    {
                        var requestCreatorRes = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)EmployeeUserType.UserEmployee, request.CreatedBy);
                        employeeRequest = requestCreatorRes.Response;
                        temp = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                        SendMail(employeeRequest, temp, request.TrackCode);
                    }

                    // As in the single save, a next signer gets the Wait mail; only when there is
                    // none does an approval reach the creator.
                    if (userId != 0 && requestTypes.SendEmailNotification)
                    {
                        var users = (await _apiWorkFlowService.GetEmployeeByUserType(0, (int)EmployeeUserType.UserEmployee, userId)).Response;
                        temp = await MailBody(request, (byte)EmployeeSignatureStatus.Wait, currentEmployee, users);
                        SendMail(users, temp, request.TrackCode);
                    }
                    else if (model.Approved == (byte)ApprovedType.Approved && notifyCreator)
                    {
                        var requestCreatorRes = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)EmployeeUserType.UserEmployee, request.CreatedBy);
                        employeeRequest = requestCreatorRes.Response;
                        temp = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                        SendMail(employeeRequest, temp, request.TrackCode);
                    }
                }
                catch (Exception e)
                {
                    anyException = true;
                    LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save  Committee Request Signature Error");

                }
            }
            // A one-row list that failed reports failure. With more rows, any failure still
            // reports success with the partial-error message, even if every row failed. For
            // example, three rows with one failing gives success true and
            // SaveSuccessWithErrorinSomeRows. An empty or all-skipped list reports SaveSuccess.
            if (anyException && lstRequestSignatureModel.Count == 1)
            {
                return Json(new { success = false, error = ValidationMessageRes.SaveFailed });
            }
            if (anyException)
            {
                return Json(new { success = true, error = ValidationMessageRes.SaveSuccessWithErrorinSomeRows });
            }
            return Json(new { success = true, error = ValidationMessageRes.SaveSuccess });
        }
    }
}
