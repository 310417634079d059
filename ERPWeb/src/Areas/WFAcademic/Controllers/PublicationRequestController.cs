/*
 * Serves the web screens for academic publication requests: listing, creating, editing, deleting
 * and cancelling them, and showing a request's details or signature status. Each action calls the
 * academic workflow service. The general workflow service supplies employee tracks, request-type
 * settings and employee data. Save and Cancel can end by building an email through
 * GetEmailTemplateForRequest, which fills a stored template with employee and publication fields,
 * and passing it to SendMailWithEmbeddedImageWFAcademic along with the recipient list the service
 * returned. Edits and deletes are refused once a request has any approval, or when the current
 * user did not create it.
 */
using BLL.Common;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Personal;
using ERPWeb.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using Models.WorkFlow;
using Models.WorkFlow.AcademicDto;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Areas.WorkFlow.Controllers;
using ERPWeb.Areas.WFAcademic;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    public class PublicationRequestController : WorkFlowBaseController
    {
        private const RequestType RequestTypeEnum = RequestType.PublicationsRequest;
        /// <summary>
        /// Integer form of the publications request type. It ties the search filter, the saved
        /// model's type and the track and request-type lookups to this one type.
        /// </summary>
        private const int RequestTypeInt = (int)RequestType.PublicationsRequest;
        private readonly IApiWFAcademicService _apiWFAcademicService;
        private readonly IApiWorkFlowService _apiWorkFlowService;
        
        public PublicationRequestController(IApiWFAcademicService apiWFAcademicService, IApiWorkFlowService apiWorkFlowService)
        {
            _apiWFAcademicService = apiWFAcademicService;
            _apiWorkFlowService = apiWorkFlowService;
        }
        
        // GET: PublicationRequest
        [DALTATOAuthorizationActionFilterBefore]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }
        
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> PublicationRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // The search is forced to the signed-in user and this request type, so whatever the
            // grid posts for these fields is overwritten. A missing main type becomes 0.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchMainType = searchModel.SrchMainType.GetValueOrDefault();
            searchModel.SrchRequestType = RequestTypeInt;
            // The grid's DataSourceRequest is turned into the service's paging form here, and the
            // paged result is turned back into a DataSourceResult at the end.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var data = (await _apiWFAcademicService.GetSearchPublicationRequest(searchModel)).Response;
            // Rows with a positive MainType take their publication from ParentRequestNavigation,
            // so it is copied onto the row for the grid. Rows with MainType 0 keep their own. The
            // null checks let an empty response go straight to the conversion.
            if (data != null && data.Items != null && data.Items.Any(p => p.MainType > 0))
            {
                data.Items.Where(p => p.MainType > 0).ToList().ForEach(p => { p.AcademicPublication = p.ParentRequestNavigation.AcademicPublication;});
                
            }
            return Json(ConvertPagingResultToDataSourceResult(data), JsonRequestBehavior.AllowGet);
        }
        
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            var nowDate = GetClientDateTime(DateTime.UtcNow);

            ApiMasterRequestsModel model;

            // With an id the stored request is loaded for editing. Without one a new request is
            // built for the current user.
            if (id.HasValue)
            {
                model = (await _apiWFAcademicService.GetPublication(id.Value)).Response;
                // The edit factory gets the user, the client's current time in Gregorian and Hijri
                // form, and the current language.
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, nowDate, nowDate.ConvertDateToHijri(), CurrentLanguage);
            }
            else
            {
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode, nowDate, nowDate.ConvertDateToHijri());
                model.RequestTypeCode = RequestTypeInt;

                // A user with no employee code gets the new form without track data, because the
                // track lookup needs that code. RequestTypeCode is already set for this early
                // return.
                if (!CurrentUser.EmployeeCode.HasValue)
                    return PartialView(model);


                var en = (await _apiWorkFlowService.GetEmployeeTrack(CurrentUser.EmployeeCode.Value, RequestTypeInt))
                    .Response;
                model.TrackName = en.TrackName;
                // A null TrackId becomes track code 0.
                model.TrackCode = en.TrackId.GetValueOrDefault();
            }
            // Also stamps the edited request with this type, whatever the stored model held.
            model.RequestTypeCode = RequestTypeInt;
            return PartialView(model);
        }
        
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            // Validation errors go back as JSON with status false, so the client stays on the
            // form.
            if (!ModelState.IsValid)
                return Json(new
                {
                    status = false,
                    message = GetModelError()
                });

            // An existing request may be edited only if it still exists, has no approval, has
            // MainType 0 and was created by the current user. Any other case gets the same
            // cannot-edit message.
            if (model.MasterRequestCode != null)
            {
                var storedRequest = (await _apiWFAcademicService.GetPublication(model.MasterRequestCode.Value)).Response;
                if (storedRequest == null ||
                    storedRequest.HaveAnyApproval ||
                    storedRequest.MainType != 0 ||
                    storedRequest.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new
                    {
                        status = false,
                        message = WFCommonRes.MsgCantEditRequestHaveAction
                    });
                }
            }

            string responseMessage = string.Empty;
            List<EmployeeModel> toMailingList = new List<EmployeeModel>();

            // The type is set on the server before add or edit, so a posted value cannot change
            // it.
            model.RequestTypeCode = RequestTypeInt;
            var successResult = model.MasterRequestCode != null
                ? await _apiWFAcademicService.EditPublication(model, model.MasterRequestCode)
                : await _apiWFAcademicService.AddPublication(model);
            // The service's failure message is returned unchanged, and no email is sent.
            if (!successResult.IsSucceded)
                return Json(new
                    { status = false, message = successResult.Message });

            // On success the service's Response is the list of employees to notify.
            toMailingList = successResult.Response;

            var reqType = (await _apiWorkFlowService.GetRequestType(RequestTypeInt)).Response;

            // Mail goes out only when the request type has notifications switched on. The save has
            // already succeeded, so the reply is SaveSuccess either way.
            if (reqType.SendEmailNotification )
            {
                var template = await GetEmailTemplateForRequest(model, EmailTemplateCodes.SendPublicationRequest, toMailingList);
                SendMailWithEmbeddedImageWFAcademic(RequestType.PublicationsRequest, model.TrackCode, toMailingList, null, null, template.Subject, template.Body);
            }


            responseMessage = ValidationMessageRes.SaveSuccess;

            // Status is always true here, because every failure has already returned.
            return Json(new { status = successResult.IsSucceded, message = responseMessage });
        }
        
        /// <summary>
        /// Builds the notification email for a request. It loads the requester's and the signed-in
        /// user's employee records, picks the template by code and the requester's level, renders
        /// the body with PublicationRequestFields and may append the requester's name to the
        /// subject.
        /// </summary>
        private async Task<EmailTemplateModel> GetEmailTemplateForRequest(ApiMasterRequestsModel model,
            EmailTemplateCodes emailTemplateCodes, List<EmployeeModel> lstMailAddresses)
        {
            var employeeEn =
                (await _apiWorkFlowService.GetEmployeeInfo(model.EmployeeCode.GetValueOrDefault()))
                .Response;
            var currentEmployeeEn = (await _apiWorkFlowService.GetEmployeeInfo(CurrentUser.EmployeeCode.GetValueOrDefault())).Response;

            // The template is chosen by the template code and the requester's LevelCode. A missing
            // level is passed as 0.
            EmailTemplateModel emailTemplate =
                new EmailTemplateRepository(ConnectionString, CurrentLanguage).GetEmailTemplate(
                    (int)emailTemplateCodes, employeeEn.LevelCode.GetValueOrDefault(), null);
            string receiverUserNameAr;
            string receiverUserNameEn;
            // The receiver greeting depends on the number of recipients. With three recipients the
            // collective words are used. With one, that employee's Arabic and English names are
            // used. With none, both are empty.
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
            else
            {
                receiverUserNameAr = receiverUserNameEn = string.Empty;
            }

            var templateFields = new PublicationRequestFields();

            // Publication type and status names are looked up only when their codes are set.
            // Otherwise both language variants stay empty, so the template always gets a string.
            if (model.AcademicPublication.PublicationTypeCode.HasValue)
            {
                var type = (await _apiWFAcademicService.GetAcademicPublicationType(model.AcademicPublication.PublicationTypeCode)).Response;
                templateFields.PublicationTypeName = type.Name;
                templateFields.PublicationTypeNameAr = type.Arabic_Name;
            }
            else
            {
                templateFields.PublicationTypeName =templateFields.PublicationTypeNameAr =  string.Empty;
            }
            if (model.AcademicPublication.PublicationStatusCode.HasValue)
            {
                var type = (await _apiWFAcademicService.GetAcademicPublicationStatus(model.AcademicPublication.PublicationStatusCode)).Response;
                templateFields.PublicationStatusName = type.Name;
                templateFields.PublicationStatusNameAr = type.Arabic_Name;
            }
            else
            {
                templateFields.PublicationStatusName =templateFields.PublicationStatusNameAr =  string.Empty;
            }


            templateFields.PublicationTitle = model.AcademicPublication.PublicationTitle;
            templateFields.EmployeeName = employeeEn.English_Name;
            templateFields.EmployeeNameAr = employeeEn.Arabic_Name;
            templateFields.DepartmentName = employeeEn.DepartmentName;
            templateFields.DepartmentNameAr = employeeEn.DepartmentNameAr;
            templateFields.SectionName = employeeEn.SectionName;
            templateFields.SectionNameAr = employeeEn.SectionNameAr;
            // The request date is rendered as year-month-day. For example, 2 March 2024 becomes
            // "2024-03-02".
            templateFields.RequestDate = model.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd");
            templateFields.PositionName = employeeEn.PositionName;
            templateFields.PositionNameAr = employeeEn.PositionNameAr;
            // The signatory fields come from the signed-in user, not the requester, so on a cancel
            // they name the person who cancelled.
            templateFields.EmployeeCode = employeeEn.EmployeeCode.ToString();
            templateFields.SignatoryName = currentEmployeeEn.English_Name;
            templateFields.SignatoryNameAr = currentEmployeeEn.Arabic_Name;
            templateFields.ReceiverUserNameAr = receiverUserNameAr;
            templateFields.ReceiverUserNameEn = receiverUserNameEn;

            // Only the body goes through RazorParse with these fields. The subject is never
            // parsed, only extended below.
            emailTemplate.Body = emailTemplate.Body.RazorParse(templateFields);
            
            if(emailTemplate.SubjectAppendCode != null)
            {
                var appendText = string.Empty;
                // SubjectAppendCode selects which form of the requester's name follows the
                // subject. Any other code appends an empty string, which leaves a trailing space.
                switch((SubjectAppendItems)emailTemplate.SubjectAppendCode.Value)
                {
                    case SubjectAppendItems.Arabic:
                        appendText = employeeEn.Arabic_Name;
                        break;
                    case SubjectAppendItems.English:
                        appendText = employeeEn.English_Name;
                        break;
                }
                emailTemplate.Subject = emailTemplate.Subject + " " + appendText;
            }

            return emailTemplate;
        }
        
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            // A fixed permission code gates deletion. A failed check returns the UnAuthorized view
            // instead of the JSON the client expects from this action.
            if (!CheckAuthorization(3841))
                return View(UnAuthorized);

            bool isSuccess;
            string message;

            try
            {
                var requestData = (await _apiWFAcademicService.GetPublication(id)).Response;
                // Deletion is refused once any approval exists or when the current user did not
                // create the request.
                if (requestData.HaveAnyApproval || requestData.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new
                    {
                        status = false,
                        message = WFCommonRes.MsgCantDeleteRequestHaveAction
                    });
                }
                // A service failure gives DeleteFailed, while a thrown exception is logged below
                // and gives the general error.
                var successResult = await _apiWFAcademicService.RemovePublicationRequest(id);
                if (successResult.IsSucceded)
                {
                    isSuccess = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    isSuccess = false;
                    message = ValidationMessageRes.DeleteFailed;
                }
            }
            catch (Exception ex)
            {
                // Any exception in the lookup or the removal lands here. It is written to the
                // error log with its full text, and the client gets only the general message.
                isSuccess = false;
                message = ValidationMessageRes.GeneralError;
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error,
                    "Delete Publications Request Error");
            }
            return Json(new { status = isSuccess, message = message });
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Cancel(int id)
        {
            // Cancelling has its own permission code, checked the same way as Delete.
            if (!CheckAuthorization(3843))
                return View(UnAuthorized);

            var status = false;
            var message = string.Empty;
            var nowDate = GetClientDateTime(DateTime.UtcNow);
            try
            {
                List<EmployeeModel> toMailingList = new List<EmployeeModel>();
                // The full request is loaded before cancelling, so the email can still use its
                // publication, employee and track data. The cancel call itself gets only the
                // minimal model built below.
                var reqFullData = (await _apiWFAcademicService.GetPublicationWithOutSigById(id)).Response;
                var reqData = new ApiMasterRequestsModel();
                
                // The cancel model is filled with the request id, the cancelling user and the
                // current Gregorian and Hijri dates.
                reqData.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, nowDate, nowDate.ConvertDateToHijri());

                var successResult = await _apiWFAcademicService.CancelRequest(reqData);
                toMailingList = successResult.Response;

                // Email is sent only after a successful cancel. A failed cancel returns status
                // false with an empty message.
                if (successResult.IsSucceded)
                {
                    var template = await GetEmailTemplateForRequest(reqFullData, EmailTemplateCodes.PublicationRequestCanceled, toMailingList);
                    SendMailWithEmbeddedImageWFAcademic(RequestType.PublicationsRequest, reqFullData.TrackCode,toMailingList, null, null,
                        template.Subject, template.Body);


                    message = WFCommonRes.RequestCancelSaveSuccess;
                    status = true;
                }

            }
            catch (Exception ex)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error,
                    "Cancel Publications Request Error");
            }

            return Json(new { status = status, message = message });
        }
        
        public async Task<ActionResult> RequestSignaturesStatus(int id)
        {
            // The signature list is passed as-is to the _RequestSignaturesStatus partial view.
            var lst = (await _apiWFAcademicService.GetMasterRequestsSignatures(id)).Response;
            return PartialView("_RequestSignaturesStatus", lst);
        }
        
        public async Task<ActionResult> Details(int id)
        {
            var data = (await _apiWFAcademicService.GetPublicationRequestDetails(id)).Response;
            // Same parent lookup as in the grid. ParentRequestNavigation is then cleared, so the
            // view gets only the copied publication and not the whole parent request.
            if (data != null && data.MainType > 0)
            {
                data.AcademicPublication = data.ParentRequestNavigation.AcademicPublication;
                data.ParentRequestNavigation = null;
            }

            return PartialView(data);
        }
    }
}
