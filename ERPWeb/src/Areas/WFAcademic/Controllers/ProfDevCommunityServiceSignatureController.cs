/*
 * Lets a signatory record approve or reject decisions on professional-development
 * community-service workflow requests, then emails the people affected by each decision. Index and
 * the grid read action list the current user's signatures for this request type. The GET Save
 * action loads one request and the signature's step into a partial view. The POST Save and
 * SaveRequestSignatureLst actions store decisions through the academic API, reload the request,
 * and pass it to MailBody to fill an email template and to SendMail to send it. Both injected
 * services are set in the constructor, and the academic service gets this request type's
 * integration header there before any action uses it.
 */
using BLL.Base;
using BLL.Common;
using DAL.Base45;
using ERPWeb;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Areas.WorkFlow.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    /// <summary>
    /// Uses members inherited from WorkFlowBaseController, such as CurrentUser, ConnectionString,
    /// GetClientDateTime, the paging converters and SendMailWithEmbeddedImageWFAcademic.
    /// </summary>
    public class ProfDevCommunityServiceSignatureController : WorkFlowBaseController
    {

        #region Property
        //Core part
        private readonly IApiWFAcademicService _apiWFAcademicService;
        /// <summary>
        /// Used for employee lookups, request-type settings and track settings. The academic
        /// service handles the requests and the signatures themselves.
        /// </summary>
        private readonly IApiWorkFlowService _apiWorkFlowService;
        //End Core part

        private const RequestType RequestTypeEnum = RequestType.ProfessionalDevelopmentCommunityService;
        /// <summary>
        /// The integer form is what the search model, the integration header, the signature factor
        /// and the request-type lookup all expect.
        /// </summary>
        private const int RequestTypeInt = (int)RequestType.ProfessionalDevelopmentCommunityService;
        #endregion

        #region Constructors
        public ProfDevCommunityServiceSignatureController(IApiWFAcademicService apiWFAcademicService, IApiWorkFlowService apiWorkFlowService)
        {

            _apiWFAcademicService = apiWFAcademicService;
            _apiWorkFlowService = apiWorkFlowService;
            // The header is built once from the request type and stored on the academic service's
            // integration manager, so the academic service calls in this controller carry it.
            _apiWFAcademicService._integrationManager.HeaderData = DALTATO.Integration.Dto.HeaderData.CreateHeaderData(RequestTypeInt);
        }

        #endregion

        #region Index
        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Kendo grid read. Whatever the client sends, the user and request-type filters are
        /// overwritten with the logged-in user and this request type, and the Kendo paging, sorting
        /// and filter request is converted to the API's paging form.
        /// </summary>
        public async Task<ActionResult> ProfDevCommunityServiceSignature_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var apiResult = await _apiWFAcademicService.GetRequestSignaturesByUser(searchModel);
            // A null API response becomes an empty paging result, so the grid gets an empty data
            // set instead of a null.
            var dataResult = apiResult.Response ?? new DALTATOArchitectureBase.Paging.PagingResult<ApiMasterRequestsSignatureModel>();

            return Json(ConvertPagingResultToDataSourceResult<ApiMasterRequestsSignatureModel>(dataResult), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Save Research Profile Request Signature

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int id, int requestId)
        {
            // Builds the signature model from the signature id and its master request id.
            // MasterRequestCode, used just below, comes from this factory.
            var model = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);

            var requestMasterRes = await _apiWFAcademicService.GetProfDevCommunityService(model.MasterRequestCode);
            var request = requestMasterRes.Response;

            // A MainType above zero marks a request whose community-service details live on its
            // parent. The details are copied up and the parent navigation is cleared, so the view
            // and later code read them from the request itself.
            if (request != null && request.MainType > 0)
            {
                request.AcademicProfessionalDevelopmentCommunityService = request.ParentRequestNavigation.AcademicProfessionalDevelopmentCommunityService;
                request.ParentRequestNavigation = null;
            }

            // The step number comes from the signature whose code matches id. If none matches, it
            // falls back to 0.
            var signature = request.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id);
            model.StepNumber = signature?.StepNumber ?? 0;

            // The view uses whether the request's track is ordered, together with the requester's
            // employee record and the request itself, passed through ViewBag.
            ViewBag.TrackIsOrdered = request.TrackCodeNavigation.IsOrdered;

            var employee = await _apiWorkFlowService.GetEmployeeInfo(request.EmployeeCode.GetValueOrDefault());
            ViewBag.EmployeeModel = employee.Response;
            ViewBag.RequestModel = request;

            return PartialView(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(ApiMasterRequestsSignatureModel model)
        {
            try
            {
                // ApprovalType.New means no decision was picked, so nothing is saved and the
                // client is asked to choose another option.
                if (model.Approved != (byte)ApprovalType.New)
                {
                    // The UTC time is converted to the client's local time. The save factor
                    // receives both its Gregorian and Hijri forms, together with the signer and
                    // the request type.
                    DateTime nowstr = GetClientDateTime(DateTime.UtcNow);
                    model.SetFactorBeforeSaveSig(nowstr, nowstr.ConvertDateToHijri(), CurrentUser.UserCode, RequestTypeInt);

                    bool isSucceded;
                    string message;

                    // The save returns a user id in Response. A non-zero value is later mailed the
                    // New-request template as the next recipient.
                    var saveResult = await _apiWFAcademicService.SaveSignature(model);
                    var userId = saveResult.Response;

                    if (saveResult.IsSucceded)
                    {
                        // The signer's employee record, found by security user code, fills the
                        // signatory names in every email below.
                        var responseCurrentEmployeeApi = await _apiWorkFlowService.GetEmployeeByUserType(0, (byte)EmployeeTypes.SecurityUser, CurrentUser.UserCode);
                        EmployeeModel currentEmployee = responseCurrentEmployeeApi.Response;

                        // The request is read again after the save so that the emails reflect its
                        // state after the decision.
                        var requestMasterRes = await _apiWFAcademicService.GetProfDevCommunityService(model.MasterRequestCode);
                        //Important : Retrive Master with ParentRequestCode

                        var request = requestMasterRes.Response;

                        var requestTypesApi = await _apiWorkFlowService.GetRequestType(RequestTypeInt);

                        var requestTypes = requestTypesApi.Response;

                        if (request != null && request.MainType > 0)
                        {
                            request.AcademicProfessionalDevelopmentCommunityService = request.ParentRequestNavigation.AcademicProfessionalDevelopmentCommunityService;
                            request.ParentRequestNavigation = null;
                        }

                        #region Track and EmployeeCode
                        // Track-level emails are sent only when the request's DepartmentApproval
                        // is Show.
                        if (request.DepartmentApproval == (byte)DepartmentApproval.Show)
                        {
                            var trackApi = await _apiWorkFlowService.GetTrackById(request.TrackCode);
                            ApiCompleteTrackModel track = trackApi.Response;

                            // SendEmailAfterTrack holds an address, which is put on an otherwise
                            // empty EmployeeModel. No receiver is passed, so the receiver names in
                            // the template stay empty.
                            if (!string.IsNullOrEmpty(track.SendEmailAfterTrack))
                            {
                                var employee = new EmployeeModel();
                                var emailAfterTrack = await MailBody(request, model.Approved, currentEmployee, null);
                                employee.EMail = track.SendEmailAfterTrack;
                                SendMail(employee, emailAfterTrack, request.TrackCode);
                            }

                            if (!string.IsNullOrEmpty(track.SendEmailAfterTrackToUserTypes))
                            {
                                // The setting is a comma-separated list of user types, for example
                                // "3,5", which gives one lookup and one email for type 3 and one
                                // for type 5. A non-numeric entry makes int.Parse throw. The outer
                                // catch then returns GeneralError even though the signature is
                                // already saved.
                                var userTypesToReceiveEmailAfterTrack =
                                track.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();

                                foreach (var empType in userTypesToReceiveEmailAfterTrack)
                                {
                                    // Each user type is resolved relative to the requester's
                                    // employee code, not the signer's.
                                    var responseNotifAfterTrackEmployee = await _apiWorkFlowService.GetEmployeeByUserType(request.EmployeeCode.GetValueOrDefault(), empType);
                                    var employee = responseNotifAfterTrackEmployee.Response;

                                    var emailAfterTrack = await MailBody(request, model.Approved, currentEmployee, employee);

                                    #region Send Email For GeneralManager
                                    SendMail(employee, emailAfterTrack, request.TrackCode);
                                    #endregion
                                }
                            }
                        }

                        #endregion

                        #region Get SecurityUserCode of EmployeeCode
                        // Maps the requester's employee code to their security user code. The
                        // result is null when no SecurityUser row matches.
                        var userEmployeeCode = DapperDataLayer.Query<int?>(ConnectionString, "Select SecurityUserCode from SecurityUser where EmployeeCode = @EmployeeCode", new Dictionary<string, object> { { "EmployeeCode", request.EmployeeCode.GetValueOrDefault() } }).FirstOrDefault();
                        #endregion

                        #region New Mail Send

                        // When the request type has notifications on, the requester is mailed the
                        // template for the decision just made.
                        if (requestTypes.SendEmailNotification)
                        {
                            var responseEmployee = await _apiWorkFlowService.GetEmployeeInfo(request.EmployeeCode.GetValueOrDefault());
                            EmployeeModel employee = responseEmployee.Response;

                            var emailBody = await MailBody(request, model.Approved, currentEmployee, employee);
                            SendMail(employee, emailBody, request.TrackCode);
                        }

                        //Reject
                        if (model.Approved == (byte)ApprovalType.Reject)
                        {
                            // The creator is mailed only when the creator is not the requester's
                            // own security user, since the requester was already mailed above. For
                            // example, if CreatedBy is 42 and the requester's security user is 42,
                            // no second email is sent. A null lookup always lets the email
                            // through.
                            if ((userEmployeeCode != null && request.CreatedBy != userEmployeeCode) || userEmployeeCode == null)
                            {
                                if (requestTypes.SendEmailNotification)
                                {
                                    var responseInfoEmployee = await _apiWorkFlowService.GetEmployeeByUserType(0, (byte)EmployeeTypes.SecurityUser, request.CreatedBy);
                                    var employee = responseInfoEmployee.Response;

                                    var emailBody = await MailBody(request, model.Approved, currentEmployee, employee);
                                    SendMail(employee, emailBody, request.TrackCode);
                                }
                            }
                        }

                        // A non-zero user id from the save gets the New template. Because the
                        // approval email below is an else-if, the creator is told of an approval
                        // only when the save returned no next user. The reject email above does
                        // not depend on this.
                        if (userId != 0)
                        {
                            if (requestTypes.SendEmailNotification)
                            {
                                var responseUserIdEmployee = await _apiWorkFlowService.GetEmployeeByUserType(0, (byte)EmployeeTypes.SecurityUser, userId);
                                var employee = responseUserIdEmployee.Response;

                                var emailBody = await MailBody(request, (byte)ApprovalType.New, currentEmployee, employee);
                                SendMail(employee, emailBody, request.TrackCode);
                            }
                        }
                        else if (model.Approved == (byte)ApprovalType.Approve)
                        {
                            if ((userEmployeeCode != null && request.CreatedBy != userEmployeeCode) || userEmployeeCode == null)
                            {
                                if (requestTypes.SendEmailNotification)
                                {
                                    var responseInfoEmployee = await _apiWorkFlowService.GetEmployeeByUserType(0, (byte)EmployeeTypes.SecurityUser, request.CreatedBy);
                                    var employee = responseInfoEmployee.Response;

                                    var emailBody = await MailBody(request, model.Approved, currentEmployee, employee);
                                    SendMail(employee, emailBody, request.TrackCode);
                                }
                            }
                        }
                        #endregion

                        isSucceded = true;
                        message = ValidationMessageRes.SaveSuccess;
                    }
                    else
                    {
                        isSucceded = false;
                        message = ValidationMessageRes.SaveFailed;
                    }

                    // The success flag reflects the save only. Email steps that finish without an
                    // exception do not change it.
                    return Json(new { IsSucceded = isSucceded, Message = message });
                }

                // Reached only when the decision was New.
                return Json(new { IsSucceded = false, Message = ValidationMessageRes.SelectAnotherOption });
            }
            catch (Exception exc)
            {
                // Any exception, including one after a successful save while building or sending
                // emails, is logged and ends with the GeneralError reply below.
                LogInterface.WriteLog(exc.ToString(), LogInterface.LogCategory.Exception, "Save Research Profile Request Signature Error");
            }

            return Json(new { IsSucceded = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Wraps the single recipient in a list and sends the template's subject and body under
        /// this request type and the given track. The two other recipient arguments are passed as
        /// null.
        /// </summary>
        void SendMail(EmployeeModel employee, EmailTemplateModel emailTemplate, int trackId)
        {
            var employeeList = new List<EmployeeModel>
            {
                employee
            };

            SendMailWithEmbeddedImageWFAcademic(RequestType.ProfessionalDevelopmentCommunityService, trackId, employeeList, null, null, emailTemplate.Subject, emailTemplate.Body);
        }

        /// <summary>
        /// Fills an email template for a request. emptype chooses the template: Approve, Reject and
        /// New each map to a fixed template id, looked up with the requester's level code, or 0
        /// when it is null. Any other value leaves an empty EmailTemplateModel. The requester is
        /// looked up again here, separately from the receiver.
        /// </summary>
        async Task<EmailTemplateModel> MailBody(ApiMasterRequestsModel model, byte emptype, EmployeeModel signatoryEmployee, EmployeeModel receiverUser)
        {
            var apiEmployeeResult = await _apiWorkFlowService.GetEmployeeInfo(model.EmployeeCode.GetValueOrDefault());
            var employee = apiEmployeeResult.Response;

            EmailTemplateRepository emailRepository = new EmailTemplateRepository(ConnectionString, CurrentLanguage);

            EmailTemplateModel emailTemplate = new EmailTemplateModel();
            switch (emptype)
            {
                //Approve
                case (byte)ApprovalType.Approve:
                    emailTemplate = emailRepository.GetEmailTemplate(193, employee.LevelCode.GetValueOrDefault(), null);
                    break;
                //Reject
                case (byte)ApprovalType.Reject:
                    emailTemplate = emailRepository.GetEmailTemplate(194, employee.LevelCode.GetValueOrDefault(), null);
                    break;
                //New
                case (byte)ApprovalType.New:
                    emailTemplate = emailRepository.GetEmailTemplate(192, employee.LevelCode.GetValueOrDefault(), null);
                    break;
            }

            // Template fields are filled from the request's community-service details, the
            // requester's record and the optional signatory and receiver.
            var templateFields = new Models.WorkFlow.AcademicDto.ProfDevCommunityServiceFields();

            // With no service type code, the service-type names are empty strings instead of being
            // read from the navigation.
            if (model.AcademicProfessionalDevelopmentCommunityService.ServiceTypeCode != null)
            {
                templateFields.ServiceTypeAr = model.AcademicProfessionalDevelopmentCommunityService.ServiceTypeCodeNavigation.Arabic_Name;
                templateFields.ServiceTypeEn = model.AcademicProfessionalDevelopmentCommunityService.ServiceTypeCodeNavigation.Name;
            }
            else
            {
                templateFields.ServiceTypeAr = string.Empty;
                templateFields.ServiceTypeEn = string.Empty;
            }

            if (model.AcademicProfessionalDevelopmentCommunityService.PartnerCode != null)
            {
                // The partner name is resolved through the partner lookup using the partner code.
                var res = await _apiWFAcademicService.GetAcademicPartener(model.AcademicProfessionalDevelopmentCommunityService.PartnerCode);
                var partner = res.Response;

                templateFields.PartnerAr = partner.Arabic_Name;
                templateFields.PartnerEn = partner.Name;
            }
            else
            {
                templateFields.PartnerAr = string.Empty;
                templateFields.PartnerEn = string.Empty;
            }

            // TotalBudget is copied as it is, with no formatting.
            templateFields.TotalBudget = model.AcademicProfessionalDevelopmentCommunityService.TotalBudget;

            templateFields.EmployeeName = employee.English_Name;
            templateFields.EmployeeNameAr = employee.Arabic_Name;
            templateFields.DepartmentName = employee.DepartmentName;
            templateFields.DepartmentNameAr = employee.DepartmentNameAr;
            templateFields.SectionName = employee.SectionName;
            templateFields.SectionNameAr = employee.SectionNameAr;
            // A null request date formats as the default DateTime, 0001-01-01.
            templateFields.RequestDate = model.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd");
            templateFields.PositionName = employee.PositionName;
            templateFields.PositionNameAr = employee.PositionNameAr;
            templateFields.EmployeeCode = employee.EmployeeCode.ToString();

            // A null signatory or receiver gives empty names. The after-track email to a fixed
            // address depends on this, because it passes no receiver.
            templateFields.SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name;
            templateFields.SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name;
            templateFields.ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name;
            templateFields.ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name;

            // The body is treated as a Razor template and rendered with the filled fields.
            emailTemplate.Body = emailTemplate.Body.RazorParse(templateFields);

            // When the template asks for it, a space and the requester's Arabic or English name
            // are added to the subject, for example "Request Approved" becomes "Request Approved
            // Name". Any other append code adds only the trailing space.
            if (emailTemplate.SubjectAppendCode != null)
            {
                string empName = string.Empty;
                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode.Value)
                {
                    case SubjectAppendItems.EmpArabicName:
                        {
                            empName = employee.Arabic_Name;
                            break;
                        }
                    case SubjectAppendItems.EmpEnglishName:
                        {
                            empName = employee.English_Name;
                            break;
                        }
                }
                emailTemplate.Subject += " " + empName;
            }

            return emailTemplate;
        }
        #endregion

        #region Multi Save Process
        /// <summary>
        /// Bulk version of POST Save. The JsonFilter turns the posted JSON into the list, and each
        /// item is saved and notified on its own, so a failing item does not stop the others.
        /// </summary>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> SaveRequestSignatureLst(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            // Set when any item's save reports failure or throws. Items left as New are skipped
            // and do not count as failures.
            bool anyException = false;
            foreach (var model in lstRequestSignatureModel)
            {
                try
                {
                    if (model.Approved != (byte)ApprovalType.New)
                    {
                        // Holds the id returned by the save. As in the single save, a non-zero
                        // value means a next user who receives the New template.
                        int userId = 0;

                        DateTime nowstr = GetClientDateTime(DateTime.UtcNow);
                        // Each item gets its own client-local timestamp and Hijri date, taken just
                        // before its save.
                        model.SetFactorBeforeSaveSig(nowstr, nowstr.ConvertDateToHijri(), CurrentUser.UserCode, RequestTypeInt);

                        var saveResult = await _apiWFAcademicService.SaveSignature(model);
                        userId = saveResult.Response;

                        if (saveResult.IsSucceded)
                        {
                            var responseCurrentEmployeeApi = await _apiWorkFlowService.GetEmployeeByUserType(0, (byte)EmployeeTypes.SecurityUser, CurrentUser.UserCode);
                            EmployeeModel currentEmployee = responseCurrentEmployeeApi.Response;

                            // The request is reloaded after each item's save, and a child request
                            // gets its parent's details as in the single save. Unlike the single
                            // save, no track-level emails are sent here.
                            var requestMasterRes = await _apiWFAcademicService.GetProfDevCommunityService(model.MasterRequestCode);
                            var request = requestMasterRes.Response;

                            if (request != null && request.MainType > 0)
                            {
                                request.AcademicProfessionalDevelopmentCommunityService = request.ParentRequestNavigation.AcademicProfessionalDevelopmentCommunityService;
                                request.ParentRequestNavigation = null;
                            }

                            // As in the single save, the requester is mailed only when the request
                            // type has notifications on, and the creator only when they are not the
                            // requester's own security user.
                            var requestTypes = (await _apiWorkFlowService.GetRequestType(RequestTypeInt)).Response;
                            var userEmployeeCode = DapperDataLayer.Query<int?>(ConnectionString, "Select SecurityUserCode from SecurityUser where EmployeeCode = @EmployeeCode", new Dictionary<string, object> { { "EmployeeCode", request.EmployeeCode.GetValueOrDefault() } }).FirstOrDefault();
                            // Combines the creator rule with the notification setting, so the
                            // reject and approve branches below need only one check each.
                            bool notifyCreator = ((userEmployeeCode != null && request.CreatedBy != userEmployeeCode) || userEmployeeCode == null) && requestTypes.SendEmailNotification;
                            EmployeeModel employeeRequest;
                            if (requestTypes.SendEmailNotification)
                            {
                                employeeRequest = (await _apiWorkFlowService.GetEmployeeInfo(request.EmployeeCode.GetValueOrDefault())).Response;

                                var emailBody = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                                SendMail(employeeRequest, emailBody, request.TrackCode);
                            }

                            //Reject
                            if (model.Approved == (byte)ApprovalType.Reject && notifyCreator)
                            {
                                var responseInfoEmployee = await _apiWorkFlowService.GetEmployeeByUserType(0, (byte)EmployeeTypes.SecurityUser, request.CreatedBy);
                                employeeRequest = responseInfoEmployee.Response;

                                var emailReject = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                                SendMail(employeeRequest, emailReject, request.TrackCode);
                            }

                            // As in the single save, an approval email to the creator is sent only
                            // when the save returned no next user.
                            if (userId != 0 && requestTypes.SendEmailNotification)
                            {
                                var responseReceiverEmployee = await _apiWorkFlowService.GetEmployeeByUserType(0, (byte)EmployeeTypes.SecurityUser, userId);
                                employeeRequest = responseReceiverEmployee.Response;

                                var emailNew = await MailBody(request, (byte)ApprovalType.New, currentEmployee, employeeRequest);
                                SendMail(employeeRequest, emailNew, request.TrackCode);
                            }
                            else if (model.Approved == (byte)ApprovalType.Approve && notifyCreator)
                            {
                                var responseInfoEmployee = await _apiWorkFlowService.GetEmployeeByUserType(0, (byte)EmployeeTypes.SecurityUser, request.CreatedBy);
                                employeeRequest = responseInfoEmployee.Response;

                                var emailApprove = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                                SendMail(employeeRequest, emailApprove, request.TrackCode);
                            }
                        }
                        else
                        {
                            // A save that reports failure is counted the same as an exception
                            // thrown while processing an item.
                            anyException = true;
                        }
                    }
                }
                catch (Exception exc)
                {
                    anyException = true;
                    LogInterface.WriteLog(exc.ToString(), LogInterface.LogCategory.Exception, "Save Research Profile Request Signature Error");
                }
            }

            // With a single item, any failure is reported as a plain failure. With several items,
            // for example three where one fails, the reply still has IsSucceded true but uses the
            // partial-success message. An empty list reaches the plain success reply.
            if (anyException && lstRequestSignatureModel.Count == 1)
                return Json(new { IsSucceded = false, Message = ValidationMessageRes.SaveFailed });

            if (anyException)
                return Json(new { IsSucceded = true, Message = ValidationMessageRes.SaveSuccessWithErrorinSomeRows });

            return Json(new { IsSucceded = true, Message = ValidationMessageRes.SaveSuccess });
        }

        #endregion
    }

}
