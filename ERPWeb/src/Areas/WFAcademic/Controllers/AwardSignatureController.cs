/*
 * Handles the signing step of academic award workflow requests. It lists the current user's
 * pending signatures for a Kendo grid, loads one signature with its request for a partial view,
 * and saves approve or reject decisions either one at a time or as a batch. After a successful
 * save, notification mails go to the requester, the creator, a user returned by the save, and in
 * the single save also to the track's extra recipients. MailBody builds each mail from a
 * level-specific template, and SendMail hands it to the base controller's sender. The constructor
 * sets the academic-awards header data on the academic service before any action runs.
 */
#region Using

using BLL.Base;
using BLL.Common;
using DAL.Base45;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Areas.WorkFlow.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using DALTATO.Integration.Dto;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.AcademicDto;
using DALTATOWebClients;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

#endregion Using

namespace ERPWeb.Areas.WFAcademic.Controllers
{

    public class AwardSignatureController : WorkFlowBaseController
    {
        #region Fields

        // used to indicate the request Type

        private const RequestType RequestTypeEnum = RequestType.AcademicAwards;
        /// <summary>
        /// Integer form of the request type, used for header data, search filters, signature
        /// stamping and the request-type lookup.
        /// </summary>
        private const int RequestTypeInt = (int)RequestType.AcademicAwards;

        private readonly IApiWFAcademicService _apiWFAcademicService;
        private readonly IApiWorkFlowService _apiWorkFlowService;

        #endregion Fields

        #region Ctor

        public AwardSignatureController(IApiWFAcademicService apiWFAcademicService, IApiWorkFlowService apiWorkFlowService)
        {

            _apiWFAcademicService = apiWFAcademicService;
            _apiWorkFlowService = apiWorkFlowService;
            // Builds header data from the academic-awards request type and assigns it to the
            // academic service's integration manager, so every action in this controller works
            // with that header already set.
            _apiWFAcademicService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);



        }

        #endregion Ctor

        [Audit, DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }
     

        public async Task<ActionResult> AwardSignature_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // The user and request type sent by the client are overwritten, so the grid only ever
            // lists the current user's academic-award signatures, paged as the Kendo request asks.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = this.ConvertDataSourceRequestToPagingRequest(request);
            var result = (await _apiWFAcademicService.GetRequestSignaturesByUser(searchModel)).Response;
            // A null response becomes an empty paging result, so the grid gets an empty list
            // instead of a null payload.
            if (result == null)
                result = new DALTATOArchitectureBase.Paging.PagingResult<ApiMasterRequestsSignatureModel>();
            return Json(this.ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int id, int requestId)
        {
            // The form model is built from the signature id and the request id, and its
            // MasterRequestCode is used to load the full award request.
            var model = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);
            var apiRequestResponse = await _apiWFAcademicService.GetAwardRequest(model.MasterRequestCode);
            var request = apiRequestResponse.Response as ApiMasterRequestsModel;

            // When MainType is above zero, the award details are taken from
            // ParentRequestNavigation and the parent link is then cleared, so the view and mail
            // code read AcademicAward straight from this request.
            if (request != null && request.MainType > 0)
            {

                request.AcademicAward = request.ParentRequestNavigation.AcademicAward;

                request.ParentRequestNavigation = null;
            }

