/*
 * Lists, creates, edits, deletes and cancels workflow requests of one fixed request type, each
 * carrying a supervision section with student, institute and publication details. All reads and
 * writes go through the two API services, and the constant request type is stamped on every
 * search, save, attachment path and notification. Saving runs in a fixed order: the API add or
 * edit runs first, and its returned request code then names the attachment folder. Files are
 * written to that folder and unlisted ones removed, and finally an email built by
 * GetEmailTemplateForRequest goes to the addresses the API returned. Cancel reuses the same
 * template builder with a cancel template, and Details and the list both lift supervision data
 * from a parent request onto rows whose MainType is above 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using BLL.Base;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Common;
using Models.Personal;
using ERPWeb.Areas.WorkFlow.Controllers;
using DALTATO.Integration.Dto;
using Models.WorkFlow.Resources;
using Models.WorkFlow.ApiDto;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.AcademicDto;
using System.IO;
using Models.Logging;
using BLL.Logging;
using Models.WorkFlow.AcademicResources;
using DALTATOWeb.Helper;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    public class PGSupervisionRequestController : WorkFlowBaseController
    {
        #region -- Define Builder --
        private readonly IApiWFAcademicService _apiWFAcademicService;
        private readonly IApiWorkFlowService _apiWorkFlowService;

        /// <summary>
        /// The integer form is what the search filter, new records and the attachment folder name
        /// use; the folder formats it as three digits, so a value of 7 would appear as "007".
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.RequestPGSupervision;
        private const int RequestTypeInt = (int)RequestTypeEnum;

        public PGSupervisionRequestController(IApiWFAcademicService apiWFAcademicService, IApiWorkFlowService apiWorkFlowService)
        {
            _apiWFAcademicService = apiWFAcademicService;
            _apiWorkFlowService = apiWorkFlowService;
        }

        #endregion

        #region -- View Actions --

        [DALTATOAuthorizationActionFilterBefore, Audit]
        public ActionResult Index()
        {
            return View();
        }

        #endregion

        #region -- Ajax Actions --

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> PGSupervisionRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // Whatever the client sent for user and request type is replaced here, so the list is
            // always filtered by the signed-in user's code and this controller's type; a missing
            // main type becomes 0.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchMainType = searchModel.SrchMainType ?? 0;
            searchModel.SrchRequestType = RequestTypeInt;

            // The Kendo grid's page, size and sort are turned into the API's paging request, and
            // the API result is converted back the same way before returning.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var searchResponse = await _apiWFAcademicService.GetSearchPGSupervisionRequest(searchModel);

            var pagingResult = searchResponse.Response;

            if (pagingResult?.Items != null)
            {
                // For rows whose MainType is above 0, the supervision details are read from the
                // parent request and assigned onto the row itself before the page is returned.
                if (pagingResult.Items.Any(p => p.MainType > 0))
                {
                    pagingResult.Items.Where(p => p.MainType > 0).ToList().ForEach(delegate (ApiMasterRequestsModel p)

                    {
                        p.AcademicPgsupervision = p.ParentRequestNavigation.AcademicPgsupervision;

                    });
                }
            }


            return Json(ConvertPagingResultToDataSourceResult(pagingResult), JsonRequestBehavior.AllowGet);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            // One client-side timestamp feeds both the Gregorian date and its Hijri conversion, so
            // the two dates on the model always describe the same moment.
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);

            ApiMasterRequestsModel model;

            if (id != null)
            {
                // for Update
                model = (await _apiWFAcademicService.GetPGSupervision(id ?? default)).Response;
                // Editing loads the stored request and stamps the current user, time, Hijri date
                // and language on it before the form is shown.
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime), CurrentLanguage);
                if (model.AcademicPgsupervision.PgsupervisionPublications != null)
                {
                    // Each publication's MasterRequestCode is overwritten with its
                    // PublicationCode; Details does the same, so both views see publications keyed
                    // by that field.
                    model.AcademicPgsupervision.PgsupervisionPublications.ForEach(p => p.MasterRequestCode = p.PublicationCode);
                }

            }
            else
            {
                // for insert

                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime));

                model.AcademicPgsupervision = new AcademicPgSupervisionModel();
                model.RequestTypeCode = RequestTypeInt;
                // Without an employee code no track can be looked up, so the form is returned with
                // no track name or code.
                if (!CurrentUser.EmployeeCode.HasValue)
                    return PartialView(model);
                // The track depends on the employee and this request type; a null TrackId is
                // stored as 0.
                ApiTrackModel oTrack = (await _apiWorkFlowService.GetEmployeeTrack(CurrentUser.EmployeeCode.GetValueOrDefault(), RequestTypeInt)).Response;
                model.TrackName = oTrack.TrackName;
                model.TrackCode = oTrack.TrackId ?? 0;

            }

            // Set again after both branches so an edited record also carries this controller's
            // request type.
            model.RequestTypeCode = RequestTypeInt;

            return PartialView(model);


        }

        [HttpPost, DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { status = false, message = GetModelError() });
            }
            // For an edit the stored copy is reloaded, and the change is refused if that copy is
            // missing, already has an approval, has a nonzero MainType, or was created by another
            // user.
            if (model.MasterRequestCode != null)
            {
                var storedModel = (await _apiWFAcademicService.GetPGSupervision(model.MasterRequestCode ?? default)).Response;
                if (storedModel == null || storedModel.HaveAnyApproval || storedModel.MainType != 0 || storedModel.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new { status = false, message = WFCommonRes.MsgCantEditRequestHaveAction });
                }
            }
            var message = string.Empty;

            var toMailingList = new List<EmployeeModel>();

            // The posted request type is ignored and forced to this controller's type before add
            // or edit.
            model.RequestTypeCode = RequestTypeInt;

            WebApiResponse<MasterRequestPostResponseModel> response;

            // A present MasterRequestCode means edit; null means a new request is added.
            if (model.MasterRequestCode != null)
            {
                //    //Edit Request


                response = await _apiWFAcademicService.EditPGSupervision(model, model.MasterRequestCode);

            }
            else
            {
                response = await _apiWFAcademicService.AddPGSupervision(model);

            }
            // On API failure the API's message is returned and no files are written or deleted and
            // no mail is sent.
            if (!response.IsSucceded)
            {

                return Json(new { status = false, message = response.Message });

            }
            // On insert the new request code exists only in the response, and the attachment
            // folder below needs it.
            toMailingList = response.Response.lstMailAddresses;
            model.MasterRequestCode = response.Response.MasterRequestCode;
            //upload attachments 
            if (model.WfMasterRequestsFiles?.Any() == true)
            {
                string f;

                foreach (var oFile in model.WfMasterRequestsFiles)
                {
                    // Names that are empty, contain characters invalid in file names, or are "."
                    // or ".." are skipped and not saved.
                    if (!IsPlainFileName(oFile.FileName))
                        continue;
                    // GetWorkFlowPathAttachment returns the target path and, through f, a second
                    // value that SaveRequestFile takes along with the file name.
                    AttachmentHelper.SaveRequestFile(GetWorkFlowPathAttachment(oFile.FileName, model.MasterRequestCode ?? 0, RequestType.RequestPGSupervision, out f), f, oFile.FileName);
                }
            }
            // Delete deleted file on grid event
            var oFolder = new DirectoryInfo(Server.MapPath($"{CommonHelper.SelectedBranch.WorkFlowFolder}/{RequestTypeInt:000}/" + (model.MasterRequestCode ?? 0).ToString("0000000")));

            // The folder is the branch's workflow folder, then the type as three digits, then the
            // request code as seven digits (code 42 gives "0000042"). Every file there whose name
            // is not in the posted list is deleted, and if the list is null all files are deleted.
            if (oFolder.Exists)
            {
                foreach (var file in oFolder.GetFiles())
                {
                    if (!(model.WfMasterRequestsFiles?.Any(p => p.FileName == file.Name) ?? false))
                    {
                        file.Delete();
                    }
                }
            }


            // Whether any mail is sent is decided by the request type's SendEmailNotification
            // flag, not by this request.
            var requestTemplate = (await _apiWorkFlowService.GetRequestType(RequestTypeInt)).Response;
            if (requestTemplate.SendEmailNotification)
            {
                // The addressees returned by the add or edit call serve both as the greeting in
                // the template and as the recipient list.
                var emailTemplate = await GetEmailTemplateForRequest(model, EmailTemplateCodes.AcademicNewPgSupervisionNotification, toMailingList);

                SendMailWithEmbeddedImageWFAcademic((RequestType)RequestTypeInt, model.TrackCode, toMailingList, null, null, emailTemplate.Subject, emailTemplate.Body);
            }

            message = ValidationMessageRes.SaveSuccess;

            return Json(new { status = response.IsSucceded, message });
        }

        /// <summary>
        /// Accepts a name only if it is non-empty, has none of the platform's invalid file-name
        /// characters, and is not "." or "..".
        /// </summary>
        private static bool IsPlainFileName(string fileName)
        {
            return !string.IsNullOrEmpty(fileName)
                && fileName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0
                && fileName != "."
                && fileName != "..";
        }

        /// <summary>
        /// Loads the request owner's and the current user's employee records and fetches the
        /// template by code and the owner's level (0 when null). It fills a
        /// PgSupervisionRequestFields object from the request and both employees, renders the body
        /// with RazorParse, and may append a name to the subject.
        /// </summary>
        private async Task<EmailTemplateModel> GetEmailTemplateForRequest(ApiMasterRequestsModel model, EmailTemplateCodes emailTemplateCodes, List<EmployeeModel> lstMailAddresses)
        {
            var reponseEmployee = await _apiWorkFlowService.GetEmployeeInfo(model.EmployeeCode.GetValueOrDefault());
            var employee = reponseEmployee.Response;
            var reponseCurrentEmployeeEmployee = await _apiWorkFlowService.GetEmployeeInfo(CurrentUser.EmployeeCode.GetValueOrDefault());
            var currentEmployee = reponseCurrentEmployeeEmployee.Response;
            var emailTemplate = new BLL.Common.EmailTemplateRepository(ConnectionString, CurrentLanguage).GetEmailTemplate((int)emailTemplateCodes, employee.LevelCode ?? 0);

            string receiverUserNameAr = string.Empty, receiverUserNameEn = string.Empty;
            // More than one recipient gives a collective greeting in Arabic and "All" in English;
            // exactly one gives that employee's two names; an empty list leaves both empty.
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

            var templateFields = new PgSupervisionRequestFields();
            // The institute is fetched only when a code is set; otherwise both institute names are
            // empty strings.
            if (model.AcademicPgsupervision.InstituteCode.HasValue)
            {
                var response = await _apiWFAcademicService.GetAcademicInstitute(model.AcademicPgsupervision.InstituteCode);
                var institute = response.Response;

                templateFields.InstituteEn = institute.Name;
                templateFields.InstituteAr = institute.Arabic_Name;
            }
            else
            {
                templateFields.InstituteEn = string.Empty;
                templateFields.InstituteAr = string.Empty;
            }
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
            // A missing request date falls back to DateTime's default, which formats as
            // "0001-01-01".
            templateFields.RequestDate = model.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd");
            templateFields.PositionName = employee.PositionName;
            templateFields.PositionNameAr = employee.PositionNameAr;
            templateFields.EmployeeCode = employee.EmployeeCode.ToString();
            // The signatory is the user performing the action, while the other employee fields
            // describe the request owner.
            templateFields.SignatoryName = currentEmployee.English_Name;
            templateFields.SignatoryNameAr = currentEmployee.Arabic_Name;
            templateFields.ReceiverUserNameAr = receiverUserNameAr;
            templateFields.ReceiverUserNameEn = receiverUserNameEn;
            emailTemplate.Body = emailTemplate.Body.RazorParse(templateFields);
            // The append code picks the owner's Arabic or English name; any other value still
            // appends a space followed by an empty string.
            if (emailTemplate.SubjectAppendCode.HasValue)
            {
                var codeString = string.Empty;

                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode.Value)
                {
                    case SubjectAppendItems.ArabicName:
                        codeString = employee.Arabic_Name;
                        break;
                    case SubjectAppendItems.EnglishName:
                        codeString = employee.English_Name;
                        break;

                }
                emailTemplate.Subject = emailTemplate.Subject + " " + codeString;
            }
            return emailTemplate;
        }

        /// <summary>
        /// Refused when the request already has an approval or was created by another user; any
        /// exception, including a missing request, is logged and answered with a general error.
        /// </summary>
        [HttpPost, DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            bool status;
            string message;
            try
            {
                var model = (await _apiWFAcademicService.GetPGSupervision(id)).Response;

                if (model.HaveAnyApproval ||
                    model.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new { status = false, message = WFCommonRes.MsgCantDeleteRequestHaveAction });
                }

                var response = await _apiWFAcademicService.RemovePGSupervisionRequest(id);
                if (response.IsSucceded)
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
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete PGSupervision Request Error");
            }


            return Json(new { status, message });
        }

        /// <summary>
        /// Builds a cancel model from the id, user and both dates, and sends it to the API. Only on
        /// success does it mail the addressees that call returned, using the cancel template. If
        /// the API reports failure, the response has a false status and an empty message.
        /// </summary>
        [HttpPost, DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Cancel(int id)
        {
            bool status = false;
            string message = string.Empty;
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            try
            {
                var toMailingList = new List<EmployeeModel>();

                // This copy, loaded without signatures, supplies the template fields and the
                // TrackCode used for mailing.
                var model = (await _apiWFAcademicService.GetPGSupervisionWithOutSigById(id)).Response;
                var requestModel = new ApiMasterRequestsModel();
                requestModel.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, clientDateTime,
                    DateUtilities.ConvertDateToHijri(clientDateTime));
                var response = await _apiWFAcademicService.CancelRequest(requestModel);


                // The recipient list is read before the success check; it is used only inside the
                // success branch.
                toMailingList = response.Response;
                if (response.IsSucceded)
                {
                    var emailTemplate = await GetEmailTemplateForRequest(model, EmailTemplateCodes.AcademicPgSupervisionCancel,
                        toMailingList);

                    SendMailWithEmbeddedImageWFAcademic((RequestType)RequestTypeInt, model.TrackCode, toMailingList, null, null, emailTemplate.Subject, emailTemplate.Body);

                    message = WFCommonRes.RequestCancelSaveSuccess;
                    status = true;
                }

            }
            catch (Exception ex)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Cancel PGSupervision Request Error");
            }
            return Json(new { status, message });
        }

        /// <summary>
        /// Returns the signature list for the request as the shared _RequestSignaturesStatus
        /// partial.
        /// </summary>
        public async Task<ActionResult> RequestSignaturesStatus(int id)
        {

            

            var items = (await _apiWFAcademicService.GetMasterRequestsSignatures(id)).Response;
            return PartialView("_RequestSignaturesStatus", items);
        }

        /// <summary>
        /// For rows whose MainType is above 0, the supervision section comes from the parent
        /// request, and the parent navigation is then cleared before the view gets the model.
        /// </summary>
        public async Task<ActionResult> Details(int id)
        {
            var result = (await _apiWFAcademicService.GetPGSupervisionRequestDetails(id)).Response;
            if (result != null && result.MainType > 0)
            {
                result.AcademicPgsupervision = result.ParentRequestNavigation.AcademicPgsupervision;
                result.ParentRequestNavigation = null;
            }
            if (result?.AcademicPgsupervision?.PgsupervisionPublications != null)
            {
                result.AcademicPgsupervision.PgsupervisionPublications.ForEach(p => p.MasterRequestCode = p.PublicationCode);
            }
            return PartialView(result);
        }

        /// <summary>
        /// Returns as JSON the publication requests for the given employee code, queried together
        /// with the current user's code.
        /// </summary>
        public async Task<ActionResult> GetPublicationRequestByEmployee(int empCode)
        {
            var response = await _apiWFAcademicService.GetPublicationRequestByEmployee(CurrentUser.UserCode, empCode);

            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
