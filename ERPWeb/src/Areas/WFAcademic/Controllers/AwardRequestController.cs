/*
 * Handles award requests in the academic workflow: a grid listing, a create/edit form with its
 * save, deletion, cancellation, a signature-status view and a details view. Every call goes
 * through the academic and workflow API services, and the results come back as Kendo-ready JSON or
 * partial views. Listing, the edit form and saving all stamp the request with the award request
 * type code. Saving and cancelling both call GetEmailTemplateForRequest, which fills a Razor email
 * template from employee and award data before mailing the returned recipients. Edit and delete
 * are refused unless the current user created the request and no approval has been recorded.
 */
using BLL.Common;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Areas.WorkFlow.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.AdminComm;
using Models.Base;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.AcademicDto;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.ERP;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using DALTATOWebClients;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Transactions;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using static BLL.Base.LogInterface;
using static BLL.Common.EmailTemplateRepository;
using static WFProcedure.DALTATOWebClients.Client;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    /// <summary>
    /// Uses the inherited CurrentUser, CurrentLanguage, ConnectionString, paging converters,
    /// client-time conversion, logging and mail-sending members.
    /// </summary>
    public class AwardRequestController : WorkFlowBaseController
    {
        private const RequestType RequestTypeEnum = RequestType.AwardRequest;
        /// <summary>
        /// Integer form of the award request type, used wherever the services take the type as an
        /// int: the search filter, new and saved models, the employee track lookup and the
        /// request-type settings lookup.
        /// </summary>
        private const int RequestTypeInt = 37;
        private readonly IApiWFAcademicService _apiWFAcademicService;
        private readonly IApiWorkFlowService _apiWorkFlowService;

        /// <summary>
        /// Both services are supplied through the constructor and kept for the life of the
        /// controller.
        /// </summary>
        public AwardRequestController(IApiWFAcademicService apiWFAcademicService, IApiWorkFlowService apiWorkFlowService)
        {
            _apiWFAcademicService = apiWFAcademicService;
            _apiWorkFlowService = apiWorkFlowService;
        }

        #region AwardRequest
        [DALTATOAuthorizationActionFilterBefore]
        [Audit]
        public async Task<ActionResult> Index()
        {
            return View();
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> AwardRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // The user, main type and request type are overwritten on the posted filter, so
            // results are always limited to the current user's award requests; a missing
            // SrchMainType becomes 0.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchMainType = (byte?)(searchModel.SrchMainType ?? 0);
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            // The Kendo grid request is turned into a PagingRequest above, and the paged result is
            // turned back into a DataSourceResult when returned.
            PagingResult<ApiMasterRequestsModel> modelsPaging = (await _apiWFAcademicService.GetSearchAwardRequest(searchModel)).Response;

            // Rows with MainType above 0 carry their award data on the parent request, so it is
            // copied up so the grid can show award columns for them too; a null result or null
            // item list skips this step.
            if (modelsPaging != null && modelsPaging.Items != null && modelsPaging.Items.Any(p => p.MainType > 0))
            {
                modelsPaging.Items.Where(p => p.MainType > 0).ToList().ForEach(p =>
                {
                    p.AcademicAward = p.ParentRequestNavigation.AcademicAward;
                });
            }
            return Json(ConvertPagingResultToDataSourceResult(modelsPaging), JsonRequestBehavior.AllowGet);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            // The server's UTC time is converted to the client's time, and the Hijri date is
            // derived from that same value.
            DateTime currentDateTime = GetClientDateTime(DateTime.UtcNow);
            ApiMasterRequestsModel model;
            if (id != null)
            {
                model = (await _apiWFAcademicService.GetAwardRequest(id)).Response;
                // An existing request is reloaded and stamped with the editing user, both calendar
                // dates and the current language before the form is shown.
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, currentDateTime, DateUtilities.ConvertDateToHijri(currentDateTime), CurrentLanguage);
            }
            else
            {
                // A new request is created for the current user and employee with today's
                // Gregorian and Hijri dates.
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode, currentDateTime, DateUtilities.ConvertDateToHijri(currentDateTime));
                model.RequestTypeCode = RequestTypeInt;

                // The approval track for this request type is looked up only when the user has an
                // employee code; without one, the form is returned with no track set.
                if (CurrentUser.EmployeeCode != null)
                {
                    ApiTrackModel track = (await _apiWorkFlowService.GetEmployeeTrack(CurrentUser.EmployeeCode.GetValueOrDefault(), RequestTypeInt, false)).Response;

                    model.TrackName = track.TrackName;
                    model.TrackCode = track.TrackId.GetValueOrDefault();
                }
                else
                {
                    return PartialView(model);
                }
            }
            // Repeats the type assignment so the edit path also carries code 37.
            model.RequestTypeCode = RequestTypeInt;
            return PartialView(model);
        }

        [DALTATOAuthorizationActionFilterBefore]
        [HttpPost]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            // Model validation errors are returned as JSON instead of throwing, which keeps the
            // client's Success/Message contract.
            if (!ModelState.IsValid)
            {
                return Json(new
                {
                    Success = false,
                    Message = GetModelError()
                });
            }

            if (model.MasterRequestCode != null)
            {
                var storedModel = (await _apiWFAcademicService.GetAwardRequest(model.MasterRequestCode)).Response;
                // An edit is refused if the stored request is missing, has any approval, is a
                // child request (MainType not 0), or was created by someone else.
                if (storedModel == null || storedModel.HaveAnyApproval || storedModel.MainType != 0 || storedModel.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new
                    {
                        Success = false,
                        Message = Models.WorkFlow.Resources.WFCommonRes.MsgCantEditRequestHaveAction
                    });
                }
            }

            String message = string.Empty;
            List<EmployeeModel> toMailingList = new List<EmployeeModel>();

            // A null MasterRequestCode means a new request, so Save is called; otherwise Edit is
            // called with that code.
            bool isAddMode = model.MasterRequestCode == null;
            model.RequestTypeCode = RequestTypeInt;

            // On success, both service calls return the employees to be notified.
            WebApiResponse<List<EmployeeModel>> success = isAddMode ? await _apiWFAcademicService.SaveAwardRequest(model) : await _apiWFAcademicService.EditAwardRequest(model, model.MasterRequestCode);

            if (!success.IsSucceded)
                return Json(new { Success = success.IsSucceded, Message = success.Message });

            toMailingList = success.Response;

            // Email is sent only when the request type's settings enable notifications; the save
            // itself has already succeeded by this point.
            if ((await _apiWorkFlowService.GetRequestType(RequestTypeInt)).Response.SendEmailNotification)
            {
                EmailTemplateModel emailTemplate = await GetEmailTemplateForRequest(model, EmailTemplateCodes.AwardRequest, toMailingList);
                SendMailWithEmbeddedImageWFAcademic(Models.Base.RequestType.AwardRequest, model.TrackCode, toMailingList, null, null, emailTemplate.Subject, emailTemplate.Body);
            }

            message = Models.Base.Resources.ValidationMessageRes.SaveSuccess;
            return Json(new { Success = success.IsSucceded, Message = message });
        }

        /// <summary>
        /// Builds the notification email for a request: it loads the requester and the current
        /// user, picks a template by code and by the requester's level, then fills the body and
        /// subject from employee and award data.
        /// </summary>
        private async Task<EmailTemplateModel> GetEmailTemplateForRequest(ApiMasterRequestsModel model, EmailTemplateCodes emailTemplateCodes, List<EmployeeModel> lstMailAddresses)
        {
            WebApiResponse<EmployeeModel> request = await _apiWorkFlowService.GetEmployeeInfo(model.EmployeeCode.GetValueOrDefault());
            EmployeeModel employee = request.Response;

            WebApiResponse<EmployeeModel> responseCurrentEmployee = await _apiWorkFlowService.GetEmployeeInfo(CurrentUser.EmployeeCode.GetValueOrDefault());
            EmployeeModel currentEmployee = responseCurrentEmployee.Response;

            EmailTemplateRepository emailTemplateRepository = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            EmailTemplateModel emailTemplate = emailTemplateRepository.GetEmailTemplate((int)emailTemplateCodes, (byte?)employee.LevelCode.GetValueOrDefault());

            String receiverUserNameAr;
            String receiverUserNameEn;

            // A real recipient name is used only when there is exactly one recipient; zero or
            // several recipients, for example three, get fixed placeholder names in both
            // languages.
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

            AwardRequestFields templateFields = new AwardRequestFields();
            // The award type's names are fetched only when a type code is set; otherwise they are
            // left as empty strings so the template still renders.
            if(model.AcademicAward.AwardTypeCode != null)
            {
                AcademicAwardTypeModel awardType = (await _apiWFAcademicService.GetAcademicAwardType(model.AcademicAward.AwardTypeCode)).Response;
                templateFields.AwardTypeAr = awardType.Arabic_Name;
                templateFields.AwardTypeEn = awardType.Name;
            }
            else
            {
                templateFields.AwardTypeAr = string.Empty;
                templateFields.AwardTypeEn = string.Empty;
            }
            templateFields.AwardTitle = model.AcademicAward.AwardTitle;
            templateFields.AgencyTitle = model.AcademicAward.AgencyTitle;
            templateFields.EmployeeName = employee.English_Name;
            templateFields.EmployeeNameAr = employee.Arabic_Name;
            templateFields.DepartmentName = employee.DepartmentName;
            templateFields.DepartmentNameAr = employee.DepartmentNameAr;
            templateFields.SectionName = employee.SectionName;
            templateFields.SectionNameAr = employee.SectionNameAr;
            // A missing request date becomes DateTime's default value, formatted as 0001-01-01.
            templateFields.RequestDate = model.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd");
            templateFields.PositionName = employee.PositionName;
            templateFields.PositionNameAr = employee.PositionNameAr;
            templateFields.EmployeeCode = employee.EmployeeCode.ToString();

            // The signatory is the user performing the action, not the requester.
            templateFields.SignatoryName = currentEmployee.English_Name;
            templateFields.SignatoryNameAr = currentEmployee.Arabic_Name;
            templateFields.ReceiverUserNameAr = receiverUserNameAr;
            templateFields.ReceiverUserNameEn = receiverUserNameEn;

            // The stored body is a Razor template rendered against the AwardRequestFields object
            // built above.
            emailTemplate.Body = emailTemplate.Body.RazorParse(templateFields);

            if (emailTemplate.SubjectAppendCode != null)
            {
                String subjectAppend = String.Empty;

                // Only the requester's Arabic or English name can be appended; any other append
                // code leaves subjectAppend empty, which still adds a trailing space to the
                // subject.
                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode)
                {
                    case SubjectAppendItems.RequestorNameAr:
                        subjectAppend = employee.Arabic_Name;
                        break;
                    case SubjectAppendItems.RequestorName:
                        subjectAppend = employee.English_Name;
                        break;
                }

                emailTemplate.Subject = emailTemplate.Subject + " " + subjectAppend;
            }

            return emailTemplate;
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            Boolean success;
            String message;
            try
            {
                ApiMasterRequestsModel model = (await _apiWFAcademicService.GetAwardRequest(id)).Response;

                // Unlike Save, this check does not look at MainType; it only requires no approvals
                // and that the current user is the creator.
                if (model.HaveAnyApproval || model.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new
                    {
                        Success = false,
                        Message = Models.WorkFlow.Resources.WFCommonRes.MsgCantDeleteRequestHaveAction
                    });
                }

                // The message depends on the service's success flag; a failed removal returns
                // DeleteFailed instead of an error.
                if ((await _apiWFAcademicService.RemoveAwardRequest(id)).IsSucceded)
                {
                    success = true;
                    message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    success = false;
                    message = Models.Base.Resources.ValidationMessageRes.DeleteFailed;
                }
            }
            catch (Exception ex)
            {
                success = false;
                message = Models.Base.Resources.ValidationMessageRes.GeneralError;
                WriteLog(ex.ToString(), LogCategory.Error, "Delete Award Request Error");
            }

            return Json(new
            {
                Success = success,
                Message = message
            });
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Cancel(int id)
        {
            Boolean status = false;
            String message = string.Empty;
            DateTime currentDate = GetClientDateTime(DateTime.UtcNow);
            try
            {
                List<EmployeeModel> toMailingList = new List<EmployeeModel>();

                // The request is loaded without its signatures; it is used here only to build the
                // email text and to supply the track code.
                WebApiResponse<ApiMasterRequestsModel> response = await _apiWFAcademicService.GetAwardWithOutSigById(id);
                ApiMasterRequestsModel model = response.Response;

                ApiMasterRequestsModel requestModel = new ApiMasterRequestsModel();
                // The cancellation model carries the request id, the cancelling user and both
                // calendar dates.
                requestModel.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, currentDate, DateUtilities.ConvertDateToHijri(currentDate));

                WebApiResponse<List<EmployeeModel>> success = await _apiWFAcademicService.CancelRequest(requestModel);
                toMailingList = success.Response;

                // Here the email is sent whenever cancellation succeeds, without checking the
                // request type's SendEmailNotification setting as Save does.
                if (success.IsSucceded)
                {
                    EmailTemplateModel emailTemplate = await GetEmailTemplateForRequest(model, EmailTemplateCodes.AwardCancel, toMailingList);
                    SendMailWithEmbeddedImageWFAcademic(Models.Base.RequestType.AwardRequest, model.TrackCode, toMailingList, null, null, emailTemplate.Subject, emailTemplate.Body);
                    message = Models.WorkFlow.Resources.WFCommonRes.RequestCancelSaveSuccess;
                    status = true;
                }
            }
            catch (Exception ex)
            {
                status = false;
                message = Models.Base.Resources.ValidationMessageRes.GeneralError;
                WriteLog(ex.ToString(), LogCategory.Error, "Cancel Scientific Activity Request Error");
            }
            // This response uses the keys Status and lower-case message, not Success/Message, so
            // client code must read these names.
            return Json(new
            {
                Status = status,
                message = message
            });
        }

        /// <summary>
        /// Returns the approval signatures of a request, rendered by the shared
        /// _RequestSignaturesStatus partial.
        /// </summary>
        public async Task<ActionResult> RequestSignaturesStatus(int id)
        {
            List<ApiMasterRequestsSignatureModel> signatures = (await _apiWFAcademicService.GetMasterRequestsSignatures(id)).Response;
            return PartialView("_RequestSignaturesStatus", signatures);
        }

        public async Task<ActionResult> Details(int id)
        {
            ApiMasterRequestsModel resModel = (await _apiWFAcademicService.GetAwardRequestDetails(id)).Response;

            // For child requests, the parent's award data is moved onto the model and the parent
            // navigation is cleared, so the view reads the award directly and receives no parent
            // object.
            if (resModel != null && resModel.MainType > 0)
            {
                resModel.AcademicAward = resModel.ParentRequestNavigation.AcademicAward;
                resModel.ParentRequestNavigation = null;
            }

            return PartialView(resModel);
        }
        #endregion

    }
}
