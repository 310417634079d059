/*
 * Handles an employee's research profile requests in the workflow: listing, opening the form,
 * saving, deleting, cancelling, and showing signatures or details. Request data comes from the
 * academic API service, and workflow lookups such as employee track, request type and employee
 * info come from the workflow service; both are injected. Save and Cancel each take a mailing list
 * from the API, build a localized email through GetEmailTemplateForRequest, and send it with
 * SendMailWithEmbeddedImageWFAcademic. Requests whose MainType is above zero borrow their research
 * profile from the parent request, both in the grid read and in Details.
 */
using BLL.Base;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.AcademicDto;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATO.Integration.Dto;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    using ERPWeb.Areas.WorkFlow;
    using ERPWeb.Areas.WorkFlow.Controllers;
    using Models.Common;
    using System.Collections.Generic;
    using System.Net.Mail;

    public class ResearchProfileRequestController : WorkFlowBaseController
    {
        private readonly IApiWFAcademicService _apiWFAcademicService;
        private readonly IApiWorkFlowService _apiWorkFlowService;

        public ResearchProfileRequestController(IApiWFAcademicService apiWFAcademicService, IApiWorkFlowService apiWorkFlowService)
        {
            _apiWFAcademicService = apiWFAcademicService;
            _apiWorkFlowService = apiWorkFlowService;
        }

        [DALTATOAuthorizationActionFilterBefore]
        [Audit]
        public async Task<ActionResult> Index()
        {
            return View();
        }

        /// <summary>
        /// The request type is fixed for this controller. The int copy feeds search filters, models
        /// and lookups, and the enum goes to the mail sender.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.AcademicResearchProfile;
        private const int RequestTypeInt = (int)RequestType.AcademicResearchProfile;

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> ResearchProfileRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // Server-side values replace what the client posted, so only the current user's
            // requests of this type are searched, and a missing main type becomes 0.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchMainType = searchModel.SrchMainType ?? 0;
            searchModel.SrchRequestType = RequestTypeInt;
            // Paging is done by the API: the grid request is converted to its paging model here,
            // and the paged result is converted back for the grid below.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var responsePaging = await _apiWFAcademicService.GetSearchResearchProfileRequest(searchModel);
            var modelPaging = responsePaging.Response;
            // Items with MainType above zero take the AcademicResearchProfile of their parent
            // request so the grid shows profile data for them; this needs ParentRequestNavigation
            // loaded for those items.
            if (modelPaging != null && modelPaging.Items != null)
            {
                if (modelPaging.Items.Any(p => p.MainType > 0))
                {
                    modelPaging.Items.Where(p => p.MainType > 0).ToList().ForEach(p =>
                    {
                        p.AcademicResearchProfile = p.ParentRequestNavigation.AcademicResearchProfile;
                    });
                }
            }

            return Json(ConvertPagingResultToDataSourceResult(modelPaging), JsonRequestBehavior.AllowGet);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            // The client's local time is used, and the same date is converted to Hijri for the
            // model.
            DateTime engDate = GetClientDateTime(DateTime.UtcNow);

            ApiMasterRequestsModel model;
            // Editing loads the stored request and prepares it for edit with the current user,
            // dates and language. Adding creates a new request for the current user and employee.
            if (id != null)
            {
                model = (await _apiWFAcademicService.GetResearchProfile(id ?? 0)).Response;
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, engDate, DateUtilities.ConvertDateToHijri(engDate), CurrentLanguage);
            }
            else
            {
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode, engDate, DateUtilities.ConvertDateToHijri(engDate));
                model.RequestTypeCode = RequestTypeInt;

                // A user without an employee code gets the new form immediately, with no track and
                // without the publication totals below.
                if (CurrentUser.EmployeeCode == null)
                {
                    return PartialView(model);
                }

                // The employee's track for this request type is put on the new request, and a null
                // TrackId becomes 0.
                var responseT = await _apiWorkFlowService.GetEmployeeTrack(CurrentUser.EmployeeCode ?? 0, RequestTypeInt);
                var employeeTrack = responseT.Response;

                model.TrackName = employeeTrack.TrackName;
                model.TrackCode = employeeTrack.TrackId ?? 0;
            }


            // Statistics are read for the current user's employee code, or 0 if it is null, on
            // both the add and edit paths, and they replace the three publication totals on the
            // profile.
            var p_r = (await _apiWFAcademicService.GetPublicationsStatistics(CurrentUser.EmployeeCode ?? 0));
            var publishData = p_r.Response;
            // A new request has no profile yet, so one is created before the totals are set; an
            // edited request keeps the profile loaded from the API.
            if (!id.HasValue) model.AcademicResearchProfile = new AcademicResearchProfileModel();
            model.AcademicResearchProfile.TotalNoOfPublishedJournals = publishData.TotalNoOfPublishedJournals;
            model.AcademicResearchProfile.TotalNoOfPublishedConferences = publishData.TotalNoOfPublishedConferences;
            model.AcademicResearchProfile.TotalImpactTactors = publishData.TotalImpactTactors;

            // Set again so the edit path also carries this controller's request type.
            model.RequestTypeCode = RequestTypeInt;

            return PartialView(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, Message = GetModelError() });
            }

            //We can't edit request if it Approved By One
            if (model.MasterRequestCode.HasValue)
            {
                // Besides approvals, editing is refused when the stored request is missing, is a
                // child request (MainType not 0), or was created by another user; all of these
                // return the can't-edit message.
                var responseStored = await _apiWFAcademicService.GetResearchProfile(model.MasterRequestCode.Value);
                var storedRequest = responseStored.Response;
                if (storedRequest == null || storedRequest.HaveAnyApproval || storedRequest.MainType != 0 || storedRequest.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new { success = false, Message = WFCommonRes.MsgCantEditRequestHaveAction });
                }
            }

            var Message = string.Empty;
            List<EmployeeModel> toMailingList = new List<EmployeeModel>();

            // The posted request type is overwritten, so the request is always saved under this
            // controller's type.
            model.RequestTypeCode = RequestTypeInt;

            WebApiResponse<List<EmployeeModel>> saveApies;
            // A set MasterRequestCode updates the existing request, otherwise a new one is saved;
            // both calls return the employees to notify.
            if (model.MasterRequestCode.HasValue)
            {
                saveApies = await _apiWFAcademicService.EditResearchProfile(model, model.MasterRequestCode);
            }
            else
            {
                saveApies = await _apiWFAcademicService.SaveResearchProfile(model);
            }

            // A failed save returns the API's own message and sends no mail.
            if (!saveApies.IsSucceded)
            {
                return Json(new { success = false, Message = saveApies.Message });
            }
            else
            {
                toMailingList = saveApies.Response;
            }

            // Mail goes out only when the request type is configured for email notification; the
            // save has already succeeded either way.
            var responseRT = await _apiWorkFlowService.GetRequestType((int)RequestTypeInt);
            var requestTypeInfo = responseRT.Response;

            if (requestTypeInfo.SendEmailNotification)
            {
                var templateModel = await GetEmailTemplateForRequest(model, EmailTemplateCodes.ResearchProfile_StudentReqProcedures_Save, toMailingList);

                // Recipients are the employees returned by the save, and the mail carries this
                // request type and the request's track.
                SendMailWithEmbeddedImageWFAcademic(RequestTypeEnum, model.TrackCode, toMailingList, null, null, templateModel.Subject, templateModel.Body);
            }

            Message = ValidationMessageRes.SaveSuccess;
            // Only reached after a successful save, so this always reports success.
            return Json(new { success = saveApies.IsSucceded, Message = Message });
        }

        /// <summary>
        /// Builds the notification email: loads the request owner as the subject of the mail and
        /// the current user as signatory, picks the template by code and the owner's level, fills
        /// the fields, and may add a name to the subject.
        /// </summary>
        private async Task<EmailTemplateModel> GetEmailTemplateForRequest(ApiMasterRequestsModel model, EmailTemplateCodes emailTemplateCodes, List<EmployeeModel> lstMailAddresses)
        {
            WebApiResponse<EmployeeModel> getEmployeeReq = await _apiWorkFlowService.GetEmployeeInfo(model.EmployeeCode.GetValueOrDefault());
            EmployeeModel employee = getEmployeeReq.Response;
            WebApiResponse<EmployeeModel> getEmployeeSigReq = await _apiWorkFlowService.GetEmployeeInfo(CurrentUser.EmployeeCode.GetValueOrDefault());
            EmployeeModel currentEmployee = getEmployeeSigReq.Response;

            var emailTemplateRepository = new BLL.Common.EmailTemplateRepository(ConnectionString, CurrentLanguage);
            // The template can differ by the owner's LevelCode, with 0 when none is set.
            EmailTemplateModel emailTemplate = emailTemplateRepository.GetEmailTemplate((int)emailTemplateCodes, employee.LevelCode.GetValueOrDefault());

            string receiverUserNameAr = string.Empty, receiverUserNameEn = string.Empty;
            // Several recipients get a collective greeting in each language, one recipient gets
            // their own names, and an empty list leaves both empty; for example, three recipients
            // give "All" in English.
            if (lstMailAddresses.Count > 1)
            {
                receiverUserNameAr = "جميعاً";
                receiverUserNameEn = "All";
            }
            else if (lstMailAddresses.Count == 1)
            {
                receiverUserNameAr = lstMailAddresses[0].Arabic_Name;
                receiverUserNameEn = lstMailAddresses[0].English_Name;
            }

            //Header Data | Resources
            AcademicResearchProfileFields templateFields = new AcademicResearchProfileFields();

            //	    Request Type Name;

            if (model.AcademicResearchProfile.ResearchProfileTypeCode > 0)
            {
                // A profile type code of zero or less means no type, so the names stay empty and
                // the API is not called.
                var responseAT = (await _apiWFAcademicService.GetAcademicResearchProfileType(model.AcademicResearchProfile.ResearchProfileTypeCode));
                var reqResearchProfileType = responseAT.Response;
                templateFields.ResearchProfileTypeName = reqResearchProfileType.Name;
                templateFields.ResearchProfileTypeNameAr = reqResearchProfileType.Arabic_Name;
            }
            else
            {
                templateFields.ResearchProfileTypeName = string.Empty;
                templateFields.ResearchProfileTypeNameAr = string.Empty;
            }

            templateFields.EmployeeName = employee.English_Name;
            templateFields.EmployeeNameAr = employee.Arabic_Name;
            templateFields.DepartmentName = employee.DepartmentName;
            templateFields.DepartmentNameAr = employee.DepartmentNameAr;
            templateFields.SectionName = employee.SectionName;
            templateFields.SectionNameAr = employee.SectionNameAr;
            // A missing request date becomes the default DateTime and formats as 0001-01-01.
            templateFields.RequestDate = model.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd");
            templateFields.EmployeeCode = employee.EmployeeCode.ToString();
            templateFields.PositionName = employee.PositionName;
            templateFields.PositionNameAr = employee.PositionNameAr;
            templateFields.SignatoryName = currentEmployee.English_Name;
            templateFields.SignatoryNameAr = currentEmployee.Arabic_Name;
            templateFields.ReceiverUserNameAr = receiverUserNameAr;
            templateFields.ReceiverUserNameEn = receiverUserNameEn;

            // The stored body is parsed as Razor with templateFields as its model, so placeholders
            // in the template must match the property names of AcademicResearchProfileFields.
            emailTemplate.Body = emailTemplate.Body.RazorParse(templateFields);

            // SubjectAppendCode selects which employee name follows the subject; a code not listed
            // here still adds a single space.
            if (emailTemplate.SubjectAppendCode.HasValue)
            {
                string subjectDynamic = string.Empty;
                switch (emailTemplate.SubjectAppendCode)
                {
                    case (int)SubjectAppendItems.EmployeeNameAr:
                        subjectDynamic = employee.Arabic_Name;
                        break;

                    case (int)SubjectAppendItems.EmployeeNameEn:
                        subjectDynamic = employee.English_Name;
                        break;
                }
                emailTemplate.Subject += " " + subjectDynamic;
            }

            return emailTemplate;
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            // Deleting uses the edit permission for research profile requests; without it the
            // unauthorized view is returned.
            if (!CheckAuthorization((int)Actions.AcademicResearchProfile.ResearchProfileRequest_Edit))
                return View(UnAuthorized);

            var status = false;
            string message;
            try
            {
                // The stored request is read first, and deletion is also refused when the current
                // user did not create it.
                var responseMOD = await _apiWFAcademicService.GetResearchProfile(id);
                var masterRequest = responseMOD.Response;

                //We can't Delete request if It have Approve Or Not String
                if (masterRequest.HaveAnyApproval || masterRequest.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new { success = false, Message = WFCommonRes.MsgCantDeleteRequestHaveAction });
                }

                var responseRM = await _apiWFAcademicService.RemoveResearchProfileRequest(id);
                // A false response gives the delete-failed message, while an exception gives the
                // general error and is logged.
                if (responseRM.IsSucceded)
                {
                    status = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    status = false;
                    message = ValidationMessageRes.DeleteFailed;
                }

            }
            catch (Exception ex)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Research Profile Request Error");
            }

            return Json(new { success = status, Message = message });
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Cancel(int id)
        {
            // Cancelling has its own permission, separate from the edit permission checked by
            // Delete.
            if (!CheckAuthorization((int)Actions.AcademicResearchProfile.ResearchProfileRequest_Cancel))
                return View(UnAuthorized);

            var status = false;
            var message = string.Empty;

            DateTime engDate = GetClientDateTime(DateTime.UtcNow);
            try
            {
                var mailingList = new List<EmployeeModel>();

                // The request is read before the cancel call, and its owner, profile type and
                // track feed the cancel email.
                var response09 = await _apiWFAcademicService.GetWithOutSigById(id);
                var model = response09.Response;

                var modelCancel = new ApiMasterRequestsModel();
                // The cancel call uses a separate model built from the request id, the current
                // user and the date in both calendars.
                modelCancel.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, engDate, DateUtilities.ConvertDateToHijri(engDate));

                var saveApies = await _apiWFAcademicService.CancelRequest(modelCancel);
                mailingList = saveApies.Response;


                // Unlike Save, the cancel email is sent whenever the cancel succeeds, without
                // checking the notification setting. A failed cancel leaves status false with an
                // empty message.
                if (saveApies.IsSucceded)
                {
                    var templateModel = await GetEmailTemplateForRequest(model, EmailTemplateCodes.ResearchProfile_StudentReqProcedures_Cancel, mailingList);
                    SendMailWithEmbeddedImageWFAcademic(RequestTypeEnum, model.TrackCode, mailingList, null, null, templateModel.Subject, templateModel.Body);

                    message = WFCommonRes.RequestCancelSaveSuccess;
                    status = true;
                }

            }
            catch (Exception ex)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Cancel Research Profile Request Error");
            }

            return Json(new { success = status, Message = message });
        }

        /// <summary>
        /// Returns the request's signature list rendered through the shared
        /// _RequestSignaturesStatus partial.
        /// </summary>
        public async Task<ActionResult> RequestSignaturesStatus(int id)
        {
            var response = await _apiWFAcademicService.GetMasterRequestsSignatures(id);
            var statuses = response.Response;

            return PartialView("_RequestSignaturesStatus", statuses);
        }

        public async Task<ActionResult> Details(int id)
        {
            var response = await _apiWFAcademicService.GetResearchProfileRequestDetails(id);
            var Model = response.Response;

            if (Model != null)
            {
                // A child request shows its parent's research profile, and the parent link is
                // removed from the model passed to the view.
                if (Model.MainType > 0)
                {
                    Model.AcademicResearchProfile = Model.ParentRequestNavigation.AcademicResearchProfile;
                    Model.ParentRequestNavigation = null;
                }
            }

            return PartialView(Model);
        }
    }
}
