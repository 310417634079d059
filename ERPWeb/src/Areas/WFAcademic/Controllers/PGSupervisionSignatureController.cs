/*
 * Handles the signing step of PG supervision workflow requests: a Kendo grid lists the signatures
 * for the current user, a partial view shows one request for signing, and two post actions save
 * one signature or a list of them through the academic API service. After each successful save,
 * the request is reloaded and, when it has a parent, given its parent's supervision data.
 * Notification mails are then built by MailBody and sent by SendMail to the requester, track
 * recipients, the creator or the next signer. The constructor sets the integration header once,
 * before any action can call the academic service.
 */
using BLL.Base;
using ERPWeb.Helper;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Areas.WorkFlow.Controllers;
using DAL.Base45;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.AcademicDto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using static BLL.Base.LogInterface;
using Models.Common;
using BLL.Common;
using DALTATO.Integration.Dto;
using Models.WorkFlows.WfAcademic.ApiDto;
using DALTATO.Integration.Factory;
using AutoMapper;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    public class PGSupervisionSignatureController : WorkFlowBaseController
    {
        #region Private Members

        const RequestType RequestTypeEnum = RequestType.PGSupervision;
        /// <summary>
        /// Request type code used for the integration header, the grid search filter, the signature
        /// stamp and the request-type lookup. SendMail casts it back to RequestType.
        /// </summary>
        const int RequestTypeInt = 40;

        readonly IApiWFAcademicService _apiWFAcademicService;
        readonly IApiWorkFlowService _apiWorkFlowService;

        #endregion

        #region Constructor

        public PGSupervisionSignatureController(IApiWFAcademicService apiWFAcademicService, IApiWorkFlowService apiWorkFlowService)
        {
            _apiWFAcademicService = apiWFAcademicService;
            _apiWorkFlowService = apiWorkFlowService;
            #region Start Add Headerdata To Client
            // Done in the constructor, so the header built from the request type code is already
            // on the academic service's integration manager when any action calls that service.
            _apiWFAcademicService._integrationManager.HeaderData =
            HeaderData.CreateHeaderData(RequestTypeInt);
            #endregion

        }
        #endregion


        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }


        #region Signature

        public async Task<ActionResult> PGSupervisionSignature_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // The user id and request type are set on the server, overwriting whatever the grid
            // posted, so the list is limited to the caller's signatures of this request type.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;

            #region Kendo Pagination Args
            // Kendo page, sort and filter arguments are turned into the API's paging request, and
            // the API result is turned back into a DataSourceResult below.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            #endregion

            WebApiResponse<PagingResult<ApiMasterRequestsSignatureModel>> response = await _apiWFAcademicService.GetRequestSignaturesByUser(searchModel);

            // When the service returns no response, an empty paging result is used, so the grid
            // gets an empty list.
            var ListResultModel = response.Response ?? new PagingResult<ApiMasterRequestsSignatureModel>();

            #region Convert To Kendo DataSource Result and return json
            return Json(ConvertPagingResultToDataSourceResult(ListResultModel), JsonRequestBehavior.AllowGet);
            #endregion
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int id, int requestId)
        {
            // Builds the signature model from the signature id and the master request id;
            // MasterRequestCode, used on the next line, comes from this factory.
            var model = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);


            WebApiResponse<ApiMasterRequestsModel> requestResponse = await _apiWFAcademicService.GetPGSupervision(model.MasterRequestCode);

            var request = requestResponse.Response;

            // When MainType is above zero, the supervision data is taken from
            // ParentRequestNavigation and the parent link is cleared. The view and MailBody then
            // both read request.AcademicPgsupervision directly.
            if (request != null && request.MainType > 0)
            {
                request.AcademicPgsupervision = request.ParentRequestNavigation.AcademicPgsupervision;
                request.ParentRequestNavigation = null;
            }

            // The step number is found by matching the signature id among the request's
            // signatures; with no match it stays 0.
            ApiMasterRequestsSignatureModel wfMasterRequestsSignature = request.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id);
            model.StepNumber = wfMasterRequestsSignature?.StepNumber ?? 0;
            // The track ordering flag, the requester and the request go to the partial view
            // through ViewBag. A missing EmployeeCode is looked up as 0.
            ViewBag.TrackIsOrdered = request.TrackCodeNavigation.IsOrdered;

            WebApiResponse<EmployeeModel> employeeResponse = await _apiWorkFlowService.GetEmployeeInfo(request.EmployeeCode ?? 0);

            ViewBag.EmployeeModel = employeeResponse.Response;

            ViewBag.RequestModel = request;

            return PartialView(model);
        }


        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(ApiMasterRequestsSignatureModel model)
        {
            try
            {
                // A NoAction choice returns SelectAnotherOption without saving, so only a decision
                // other than NoAction reaches the API.
                if (model.Approved != (byte)SignatureResult.NoAction)
                {
                    // Client-local time is derived from UTC and also converted to Hijri. Both
                    // dates, the user code and the request type are stamped on the model before it
                    // is saved.
                    var clientTime = GetClientDateTime(DateTime.UtcNow);

                    model.SetFactorBeforeSaveSig(clientTime, DateUtilities.ConvertDateToHijri(clientTime), CurrentUser.UserCode, RequestTypeInt);

                    var responseSaveSig = await _apiWFAcademicService.SaveSignature(model);

                    // The save returns a user id. When it is nonzero, that user is looked up as a
                    // PGSupervisor and mailed further down.
                    var userId = responseSaveSig.Response;
                    bool success;
                    String message;

                    if (responseSaveSig.IsSucceded)
                    {
                        // The signing user, resolved as a PGSupervisor employee, supplies the
                        // signatory name in every mail sent below.
                        WebApiResponse<EmployeeModel> currentUserTypeResponse = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)UserType.PGSupervisor, CurrentUser.UserCode);

                        EmployeeModel currentEmployee = currentUserTypeResponse.Response;

                        // The request is reloaded after the save, and parent data is copied as in
                        // the GET action, so MailBody can read AcademicPgsupervision.
                        var requestResponse = await _apiWFAcademicService.GetPGSupervision(model.MasterRequestCode);

                        var request = requestResponse.Response;

                        WebApiResponse<ApiRequestTypeModel> requestTypeResponse = await _apiWorkFlowService.GetRequestType(RequestTypeInt);

                        ApiRequestTypeModel requestTypes = requestTypeResponse.Response;



                        if (request != null && request.MainType > 0)
                        {
                            request.AcademicPgsupervision = request.ParentRequestNavigation.AcademicPgsupervision;
                            request.ParentRequestNavigation = null;
                        }

                        #region Send 

                        // Parameterised lookup of the requester's security user code.
                        // FirstOrDefault yields null when no row matches. The result is compared
                        // with CreatedBy to skip creator mails when the creator is the requester.
                        string query = "Select SecurityUserCode from SecurityUser where EmployeeCode = @EmployeeCode";
                        var queryParameters = new Dictionary<string, object> { { "EmployeeCode", request.EmployeeCode ?? 0 } };
                        int? userEmployeeCode = DapperDataLayer.Query<int?>(ConnectionString, query, queryParameters).FirstOrDefault();

                        // First mail, sent only when the request type enables notifications: it
                        // goes to the requesting employee, with the template for the decision just
                        // saved.
                        if (requestTypes.SendEmailNotification)
                        {
                            WebApiResponse<EmployeeModel> responseEmployeeRequest = await _apiWorkFlowService.GetEmployeeInfo(request.EmployeeCode ?? 0);
                            var employeeRequest = responseEmployeeRequest.Response;

                            var template = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                            SendMail(employeeRequest, template, request.TrackCode);
                        }


                        // A DepartmentApproval of 1 triggers the track's after-track mails. These
                        // do not check SendEmailNotification.
                        if (request.DepartmentApproval == 1)
                        {
                            var responseTrack = await _apiWorkFlowService.GetTrackById(request.TrackCode);
                            ApiCompleteTrackModel track = responseTrack.Response;

                            // A fixed address stored on the track gets the mail through a bare
                            // EmployeeModel holding only EMail. Because null is passed as
                            // receiver, the body's receiver name is empty.
                            if (!string.IsNullOrEmpty(track.SendEmailAfterTrack))
                            {
                                var employee2 = new EmployeeModel();
                                var template = await MailBody(request, model.Approved, currentEmployee, null);
                                employee2.EMail = track.SendEmailAfterTrack;
                                SendMail(employee2, template, request.TrackCode);
                            }

                            if (!string.IsNullOrEmpty(track.SendEmailAfterTrackToUserTypes))
                            {
                                // The track holds a comma list of user type ids, e.g. "3,7" gives
                                // [3, 7]. Each id resolves one employee of that type for the
                                // requester, and each gets its own mail. A non-numeric entry makes
                                // int.Parse throw; the catch below then returns GeneralError,
                                // although the signature is already saved.
                                List<int> SendEmailAfterTrackToUserTypes = track.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();
                                foreach (int item in SendEmailAfterTrackToUserTypes)
                                {
                                    WebApiResponse<EmployeeModel> currentUserTypeResponseRequest = await _apiWorkFlowService.GetEmployeeByUserType(request.EmployeeCode ?? 0, item);

                                    var EmployeeByUserType = currentUserTypeResponseRequest.Response;

                                    var template = await MailBody(request, model.Approved, currentEmployee, EmployeeByUserType);
                                    SendMail(EmployeeByUserType, template, request.TrackCode);
                                }
                            }

                        }

                        // On rejection, the creator is mailed unless the creator is the
                        // requester's own security user. Notifications must be enabled.
                        if (model.Approved == (byte)SignatureResult.Reject)
                        {
                            if (!(userEmployeeCode != null && request.CreatedBy == userEmployeeCode))
                            {
                                if (requestTypes.SendEmailNotification)
                                {
                                    WebApiResponse<EmployeeModel> employeeByUserTypeResponse = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)UserType.PGSupervisor, request.CreatedBy);
                                    var employeeRequest = employeeByUserTypeResponse.Response;
                                    var template = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                                    SendMail(employeeRequest, template, request.TrackCode);
                                }
                            }
                        }

                        // A nonzero user id from the save takes priority. That user gets a mail
                        // built with decision 0, and the creator's approval mail below is then
                        // skipped.
                        if (userId != 0 && requestTypes.SendEmailNotification)
                        {
                            WebApiResponse<EmployeeModel> responseEmployeeRequest = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)UserType.PGSupervisor, userId);
                            var employeeRequest = responseEmployeeRequest.Response;
                            var template = await MailBody(request, 0, currentEmployee, employeeRequest);
                            SendMail(employeeRequest, template, request.TrackCode);
                        }

                        else if (model.Approved == (byte)SignatureResult.Approved && !(userEmployeeCode != null && request.CreatedBy == userEmployeeCode) && requestTypes.SendEmailNotification)
                        {
                            // Reached only for an approval with no next user. The creator is
                            // mailed unless the creator is the requester.
                            WebApiResponse<EmployeeModel> responseEmployeeRequest = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)UserType.PGSupervisor, request.CreatedBy);
                            var employeeRequest = responseEmployeeRequest.Response;
                            var template = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                            SendMail(employeeRequest, template, request.TrackCode);
                        }
                        #endregion

                        // Success is reported only after all mails for this save have been sent.
                        // An exception in any mail step skips this and falls to the catch.
                        success = true;
                        message = Models.Base.Resources.ValidationMessageRes.SaveSuccess;
                    }
                    else
                    {
                        success = false;
                        message = Models.Base.Resources.ValidationMessageRes.SaveFailed;
                    }




                    // Returns the flag and the localized message; the client reads both.
                    return Json(new { success, message });
                }
                else
                {
                    return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.SelectAnotherOption });
                }
            }
            catch (Exception exc)
            {
                // Any exception is logged with this category and caption, and the client gets
                // GeneralError. This includes lookup or mail failures after the save succeeded.
                WriteLog(exc.ToString(), LogCategory.Exception, "Save PGSupervision Request Signature Error");
            }
            return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        #region SendEmail
        /// <summary>
        /// Wraps a single recipient in a list for the shared sender, passing this controller's
        /// request type and the request's track id.
        /// </summary>
        private void SendMail(EmployeeModel employee, EmailTemplateModel emailTemplate, int trackId)
        {
            var lstEmployees = new List<EmployeeModel>
            {
                employee
            };
            SendMailWithEmbeddedImageWFAcademic((RequestType)RequestTypeInt, trackId, lstEmployees, null, null, emailTemplate.Subject, emailTemplate.Body);
        }

        #region MailBody
        /// <summary>
        /// Builds the subject and body for one mail. emptype selects the template,
        /// signatoryEmployee fills the signatory names and receiverUser fills the receiver names.
        /// The requesting employee is loaded again for every mail.
        /// </summary>
        private async Task<EmailTemplateModel> MailBody(ApiMasterRequestsModel model, byte emptype, EmployeeModel signatoryEmployee, EmployeeModel receiverUser)
        {
            // The requesting employee's LevelCode selects the template variant, and the employee's
            // names, department, section and position fill the body.
            WebApiResponse<EmployeeModel> employeeResponse = await _apiWorkFlowService.GetEmployeeInfo(model.EmployeeCode ?? 0);
            var employee = employeeResponse.Response;

            EmailTemplateRepository _emailTemplateService = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            EmailTemplateModel emailTemplate = new EmailTemplateModel();



            // Any emptype outside the three cases keeps the blank EmailTemplateModel created
            // above.
            switch (emptype)
            {
                case (byte)SignatureResult.Approved:
                    emailTemplate = _emailTemplateService.GetEmailTemplate((int)EmailTypes.PGSupervisionSubtituteAppSignature, employee.LevelCode.GetValueOrDefault());
                    break;
                case (byte)SignatureResult.NoAction:
                    emailTemplate = _emailTemplateService.GetEmailTemplate((int)EmailTypes.PGSupervisionSubtituteSignature, employee.LevelCode.GetValueOrDefault());
                    break;
                case (byte)SignatureResult.Reject:
                    emailTemplate = _emailTemplateService.GetEmailTemplate((int)EmailTypes.PGSupervisionSubtituteRejectSignature, employee.LevelCode.GetValueOrDefault());
                    break;
            }

            PgSupervisionRequestFields templateFields = new PgSupervisionRequestFields();

            // Institute names are looked up only when an institute code is present; otherwise both
            // names are empty strings.
            if (model.AcademicPgsupervision.InstituteCode != null)
            {
                WebApiResponse<AcademicInstituteModel> acIntituteResponse = await _apiWFAcademicService.GetAcademicInstitute(model.AcademicPgsupervision.InstituteCode);

                var institute = acIntituteResponse.Response;

                templateFields.InstituteEn = institute.Name;
                templateFields.InstituteAr = institute.Arabic_Name;
            }
            else
            {
                templateFields.InstituteEn = string.Empty;
                templateFields.InstituteAr = string.Empty;
            }
            // Student and title-type fields are copied as stored on the supervision record,
            // without lookup.
            templateFields.StudentID = model.AcademicPgsupervision.StudentID;
            templateFields.StudentName = model.AcademicPgsupervision.StudentName;
            templateFields.SchoolTitleTypeCode = model.AcademicPgsupervision.SchoolTitleTypeCode;
            templateFields.ProgramTitleTypeCode = model.AcademicPgsupervision.ProgramTitleTypeCode;


            templateFields.EmployeeName = employee.English_Name;
            templateFields.EmployeeNameAr = employee.Arabic_Name;
            templateFields.DepartmentName = employee.DepartmentName;
            templateFields.DepartmentNameAr = employee.DepartmentNameAr;
            templateFields.SectionName = employee.SectionName;
            templateFields.SectionNameAr = employee.SectionNameAr;
            // A missing request date formats as the default DateTime, giving "0001-01-01".
            templateFields.RequestDate = model.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd");
            templateFields.PositionName = employee.PositionName;
            templateFields.PositionNameAr = employee.PositionNameAr;
            templateFields.EmployeeCode = employee.EmployeeCode.ToString();
            // Null signatory or receiver gives empty names; the track-address mail passes a null
            // receiver.
            templateFields.SignatoryName = (signatoryEmployee == null) ? string.Empty : signatoryEmployee.English_Name;
            templateFields.SignatoryNameAr = (signatoryEmployee == null) ? string.Empty : signatoryEmployee.Arabic_Name;
            templateFields.ReceiverUserNameEn = (receiverUser == null) ? string.Empty : receiverUser.English_Name;
            templateFields.ReceiverUserNameAr = (receiverUser == null) ? string.Empty : receiverUser.Arabic_Name;




            // The template body is rendered as Razor with templateFields as its model, replacing
            // the stored template text.
            emailTemplate.Body = emailTemplate.Body.RazorParse<PgSupervisionRequestFields>(templateFields);

            // When the template carries an append code, a space and a name are added to the
            // subject. StudentNameAppend appends the requesting employee's Arabic name and
            // StudentCodeAppend their English name. Any other code appends just the space, e.g.
            // subject "Request" becomes "Request ".
            if (emailTemplate.SubjectAppendCode != null)
            {
                string nameAppendToSubject = string.Empty;
                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode)
                {
                    case SubjectAppendItems.StudentNameAppend:
                        nameAppendToSubject = employee.Arabic_Name;
                        break;

                    case SubjectAppendItems.StudentCodeAppend:
                        nameAppendToSubject = employee.English_Name;
                        break;
                }
                emailTemplate.Subject += " " + nameAppendToSubject;
            }

            return emailTemplate;
        }
        #endregion


        /// <summary>
        /// Bulk signing. JsonFilter deserializes the posted lstRequestSignatureModel JSON into the
        /// list before the action runs.
        /// </summary>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> SaveRequestSignatureLst(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            // Variable to show warning if there are any exception
            bool anyException = false;

            // Each item is saved and mailed inside its own try, so a failure is logged and
            // flagged, and the loop goes on with the next item.
            foreach (var model in lstRequestSignatureModel)
            {
                try
                {

                    // NoAction items are skipped silently and do not set anyException.
                    if (model.Approved != (byte)SignatureResult.NoAction)
                    {
                        // Each item is stamped with its own client time, Hijri date, user code and
                        // request type, as in the single save.
                        var clientTime = GetClientDateTime(DateTime.UtcNow);
                        model.SetFactorBeforeSaveSig(clientTime, DateUtilities.ConvertDateToHijri(clientTime), CurrentUser.UserCode, RequestTypeInt);

                        var responseSaveSig = await _apiWFAcademicService.SaveSignature(model);
                        var userId = responseSaveSig.Response;

                        // A failed save sets anyException without throwing, so it counts the same
                        // as an exception.
                        if (responseSaveSig.IsSucceded)
                        {
                            WebApiResponse<EmployeeModel> currentUserTypeResponse = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)UserType.PGSupervisor, CurrentUser.UserCode);

                            // Captured once per item. Reusing currentUserTypeResponse below does
                            // not change this signatory.
                            EmployeeModel currentEmployee = currentUserTypeResponse.Response;

                            var requestResponse = await _apiWFAcademicService.GetPGSupervision(model.MasterRequestCode);

                            var request = requestResponse.Response;

                            // Same parent-data copy as in the single save, needed because MailBody
                            // reads AcademicPgsupervision.
                            if (request != null && request.MainType > 0)
                            {
                                request.AcademicPgsupervision = request.ParentRequestNavigation.AcademicPgsupervision;
                                request.ParentRequestNavigation = null;
                            }


                            #region Send

                            // As in the single save, the requester is mailed only when the request
                            // type has notifications on, and the creator only when the creator is
                            // not the requester's own security user.
                            ApiRequestTypeModel requestTypes = (await _apiWorkFlowService.GetRequestType(RequestTypeInt)).Response;
                            string query = "Select SecurityUserCode from SecurityUser where EmployeeCode = @EmployeeCode";
                            var queryParameters = new Dictionary<string, object> { { "EmployeeCode", request.EmployeeCode ?? 0 } };
                            int? userEmployeeCode = DapperDataLayer.Query<int?>(ConnectionString, query, queryParameters).FirstOrDefault();
                            // Precomputed so the reject and approve branches share one check for a
                            // creator mail.
                            bool notifyCreator = !(userEmployeeCode != null && request.CreatedBy == userEmployeeCode) && requestTypes.SendEmailNotification;

                            EmployeeModel employeeRequest;
                            EmailTemplateModel template;
                            // Only the requester, creator and next signer are mailed in this
                            // action. The DepartmentApproval track mails of the single save are
                            // not sent here.
                            if (requestTypes.SendEmailNotification)
                            {
                                employeeRequest = (await _apiWorkFlowService.GetEmployeeInfo(request.EmployeeCode ?? 0)).Response;
                                template = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                                SendMail(employeeRequest, template, request.TrackCode);
                            }

                            // On rejection the creator is told as well.
                            if (model.Approved == (byte)SignatureResult.Reject && notifyCreator)
                            {
                                // The variable is reused for the creator's lookup; the employee
                                // found becomes this mail's receiver.
                                currentUserTypeResponse = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)UserType.PGSupervisor, request.CreatedBy);
                                employeeRequest = currentUserTypeResponse.Response;

                                template = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                                SendMail(employeeRequest, template, request.TrackCode);
                            }


                            // As in the single save, a next signer takes priority over the
                            // creator's approval mail.
                            if (userId != 0 && requestTypes.SendEmailNotification)
                            {
                                // Mail to the next user returned by the save, built with decision
                                // 0 as in the single save.
                                currentUserTypeResponse = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)UserType.PGSupervisor, userId);
                                employeeRequest = currentUserTypeResponse.Response;
                                template = await MailBody(request, 0, currentEmployee, employeeRequest);
                                SendMail(employeeRequest, template, request.TrackCode);
                            }
                            else if (model.Approved == (byte)SignatureResult.Approved && notifyCreator)
                            {
                                // Creator mail for an approval when the save returned no next
                                // user.
                                currentUserTypeResponse = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)UserType.PGSupervisor, request.CreatedBy);
                                employeeRequest = currentUserTypeResponse.Response;

                                template = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                                SendMail(employeeRequest, template, request.TrackCode);
                            }
                            #endregion
                        }
                        else
                            anyException = true;
                    }
                }
                catch (Exception exc)
                {
                    // The exception is logged per item with the same caption as the single save,
                    // and the loop continues.
                    anyException = true;
                    WriteLog(exc.ToString(), LogCategory.Exception, "Save PGSupervision Request Signature Error");
                }

            }

            // Result rules: with one item, any failure gives SaveFailed. With several items, any
            // failure still reports success with SaveSuccessWithErrorinSomeRows, e.g. 3 items with
            // 1 failing. No failures, including an all-NoAction or empty list, gives SaveSuccess.
            if (anyException && lstRequestSignatureModel.Count == 1)   // in case of single approval
                return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.SaveFailed });
            else if (anyException)
                return Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccessWithErrorinSomeRows });
            else
                return Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccess });
        }

        #endregion

        #endregion
    }
}
