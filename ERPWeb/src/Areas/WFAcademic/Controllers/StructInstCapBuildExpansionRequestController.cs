/*
 * Drives one workflow request type, held as code 41, whose records are ApiMasterRequestsModel
 * objects with an AcademicStructInstCapBuildExpansion detail. The grid search, the form, save,
 * delete, cancel, details and signature views all call the academic API service. The general
 * workflow service supplies the employee track and the request-type settings. When saving, the
 * API's reply provides the new MasterRequestCode and the mailing list, and that code must be set
 * before the attachments are stored and before the email template reads the stored details. Rows
 * with MainType above zero have no detail of their own: both the grid and the details view show
 * their parent request's detail instead.
 */
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using BLL.WorkFlow;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Areas.WorkFlow.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.AppSettings;
using Models.Base.Resources;
using Models.Base.Users;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.AcademicDto;
using Models.WorkFlow.AcademicResources;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.AppRes;
using Models.WorkFlow.AttendanceResources;
using Models.WorkFlow.Resources;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
namespace ERPWeb.Areas.WFAcademic.Controllers
{
    public class StructInstCapBuildExpansionRequestController : WorkFlowBaseController
    {
        /// <summary>
        /// The request type enum.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.StructInstCapBuildExpansionRequest;
        /// <summary>
        /// Numeric request-type code, used for the search filter, RequestTypeCode on every model,
        /// the track lookup, the request-type settings and the attachment folder.
        /// </summary>
        private const int RequestTypeInt = 41;
        private readonly IApiWFAcademicService _apiWFAcademicService;
        private readonly IApiWorkFlowService _apiWorkFlowService;

        #region Constructor
        public StructInstCapBuildExpansionRequestController(IApiWFAcademicService apiWFAcademicService, IApiWorkFlowService apiWorkFlowService)
        {
            _apiWFAcademicService = apiWFAcademicService;
            _apiWorkFlowService = apiWorkFlowService;
        }

        #endregion
        // GET: WFAcademic/StructInstCapBuildExpansionRequest
        [DALTATOAuthorizationActionFilterBefore]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> StructInstCapBuildExpansionRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // Search is always restricted to the current user and this request type, whatever the
            // client sent; a missing SrchMainType becomes 0.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchMainType = searchModel.SrchMainType ?? Convert.ToByte(0);
            searchModel.SrchRequestType = RequestTypeInt;
            // Kendo's page, sort and filter settings are converted into the API's paging request,
            // so paging is done by the API and not in memory.
            searchModel.PagingRequest = this.ConvertDataSourceRequestToPagingRequest(request);

            // Only the payload is taken; the null checks below let a missing result or item list
            // pass straight through to the conversion.
            var response = (await this._apiWFAcademicService.GetSearchStructInstCapBuildExpansionRequest(searchModel)).Response;
            if (response != null && response.Items != null)
            {
                // A row with MainType above zero, for example 1, gets its parent's expansion
                // detail copied onto it so the grid columns are filled; ParentRequestNavigation
                // must be loaded for such rows.
                if (response.Items.Any(p=>p.MainType>0))
                {
                    response.Items.Where(p => p.MainType > 0).ToList().ForEach(p =>
                    {
                        p.AcademicStructInstCapBuildExpansion = p.ParentRequestNavigation.AcademicStructInstCapBuildExpansion;
                    });
                }
            }
            return Json(this.ConvertPagingResultToDataSourceResult<ApiMasterRequestsModel>(response), JsonRequestBehavior.AllowGet);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            // The client's local time, derived from UTC, stamps both the Gregorian date and the
            // Hijri date on the form.
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);

