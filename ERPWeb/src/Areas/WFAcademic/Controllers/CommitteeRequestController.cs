/*
 * Serves the committee-request workflow screens: a Kendo grid read, create and edit forms, delete,
 * cancel, signature status and details views. All storage goes through the academic and workflow
 * API services injected through the constructor. Saving posts the request to the API, then writes
 * each attachment into a folder keyed by request type and request code and deletes any file there
 * that the post no longer lists. When the request type enables notifications, it fills an email
 * template and sends it to the addresses the API returned. Cancel uses the same mail path with a
 * cancel template. Requests whose MainType is above zero are shown with their parent request's
 * committee data.
 */
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Areas.WorkFlow.Controllers;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.AcademicDto;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using static BLL.Base.LogInterface;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    /// <summary>
    /// Searches, saves and attachment folders are all pinned to the committee request type through
    /// the two constants below.
    /// </summary>
    public class CommitteeRequestController : WorkFlowBaseController
    {
        const RequestType RequestTypeEnum = RequestType.CommitteeRequest;
        /// <summary>
        /// The integer form goes into search models, request models, the request-type lookup and
        /// the attachment folder path, where it is zero-padded to three digits.
        /// </summary>
        const int RequestTypeInt = (int)RequestTypeEnum;
        private readonly IApiWFAcademicService _apiWFAcademicService;
        private readonly IApiWorkFlowService _apiWorkFlowService;
        public CommitteeRequestController(IApiWFAcademicService apiWFAcademicService, IApiWorkFlowService apiWorkFlowService)
        {
            _apiWFAcademicService = apiWFAcademicService;
            _apiWorkFlowService = apiWorkFlowService;
        }
        #region RKA

        [DALTATOAuthorizationActionFilterBefore]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> CommitteeRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // The search is always scoped to the logged-in user and this request type, overriding
            // whatever the client sent for these fields; a null SrchMainType becomes its default
            // value.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchMainType = searchModel.SrchMainType.GetValueOrDefault();
            searchModel.SrchRequestType = RequestTypeInt;
            // Kendo's page, sort and filter state is translated into the API's paging request, and
            // the paged result is translated back into a Kendo result before being returned.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = await _apiWFAcademicService.GetSearchCommitteeRequest(searchModel);
            var dataResult = response.Response;
            // Rows with MainType above zero are shown with the committee of their parent request,
            // reached through ParentRequestNavigation, replacing whatever committee the row held;
            // ToList is needed because ForEach is a List method.
            if (dataResult != null && dataResult.Items != null && dataResult.Items.Any(p => p.MainType > 0))
            {
                dataResult.Items.Where(p => p.MainType > 0).ToList()
                    .ForEach(p =>
                             {
                                 p.AcademicCommittee = p.ParentRequestNavigation.AcademicCommittee;
                             });
            }
            return Json(ConvertPagingResultToDataSourceResult(dataResult), JsonRequestBehavior.AllowGet);
        }
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            // The client-local time stamps the model in both Gregorian and Hijri form, for edits
            // and new requests alike.
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            ApiMasterRequestsModel model;
            if (id != null)
            {
                // Editing: the stored request is loaded and re-stamped as being edited by the
                // current user at the client time.
                model = (await _apiWFAcademicService.GetCommitteeRequest(id.GetValueOrDefault())).Response;

                model.SetFactoryBeforeEdit(CurrentUser.UserCode,
                    clientDateTime,
                    DateUtilities.ConvertDateToHijri(clientDateTime),
                    CurrentLanguage);
            }
            else
            {
                // New request: seeded with the current user and employee, then given the workflow
                // track that the API finds for that employee and this request type.
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime));
                model.RequestTypeCode = RequestTypeInt;
                if (CurrentUser.EmployeeCode.HasValue)
                {
                    // Only users linked to an employee get a track; without one, the form is
                    // returned with no track name or code set.
                    ApiTrackModel availableTrack = (await _apiWorkFlowService.GetEmployeeTrack(CurrentUser.EmployeeCode.GetValueOrDefault(), (int)RequestTypeEnum, false)).Response;
                    model.TrackName = availableTrack.TrackName;
                    model.TrackCode = availableTrack.TrackId.GetValueOrDefault();
                }
                else
                    return PartialView(model);
            }
            model.RequestTypeCode = RequestTypeInt;
            return PartialView(model);

        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            // An invalid model is rejected only when GetModelError returns text; an invalid state
            // with an empty error message falls through to the save.
            if (!ModelState.IsValid)
                if (!string.IsNullOrEmpty(GetModelError()))
                    return Json(new { status = false, message = GetModelError() });

            if (model.MasterRequestCode != null)
            {
                var storedModel = (await _apiWFAcademicService.GetCommitteeRequest(model.MasterRequestCode.GetValueOrDefault())).Response;
                // Edits are refused when the stored request cannot be found, has any approval, has
                // a nonzero MainType, or was created by another user, so only the creator's
                // unapproved requests with MainType 0 can change.
                if (storedModel == null || storedModel.HaveAnyApproval || storedModel.MainType != 0 || storedModel.CreatedBy != CurrentUser.UserCode)
                    return Json(new { status = false, message = WFCommonRes.MsgCantEditRequestHaveAction });
            }

            // Each attachment entry must be non-null and carry a bare file name, because these
            // names build the saved file paths and decide which files in the request folder are
            // kept.
            if (model.WfMasterRequestsFiles != null && model.WfMasterRequestsFiles.Any(f => f == null || !IsPlainFileName(f.FileName)))
                return Json(new { status = false, message = ValidationMessageRes.GeneralError });

            string message = string.Empty;
            List<EmployeeModel> toMailingList = new List<EmployeeModel>();
            model.RequestTypeCode = RequestTypeInt;
            // The nested committee-type object is dropped before the model is sent; the type is
            // still identified by CommitteeTypeCode.
            model.AcademicCommittee.CommitteeTypeCodeNavigation = null;

            WebApiResponse<MasterRequestPostResponseModel> response;

            // A present MasterRequestCode means an edit of the request already checked above;
            // otherwise the request is added.
            if (model.MasterRequestCode != null)
            {
                response = await _apiWFAcademicService.EditCommitteeRequest(model, model.MasterRequestCode);

            }
            else
            {
                response = await _apiWFAcademicService.AddCommitteeRequest(model);
            }

            if (!response.IsSucceded)
            {
                return Json(new { status = false, message = response.Message });
            }
            // The API reply supplies the mail recipients and the request code; for a new request,
            // that code is what names its attachment folder.
            toMailingList = response.Response.lstMailAddresses;
            model.MasterRequestCode = response.Response.MasterRequestCode;
            if (model.WfMasterRequestsFiles?.Any() == true)
            {
                foreach (var item in model.WfMasterRequestsFiles)
                {
                    // Each attachment is written to a location built from its name, the request
                    // code and the type; the out parameter yields a second location string that is
                    // passed along with it.
                    AttachmentHelper.SaveRequestFile(GetWorkFlowPathAttachment(item.FileName, model.MasterRequestCode.GetValueOrDefault(), (RequestType)RequestTypeInt, out string fileLocDB), fileLocDB, item.FileName, false, false);

                }
            }
            //Check Imported file Not In dded files list to delete them
            var requestFolder = new DirectoryInfo(Server.MapPath(ERPWeb.Helper.CommonHelper.SelectedBranch.WorkFlowFolder + string.Format("/{0:000}/", RequestTypeInt) + model.MasterRequestCode.GetValueOrDefault().ToString("0000000")));
            // The folder is the branch's workflow folder, then the type padded to three digits,
            // then the request code padded to seven: a type of 7 and a code of 42 would give
            // /007/0000042.
            if (requestFolder.Exists)
            {
                // Any file in the folder whose name is not in the posted list is deleted, so
                // removing an attachment in the form removes the stored file; with a null or empty
                // list, every file in the folder is deleted.
                foreach (var pathFile in requestFolder.GetFiles())
                {
                    //Get All File not Added In NOw Model
                    if (!(model.WfMasterRequestsFiles?.Any(p => p.FileName == pathFile.Name) ?? false))
                        pathFile.Delete();
                }
            }

            // Mail is sent only when the request type is configured for email notification, using
            // the send template and the recipients returned by the save.
            var requestTypeModel = (await _apiWorkFlowService.GetRequestType(RequestTypeInt)).Response;
            if (requestTypeModel.SendEmailNotification)
            {
                var templateEmailModel = await GetEmailTemplateForRequest(model, EmailTemplateCodes.CommitteeRequestSend, toMailingList);
                SendMailWithEmbeddedImageWFAcademic(RequestType.CommitteeRequest, model.TrackCode, toMailingList, null, null, templateEmailModel.Subject, templateEmailModel.Body);
            }

            // Every failure path returned earlier, so status is always true here.
            var status = response.IsSucceded;
            message = ValidationMessageRes.SaveSuccess;

            return Json(new { status, message });
        }

        /// <summary>
        /// Rejects null or blank names, names containing any character invalid in a file name (on
        /// Windows this includes both path separators), and the two directory aliases.
        /// </summary>
        private static bool IsPlainFileName(string fileName)
        {
            return !string.IsNullOrWhiteSpace(fileName)
                && fileName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0
                && fileName != "."
                && fileName != "..";
        }
        /// <summary>
        /// Builds the notification email. It loads the request's employee and the logged-in user's
        /// employee, picks the template by code and by the request employee's level, fills the body
        /// through RazorParse, and may append a name to the subject.
        /// </summary>
        async Task<EmailTemplateModel> GetEmailTemplateForRequest(ApiMasterRequestsModel model, EmailTemplateCodes emailTemplateCodes, List<EmployeeModel> lstMailAddresses)
        {

            var resultEmployee = await _apiWorkFlowService.GetEmployeeInfo(model.EmployeeCode.GetValueOrDefault());

            var employee = resultEmployee.Response;

            var resultCurrentEmployee = await _apiWorkFlowService.GetEmployeeInfo(CurrentUser.EmployeeCode.GetValueOrDefault());

            var currentEmployee = resultCurrentEmployee.Response;


            var emailTemplate = new BLL.Common.EmailTemplateRepository(ConnectionString, CurrentLanguage).GetEmailTemplate((int)emailTemplateCodes, employee.LevelCode.GetValueOrDefault(), null);

            string receiverUserNameAr;
            string receiverUserNameEn;
            // A single recipient is addressed by name; zero or several recipients get a fixed
            // Arabic wording and "All" in English.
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

            CommitteeRequestFields templateFields = new CommitteeRequestFields();
            // Without a committee type code, both type-name fields are empty strings rather than
            // null.
            if (model.AcademicCommittee.CommitteeTypeCode.HasValue)
            {
                var entityType = (await _apiWFAcademicService.GetAcademicCommitteeType(model.AcademicCommittee.CommitteeTypeCode)).Response;
                templateFields.CommitteeTypeAr = entityType.Arabic_Name;
                templateFields.CommitteeTypeEn = entityType.Name;
            }
            else
            {
                templateFields.CommitteeTypeAr = "";
                templateFields.CommitteeTypeEn = "";
            }
            // A missing budget or hours value is rendered as 0.
            templateFields.BudgetAmount = model.AcademicCommittee.BudgetAmount.GetValueOrDefault().ToString();
            templateFields.TotalWorkHoursDuration = model.AcademicCommittee.TotalWorkHoursDuration.GetValueOrDefault().ToString();

            templateFields.CouncilTitle = model.AcademicCommittee.CouncilTitle;
            templateFields.Title = model.AcademicCommittee.Title;
            templateFields.EmployeeName = employee.English_Name;
            templateFields.EmployeeNameAr = employee.Arabic_Name;
            templateFields.DepartmentName = employee.DepartmentName;
            templateFields.DepartmentNameAr = employee.DepartmentNameAr;
            templateFields.SectionName = employee.SectionName;
            templateFields.SectionNameAr = employee.SectionNameAr;
            // A missing request date renders as 0001-01-01.
            templateFields.RequestDate = model.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd");
            templateFields.PositionName = employee.PositionName;
            templateFields.PositionNameAr = employee.PositionNameAr;
            templateFields.EmployeeCode = employee.EmployeeCode.ToString();
            // The signatory is the logged-in user's employee, not the employee who owns the
            // request.
            templateFields.SignatoryName = currentEmployee.English_Name;
            templateFields.SignatoryNameAr = currentEmployee.Arabic_Name;
            templateFields.ReceiverUserNameAr = receiverUserNameAr;
            templateFields.ReceiverUserNameEn = receiverUserNameEn;

            emailTemplate.Body = emailTemplate.Body.RazorParse(templateFields);

            // When a suffix is configured, it is the request employee's name in the chosen
            // language; any other code appends only a trailing space.
            if (emailTemplate.SubjectAppendCode != null)
            {
                var emailSubjcetAppend = string.Empty;
                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode)
                {
                    case SubjectAppendItems.ToUserArabicName:
                        emailSubjcetAppend = employee.Arabic_Name;
                        break;

                    case SubjectAppendItems.ToUserEnglishName:
                        emailSubjcetAppend = employee.English_Name;
                        break;

                    default:
                        break;
                }
                emailTemplate.Subject = emailTemplate.Subject + " " + emailSubjcetAppend;

            }

            return emailTemplate;
        }

        /// <summary>
        /// Only the creator may delete, and only while no approval exists; MainType is not checked
        /// here. Any exception, including a request that cannot be found, is logged and reported as
        /// a general error.
        /// </summary>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            bool status;
            string message;
            try
            {
                var model = (await _apiWFAcademicService.GetCommitteeRequest(id)).Response;

                if (model.HaveAnyApproval || model.CreatedBy != CurrentUser.UserCode)
                    return Json(new { status = false, message = WFCommonRes.MsgCantDeleteRequestHaveAction });
                var result = await _apiWFAcademicService.RemoveCommitteeRequest(id);
                if (result.IsSucceded)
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
                WriteLog(ex.ToString(), LogCategory.Error, "Delete Committee Request Error", false);
            }
            return Json(new { status, message });
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Cancel(int id)
        {
            // Cancel needs an additional permission check beyond the action filter; failing it
            // returns the unauthorized view rather than JSON.
            if (!CheckAuthorization(3873))
                return View(UnAuthorized);

            bool status = false;
            string message = string.Empty;
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            try
            {
                List<EmployeeModel> toMailingList = new List<EmployeeModel>();
                // The request is read before cancelling so that its fields can fill the cancel
                // email.
                var responseModel = await _apiWFAcademicService.GetCommitteeWithOutSigById(id);
                var model = responseModel.Response;

                var cancelModel = new ApiMasterRequestsModel();
                cancelModel.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime));

                // The cancel call returns the employees to notify. Mail goes out only on success,
                // and the request type's notification setting is not consulted; a failed cancel
                // returns status false with an empty message.
                var result = await _apiWFAcademicService.CancelRequest(cancelModel);

                toMailingList = result.Response;
                if (result.IsSucceded)
                {
                    var templateEmailModel = await GetEmailTemplateForRequest(model, EmailTemplateCodes.CancelCommitteeRequestSend, toMailingList);

                    SendMailWithEmbeddedImageWFAcademic(RequestType.CommitteeRequest, model.TrackCode, toMailingList, null, null, templateEmailModel.Subject, templateEmailModel.Body);

                    message = WFCommonRes.RequestCancelSaveSuccess;
                    status = true;
                }


            }
            catch (Exception ex)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                WriteLog(ex.ToString(), LogCategory.Error, "Cancel Committee Request Error", false);
            }
            return Json(new { status, message });
        }
        public async Task<ActionResult> RequestSignaturesStatus(int id)
        {
            // Loads the request's signature records and renders them in the shared status partial.
            List<ApiMasterRequestsSignatureModel> signatures = (await _apiWFAcademicService.GetMasterRequestsSignatures(id)).Response;
            return PartialView("_RequestSignaturesStatus", signatures);
        }
        public async Task<ActionResult> Details(int id)
        {
            ApiMasterRequestsModel result = (await _apiWFAcademicService.GetCommitteeRequestDetails(id)).Response;
            // For a request with MainType above zero, the parent's committee is copied in and the
            // parent link is cleared before rendering.
            if (result != null && result.MainType > 0)
            {
                result.AcademicCommittee = result.ParentRequestNavigation.AcademicCommittee;
                result.ParentRequestNavigation = null;
            }
            return PartialView(result);
        }

        #endregion
    }
}
