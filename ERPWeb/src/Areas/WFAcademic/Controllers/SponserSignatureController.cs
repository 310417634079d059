/*
 * Lets the signed-in user list, open and sign workflow requests of the ModifyAcademicSponsor type,
 * then e-mails the people concerned about the outcome. The grid reads pending signatures through
 * the academic API. The partial view for one signature is built from the request, its parent's
 * sponsor data and the requesting employee. The single and batch saves post each signature to the
 * API and fetch the request again. They then choose recipients from the request type's
 * notification flag, the track's settings and the user code returned by the save. MailBody builds
 * every message by picking a template by signature outcome, filling it by Razor and appending a
 * name to the subject.
 */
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
using Models.WorkFlow.AcademicDto;
using Models.WorkFlow.ApiDto;
using DALTATOArchitectureBase.Paging;
using DALTATOWeb.Helper;
using DALTATO.Integration.Dto;
using DALTATO.Integration.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    public class SponserSignatureController : WorkFlowBaseController
    {
        private const RequestType RequestTypeEnum = RequestType.ModifyAcademicSponsor;
        /// <summary>
        /// Cast once so the header data, grid search and each signature save all use the same
        /// numeric request type.
        /// </summary>
        private const int RequestTypeInt = (int)RequestTypeEnum;
        private readonly IApiWFAcademicService _apiWFAcademicService;
        private readonly IApiWorkFlowService _apiWorkFlowService;

        /// <summary>
        /// Backed by TempData under a fixed key and set to false on Index. Absent or non-bool
        /// values read as false.
        /// </summary>
        private bool SponserRequestTrackIsOrdered
        {
            // Peek reads the entry without marking it for removal, so the value outlives the next
            // request instead of being cleared after one read.
            get { return TempData.Peek("SponserRequestTrackIsOrdered") as bool? ?? false; }
            set { TempData["SponserRequestTrackIsOrdered"] = value; }
        }

        public SponserSignatureController(IApiWFAcademicService apiWFAcademicService, IApiWorkFlowService apiWorkFlowService)
        {
            _apiWFAcademicService = apiWFAcademicService;
            _apiWorkFlowService = apiWorkFlowService;
            // Header data built from the request type is set on the academic service's integration
            // manager as each controller is constructed. Every later academic API call made
            // through this instance therefore carries it.
            this._apiWFAcademicService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            // Opening the page always resets the stored flag to false.
            SponserRequestTrackIsOrdered = false;
            return View();
        }

        /// <summary>
        /// Serves the Kendo grid, mapping its paging and sorting request to the API's paging model
        /// and the API's paging result back to a DataSourceResult.
        /// </summary>
        public async System.Threading.Tasks.Task<ActionResult> SponserSignature_Read([DataSourceRequest]DataSourceRequest request, RequestSearch searchModel)
        {
            // Both search fields are overwritten whatever the client sent, so the grid only lists
            // this request type's signatures for the signed-in user.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;

            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var request22 = await _apiWFAcademicService.GetRequestSignaturesByUser(searchModel);
            var result = request22.Response;
            // A missing API response becomes an empty paging result, so the grid gets an empty
            // page instead of a null.
            if (result == null)
            {
                result = new PagingResult<ApiMasterRequestsSignatureModel>();
            }
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// GET variant: builds the signature model from the signature code and request code and
        /// returns the partial view with the request and employee in ViewBag.
        /// </summary>
        [DALTATOAuthorizationActionFilterBefore]
        public async System.Threading.Tasks.Task<ActionResult> Save(int id, int requestId)
        {
            ApiMasterRequestsSignatureModel model = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);

            WebApiResponse<ApiMasterRequestsModel> request2 = await _apiWFAcademicService.GetSponser(model.MasterRequestCode);
            var request = request2.Response;


            // For requests with MainType above zero, the sponsor details live on the parent
            // request. They are copied down and the parent link is dropped, so the view and mails
            // read request.AcademicSponser in one place.
            if (request != null && request.MainType > 0)
            {
                request.AcademicSponser = request.ParentRequestNavigation.AcademicSponser;
                request.ParentRequestNavigation = null;

            }
            // StepNumber falls back to 0 when no signature on the request has this code.
            var sig = request.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id);
            model.StepNumber = sig?.StepNumber ?? 0;
            // The view receives the track's ordering flag through ViewBag; the TempData flag is
            // not touched here.
            ViewBag.TrackIsOrdered = request.TrackCodeNavigation.IsOrdered;

            // A null EmployeeCode is sent as 0 through GetValueOrDefault.
            WebApiResponse<EmployeeModel> employee2 = await _apiWorkFlowService.GetEmployeeInfo(request.EmployeeCode.GetValueOrDefault());
            var employee = employee2.Response;
            ViewBag.EmployeeModel = employee;
            ViewBag.RequestModel = request;

            return PartialView(model);
        }

        /// <summary>
        /// POST variant: saves one signature and sends the notification mails, replying with JSON {
        /// Result, Message }.
        /// </summary>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async System.Threading.Tasks.Task<ActionResult> Save(ApiMasterRequestsSignatureModel model)
        {
            try
            {
                // Approved 0 means no option was chosen; nothing is saved and the user is asked to
                // pick another option.
                if (model.Approved != 0)
                {


                    // The signature is stamped with the client's local time, its Hijri form and
                    // the current user before it is sent.
                    DateTime clientDate = GetClientDateTime(DateTime.UtcNow);
                    model.SetFactorBeforeSaveSig(clientDate, clientDate.ConvertDateToHijri(), CurrentUser.UserCode, RequestTypeInt);

                    // Besides success, the save returns an int user code. When it is nonzero, that
                    // user is mailed with the Pending template below.
                    WebApiResponse<int> response2 = await _apiWFAcademicService.SaveSignature(model);
                    var userId = response2.Response;


                    string msg;
                    Boolean resultStatus;
                    // Every mail is sent only after the save has succeeded. An exception during
                    // mailing is caught below and answered with GeneralError, although the
                    // signature is already stored.
                    if (response2.IsSucceded)
                    {




                        // The signer's employee record supplies the signatory names in each mail
                        // body.
                        WebApiResponse<EmployeeModel> response = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)EmployeeTypeEnum.EmployeeOnly, CurrentUser.UserCode);
                        EmployeeModel currentEmployee = response.Response;

                        WebApiResponse<ApiMasterRequestsModel> request2 = await _apiWFAcademicService.GetSponser(model.MasterRequestCode);
                        var request = request2.Response;



                        WebApiResponse<ApiRequestTypeModel> requestTypes2 = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
                        var requestTypes = requestTypes2.Response;

                        // Same parent-sponsor copy as in the GET action, needed because MailBody
                        // reads model.AcademicSponser.
                        if (request != null && request.MainType > 0)
                        {
                            request.AcademicSponser = request.ParentRequestNavigation.AcademicSponser;
                            request.ParentRequestNavigation = null;
                        }

                        string _connectionString = ConnectionString;
                        // Finds the security user linked to the requesting employee, used below to
                        // tell whether the request's creator is that employee's own user.
                        string query = "Select SecurityUserCode from SecurityUser where EmployeeCode = @EmployeeCode";
                        var userEmployeeCode = DapperDataLayer
                            .Query<int?>(_connectionString, query, new Dictionary<string, object> { { "EmployeeCode", request.EmployeeCode.GetValueOrDefault() } })
                            .FirstOrDefault();

                        EmployeeModel employeeRequest;
                        // The requesting employee is mailed about the outcome only when the
                        // request type has e-mail notification switched on.
                        if (requestTypes.SendEmailNotification)
                        {
                            WebApiResponse<EmployeeModel> response1 = await _apiWorkFlowService.GetEmployeeInfo(request.EmployeeCode.GetValueOrDefault());
                            employeeRequest = response1.Response;
                            EmailTemplateModel emailBody = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                            SendMail(employeeRequest, emailBody, request.TrackCode);
                        }

                        // When DepartmentApproval is 1, the track's extra recipients are mailed
                        // whatever the notification flag says.
                        if (request.DepartmentApproval == 1)
                        {
                            ApiCompleteTrackModel track = (await _apiWorkFlowService.GetTrackById(request.TrackCode)).Response;
                            // The fixed address has no employee record. A bare EmployeeModel
                            // carries it, and MailBody gets a null receiver, so the receiver names
                            // come out empty.
                            if (!string.IsNullOrEmpty(track.SendEmailAfterTrack))
                            {
                                employeeRequest = new EmployeeModel();
                                EmailTemplateModel emailBody = await MailBody(request, model.Approved, currentEmployee, null);
                                employeeRequest.EMail = track.SendEmailAfterTrack;
                                SendMail(employeeRequest, emailBody, request.TrackCode);
                            }
                            if (!string.IsNullOrEmpty(track.SendEmailAfterTrackToUserTypes))
                            {
                                // The setting is a comma list of user-type numbers; for example
                                // "3,5" gives two lookups, each finding the employee of that type
                                // for the requesting employee. A non-numeric entry makes int.Parse
                                // throw, which ends in the GeneralError reply.
                                List<int> lst = track.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();
                                foreach (int i in lst)
                                {
                                    WebApiResponse<EmployeeModel> response4 =
                                       await _apiWorkFlowService.GetEmployeeByUserType(request.EmployeeCode.GetValueOrDefault(), i, null);
                                    employeeRequest = response4.Response;
                                    EmailTemplateModel emailBody = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                                    SendMail(employeeRequest, emailBody, request.TrackCode);

                                }
                            }
                        }





                        // On cancellation the creator is told too, unless the creator is the
                        // requesting employee's own user, who was already mailed above.
                        if (model.Approved == (int)SignatureOption.Cancelled)
                        {
                            // When no security user was found, userEmployeeCode is null, the test
                            // fails and the creator is mailed.
                            if (!(userEmployeeCode.HasValue && request.CreatedBy == userEmployeeCode.Value))
                            {
                                if (requestTypes.SendEmailNotification)
                                {
                                    WebApiResponse<EmployeeModel> response1 =
                                        await _apiWorkFlowService.GetEmployeeByUserType(0, (int)EmployeeTypeEnum.EmployeeOnly, (int)request.CreatedBy);
                                    employeeRequest = response1.Response;
                                    EmailTemplateModel emailBody = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                                    SendMail(employeeRequest, emailBody, request.TrackCode);
                                }

                            }



                        }

                        // A nonzero returned user gets the Pending template, with its own name as
                        // receiver. Because the branch below is an else-if, an approval that
                        // returns a user (say 42) mails user 42 only and not the creator.
                        if (userId != 0 && requestTypes.SendEmailNotification)
                        {
                            WebApiResponse<EmployeeModel> response1 = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)EmployeeTypeEnum.EmployeeOnly, userId);
                            var user = response1.Response;
                            EmailTemplateModel emailBody = await MailBody(request, (byte)SignatureOption.Pending, currentEmployee, user);
                            employeeRequest = user;
                            SendMail(employeeRequest, emailBody, request.TrackCode);
                        }
                        else if (model.Approved == (int)SignatureOption.Approved)
                        {
                            // Approval reaches the creator only when no pending user was returned,
                            // with the same own-user exclusion as for cancellation.
                            if (!(userEmployeeCode.HasValue && request.CreatedBy == userEmployeeCode.Value))
                            {
                                if (requestTypes.SendEmailNotification)
                                {
                                    WebApiResponse<EmployeeModel> response1 = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)EmployeeTypeEnum.EmployeeOnly, request.CreatedBy);
                                    employeeRequest = response1.Response;
                                    EmailTemplateModel emailBody = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                                    SendMail(employeeRequest, emailBody, request.TrackCode);
                                }
                            }
                        }




                        // Success reaches the client only when the API save succeeded and all
                        // mails went out without an exception.
                        resultStatus = true;
                        msg = ValidationMessageRes.SaveSuccess;
                    }
                    else
                    {
                        // A failed API save sends no mail at all.
                        resultStatus = false;
                        msg = ValidationMessageRes.SaveFailed;
                    }

                    return Json(new { Result = resultStatus, Message = msg });
                }
                else
                {
                    return Json(new { Result = false, Message = ValidationMessageRes.SelectAnotherOption });
                }



            }

            catch (Exception ex)
            {
                // Errors are logged under the DataLayer category, then control falls through to
                // the GeneralError reply.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.DataLayer, "Save Sponser Request Signature Error");
            }

            return Json(new { Result = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Sends to one recipient by wrapping it in a list for the shared workflow mail method,
        /// tagged with this request type and the given track.
        /// </summary>
        private void SendMail(EmployeeModel employee, EmailTemplateModel emailTemplate, int trackId)
        {
            var employees = new List<EmployeeModel>() { employee };
            SendMailWithEmbeddedImageWFAcademic((RequestType)RequestTypeInt, trackId, employees, null, null, emailTemplate.Subject, emailTemplate.Body);
        }

        /// <summary>
        /// Builds the subject and body for one notification: emptype picks the template,
        /// signatoryEmployee and receiverUser only fill name fields and may be null.
        /// </summary>
        private async System.Threading.Tasks.Task<EmailTemplateModel> MailBody(ApiMasterRequestsModel model, byte emptype,
            EmployeeModel signatoryEmployee, EmployeeModel receiverUser)
        {
            // The requesting employee is fetched again here. Its LevelCode (0 when null) selects
            // the template variant, and its details fill the body fields.
            WebApiResponse<EmployeeModel> employee2 = await _apiWorkFlowService.GetEmployeeInfo(model.EmployeeCode.GetValueOrDefault());

            var employee = employee2.Response;
            BLL.Common.EmailTemplateRepository emailTemplateRepo = new BLL.Common.EmailTemplateRepository(ConnectionString, CurrentLanguage);
            var emailTemplate = new EmailTemplateModel();
            // Pending, Approved and Cancelled each map to their own template title. Any other
            // value keeps the new, empty model created above.
            switch (emptype)
            {
                case (byte)SignatureOption.Pending:
                    emailTemplate = emailTemplateRepo.GetEmailTemplate((int)EmailTitle.RequestInSignatureProcessaApp, employee.LevelCode.GetValueOrDefault(), null);
                    break;
                case (byte)SignatureOption.Approved:
                    emailTemplate = emailTemplateRepo.GetEmailTemplate((int)EmailTitle.ApprovedSponserSignatureProcess, employee.LevelCode.GetValueOrDefault(), null);
                    break;
                case (byte)SignatureOption.Cancelled:
                    emailTemplate = emailTemplateRepo.GetEmailTemplate((int)EmailTitle.RejectedSponserSignatureProcess, employee.LevelCode.GetValueOrDefault(), null);
                    break;
            }

            SponserRequestFields templateFields = new SponserRequestFields();

            // Fund status names are looked up only when a code is set; otherwise both languages
            // get empty strings.
            if (model.AcademicSponser.FundStatusCode.HasValue)
            {
                WebApiResponse<AcademicFundStatusModel> employee3 = await _apiWFAcademicService.GetAcademicFundStatus(model.AcademicSponser.FundStatusCode);
                AcademicFundStatusModel fundStatus = employee3.Response;
                templateFields.FundStatusEn = fundStatus.Name;
                templateFields.FundStatusAr = fundStatus.Arabic_Name;
            }
            else
            {
                templateFields.FundStatusEn = string.Empty;
                templateFields.FundStatusAr = string.Empty;
            }

            // Sponsor dates are written as yyyy-MM-dd, for example 2024-03-01, or as empty strings
            // when absent.
            if (model.AcademicSponser.StartDate.HasValue)
            {
                templateFields.StartDate = model.AcademicSponser.StartDate.GetValueOrDefault().ToString("yyyy-MM-dd");
            }
            else
            {
                templateFields.StartDate = string.Empty;
            }

            if (model.AcademicSponser.EndDate.HasValue)
            {
                templateFields.EndDate = model.AcademicSponser.EndDate.GetValueOrDefault().ToString("yyyy-MM-dd");
            }
            else
            {
                templateFields.EndDate = string.Empty;
            }
            templateFields.ProjectTitle = model.AcademicSponser.ProjectTitle;
            templateFields.AgencyTitle = model.AcademicSponser.AgencyTitle;

            templateFields.EmployeeName = employee.English_Name;
            templateFields.EmployeeNameAr = employee.Arabic_Name;
            // department

            templateFields.DepartmentName = employee.DepartmentName;
            templateFields.DepartmentNameAr = employee.DepartmentNameAr;

            // section
            templateFields.SectionName = employee.SectionName;
            templateFields.SectionNameAr = employee.SectionNameAr;
            // Unlike the sponsor dates, a null RequestDate is not blanked: GetValueOrDefault
            // yields DateTime.MinValue, printed as 0001-01-01.
            templateFields.RequestDate = model.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd");

            templateFields.PositionName = employee.PositionName;
            templateFields.PositionNameAr = employee.PositionNameAr;
            // emp code
            templateFields.EmployeeCode = employee.EmployeeCode.ToString();




            // Null signatory or receiver leaves those name fields empty, as in the track-address
            // mail above.
            templateFields.SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name;
            templateFields.SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name;

            templateFields.ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name;
            templateFields.ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name;

            // The template body is rendered as a Razor template against the collected fields.
            emailTemplate.Body = emailTemplate.Body.RazorParse(templateFields);
            // With an append code set, a space and the requesting employee's Arabic or English
            // name are added to the subject. Any other code still adds the space, so "Subject"
            // becomes "Subject ".
            if (emailTemplate.SubjectAppendCode != null)
            {
                string ss = string.Empty;
                switch (emailTemplate.SubjectAppendCode.Value)
                {
                    case (byte)SubjectAppendItems.NameAr:
                        ss = employee.Arabic_Name;
                        break;
                    case (byte)SubjectAppendItems.NameEn:
                        ss = employee.English_Name;
                        break;
                }
                emailTemplate.Subject = emailTemplate.Subject + " " + ss;
            }
            return emailTemplate;
        }

        /// <summary>
        /// Batch version of the POST Save: each item is saved and mailed independently, and one
        /// JSON reply sums up the run.
        /// </summary>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async System.Threading.Tasks.Task<ActionResult> SaveRequestSignatureLst(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            // Set when any item's save reports failure or any item throws.
            bool anyException = false;

            foreach (var model in lstRequestSignatureModel)
            {
                // The try is per item, so an exception logs and marks that item and the loop moves
                // on to the next one.
                try
                {
                    // Items with Approved 0 are skipped without counting as failures.
                    if (model.Approved != 0)
                    {
                        int userId = 0;

                        DateTime clientDate = GetClientDateTime(DateTime.UtcNow);
                        // Each item gets its own client timestamp, taken as the loop reaches it.
                        model.SetFactorBeforeSaveSig(clientDate, clientDate.ConvertDateToHijri(), CurrentUser.UserCode, RequestTypeInt);

                        WebApiResponse<int> response2 = await _apiWFAcademicService.SaveSignature(model);
                        userId = response2.Response;

                        if (response2.IsSucceded)
                        {
                            WebApiResponse<EmployeeModel> response = await _apiWorkFlowService.GetEmployeeByUserType(
                                0, (int)EmployeeTypeEnum.EmployeeOnly, CurrentUser.UserCode);
                            EmployeeModel currentEmployee = response.Response;

                            WebApiResponse<ApiMasterRequestsModel> request2 = await _apiWFAcademicService.GetSponser(model.MasterRequestCode);
                            var request = request2.Response;

                            if (request != null && request.MainType > 0)
                            {
                                request.AcademicSponser = request.ParentRequestNavigation.AcademicSponser;
                                request.ParentRequestNavigation = null;
                            }

                            // As in the single Save, the requesting employee is mailed only when the
                            // request type has notifications on, and the creator only when the
                            // creator is not that employee.
                            var requestTypes = (await _apiWorkFlowService.GetRequestType(RequestTypeInt)).Response;
                            string query = "Select SecurityUserCode from SecurityUser where EmployeeCode = @EmployeeCode";
                            var userEmployeeCode = DapperDataLayer
                                .Query<int?>(ConnectionString, query, new Dictionary<string, object> { { "EmployeeCode", request.EmployeeCode.GetValueOrDefault() } })
                                .FirstOrDefault();
                            // Combines the own-user exclusion with the notification flag, so
                            // cancellation and approval mails to the creator both need
                            // notifications on. The batch sends no track or department-approval
                            // mails.
                            bool notifyCreator = !(userEmployeeCode.HasValue && request.CreatedBy == userEmployeeCode.Value) && requestTypes.SendEmailNotification;

                            WebApiResponse<EmployeeModel> response1;
                            EmployeeModel employeeRequest;
                            EmailTemplateModel emailBody;
                            if (requestTypes.SendEmailNotification)
                            {
                                response1 = await _apiWorkFlowService.GetEmployeeInfo(request.EmployeeCode.GetValueOrDefault());
                                employeeRequest = response1.Response;
                                emailBody = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                                SendMail(employeeRequest, emailBody, request.TrackCode);
                            }

                            // Not an else branch: a cancelled item can mail the requesting
                            // employee, the creator and a returned pending user in one pass.
                            if (model.Approved == (int)SignatureOption.Cancelled && notifyCreator)
                            {
                                response1 = await _apiWorkFlowService.GetEmployeeByUserType(
                                    0, (int)EmployeeTypeEnum.EmployeeOnly, (int)request.CreatedBy);
                                employeeRequest = response1.Response;
                                emailBody = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                                SendMail(employeeRequest, emailBody, request.TrackCode);
                            }

                            // As in the single save, a returned user blocks the approval mail to
                            // the creator through the else-if.
                            if (userId != 0 && requestTypes.SendEmailNotification)
                            {
                                response1 = await _apiWorkFlowService.GetEmployeeByUserType(0, (int)EmployeeTypeEnum.EmployeeOnly, userId);
                                var user = response1.Response;
                                employeeRequest = user;
                                emailBody = await MailBody(request, (byte)SignatureOption.Pending, currentEmployee, user);
                                SendMail(employeeRequest, emailBody, request.TrackCode);
                            }
                            else if (model.Approved == (int)SignatureOption.Approved && notifyCreator)
                            {
                                response1 = await _apiWorkFlowService.GetEmployeeByUserType(
                                    0, (int)EmployeeTypeEnum.EmployeeOnly, request.CreatedBy);
                                employeeRequest = response1.Response;
                                emailBody = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                                SendMail(employeeRequest, emailBody, request.TrackCode);

                            }
                        }
                        else
                        {
                            // A save the API reports as failed marks the batch but sends nothing
                            // for that item.
                            anyException = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The signature may already be saved when an exception comes from the mailing
                    // steps; it is still counted as a failure.
                    anyException = true;
                    BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.DataLayer, "Save Sponser Request Signature Error");
                }
            }

            // A one-item batch that failed answers like a single save with Result false.
            if (anyException && lstRequestSignatureModel.Count == 1)
            {
                return Json(new { Result = false, Message = ValidationMessageRes.SaveFailed });
            }
            else if (anyException)
            {
                // With several items, any failure still answers Result true with a partial-success
                // message, even when every item failed, for example 3 of 3.
                return Json(new { Result = true, Message = ValidationMessageRes.SaveSuccessWithErrorinSomeRows });
            }
            else
            {
                // Also reached for an empty list, since the loop never runs and nothing is marked.
                return Json(new { Result = true, Message = ValidationMessageRes.SaveSuccess });
            }

        }

    }
}
