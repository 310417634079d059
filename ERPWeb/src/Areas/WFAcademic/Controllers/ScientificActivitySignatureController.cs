/*
 * Handles the signing step of academic scientific-activity workflow requests. It offers a grid of
 * the current user's signatures, a partial view for signing one, and single or batch saving of
 * signature decisions. Every academic API call goes through header data built once in the
 * constructor from the fixed request-type number. A save stamps the signature with the client
 * time, the Hijri date and the user, then posts it. After that it reloads the request and its
 * request-type settings to decide which notification mails go out. MailBody builds each mail from
 * a template chosen by approval state, and SendMail sends it to one recipient.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using ERPWeb.Areas.WorkFlow.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.AcademicDto;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    /// <summary>
    /// Each action is tied to one request type through the constants below, so the grid, the save
    /// and the mail settings all refer to the same workflow type.
    /// </summary>
    public class ScientificActivitySignatureController : WorkFlowBaseController
    {
        private const RequestType RequestTypeEnum = RequestType.AcademicScientificActivity;
        /// <summary>
        /// This number is used in four places: the API header data, the grid search filter,
        /// SetFactorBeforeSaveSig and GetRequestType. Changing it moves all four together.
        /// </summary>
        private const int RequestTypeInt = 34;

        private readonly IApiWFAcademicService _apiWFAcademicService;
        private readonly Areas.WorkFlow.IApiWorkFlowService _apiWorkFlowService;

        /// <summary>
        /// The header data is set on the injected service's integration manager before any action
        /// runs. Every later call made through that instance therefore carries it.
        /// </summary>
        public ScientificActivitySignatureController(IApiWFAcademicService apiWFAcademicService, Areas.WorkFlow.IApiWorkFlowService apiWorkFlowService)
        {
            _apiWFAcademicService = apiWFAcademicService;
            _apiWorkFlowService = apiWorkFlowService;

            // Required For Call API Methods
            _apiWFAcademicService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Whatever the client posts, the user code and request type are overwritten here, so the
        /// grid only lists the caller's signatures of this request type.
        /// </summary>
        public async Task<ActionResult> ScientificActivitySignature_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;

            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var signatureResult = await _apiWFAcademicService.GetRequestSignaturesByUser(searchModel);

            // A null Response becomes an empty paging result, so the grid receives an empty data
            // set instead of failing on null.
            var pagingResult = signatureResult.Response ?? new PagingResult<ApiMasterRequestsSignatureModel>();
            return Json(ConvertPagingResultToDataSourceResult(pagingResult), JsonRequestBehavior.AllowGet);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int id, int requestId)
        {
            // The factory model supplies the MasterRequestCode used to load the activity. The id
            // is matched against MasterRequestSignatureCode further down.
            var model = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);

            //Get Scientific Activity
            var result = await _apiWFAcademicService.GetScientificActivity(model.MasterRequestCode);
            var request = result.Response;

            // When MainType is above 0, the activity details sit on the parent request. They are
            // copied onto this request and the parent link is cleared, so the view and MailBody
            // can always read request.AcademicScientificActivity. The property pattern is also
            // false when request is null.
            if (request is { MainType: > 0 })
            {
                request.AcademicScientificActivity = request.ParentRequestNavigation.AcademicScientificActivity;
                request.ParentRequestNavigation = null;
            }

            // If no signature of the request has this code, requestSignature is null and the step
            // number falls back to 0.
            var requestSignature = request.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id);
            model.StepNumber = requestSignature?.StepNumber ?? 0;

            // Track ordering, the sender employee and the loaded request reach the partial view
            // through ViewBag rather than through the model.
            ViewBag.TrackIsOrdered = request.TrackCodeNavigation.IsOrdered;
            var employeeSenderResult = await _apiWorkFlowService.GetEmployeeInfo(request.EmployeeCode.GetValueOrDefault());
            ViewBag.EmployeeModel = employeeSenderResult.Response;
            ViewBag.RequestModel = request;

            return PartialView(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(ApiMasterRequestsSignatureModel model)
        {
            try
            {
                // A posted FutureSigner state is not a decision. Nothing is saved, and the
                // response asks the user to pick another option.
                if (model.Approved != (int)SignatureApproveEnum.FutureSigner)
                {
                    //Set SignatureApproveDate By Server Now Date !!!
                    var clientDateTime = GetClientDateTime(DateTime.UtcNow);
                    // The Gregorian and Hijri dates both come from the same clientDateTime value,
                    // so the two dates stored on the signature always agree.
                    model.SetFactorBeforeSaveSig(clientDateTime, clientDateTime.ConvertDateToHijri(0), CurrentUser.UserCode, RequestTypeInt);

                    //Save Updated Details
                    var saveSignatureRs = await _apiWFAcademicService.SaveSignature(model);
                    // The save returns an int user code for the next signer. Zero means there is
                    // nobody further to notify, which decides the branch taken near the end.
                    var userId = saveSignatureRs.Response;
                    var result = false;
                    string resultMsg;

                    if (saveSignatureRs.IsSucceded)
                    {
                        // The signing user's employee record is looked up once and passed to every
                        // MailBody call as the signatory.
                        var currentEmployeeApi = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)UserType.Employee, CurrentUser.UserCode);
                        var currentEmployee = currentEmployeeApi.Response;

                        //Get Scientific Activity
                        var requestResult = await _apiWFAcademicService.GetScientificActivity(model.MasterRequestCode);
                        var request = requestResult.Response;

                        var requestTypeApi = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
                        var requestTypes = requestTypeApi.Response;

                        // Same parent-request flattening as in the GET action, needed because
                        // MailBody reads AcademicScientificActivity directly.
                        if (request is { MainType: > 0 })
                        {
                            request.AcademicScientificActivity = request.ParentRequestNavigation.AcademicScientificActivity;
                            request.ParentRequestNavigation = null;
                        }

                        // Maps the request's employee to a security user code. It is compared with
                        // request.CreatedBy below, so the creator is not mailed a second time when
                        // the creator is the employee who already got the first mail. Example:
                        // employee user code 12 creating his own request gives userEmployeeCode 12
                        // and CreatedBy 12, so that mail is skipped.
                        var userEmployeeCode = DAL.Base45.DapperDataLayer.Query<int?>(ConnectionString, $"Select SecurityUserCode from SecurityUser where EmployeeCode ={request.EmployeeCode.GetValueOrDefault()}").FirstOrDefault();

                        // First Email Send
                        if (requestTypes.SendEmailNotification)
                        {
                            // The first mail goes to the employee the request belongs to, with the
                            // template for the posted approval state.
                            var employeeRequestApi = await _apiWorkFlowService.GetEmployeeInfo(request.EmployeeCode.GetValueOrDefault());
                            var employeeRequest = employeeRequestApi.Response;
                            var mailContent = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                            SendMail(employeeRequest, mailContent, request.TrackCode);
                        }

                        //Send Last Email To Recipient
                        if (request.DepartmentApproval == (byte)DepartmentApproval.TrackReplay)
                        {
                            var trackResult = await _apiWorkFlowService.GetTrackById(request.TrackCode);
                            var track = trackResult.Response;
                            if (!string.IsNullOrEmpty(track.SendEmailAfterTrack))
                            {
                                // A bare address is wrapped in an EmployeeModel because SendMail
                                // takes employees. The receiver passed to MailBody is null, so the
                                // receiver names in the body are empty.
                                var emailAfter = new EmployeeModel
                                {
                                    EMail = track.SendEmailAfterTrack
                                };
                                var mailContent = await MailBody(request, model.Approved, currentEmployee, null);
                                SendMail(emailAfter, mailContent, request.TrackCode);
                            }

                            if (!string.IsNullOrEmpty(track.SendEmailAfterTrackToUserTypes))
                            {
                                // The setting is a comma list of user type numbers. For example,
                                // "2,5" becomes [2, 5], and each type is resolved relative to the
                                // request's employee. A non-numeric entry makes int.Parse throw
                                // into the catch below, after the signature has already been
                                // saved.
                                var sendToUserType = track.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();
                                foreach (var userType in sendToUserType)
                                {
                                    var employeeRequestApi = await _apiWorkFlowService.GetEmployeeByUserType(request.EmployeeCode.GetValueOrDefault(), userType, null);
                                    var employeeRequest = employeeRequestApi.Response;
                                    var mailContent = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                                    SendMail(employeeRequest, mailContent, request.TrackCode);
                                }
                            }
                        }

                        //Send Email To Request Maker User In Case Reject The Request
                        if (model.Approved == (int)SignatureApproveEnum.Reject)
                        {
                            // Skipped only when the creator's user code matches the request
                            // employee's user code. A null mapping always lets the mail through.
                            if (userEmployeeCode == null || request.CreatedBy != userEmployeeCode)
                            {
                                if (requestTypes.SendEmailNotification)
                                {
                                    var employeeRequestApi = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)UserType.Employee, request.CreatedBy);
                                    var employeeRequest = employeeRequestApi.Response;
                                    var mailContent = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                                    SendMail(employeeRequest, mailContent, request.TrackCode);
                                }
                            }
                        }

                        //Send Email To Next User That From Track
                        if (userId != 0 && requestTypes.SendEmailNotification)
                        {
                            var employeeRequestApi = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)UserType.Employee, userId);
                            var employeeRequest = employeeRequestApi.Response;
                            var mailContent = await MailBody(request, (int)SignatureApproveEnum.FutureSigner, currentEmployee, employeeRequest);
                            SendMail(employeeRequest, mailContent, request.TrackCode);
                        }
                        //Send Email To Request Maker User In Case Approved By The Signer
                        else if (model.Approved == (int)SignatureApproveEnum.Sign)
                        {
                            if (userEmployeeCode == null || request.CreatedBy != userEmployeeCode)
                            {
                                if (requestTypes.SendEmailNotification)
                                {
                                    var employeeRequestApi = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)UserType.Employee, request.CreatedBy);
                                    var employeeRequest = employeeRequestApi.Response;
                                    var mailContent = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                                    SendMail(employeeRequest, mailContent, request.TrackCode);
                                }
                            }
                        }

                        // Success is reported once the save succeeded and the mail steps returned
                        // without throwing.
                        result = true;
                        resultMsg = ValidationMessageRes.SaveSuccess;
                    }
                    else
                    {
                        // A failed save sends no mails at all.
                        result = false;
                        resultMsg = ValidationMessageRes.SaveFailed;
                    }

                    return Json(new { result = result, message = resultMsg });
                }

                return Json(new { result = false, message = ValidationMessageRes.SelectAnotherOption });
            }
            catch (Exception e)
            {
                // Any exception, including one from the mail steps after a successful save, is
                // logged and falls through to the general error response.
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Exception, "Save Research Profile Request Signature Error");
            }

            // Only reached through the catch, because both branches of the try return.
            return Json(new { result = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Wraps the single recipient in a one-element list for the shared academic mail sender,
        /// always under the scientific-activity request type and the given track.
        /// </summary>
        private void SendMail(EmployeeModel employee, EmailTemplateModel emailTemplate, int trackId)
        {
            var employees = new List<EmployeeModel> { employee };
            SendMailWithEmbeddedImageWFAcademic(RequestType.AcademicScientificActivity, trackId, employees, null, null, emailTemplate.Subject, emailTemplate.Body);
        }

        /// <summary>
        /// emptype is the approval state. Only FutureSigner, Sign and Reject pick a template. Any
        /// other value leaves an empty EmailTemplateModel. Templates are looked up by the sender
        /// employee's level code and the current language.
        /// </summary>
        private async Task<EmailTemplateModel> MailBody(ApiMasterRequestsModel model, byte emptype, EmployeeModel signatoryEmployee, EmployeeModel receiverUser)
        {
            //Sender Data
            var senderEmployeeApi = await _apiWorkFlowService.GetEmployeeInfo(model.EmployeeCode.GetValueOrDefault());
            var employee = senderEmployeeApi.Response;
            var emailRepo = new BLL.Common.EmailTemplateRepository(ConnectionString, CurrentLanguage);

            var mailBody = new EmailTemplateModel();
            switch (emptype)
            {
                //رسالة الإعتماد
                case (byte)SignatureApproveEnum.FutureSigner:
                    mailBody = emailRepo.GetEmailTemplate(184, employee.LevelCode.GetValueOrDefault(), null);
                    break;
                //رسالة الموافقة
                case (byte)SignatureApproveEnum.Sign:
                    mailBody = emailRepo.GetEmailTemplate(185, employee.LevelCode.GetValueOrDefault(), null);
                    break;
                //رسالة الرفض
                case (byte)SignatureApproveEnum.Reject:
                    mailBody = emailRepo.GetEmailTemplate(186, employee.LevelCode.GetValueOrDefault(), null);
                    break;
            }
            var mergedFields = new ScientificActivityRequestFields();

            // Each lookup pair is filled from its navigation only when its code is set. Otherwise
            // empty strings are used, so the template renders blanks instead of reading a missing
            // navigation.
            if (model.AcademicScientificActivity.ScientificActivityTypeCode != null)
            {
                mergedFields.ScientificActivityTypeAr = model.AcademicScientificActivity.ScientificActivityTypeCodeNavigation.Arabic_Name;
                mergedFields.ScientificActivityTypeEn = model.AcademicScientificActivity.ScientificActivityTypeCodeNavigation.Name;
            }
            else
            {
                mergedFields.ScientificActivityTypeAr = string.Empty;
                mergedFields.ScientificActivityTypeEn = string.Empty;
            }            

            if (model.AcademicScientificActivity.BeneficiaryTypeCode != null)
            {
                mergedFields.BeneficiaryTypeAr = model.AcademicScientificActivity.BeneficiaryTypeCodeNavigation.Arabic_Name;
                mergedFields.BeneficiaryTypeEn = model.AcademicScientificActivity.BeneficiaryTypeCodeNavigation.Name;
            }
            else
            {
                mergedFields.BeneficiaryTypeAr = string.Empty;
                mergedFields.BeneficiaryTypeEn = string.Empty;
            }       
            
            if (model.AcademicScientificActivity.EventLocationType != null)
            {
                mergedFields.EventLocationTypeAr = model.AcademicScientificActivity.EventLocationTypeNavigation.Arabic_Name;
                mergedFields.EventLocationTypeEn = model.AcademicScientificActivity.EventLocationTypeNavigation.Name;
            }
            else
            {
                mergedFields.EventLocationTypeAr = string.Empty;
                mergedFields.EventLocationTypeEn = string.Empty;
            }         
            
            mergedFields.EmployeeName = employee.English_Name;
            mergedFields.EmployeeNameAr = employee.Arabic_Name;
            mergedFields.DepartmentName = employee.DepartmentName;
            mergedFields.DepartmentNameAr = employee.DepartmentNameAr;
            mergedFields.SectionName = employee.SectionName;
            mergedFields.SectionNameAr = employee.SectionNameAr;
            // A missing request date becomes 0001-01-01 through GetValueOrDefault.
            mergedFields.RequestDate = model.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd");
            mergedFields.PositionName = employee.PositionName;
            mergedFields.PositionNameAr = employee.PositionNameAr;
            mergedFields.EmployeeCode = employee.EmployeeCode.ToString();
            // The signatory or receiver may be null, for example the receiver for the track
            // address mail. Their names then merge as empty strings.
            mergedFields.SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name;
            mergedFields.SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name;
            mergedFields.ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name;
            mergedFields.ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name;
            // Only the body is merged with the fields. The subject is handled separately below.
            mailBody.Body = mailBody.Body.RazorParse(mergedFields);

            // SubjectAppendCode chooses whether the sender's Arabic or English name goes after the
            // subject, separated by a space. Example: subject "Request" with the English code
            // gives "Request " followed by the English name. Any other code appends an empty
            // string after the space.
            if (mailBody.SubjectAppendCode != null)
            {
                var subjectAppend = string.Empty;
                switch (mailBody.SubjectAppendCode.Value)
                {
                    case (int)SubjectAppendItems.Arabic:
                        subjectAppend = employee.Arabic_Name;
                        break;
                    case (int)SubjectAppendItems.English:
                        subjectAppend = employee.English_Name;
                        break;
                }
                mailBody.Subject = mailBody.Subject + " " + subjectAppend;
            }

            return mailBody;
        }

        /// <summary>
        /// Batch version of the POST Save. Each model runs in its own try, so one failure does not
        /// stop the rest. Unlike the single save, this path sends no track-level mails.
        /// </summary>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> SaveRequestSignatureLst(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            var anyException = false;
            foreach (var model in lstRequestSignatureModel)
            {
                try
                {
                    // FutureSigner entries are skipped silently and are not counted as failures.
                    if (model.Approved != (int)SignatureApproveEnum.FutureSigner)
                    {
                        var userId = 0;
                        //Set SignatureApproveDate By Server Now Date !!!
                        var clientDateTime = GetClientDateTime(DateTime.UtcNow);
                        model.SetFactorBeforeSaveSig(clientDateTime, clientDateTime.ConvertDateToHijri(0), CurrentUser.UserCode, RequestTypeInt);

                        //Save Updated Details
                        var saveSignatureRs = await _apiWFAcademicService.SaveSignature(model);
                        userId = saveSignatureRs.Response;
                        if (saveSignatureRs.IsSucceded)
                        {
                            var currentEmployeeApi = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)UserType.Employee, CurrentUser.UserCode);
                            var currentEmployee = currentEmployeeApi.Response;

                            //Get Scientific Activity
                            var requestResult = await _apiWFAcademicService.GetScientificActivity(model.MasterRequestCode);
                            var request = requestResult.Response;
                            if (request is { MainType: > 0 })
                            {
                                request.AcademicScientificActivity = request.ParentRequestNavigation.AcademicScientificActivity;
                                request.ParentRequestNavigation = null;
                            }

                            var requestTypeApi = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
                            var requestTypes = requestTypeApi.Response;

                            // Same user-code mapping as in the single save, passed as a named
                            // parameter. It feeds the creator checks below.
                            var userEmployeeCode = DAL.Base45.DapperDataLayer.Query<int?>(ConnectionString, "Select SecurityUserCode from SecurityUser where EmployeeCode = @EmployeeCode", new Dictionary<string, object> { { "EmployeeCode", request.EmployeeCode.GetValueOrDefault() } }).FirstOrDefault();

                            // First Email Send
                            if (requestTypes.SendEmailNotification)
                            {
                                var employeeRequestApi = await _apiWorkFlowService.GetEmployeeInfo(request.EmployeeCode.GetValueOrDefault());
                                var employeeRequest = employeeRequestApi.Response;
                                var mailContent = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                                SendMail(employeeRequest, mailContent, request.TrackCode);
                            }

                            //Send Email To Request Maker User In Case Reject The Request
                            if (model.Approved == (int)SignatureApproveEnum.Reject && (userEmployeeCode == null || request.CreatedBy != userEmployeeCode) && requestTypes.SendEmailNotification)
                            {
                                var employeeRequestApi = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)UserType.Employee, request.CreatedBy);
                                var employeeRequest = employeeRequestApi.Response;
                                var mailContent = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                                SendMail(employeeRequest, mailContent, request.TrackCode);
                            }

                            //Send Email To Next User That From Track
                            if (userId != 0 && requestTypes.SendEmailNotification)
                            {
                                var employeeRequestApi = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)UserType.Employee, userId);
                                var employeeRequest = employeeRequestApi.Response;
                                var mailContent = await MailBody(request, (int)SignatureApproveEnum.FutureSigner, currentEmployee, employeeRequest);
                                SendMail(employeeRequest, mailContent, request.TrackCode);
                            }
                            //Send Email To Request Maker User In Case Approved By The Signer
                            else if (model.Approved == (int)SignatureApproveEnum.Sign && (userEmployeeCode == null || request.CreatedBy != userEmployeeCode) && requestTypes.SendEmailNotification)
                            {
                                var employeeRequestApi = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)UserType.Employee, request.CreatedBy);
                                var employeeRequest = employeeRequestApi.Response;
                                var mailContent = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                                SendMail(employeeRequest, mailContent, request.TrackCode);
                            }
                        }
                        else
                        {
                            // A save reported as failed counts as a row error, just like an
                            // exception.
                            anyException = true;
                        }
                    }
                }
                catch (Exception e)
                {
                    anyException = true;
                    LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Exception, "Save Research Profile Request Signature Error");
                }
            }

            // A single-row list with a failure reports plain failure. For longer lists, any
            // failure still returns result true with the partial-success message. Example: three
            // rows with one failure give SaveSuccessWithErrorinSomeRows, and so do three failed
            // rows. An empty list reports SaveSuccess.
            if (anyException && lstRequestSignatureModel.Count == 1)
                return Json(new { result = false, message = ValidationMessageRes.SaveFailed });

            if (anyException)
                return Json(new { result = true, message = ValidationMessageRes.SaveSuccessWithErrorinSomeRows });

            return Json(new { result = true, message = ValidationMessageRes.SaveSuccess });
        }


    }
}