            ApiMasterRequestsModel model;
            if (id != null)
            {
                model = (await _apiWFAcademicService.GetStructInstCapBuildExpansionRequest(id.Value)).Response;
                // An existing request is loaded and stamped with the current user, the dates and
                // the language before it is edited.
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, clientDateTime, clientDateTime.ConvertDateToHijri(), CurrentLanguage);
            }
            else
            {
                // A new request is created by the factory for the current user and employee, with
                // today's client dates.
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode, clientDateTime, clientDateTime.ConvertDateToHijri());
                model.RequestTypeCode = RequestTypeInt;
                // A user without an employee code gets the form without any track, because the
                // track lookup needs that code.
                if (!CurrentUser.EmployeeCode.HasValue) return PartialView(model);
                // The employee's track for this request type fills the track name and code; a null
                // TrackId becomes 0.
                var trackResponse = await _apiWorkFlowService.GetEmployeeTrack(CurrentUser.EmployeeCode.Value, RequestTypeInt);
                var track = trackResponse.Response;
                model.TrackName = track.TrackName;
                model.TrackCode = track.TrackId.GetValueOrDefault();
            }
            // The request type is set again after both branches, so even a loaded model posts back
            // as code 41.
            model.RequestTypeCode = RequestTypeInt;
            return PartialView(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { status = false, message = GetModelError() });
            }
            if (model.MasterRequestCode.HasValue)
            {
                var existing = (await _apiWFAcademicService.GetStructInstCapBuildExpansionRequest(model.MasterRequestCode.Value)).Response;
                // An edit is refused if the stored request is missing, already has any approval,
                // is a child request (MainType not 0), or was created by another user; for
                // example, a request created by user 10 cannot be edited by user 12.
                if (existing == null || existing.HaveAnyApproval || existing.MainType != 0 || existing.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new { status = false, message = WFCommonRes.MsgCantEditRequestHaveAction });
                }
            }

            string saveMessage = string.Empty;
            var toMailingList = new List<EmployeeModel>();

            // The posted RequestTypeCode is overwritten, so a client cannot save under another
            // type.
            model.RequestTypeCode = RequestTypeInt;

            WebApiResponse<MasterRequestPostResponseModel> response;
            if (model.MasterRequestCode.HasValue)
            {
                response = await _apiWFAcademicService.EditStructInstCapBuildExpansionRequest(model, model.MasterRequestCode);
            }
            else
            {
                response = await _apiWFAcademicService.AddStructInstCapBuildExpansionRequest(model);
            }
            if (!response.IsSucceded)
            {
                return Json(new { status = false, message = response.Message });
            }
            // The reply's MasterRequestCode replaces the model's, so a newly added request has its
            // code before files are stored and before the template looks up the stored details.
            toMailingList = response.Response.lstMailAddresses;
            model.MasterRequestCode = response.Response.MasterRequestCode;
            // Each upload field holds a file reference; when it is non-empty, the file is saved
            // under a folder built from the request code and request type, and an empty field is
            // skipped.
            if (!string.IsNullOrEmpty(model.AcademicStructInstCapBuildExpansion.UploadInternalAprovalDecree))
            {
                var path = GetWorkFlowPathAttachment(
                    model.AcademicStructInstCapBuildExpansion.UploadInternalAprovalDecree,
                    model.MasterRequestCode.GetValueOrDefault(),
                    (RequestType)RequestTypeInt, out var folderPath);
                AttachmentHelper.SaveRequestFile(path, folderPath, model.AcademicStructInstCapBuildExpansion.UploadInternalAprovalDecree);
            }
            if (!string.IsNullOrEmpty(model.AcademicStructInstCapBuildExpansion.UploadExternalApprovalDecree))
            {
                var path = GetWorkFlowPathAttachment(
                    model.AcademicStructInstCapBuildExpansion.UploadExternalApprovalDecree,
                    model.MasterRequestCode.GetValueOrDefault(),
                    (RequestType)RequestTypeInt, out var folderPath);
                AttachmentHelper.SaveRequestFile(path, folderPath, model.AcademicStructInstCapBuildExpansion.UploadExternalApprovalDecree);

            }
            // Notification is sent only when the stored settings for this request type enable
            // email.
            var r_type = (await _apiWorkFlowService.GetRequestType(RequestTypeInt)).Response;
            if (r_type.SendEmailNotification)
            {
                // The template is filled for the recipients returned by the save and mailed under
                // this request type and the model's track.
                var emailTemplate = await GetEmailTemplateForRequest(model, EmailTemplateCodes.RequestRedistributeCourses, toMailingList);
                SendMailWithEmbeddedImageWFAcademic(RequestType.StructInstCapBuildExpansionRequest, model.TrackCode,
                    toMailingList, null, null, emailTemplate.Subject, emailTemplate.Body);
            }
            saveMessage = ValidationMessageRes.SaveSuccess;
            return Json(new { status = response.IsSucceded, message = saveMessage });
        }

        /// <summary>
        /// Builds the email from a stored template selected by template code and by the requesting
        /// employee's level. The fields come from the requesting employee, the current user as
        /// signatory, the recipient list and the stored request details. The body is merged with
        /// RazorParse, and the subject may get a name appended.
        /// </summary>
        private async Task<EmailTemplateModel> GetEmailTemplateForRequest(ApiMasterRequestsModel model,
    EmailTemplateCodes emailTemplateCodes, List<EmployeeModel> lstMailAddresses)
        {
            var employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var employee = employeeRepository.GetEmpInfoForEmailTemplate(model.EmployeeCode.GetValueOrDefault());
            var currentEmployee = employeeRepository.GetEmployeeName(CurrentUser.EmployeeCode.GetValueOrDefault());

            var emailTemplateRepository = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            var emailTemplate = emailTemplateRepository.GetEmailTemplate((int)emailTemplateCodes, employee.LevelCode.GetValueOrDefault());

            string receiverUserNameAr;
            string receiverUserNameEn;
            // Exactly one recipient puts that person's Arabic and English names into the greeting;
            // zero or several recipients use fixed collective labels, "All" in English.
            if (lstMailAddresses.Count != 1)
            {
                receiverUserNameAr = "جميعاً";
                receiverUserNameEn = "All";
            }
            else
            {
                receiverUserNameAr = lstMailAddresses[0].Arabic_Name;
                receiverUserNameEn = lstMailAddresses[0].English_Name;
            }
            // The stored details are read by request code so that the activity type, authorization
            // and expansion item names come from their navigation properties.
            var response = await this._apiWFAcademicService.GetStructInstCapBuildExpansionRequestDetails(model.MasterRequestCode.GetValueOrDefault());
            var details = response.Response;
            // RequestDate is formatted as yyyy-MM-dd; a null date becomes DateTime's default value
            // and prints as 0001-01-01.
            var fields = new StructInstCapBuildExpansionRequestFields()
            {
                ActivityTypeAr = details.AcademicStructInstCapBuildExpansion.ActivityTypeCodeNavigation.Arabic_Name,
                ActivityTypeEn = details.AcademicStructInstCapBuildExpansion.ActivityTypeCodeNavigation.Name,

                AuthorizationAr = details.AcademicStructInstCapBuildExpansion.AuthorizationCodeNavigation.Arabic_Name,
                AuthorizationEn = details.AcademicStructInstCapBuildExpansion.AuthorizationCodeNavigation.Name,

                ExpansionItemAr = details.AcademicStructInstCapBuildExpansion.ExpansionItemCodeNavigation.Arabic_Name,
                ExpansionItemEn = details.AcademicStructInstCapBuildExpansion.ExpansionItemCodeNavigation.Name,

                Title=model.AcademicStructInstCapBuildExpansion.Title,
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
                SignatoryName = currentEmployee.English_Name,
                SignatoryNameAr = currentEmployee.Arabic_Name,
                ReceiverUserNameAr = receiverUserNameAr,
                ReceiverUserNameEn = receiverUserNameEn
            };

            // Placeholders in the template body are replaced by the matching properties of the
            // fields object.
            emailTemplate.Body = emailTemplate.Body.RazorParse(fields);
            if (emailTemplate.SubjectAppendCode != null)
            {
                var subjectAppended = string.Empty;
                // UserNameAr and UserNameEn append the requesting employee's Arabic or English
                // name, so a subject "S" becomes "S Name"; any other code appends only a space.
                switch (emailTemplate.SubjectAppendCode)
                {
                    case (int)SubjectAppendItems.UserNameAr:
                        subjectAppended = employee.Arabic_Name;
                        break;
                    case (int)SubjectAppendItems.UserNameEn:
                        subjectAppended = employee.English_Name;
                        break;
                    default: break;
                }
                emailTemplate.Subject = emailTemplate.Subject + " " + subjectAppended;
            }
            return emailTemplate;
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {

            var status = false;
            string message;

            try
            {
                // A failed reply gives DeleteFailed rather than the API's own message; only an
                // exception gives the general error.
                if ((await _apiWFAcademicService.RemoveStructInstCapBuildExpansionRequest(id)).IsSucceded)
                {
                    status = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    message = ValidationMessageRes.DeleteFailed;
                }
            }
            catch (Exception queryException)
            {
                message = ValidationMessageRes.GeneralError;
                LogInterface
                 .WriteLog(queryException.ToString(), LogInterface.LogCategory.GENERAL,
                 $"Delete Structural and institutional capacity building and expansion Request Error");
            }

            return Json(new { status, message });
        }
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Cancel(int id)
        {
            var status = false;
            string message = string.Empty;
            // Client time stamps the cancellation with both its Gregorian and Hijri dates.
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            try
            {
                var toMailingList = new List<EmployeeModel>();

                // The request is loaded without its signatures; it supplies the employee, the
                // track and the request code for the cancellation email.
                var getModelResponse= await _apiWFAcademicService.GetStructInstCapBuildExpansionWithOutSigById(id);
                var model = getModelResponse.Response;

                var cancelModel = new ApiMasterRequestsModel();
                // A separate cancel model carries only the request id, the cancelling user and the
                // dates to the API.
                cancelModel.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, clientDateTime, clientDateTime.ConvertDateToHijri());

                var response = await _apiWFAcademicService.CancelRequest(cancelModel);
                // The cancellation reply's payload is the list of people to notify.
                toMailingList = response.Response;
                if (response.IsSucceded)
                {
                    // The email and the success message are produced only on success; an
                    // unsuccessful reply returns status false with an empty message.
                    var emailTemplate = await GetEmailTemplateForRequest(model, EmailTemplateCodes.dynamicAcademic30, toMailingList);
                    SendMailWithEmbeddedImageWFAcademic(RequestType.StructInstCapBuildExpansionRequest, model.TrackCode,
                        toMailingList, null, null, emailTemplate.Subject, emailTemplate.Body);

                    message = WFCommonRes.RequestCancelSaveSuccess;

                    status = true;
                }
            }
            catch (Exception ex)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.GENERAL, $"Cancel Structural and institutional capacity building and expansion Request Error");
            }

            return Json(new { status, message });
        }

        public async Task<ActionResult> RequestSignaturesStatus(int id)
        {
            // Loads the signature records for the request and renders them in the shared
            // _RequestSignaturesStatus partial.
            var response = await _apiWFAcademicService.GetMasterRequestsSignatures(id);
            var signature = response.Response;
            return PartialView("_RequestSignaturesStatus", signature);
        }

        public async Task<ActionResult> Details(int id)
        {

            var response = await _apiWFAcademicService.GetStructInstCapBuildExpansionRequestDetails(id);
            var details = response.Response;
            // For a child request the parent's detail is copied onto it, and the parent link is
            // then cleared so the view receives one flat model.
            if (details != null && details.MainType > 0)
            {
                details.AcademicStructInstCapBuildExpansion = details.ParentRequestNavigation.AcademicStructInstCapBuildExpansion;
                details.ParentRequestNavigation = null;
            }

            return PartialView(details);
        }

		/// <summary>
		/// Lookup list for activity types; the browser may cache it for 60 seconds, and AllowGet
		/// lets dropdowns fetch it with GET.
		/// </summary>
		[OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
		public async Task<ActionResult> GetAcademicActivityType()
		{
			var response = await _apiWFAcademicService.GetAcademicActivityType();
			if (!response.IsSucceded)
				return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
			return Json(response.Response, JsonRequestBehavior.AllowGet);
		}
		[OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
		public async Task<ActionResult> GetAcademicExpansionItem()
		{
			// Lookup list for expansion items, with the same client caching and failure handling
			// as the activity type list.
			var response = await _apiWFAcademicService.GetAcademicExpansionItem();
			if (!response.IsSucceded)
				return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
			return Json(response.Response, JsonRequestBehavior.AllowGet);
		}
	}
}