            // Finds the signature being edited among the request's signatures by its code; if none
            // matches, StepNumber falls back to 0.
            ApiMasterRequestsSignatureModel signature = request.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id);
            model.StepNumber = signature?.StepNumber ?? 0;
            // The view receives whether the track is ordered, the requester's employee info and
            // the full request, besides the signature model.
            ViewBag.TrackIsOrdered = request.TrackCodeNavigation.IsOrdered;
            var currentEmployeeResponse = await _apiWorkFlowService.GetEmployeeInfo(request.EmployeeCode.GetValueOrDefault());
            ViewBag.EmployeeModel = currentEmployeeResponse.Response;
            ViewBag.RequestModel = request;

            return PartialView(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(ApiMasterRequestsSignatureModel model)
        {
            try
            {
                // An Approved value of 0 means no decision was chosen; nothing is saved and the
                // user is asked to pick another option.
                if (model.Approved != 0)
                {
                    var now = GetClientDateTime(DateTime.UtcNow);
                    // Stamps the signature with the client-local time, its Hijri form, the signing
                    // user and the request type before it is sent to the service.
                    model.SetFactorBeforeSaveSig(now, DateUtilities.ConvertDateToHijri(now), CurrentUser.UserCode, RequestTypeInt);
                    var saveResult = await _apiWFAcademicService.SaveSignature(model);
                    // The save's response is a user id; a non-zero value later gets its own mail
                    // built with status 0.
                    var userId = saveResult.Response;

                    bool result = false;
                    string message;
                    if (saveResult.IsSucceded)
                    {
                        var currentEmployeeResponse = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)UserTypes.Employee, CurrentUser.UserCode);
                        var currentEmployee = currentEmployeeResponse.Response;
                        var apiRequestResponse = await _apiWFAcademicService.GetAwardRequest(model.MasterRequestCode);
                        var request = apiRequestResponse.Response as ApiMasterRequestsModel;
                        var requestTypesResponse = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
                        var requestTypes = requestTypesResponse.Response;

                        // Same parent-award copy as in the GET Save, so MailBody can read
                        // AcademicAward from the reloaded request.
                        if (request != null && request.MainType > 0)
                        {

                            request.AcademicAward = request.ParentRequestNavigation.AcademicAward;

                            request.ParentRequestNavigation = null;
                        }
                        // Track-level mails are sent only when the request's DepartmentApproval
                        // equals ManagerFinalApproval.
                        if (request.DepartmentApproval == ((int)IsDepartmentApproval.ManagerFinalApproval))
                        {
                            var tracksResponse = await _apiWorkFlowService.GetTrackById(request.TrackCode);
                            var track = tracksResponse.Response;
                            if (!string.IsNullOrEmpty(track.SendEmailAfterTrack))
                            {

                                // SendEmailAfterTrack holds an address, not an employee, so it is
                                // put on an otherwise empty EmployeeModel; the receiver passed to
                                // MailBody is null, so the receiver name fields stay empty.
                                var currentEmployee1 = new EmployeeModel();
                                var body = await MailBody(request, model.Approved, currentEmployee, null);
                                currentEmployee1.EMail = track.SendEmailAfterTrack;
                                SendMail(currentEmployee1, body, request.TrackCode);
                            }
                            if (!string.IsNullOrEmpty(track.SendEmailAfterTrackToUserTypes))
                            {
                                // SendEmailAfterTrackToUserTypes is a comma-separated list of user
                                // type numbers; for example "3,5" gives two lookups and two mails.
                                // A part that is not a number makes int.Parse throw, which ends in
                                // the catch and the GeneralError reply.
                                var sendUserTypes = track.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();
                                foreach (var userType in sendUserTypes)
                                {

                                    var currentEmployeeByUserType = await _apiWorkFlowService.GetEmployeeByUserType(request.EmployeeCode ?? 0, userType);
                                    var currentEmployeeObj = currentEmployeeByUserType.Response;
                                    var body = await MailBody(request, model.Approved, currentEmployee, currentEmployeeObj);
                                    SendMail(currentEmployeeObj, body, request.TrackCode);
                                }
                            }
                        }


                        // Looks up the security user code of the requester's employee record, or
                        // null when none exists; it decides below whether the creator is someone
                        // other than the requester.
                        var userEmployeeCode = DapperDataLayer.Query<int?>(ConnectionString, "Select SecurityUserCode from SecurityUser where EmployeeCode = @EmployeeCode", new Dictionary<string, object> { { "EmployeeCode", request.EmployeeCode.GetValueOrDefault() } }).FirstOrDefault();
                        // The requester is mailed only when the request type has
                        // SendEmailNotification switched on.
                        if (requestTypes.SendEmailNotification)
                        {
                            var currentEmployeeResponse1 = await _apiWorkFlowService.GetEmployeeInfo(request.EmployeeCode.GetValueOrDefault());
                            var currentEmployee1 = currentEmployeeResponse1.Response;
                            var body = await MailBody(request, model.Approved, currentEmployee, currentEmployee1);
                            SendMail(currentEmployee1, body, request.TrackCode);
                        }

                        // On a reject, the creator is also mailed unless the creator is the
                        // requester's own security user.
                        if (model.Approved == (byte)AccountSignatureStatus.Reject)
                        {
                           
                            if (!userEmployeeCode.HasValue
                              || request.CreatedBy != userEmployeeCode
                              )
                            {
                                var currentEmployeeByEmployeeType = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)UserTypes.Employee, (int)request.CreatedBy);
                                var body = await MailBody(request, model.Approved, currentEmployee, currentEmployeeByEmployeeType.Response);
                                SendMail(currentEmployeeByEmployeeType.Response, body, request.TrackCode);
                            }
                        }
                        // A non-zero user id from the save takes priority: that user is mailed,
                        // and the creator's approval mail below is then skipped. For example, an
                        // approval returning 7 mails user 7 only, while one returning 0 mails the
                        // creator.
                        if (userId != 0)
                        {
                            var userEmployeeResponse = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)UserTypes.Employee, userId);
                            var userEmployee = userEmployeeResponse.Response;
                            var body = await MailBody(request, 0, currentEmployee, userEmployee);
                            SendMail(userEmployee, body, request.TrackCode);
                        }
                        else if (model.Approved == (byte)AccountSignatureStatus.Approved)
                        {
                            if (!userEmployeeCode.HasValue
                             || request.CreatedBy != userEmployeeCode
                             )
                            {
                                var currentEmployeeByEmployeeType = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)UserTypes.Employee, (int)request.CreatedBy);
                                var body = await MailBody(request, model.Approved, currentEmployee, currentEmployeeByEmployeeType.Response);
                                SendMail(currentEmployeeByEmployeeType.Response, body, request.TrackCode);
                            }
                        }
                        // Success is reported once the save succeeded and every lookup and mail
                        // call returned without an exception.
                        result = true;
                        message = ValidationMessageRes.SaveSuccess;
                    }
                    else
                    {

                        result = false;
                        message = ValidationMessageRes.SaveFailed;
                    }

                    return Json(new { result, message });

                }
                return Json(new { result = false, message = ValidationMessageRes.SelectAnotherOption });

            }
            catch (Exception ex)
            {
                // Any exception in this action, including one thrown by a lookup or mail after the
                // save has gone through, is logged and answered with GeneralError.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Award Request Signature Error");
            }
            return Json(new { result = false, message = ValidationMessageRes.GeneralError });


        }
        /// <summary>
        /// Wraps the single recipient in a list and passes null for the two arguments after it,
        /// along with the academic-awards request type and the track id, to the base controller's
        /// mail sender.
        /// </summary>
        void SendMail(EmployeeModel employee, EmailTemplateModel emailTemplate, int trackId)
        {

            List<EmployeeModel> employeesTo = new List<EmployeeModel>() { employee };
            SendMailWithEmbeddedImageWFAcademic(RequestTypeEnum, trackId, employeesTo, null, null, emailTemplate.Subject, emailTemplate.Body);

        }
        /// <summary>
        /// Builds the subject and body of one notification. emptype selects the pending, approved
        /// or rejected academic-award template. The requester's LevelCode selects the template
        /// variant, with 0 used when it is null. The signatory and receiver only fill name fields,
        /// and each of them may be null.
        /// </summary>
        async Task<EmailTemplateModel> MailBody(ApiMasterRequestsModel model, byte emptype, EmployeeModel signatoryEmployee, EmployeeModel receiverUser)
        {

            var employeeResponse = await _apiWorkFlowService.GetEmployeeInfo(model.EmployeeCode.GetValueOrDefault());
            var employee = employeeResponse.Response;
            EmailTemplateModel emailTemplate = new EmailTemplateModel();
            var templateRepository = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            // A status matching none of the three cases leaves the new, empty EmailTemplateModel
            // in place.
            switch (emptype)
            {
                case (int)AccountSignatureStatus.waiting:
                    emailTemplate = templateRepository.GetEmailTemplate((int)EmailTemplates.PendingAcademicAwards, employee.LevelCode.GetValueOrDefault());
                    break;

                case (int)AccountSignatureStatus.Approved:
                    emailTemplate = templateRepository.GetEmailTemplate((int)EmailTemplates.ApprovedAcademicAwards, employee.LevelCode.GetValueOrDefault());
                    break;

                case (int)AccountSignatureStatus.Reject:
                    emailTemplate = templateRepository.GetEmailTemplate((int)EmailTemplates.RejectedAcademicAwards, employee.LevelCode.GetValueOrDefault());
                    break;
            }


            AwardRequestFields templateFields = new AwardRequestFields();
          
            // The award type names are fetched only when a type code is set; otherwise both names
            // are empty strings.
            if (model.AcademicAward.AwardTypeCode.HasValue)
            {
                var awardTypeRespone = (await _apiWFAcademicService.GetAcademicAwardType(model.AcademicAward.AwardTypeCode)).Response;
                templateFields.AwardTypeAr =awardTypeRespone.Arabic_Name;
                templateFields.AwardTypeEn= awardTypeRespone.Name;
            }
            else
            {
                templateFields.AwardTypeAr = string.Empty;
                templateFields.AwardTypeEn =string.Empty;
            }
            templateFields.AwardTitle = model.AcademicAward.AwardTitle;
            templateFields.AgencyTitle = model.AcademicAward.AgencyTitle;
            templateFields.DepartmentName = employee.DepartmentName;
            templateFields.DepartmentNameAr = employee.DepartmentNameAr;
            templateFields.EmployeeName = employee.English_Name;
            templateFields.EmployeeNameAr = employee.Arabic_Name;
            // A missing request date gives the default DateTime, so the field reads "0001-01-01".
            templateFields.RequestDate = model.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd");
            templateFields.PositionName = employee.PositionName;
            templateFields.PositionNameAr = employee.PositionNameAr;
            templateFields.EmployeeCode = employee.EmployeeCode.ToString();
            templateFields.SectionName = employee.SectionName;
            templateFields.SectionNameAr = employee.SectionNameAr;

            templateFields.SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name;
            templateFields.SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name;
            templateFields.ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name;
            templateFields.ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name;
            // The template body is parsed as a Razor template with templateFields as its model,
            // which fills in the fields set above.
            emailTemplate.Body = emailTemplate.Body.RazorParse(templateFields);

            #region Email Subject


            // When SubjectAppendCode is set, the requester's Arabic or English name is appended
            // after a space. Any other code appends an empty value, so the subject then ends with
            // a trailing space.
            if (emailTemplate.SubjectAppendCode.HasValue)
            {
                var value = string.Empty;
                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode.Value)
                {
                    case SubjectAppendItems.Arabic:
                        value = employee.Arabic_Name;
                        break;

                    case SubjectAppendItems.English:
                        value = employee.English_Name;
                        break;

                   
                }
                emailTemplate.Subject = $"{emailTemplate.Subject} {value}";
            }

            #endregion Email Subject

            return emailTemplate;
        }

        /// <summary>
        /// JsonFilter binds the list parameter from a JSON array of signatures in the request.
        /// </summary>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        [JsonFilter(Param = nameof(lstRequestSignatureModel), JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> SaveRequestSignatureLst(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            // Set when any item fails to save or throws; one item's failure does not stop the
            // items after it.
            bool anyException = false;
            foreach (var model in lstRequestSignatureModel)
            {
                try
                {
                    // Items with Approved equal to 0 are skipped without counting as a failure.
                    if (model.Approved != 0)
                    {
                        // Reset for each item, so a user id returned for one signature is never
                        // reused for the next.
                        int userId = 0;
                        var now = GetClientDateTime(DateTime.UtcNow);
                        model.SetFactorBeforeSaveSig(now, DateUtilities.ConvertDateToHijri(now), CurrentUser.UserCode, RequestTypeInt);

                        var saveResult = await _apiWFAcademicService.SaveSignature(model);
                        userId = saveResult.Response;

                        if (saveResult.IsSucceded)
                        {

                            var currentEmployeeResponse = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)UserTypes.Employee, CurrentUser.UserCode);
                            var currentEmployee = currentEmployeeResponse.Response;

                            var apiRequestResponse = await _apiWFAcademicService.GetAwardRequest(model.MasterRequestCode);
                            var request = apiRequestResponse.Response as ApiMasterRequestsModel;
                            
                            if (request != null && request.MainType > 0)
                            {

                                request.AcademicAward = request.ParentRequestNavigation.AcademicAward;

                                request.ParentRequestNavigation = null;
                            }
                            // As in the single save, the requester is mailed only when the request
                            // type has notifications on, and the creator only when the creator is
                            // not the requester's own account.
                            var requestTypes = (await _apiWorkFlowService.GetRequestType(RequestTypeInt)).Response;
                            var userEmployeeCode = DapperDataLayer.Query<int?>(ConnectionString, "Select SecurityUserCode from SecurityUser where EmployeeCode = @EmployeeCode", new Dictionary<string, object> { { "EmployeeCode", request.EmployeeCode.GetValueOrDefault() } }).FirstOrDefault();
                            // Computed once per item and shared by the reject and approve branches
                            // below, in the same way the single Save checks it inline.
                            bool notifyCreator = !userEmployeeCode.HasValue || request.CreatedBy != userEmployeeCode;
                            EmployeeModel currentEmployeeCC;
                            EmailTemplateModel body;
                            // The mails for each item follow the single Save. The one difference
                            // is that the track-level recipients sent on ManagerFinalApproval are
                            // not used here.
                            if (requestTypes.SendEmailNotification)
                            {
                                currentEmployeeCC = (await _apiWorkFlowService.GetEmployeeInfo(request.EmployeeCode.GetValueOrDefault())).Response;
                                body = await MailBody(request, model.Approved, currentEmployee, currentEmployeeCC);
                                SendMail(currentEmployeeCC, body, request.TrackCode);
                            }
                            if (model.Approved == (byte)AccountSignatureStatus.Reject && notifyCreator)
                            {
                                var currentEmployeeByUserType = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)UserTypes.Employee, request.CreatedBy);

                                currentEmployeeCC = currentEmployeeByUserType.Response;

                               
                                body = await MailBody(request, model.Approved, currentEmployee, currentEmployeeCC);
                                SendMail(currentEmployeeCC, body, request.TrackCode);
                            }

                            // As in Save, a non-zero user id from the save is mailed with status
                            // 0, and the creator's approval mail is sent only when the save
                            // returned 0.
                            if (userId != 0)
                            {
                                var userEmployeeResponse = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)UserTypes.Employee, userId);
                                currentEmployeeCC = userEmployeeResponse.Response;
                               
                                body = await MailBody(request, 0, currentEmployee, currentEmployeeCC);
                                SendMail(currentEmployeeCC, body, request.TrackCode);
                            }
                            else if (model.Approved == (byte)AccountSignatureStatus.Approved && notifyCreator)
                            {
                              
                                        var currentEmployeeByEmployeeType = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)UserTypes.Employee, request.CreatedBy);
                                        var body1 = await MailBody(request, model.Approved, currentEmployee, currentEmployeeByEmployeeType.Response);
                                        SendMail(currentEmployeeByEmployeeType.Response, body1, request.TrackCode);
                                        }
                        }
                        else
                            anyException = true;
                    }
                }
                catch (Exception ex)
                {
                    anyException = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Award Request Signature Error");

                }
            }
            // A one-item list that fails reports SaveFailed. A longer list with failures reports
            // success with the partial-error message, for example one failure in three items. An
            // empty list reports SaveSuccess.
            if (anyException && lstRequestSignatureModel.Count == 1)
                return Json(new { result = false, message = ValidationMessageRes.SaveFailed });
            else if (anyException)
                return Json(new { result = true, message = ValidationMessageRes.SaveSuccessWithErrorinSomeRows });
            else
                return Json(new { result = true, message = ValidationMessageRes.SaveSuccess });


        }


    }
}
