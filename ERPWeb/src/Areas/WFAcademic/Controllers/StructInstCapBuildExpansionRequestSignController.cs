/*
 * Handles the signing side of one workflow request type. It serves an index page, a paged grid of
 * the signatures waiting for the current user, a partial view for a single signature, and posts
 * that save one or many signatures. Requests are read through IApiWFAcademicService, and when a
 * request's MainType is above zero its expansion details are taken from the parent request. After
 * a signature saves, notification mails go to the requester, the creator, the next signer and
 * track recipients; each mail is built by MailBody and sent through SendMail. The constructor
 * attaches this request type's header data before any action calls the service.
 */
#region Imports

using BLL.Attendance;
using BLL.Base;
using BLL.Common;
using BLL.ConsolidatedDashboard;
using BLL.Personal;
using BLL.WorkFlow;
using DAL.Attendance;
using DAL.Base45;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Areas.WorkFlow.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Attendance;
using Models.AttendanceDto;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.ERP;
using Models.ERPDto;
using Models.Payroll;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using Models.WorkFlow.AcademicDto;

#endregion

#region StructInstCapBuildExpansionRequestSignController

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    public class StructInstCapBuildExpansionRequestSignController : WorkFlowBaseController
    {
        #region Properties

        private readonly IApiWFAcademicService _apiWFAcademicService;
        private readonly IApiWorkFlowService _apiWorkFlowService;
        /// <summary>
        /// One fixed request type drives the grid filter, the service header, the WF_RequestType
        /// lookup and the stamp applied to every saved signature; the int copy is what those
        /// integer-typed calls receive.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.StructInstCapBuildExpansionRequest;
        private const int RequestTypeInt = (int)RequestTypeEnum;
        /// <summary>
        /// Peek reads the TempData entry without marking it for removal, so the flag outlives the
        /// next request; a missing entry reads as false. Index only ever writes false here.
        /// </summary>
        private bool StructInstCapBuildExpansionRequestTrackIsOrdered
        {
            get => (bool?)TempData.Peek("StructInstCapBuildExpansionRequestTrackIsOrdered") ?? false;
            set => TempData["StructInstCapBuildExpansionRequestTrackIsOrdered"] = value;
        }

        /// <summary>
        /// Both services arrive by constructor injection.
        /// </summary>
        public StructInstCapBuildExpansionRequestSignController(IApiWFAcademicService apiWFAcademicService, IApiWorkFlowService apiWorkFlowService)
        {
            _apiWFAcademicService = apiWFAcademicService;
            _apiWorkFlowService = apiWorkFlowService;
            // The header data is set once per controller instance, so every later call made
            // through this service carries this request type.
            _apiWFAcademicService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        #endregion



        /// <summary>
        /// Clears the track-ordering flag on each visit, then renders the page only when
        /// CheckAuthorization passes for permission code 15014; otherwise the UnAuthorized view is
        /// returned.
        /// </summary>
        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            StructInstCapBuildExpansionRequestTrackIsOrdered = false;
            if (CheckAuthorization(15014))
                return View();
            return View(UnAuthorized);
        }


        #region Signture Model

        /// <summary>
        /// Feeds the Kendo grid with the signatures for this request type that are assigned to the
        /// signed-in user.
        /// </summary>
        public async Task<ActionResult> StructInstCapBuildExpansionSignature_Read([DataSourceRequest] DataSourceRequest request
             , RequestSearch searchModel)
        {
            // Whatever user and request type the client sent are overwritten with server-side
            // values, so the grid can only list the caller's own signatures of this type.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;

            #region KendoUiConvert

            // The Kendo paging, sorting and filter state is translated into the service's paging
            // request.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            #endregion

            WebApiResponse<PagingResult<ApiMasterRequestsSignatureModel>> response = await _apiWFAcademicService.GetRequestSignaturesByUser(searchModel);
            // A null response payload becomes an empty paging result, so the grid shows no rows
            // instead of failing.
            PagingResult<ApiMasterRequestsSignatureModel> pagingResult = response.Response ?? new PagingResult<ApiMasterRequestsSignatureModel>();
            return Json(ConvertPagingResultToDataSourceResult(pagingResult), JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Builds the signature partial view. The id is the signature code and requestId the master
        /// request; the request comes back with its signature rows, track and requester data for
        /// the view.
        /// </summary>
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int id, int requestId)
        {
            ApiMasterRequestsSignatureModel model = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);


            var response = await _apiWFAcademicService.GetStructInstCapBuildExpansionRequest(model.MasterRequestCode);
            var request = response.Response;

            // A MainType above zero marks a child request. Its expansion record is copied from the
            // parent, and the parent link is cleared so the view model does not carry the whole
            // parent graph.
            if (request != null && request.MainType > 0)
            {
                request.AcademicStructInstCapBuildExpansion = request.ParentRequestNavigation.AcademicStructInstCapBuildExpansion;
                request.ParentRequestNavigation = null;
            }
            // The step number comes from the signature row whose code equals id. For example, with
            // rows coded 7 and 9 and id 9, row 9's step is used; when no row matches, the step is
            // 0.
            var data = request.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id);
            model.StepNumber = data?.StepNumber ?? 0;

            // The view reads the track's IsOrdered flag, the requester's employee details and the
            // full request from ViewBag.
            ViewBag.TrackIsOrdered = request.TrackCodeNavigation.IsOrdered;
            EmployeeRepository rep = new EmployeeRepository(ConnectionString, CurrentLanguage);
            ViewBag.EmployeeModel = rep.GetEmployeeInfo(request.EmployeeCode.GetValueOrDefault(), null);

            ViewBag.RequestModel = request;

            return PartialView(model);
        }


        /// <summary>
        /// Saves one signature decision, then sends the related notification mails. The reply is
        /// JSON with a success flag and a localized message.
        /// </summary>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(ApiMasterRequestsSignatureModel model)
        {
            ActionResult actionResult;
            try
            {
                // An Approved value of 0 means no decision was picked. The service is not called
                // and the user is asked to choose another option.
                if (model.Approved == 0)
                    actionResult = Json(new { success = false, message = ValidationMessageRes.SelectAnotherOption });
                else
                {
                    // The signature is stamped with the current time in the client's time zone,
                    // its Hijri equivalent, the signing user and this request type.
                    DateTime currentDate = GetClientDateTime(DateTime.UtcNow);
                    model.SetFactorBeforeSaveSig(currentDate, DateUtilities.ConvertDateToHijri(currentDate), CurrentUser.UserCode, RequestTypeInt);
                    var signatureResult = await _apiWFAcademicService.SaveSignature(model);
                    // The service returns a user id. A non-zero value marks a user to notify next
                    // with the emptype 0 template, further down.
                    var userId = signatureResult.Response;

                    bool success = false;
                    string message;
                    if (signatureResult.IsSucceded)
                    {
                        EmployeeRepository empRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
                        EmployeeModel currentEmployee = empRepository.GetEmployeeByUserType(0, 15, CurrentUser.UserCode);
                        // The request is read again after the save, so DepartmentApproval and the
                        // other fields reflect the signature just stored.
                        var response = await _apiWFAcademicService.GetStructInstCapBuildExpansionRequest(model.MasterRequestCode);
                        var request = response.Response;

                        if (request != null && request.MainType > 0)
                        {
                            request.AcademicStructInstCapBuildExpansion = request.ParentRequestNavigation.AcademicStructInstCapBuildExpansion;
                            request.ParentRequestNavigation = null;
                        }

                        // The request type's row supplies SendEmailNotification. That flag gates
                        // the requester, creator and next-signer mails, but not the track mails
                        // further down.
                        var requestTypes = DapperDataLayer.Query<RequestTypeModel>(ConnectionString, $"select * from WF_RequestType where RequestTypeId ={RequestTypeInt}")
                            .FirstOrDefault();
                        // The requester always gets a mail whose template is chosen by the
                        // decision just made.
                        if (requestTypes.SendEmailNotification)
                        {
                            EmployeeModel employeeRequest = empRepository.GetEmpMiniInfo(request.EmployeeCode.GetValueOrDefault());
                            EmailTemplateModel mailBody = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                            SendMail(employeeRequest, mailBody, request.TrackCode);
                        }

                        // Track-level mails go out only once the request's department approval has
                        // reached Approved.
                        if (request.DepartmentApproval == (int)RequestApproval.Approved)
                        {
                            var trackResponse = await _apiWorkFlowService.GetTrackById(request.TrackCode);
                            var track = trackResponse.Response;

                            // SendEmailAfterTrack is used as a literal mail address on an
                            // otherwise empty employee model. With a null receiver, MailBody
                            // leaves the receiver names empty.
                            if (!string.IsNullOrEmpty(track.SendEmailAfterTrack))
                            {
                                var employee = new EmployeeModel();
                                EmailTemplateModel mailBody = await MailBody(request, model.Approved, currentEmployee, null);
                                employee.EMail = track.SendEmailAfterTrack;
                                SendMail(employee, mailBody, request.TrackCode);
                            }

                            if (!string.IsNullOrEmpty(track.SendEmailAfterTrackToUserTypes))
                            {
                                // SendEmailAfterTrackToUserTypes holds comma-separated user type
                                // ids. For example, "3,5" leads to two lookups for the requester's
                                // employee code, with user types 3 and 5, and one mail to each
                                // result.
                                List<int> emailToUserTypes = track.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();
                                foreach (int t in emailToUserTypes)
                                {
                                    EmployeeModel employeeRequest = empRepository.GetEmployeeByUserType(request.EmployeeCode.GetValueOrDefault(), t);

                                    EmailTemplateModel mailBody = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                                    SendMail(employeeRequest, mailBody, request.TrackCode);
                                }
                            }
                        }

                        // This is the requester's user id. It is compared with CreatedBy so the
                        // creator is not mailed twice when the creator is also the requester.
                        var userEmployeeCode = empRepository.GetUserIdByEmployeeCode(request.EmployeeCode.GetValueOrDefault());
                        if (model.Approved == (int)RequestApproval.Rejected)
                        {
                            // Not sent to the requester employee
                            if (!userEmployeeCode.HasValue || request.CreatedBy != userEmployeeCode)
                            {
                                if (requestTypes.SendEmailNotification)
                                {
                                    EmployeeModel employeeRequest = empRepository.GetEmployeeByUserType(0, 15, request.CreatedBy);

                                    EmailTemplateModel mailBody = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                                    SendMail(employeeRequest, mailBody, request.TrackCode);
                                }
                            }
                        }

                        // When the service named a next user, that user receives the emptype 0
                        // notification, and the approval mail to the creator below is skipped.
                        if (userId != 0)
                        {
                            if (requestTypes.SendEmailNotification)
                            {
                                EmployeeModel employeeRequest = empRepository.GetEmployeeByUserType(0, 15, userId);
                                EmailTemplateModel mailBody = await MailBody(request, 0, currentEmployee, employeeRequest);
                                SendMail(employeeRequest, mailBody, request.TrackCode);
                            }
                        }
                        else if (model.Approved == (int)RequestApproval.Approved)
                        {
                            // Not sent to the requester employee
                            if (!userEmployeeCode.HasValue || request.CreatedBy != userEmployeeCode)
                            {
                                if (requestTypes.SendEmailNotification)
                                {
                                    EmployeeModel employeeRequest = empRepository.GetEmployeeByUserType(0, 15, request.CreatedBy);

                                    EmailTemplateModel mailBody = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                                    SendMail(employeeRequest, mailBody, request.TrackCode);
                                }
                            }
                        }

                        // The result is success whenever SaveSignature succeeded. An exception
                        // thrown while sending mail after the save still lands in the catch and
                        // reports GeneralError.
                        success = true;
                        message = ValidationMessageRes.SaveSuccess;
                    }
                    else
                    {
                        success = false;
                        message = ValidationMessageRes.SaveFailed;
                    }

                    actionResult = Json(new { success, message });
                }
            }
            catch (Exception exception)
            {
                // Any exception is logged with its full text, and the client gets a generic error
                // message.
                LogInterface.WriteLog(exception.ToString(), LogInterface.LogCategory.Error, "Save  Structural and institutional capacity building and expansion Request Signature Error");
                actionResult = Json(new { success = false, message = ValidationMessageRes.GeneralError });
            }

            return actionResult;
        }

        /// <summary>
        /// Wraps the one recipient in a list and sends the template's subject and body through the
        /// shared embedded-image sender, tagged with this request type and the given track.
        /// </summary>
        private void SendMail(EmployeeModel employee, EmailTemplateModel emailTemplate, int trackId)
        {
            List<EmployeeModel> employeeEmailList = new List<EmployeeModel> { employee };
            SendMailWithEmbeddedImageWFAcademic(RequestType.StructInstCapBuildExpansionRequest, trackId, employeeEmailList, null, null, emailTemplate.Subject, emailTemplate.Body);
        }

        /// <summary>
        /// Builds the mail for one recipient. emptype is cast to RequestApproval to pick the
        /// template, and signatoryEmployee and receiverUser fill the signer and receiver name
        /// fields, which are empty when these are null.
        /// </summary>
        private async Task<EmailTemplateModel> MailBody(ApiMasterRequestsModel model, byte emptype, EmployeeModel signatoryEmployee, EmployeeModel receiverUser)
        {
            EmployeeRepository empRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            // The requester's employee record supplies the template level and every employee field
            // placed in the body.
            EmployeeModel employee = empRepository.GetEmpInfoForEmailTemplate(model.EmployeeCode.GetValueOrDefault());
            EmailTemplateRepository emailTemplateRepository = new EmailTemplateRepository(ConnectionString, CurrentLanguage);

            EmailTemplateModel emailTemplate = new EmailTemplateModel();
            // Not_Approved, Approved and Rejected each map to their own template, picked at the
            // requester's LevelCode, or level 0 when it is null. Any other value keeps the blank
            // model created above.
            switch ((RequestApproval)emptype)
            {
                case RequestApproval.Not_Approved:
                    emailTemplate = emailTemplateRepository.GetEmailTemplate((int)EmailTemplateIdentifier.StructInstCapBuildExpansionRequestApproveNotification, employee.LevelCode.GetValueOrDefault(), null);
                    break;
                case RequestApproval.Approved:
                    emailTemplate = emailTemplateRepository.GetEmailTemplate((int)EmailTemplateIdentifier.StructInstCapBuildExpansionRequestSentToEmp, employee.LevelCode.GetValueOrDefault(), null);
                    break;
                case RequestApproval.Rejected:
                    emailTemplate = emailTemplateRepository.GetEmailTemplate((int)EmailTemplateIdentifier.StructInstCapBuildExpansionRequestReject, employee.LevelCode.GetValueOrDefault(), null);
                    break;
            }

            // The request details are fetched separately because only they carry the activity
            // type, authorization and expansion item names in both languages.
            var response = await _apiWFAcademicService.GetStructInstCapBuildExpansionRequestDetails(model.MasterRequestCode.GetValueOrDefault());
            var request = response.Response;

            // Title comes from the passed model, which for a child request already holds the
            // parent's expansion record. RequestDate is written as yyyy-MM-dd, and a null date
            // becomes 0001-01-01.
            var data = new StructInstCapBuildExpansionRequestFields
            {
                ActivityTypeAr = request.AcademicStructInstCapBuildExpansion.ActivityTypeCodeNavigation.Arabic_Name, 
                ActivityTypeEn = request.AcademicStructInstCapBuildExpansion.ActivityTypeCodeNavigation.Name,
                AuthorizationAr = request.AcademicStructInstCapBuildExpansion.AuthorizationCodeNavigation.Arabic_Name,
                AuthorizationEn = request.AcademicStructInstCapBuildExpansion.AuthorizationCodeNavigation.Name,
                ExpansionItemAr = request.AcademicStructInstCapBuildExpansion.ExpansionItemCodeNavigation.Arabic_Name,
                ExpansionItemEn = request.AcademicStructInstCapBuildExpansion.ExpansionItemCodeNavigation.Name,
                Title = model.AcademicStructInstCapBuildExpansion.Title,
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,
                RequestDate = model.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd"),
                PositionName = employee.PositionName,
                PositionNameAr = employee.PositionNameAr,
                EmployeeCode = employee.EmployeeCode.ToString(),
                SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name,
                SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name,
                ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name,
                ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name
            };

            // The template body is a Razor template rendered against the field object above.
            emailTemplate.Body = emailTemplate.Body.RazorParse(data);
            if (emailTemplate.SubjectAppendCode.HasValue)
            {
                string value = string.Empty;
                // EmployeeName appends the requester's Arabic name and UserName appends the
                // English name. Any other code appends only a space. For example, subject
                // "Request" with EmployeeName becomes "Request" plus a space and the Arabic name.
                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode)
                {
                    case SubjectAppendItems.EmployeeName:
                        value = employee.Arabic_Name;
                        break;

                    case SubjectAppendItems.UserName:
                        value = employee.English_Name;
                        break;
                }
                emailTemplate.Subject = emailTemplate.Subject + " " + value;
            }

            return emailTemplate;
        }


        /// <summary>
        /// Saves several signatures from one posted JSON list, with the same mail rules as the
        /// single Save except that no track-level mails are sent. JsonFilter binds the list from
        /// the request's JSON body.
        /// </summary>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> SaveRequestSignatureLst(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            // Each row is handled on its own. A failed save or an exception marks anyException,
            // and the loop carries on with the next row.
            bool anyException = false;
            foreach (ApiMasterRequestsSignatureModel model in lstRequestSignatureModel)
            {
                try
                {
                    // Rows with no decision picked are skipped without counting as errors.
                    if (model.Approved != 0) //select
                    {
                        int userId = 0;
                        DateTime currentDate = GetClientDateTime(DateTime.UtcNow);
                        model.SetFactorBeforeSaveSig(currentDate, DateUtilities.ConvertDateToHijri(currentDate), CurrentUser.UserCode, RequestTypeInt);
                        var res = await _apiWFAcademicService.SaveSignature(model);
                        userId = res.Response;

                        if (res.IsSucceded)
                        {
                            EmployeeRepository empRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
                            EmployeeModel currentEmployee = empRepository.GetEmployeeByUserType(0, 15, CurrentUser.UserCode);
                            var response = await _apiWFAcademicService.GetStructInstCapBuildExpansionRequest(model.MasterRequestCode);
                            var request = response.Response;

                            if (request != null && request.MainType > 0)
                            {
                                request.AcademicStructInstCapBuildExpansion = request.ParentRequestNavigation.AcademicStructInstCapBuildExpansion;
                                request.ParentRequestNavigation = null;
                            }

                            var requestTypes = DapperDataLayer.Query<RequestTypeModel>(ConnectionString, $"select * from WF_RequestType where RequestTypeId ={RequestTypeInt}")
                                .FirstOrDefault();
                            // The requester's user id is compared with CreatedBy, as in the single
                            // Save.
                            var userEmployeeCode = empRepository.GetUserIdByEmployeeCode(request.EmployeeCode.GetValueOrDefault());
                            // Like the single Save, the creator is mailed only when notifications
                            // are enabled and the creator is not the requester.
                            bool notifyCreator = requestTypes.SendEmailNotification && (!userEmployeeCode.HasValue || request.CreatedBy != userEmployeeCode);
                            EmployeeModel employeeRequest;
                            EmailTemplateModel mailBody;
                            // The requester is mailed with the template for the decision just
                            // made.
                            if (requestTypes.SendEmailNotification)
                            {
                                employeeRequest = empRepository.GetEmpMiniInfo(request.EmployeeCode.GetValueOrDefault());
                                mailBody = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                                SendMail(employeeRequest, mailBody, request.TrackCode);
                            }

                            // A rejection sends the creator the rejection mail.
                            if (model.Approved == (int)RequestApproval.Rejected && notifyCreator)
                            {
                                employeeRequest = empRepository.GetEmployeeByUserType(0, 15, request.CreatedBy);
                                mailBody = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                                SendMail(employeeRequest, mailBody, request.TrackCode);
                            }
                            // Same next-signer rule as the single Save: a non-zero userId gets the
                            // emptype 0 notification, otherwise an approval mails the creator.
                            if (userId != 0 && requestTypes.SendEmailNotification)
                            {
                                employeeRequest = empRepository.GetEmployeeByUserType(0, 15, userId);
                                mailBody = await MailBody(request, 0, currentEmployee, employeeRequest);
                                SendMail(employeeRequest, mailBody, request.TrackCode);
                            }
                            else if (model.Approved == (int)RequestApproval.Approved && notifyCreator)
                            {
                                employeeRequest = empRepository.GetEmployeeByUserType(0, 15, request.CreatedBy);
                                mailBody = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                                SendMail(employeeRequest, mailBody, request.TrackCode);
                            }
                        }
                        else
                            anyException = true;
                    }
                }
                catch (Exception exception)
                {
                    anyException = true;
                    LogInterface.WriteLog(exception.ToString(), LogInterface.LogCategory.Error, "Save  Structural and institutional capacity building and expansion Request Signature Error");
                }
            }

            // For example, one row that fails returns success false with SaveFailed, while three
            // rows with one failure return success true with the partial-success message. An empty
            // list returns SaveSuccess.
            if (anyException && lstRequestSignatureModel.Count == 1)
                return Json(new { success = false, message = ValidationMessageRes.SaveFailed });

            if (anyException)
                return Json(new { success = true, message = ValidationMessageRes.SaveSuccessWithErrorinSomeRows });

            return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
        }
        #endregion
    }
}

#endregion
