/*
 * Serves the web pages and JSON endpoints for one workflow request type, co-/extra-curricular
 * activity requests. It lists the signed-in user's requests in a Kendo grid and shows add/edit,
 * details and signature partial views. It saves, deletes and cancels requests through the academic
 * API service, stores outcome evidence files on disk, and emails the recipients the service
 * returns. On save the request is posted first, because its returned MasterRequestCode names the
 * attachment folder; file handling and mail follow. Requests with MainType above zero take their
 * activity data from ParentRequestNavigation before display.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Areas.WorkFlow.Controllers;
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
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using static BLL.Base.LogInterface;

namespace ERPWeb.Areas.WFAcademic.Controllers
{

    /// <summary>
    /// Apply Co-Extra Curricular Activities Request Controller
    /// </summary>
    public class CoExtraCurricularActivityRequestController : WorkFlowBaseController
    {
        #region Field Definitions
        /// <summary>
        /// Academic API client used for every activity-specific read, search, add, edit, remove and
        /// cancel call.
        /// </summary>
        private readonly IApiWFAcademicService _apiWFAcademicService;
        /// <summary>
        /// General workflow API client used for employee tracks, request-type settings and employee
        /// details.
        /// </summary>
        private readonly IApiWorkFlowService _apiWorkFlowService;
        /// <summary>
        /// The same request type held as an enum, used for attachment folders and mail sending.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.apply_co_extra_curricular_activity;
        /// <summary>
        /// The same request type held as an int, used in API searches, track lookups and the
        /// three-digit folder name in ShowRequstFile (a value of 7 would give folder "007").
        /// </summary>
        private const int RequestTypeInt = (int)RequestType.apply_co_extra_curricular_activity;
        #endregion

        #region Constructor Definitions

        /// <summary>
        /// Co-Extra Curricular Activity Request controller constructor
        /// </summary>
        /// <param name="apiWFAcademicService"></param>
        /// <param name="apiWorkFlowService"></param>
        public CoExtraCurricularActivityRequestController(IApiWFAcademicService apiWFAcademicService, IApiWorkFlowService apiWorkFlowService)
        {
            _apiWFAcademicService = apiWFAcademicService;
            _apiWorkFlowService = apiWorkFlowService;
        }

        #endregion

        #region General Methods

        /// <summary>
        /// List Co-Extra Curricular Activity Request page
        /// </summary>
        /// <returns></returns>
        [DALTATOAuthorizationActionFilterBefore]
        [Audit]
        public async Task<ActionResult> Index()
        {
            // Returns only the page shell; the grid fetches its rows from
            // CoExtraCurricularActivityRequest_Read.
            return View();
        }

        /// <summary>
        /// Request Co-Extra Curricular Activity infromation returned as JSON object
        /// </summary>
        /// <param name="request"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> CoExtraCurricularActivityRequest_Read([DataSourceRequest] DataSourceRequest request, Models.WorkFlow.RequestSearch searchModel)
        {
            // Sets the user code and request type on the server side, overwriting any values bound
            // from the query, so the search is always scoped to the signed-in user and this
            // request type.
            searchModel.SrchUserId = CurrentUser.UserCode;
            // A missing main type is sent as 0 rather than null.
            searchModel.SrchMainType = searchModel.SrchMainType == null ? default(byte) : (byte)searchModel.SrchMainType;
            searchModel.SrchRequestType = RequestTypeInt;
            // Turns Kendo's page, sort and filter settings into the paging request the API
            // expects.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            PagingResult<ApiMasterRequestsModel> result = (await _apiWFAcademicService.GetSearchCoExtraCurricularActivityRequest(searchModel)).Response;
            if (result != null && result.Items != null)
            {
                // Rows with MainType above zero carry no activity of their own, so the parent's
                // activity is copied in for the grid columns to bind; ParentRequestNavigation must
                // be loaded for such rows.
                if (result.Items.Any(p => p.MainType > 0))
                {
                    result.Items.Where(p => p.MainType > 0).ToList().ForEach(p =>
                    {
                        p.AcademicCoExtraCurricularActivity = p.ParentRequestNavigation.AcademicCoExtraCurricularActivity;
                    });
                }
            }
            // AllowGet is needed because the grid may read with a GET request, which MVC refuses
            // for JSON by default.
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Add and Edit Co-Extra Curricular Activity Request
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            // Client-local time is used for both the Gregorian and the Hijri stamps set below.
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            #region outComeTypes details
            // Outcome types fill the form's outcome section through ViewBag.
            var lstOutcomeTypes = (await _apiWFAcademicService.GetAcademicOutcomeType());
            ViewBag.OutComeTypes = lstOutcomeTypes.Response;
            #endregion //outComeTypes details


            ApiMasterRequestsModel model;
            // A given id means edit: the stored request is loaded and stamped for editing;
            // otherwise a new request is built.
            if (id != null)
            {
                model = (await _apiWFAcademicService.GetCoExtraCurricularActivityRequest(id)).Response;
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime), CurrentLanguage);
                // Edit shows the activity's stored year; a new request shows the current year.
                ViewBag.Year = model.AcademicCoExtraCurricularActivity.Year;
            }
            else
            {
                // New requests are created for the signed-in user and employee with the current
                // client time in both calendars.
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode,
                    clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime));
                model.AcademicCoExtraCurricularActivity = new AcademicCoExtraCurricularActivityModel();
                // An empty list keeps the view and the save loop from meeting a null outcome list.
                model.AcademicCoExtraCurricularActivity.CoExtraCurricularActivitiesOutComeTypes = new List<AcademicCoExtraCurricularActivitiesOutComeTypeModel>();
                // New activities start with location code 1.
                model.AcademicCoExtraCurricularActivity.CoExtraCurricularLocationCode = 1;
                model.RequestTypeCode = RequestTypeInt;

                // A track can only be looked up for a user who is an employee; other users get the
                // form without track or ViewBag.Year.
                if (CurrentUser.EmployeeCode.HasValue)
                {
                    var trackModel = (await _apiWorkFlowService.GetEmployeeTrack(CurrentUser.EmployeeCode.Value, RequestTypeInt, false)).Response;
                    model.TrackName = trackModel.TrackName;
                    // A missing TrackId becomes track code 0.
                    model.TrackCode = trackModel.TrackId.GetValueOrDefault();

                    ViewBag.Year = DateTime.Now.Year;
                }
                else
                {
                    return PartialView(model);
                }
            }
            // Sets the request type on the edit path too, so both paths post it back.
            model.RequestTypeCode = RequestTypeInt;
            return PartialView(model);
        }

        /// <summary>
        /// Save Co-Extra Curricular Activity Request Information from add or Edit pages
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            // Invalid binding returns the model errors as JSON without calling the service.
            if (!ModelState.IsValid) { return Json(new { success = false, message = GetModelError() }); }

            // An edit is refused when the request is not found, has any approval, is a derived
            // request (MainType not 0), or was created by someone else.
            if (model.MasterRequestCode.HasValue)
            {
                var storedModel = (await _apiWFAcademicService.GetCoExtraCurricularActivityRequest(model.MasterRequestCode)).Response;
                if (storedModel == null || storedModel.HaveAnyApproval || storedModel.MainType != 0 || storedModel.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new { success = false, message = WFCommonRes.MsgCantEditRequestHaveAction });
                }
            }
            string msg = string.Empty;
            List<EmployeeModel> toMailingList = new List<EmployeeModel>();

            // Captured before the call, because MasterRequestCode is overwritten with the
            // service's value afterwards.
            bool isAdd = !model.MasterRequestCode.HasValue;
            model.RequestTypeCode = RequestTypeInt;
            WebApiResponse<MasterRequestPostResponseModel> response;
            if (model.MasterRequestCode.HasValue)
            {
                response = await _apiWFAcademicService.EditCoExtraCurricularActivityRequest(model, model.MasterRequestCode);
            }
            else
            {
                response = await _apiWFAcademicService.AddCoExtraCurricularActivityRequest(model);
            }
            // On failure the service message is returned and no files are written and no mail is
            // sent.
            if (!response.IsSucceded)
            {
                return Json(new { success = false, message = response.Message });
            }

            toMailingList = response.Response.lstMailAddresses;
            // The saved code, new or existing, names the attachment folder used below.
            model.MasterRequestCode = response.Response.MasterRequestCode;

            #region Attachment

            // For each outcome row, an edit first deletes the previously stored file, then any new
            // evidence file is saved; the outcome list must not be null here.
            foreach(AcademicCoExtraCurricularActivitiesOutComeTypeModel item in model.AcademicCoExtraCurricularActivity.CoExtraCurricularActivitiesOutComeTypes)
            {
                // Path.GetFileName strips any directory part, so only a bare name is joined to the
                // folder; null or empty names pass through unchanged.
                string lastFileName = string.IsNullOrEmpty(item.LastFileName) ? item.LastFileName : Path.GetFileName(item.LastFileName);
                if (!isAdd && !string.IsNullOrEmpty(lastFileName))
                {
                    // The full path is the request's attachment folder, a backslash, then the
                    // name; "report.pdf" in folder F gives F\report.pdf.
                    string attPath = GetWorkFlowPathAttachment(
                    lastFileName,
                    model.MasterRequestCode.Value,
                    RequestTypeEnum,
                    out string fileFullPath) + @"\" + lastFileName;
                    if (System.IO.File.Exists(attPath))
                    {
                        System.IO.File.Delete(attPath);
                    }
                }

                // Rows without an evidence file name are skipped; the others are saved into the
                // folder for this request code.
                if (!string.IsNullOrEmpty(item.OutComeEvidence))
                {
                    string path = AttachmentHelper.SaveRequestFile(GetWorkFlowPathAttachment(
                        item.OutComeEvidence,
                        model.MasterRequestCode.Value,
                        RequestTypeEnum,
                        out string pathOut), pathOut, item.OutComeEvidence, false);
                }
            }

            #endregion

            #region Sent Mail
            // Mail is sent only when the request type's settings turn on email notification.
            var webResponseRequestType = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            var requestType = webResponseRequestType.Response;
            if (requestType.SendEmailNotification)
            {
                var emailModel = await GetEmailTemplateForRequest(model, EmailTemplateCodes.TrainingPostApproval, toMailingList);
                // Recipients are the addresses returned by the add or edit call.
                SendMailWithEmbeddedImageWFAcademic(RequestTypeEnum, model.TrackCode, toMailingList, null, null, emailModel.Subject, emailModel.Body);
            }
            #endregion //Sent Mail

            msg = ValidationMessageRes.SaveSuccess;
            // The response has already succeeded at this point, so success is true here.
            return Json(new { success = response.IsSucceded, message = msg });
        }

        /// <summary>
        /// Builds the rendered email for a request. It loads the activity's semester and logistic
        /// records, the request owner's details and the signed-in user as signatory. It picks the
        /// template by code and the owner's level, fills the fields into the body with RazorParse,
        /// and may append a name to the subject.
        /// </summary>
        private async Task<EmailTemplateModel> GetEmailTemplateForRequest(ApiMasterRequestsModel model, EmailTemplateCodes emailTemplateCodes, List<EmployeeModel> lstMailAddresses = null)
        {
            #region Service
            var semesterLis = (await _apiWFAcademicService.GetAcademicSemester(model.AcademicCoExtraCurricularActivity.SemesterCode)).Response;
            // A request without an employee code looks up employee 0.
            EmployeeModel employee = (await _apiWorkFlowService.GetEmployeeInfo(model.EmployeeCode.GetValueOrDefault())).Response;

            EmployeeModel currentEmployee = (await _apiWorkFlowService.GetEmployeeInfo(CurrentUser.EmployeeCode.GetValueOrDefault())).Response;
            #endregion

            EmailTemplateRepository emailTemplateRepo = new EmailTemplateRepository(ConnectionString, CurrentLanguage);

            // The template is chosen by the template code and the owner's level, defaulting to 0
            // when the level is missing.
            EmailTemplateModel emailTemplate = emailTemplateRepo.GetEmailTemplate((int)emailTemplateCodes, employee.LevelCode.GetValueOrDefault(), null);
            string receiverUserNameAr;
            string receiverUserNameEn;
            // Only when there is exactly one recipient is the greeting personalised; null, empty
            // or several recipients get a fixed group label in each language.
            if (lstMailAddresses == null || lstMailAddresses.Count != 1)
            {
                receiverUserNameAr = "جميعاً";
                receiverUserNameEn = "All";
            }
            else
            {
                receiverUserNameAr = lstMailAddresses[0].Arabic_Name;
                receiverUserNameEn = lstMailAddresses[0].English_Name;
            }

            var logisticCode = (await _apiWFAcademicService.GetAcademicLogistic(model.AcademicCoExtraCurricularActivity.LogisticCode)).Response;

            var semesterCode = (await _apiWFAcademicService.GetAcademicSemester(model.AcademicCoExtraCurricularActivity.SemesterCode)).Response;

            // These values feed the Razor placeholders in the template body, in both languages;
            // the request date is formatted as yyyy-MM-dd.
            CoExtraCurricularActivityRequestFields fields = new CoExtraCurricularActivityRequestFields()
            {
                LogisticAr = logisticCode.Arabic_Name,
                LogisticEn = logisticCode.Name,
                SemesterAr = semesterCode.Arabic_Name,
                SemesterEn = semesterCode.Name,
                DirectBudget = model.AcademicCoExtraCurricularActivity.DirectBudget,
                StudentsCount = model.AcademicCoExtraCurricularActivity.StudentsCount,
                TotalContactHours = model.AcademicCoExtraCurricularActivity.TotalContactHours,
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
            

            emailTemplate.Body = emailTemplate.Body.RazorParse(fields);
            // Only the two employee-name codes add text to the subject; any other code appends a
            // lone space. For example, subject "Request" with EmployeeName_En and owner "Sam"
            // becomes "Request Sam".
            if (emailTemplate.SubjectAppendCode != null)
            {
                string subjectAppendString = string.Empty;
                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode)
                {
                    case SubjectAppendItems.EmployeeName_Ar:
                        subjectAppendString = employee.Arabic_Name;
                        break;
                    case SubjectAppendItems.EmployeeName_En:
                        subjectAppendString = employee.English_Name;
                        break;
                    default:
                        break;
                }
                emailTemplate.Subject += $" {subjectAppendString}";
            }
            return emailTemplate;
        }

        /// <summary>
        /// Remove Co-Extra Curricular Activity Request
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            // Permission is checked before any lookup; a user without it gets the UnAuthorized
            // view instead of JSON.
            if (!CheckAuthorization(3584)) return View(UnAuthorized);
            bool status;
            string msg;
            try
            {
                var model = (await _apiWFAcademicService.GetCoExtraCurricularActivityRequest(id)).Response;
                // Deletion is allowed only for the creator and only before any approval; unlike
                // edit, MainType is not checked.
                if (model.HaveAnyApproval || model.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new { success = false, message = WFCommonRes.MsgCantDeleteRequestHaveAction });
                }

                var response = await _apiWFAcademicService.RemoveCoExtraCurricularActivityRequest(id);
                if (response.IsSucceded)
                {
                    status = true;
                    msg = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    status = false;
                    msg = ValidationMessageRes.DeleteFailed;
                }
            }
            catch (Exception ex)
            {
                status = false;
                msg = ValidationMessageRes.GeneralError;
                WriteLog(ex.ToString(), LogCategory.Exception, "Delete CoExtraCurricularActivity Request Error", false);
            }

            return Json(new { success = status, message = msg });
        }

        /// <summary>
        /// Cancel the Co-Extra Curricular Activity Request
        /// </summary>
        /// <param name="id"></param>        
        /// <returns></returns>        
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Cancel(int id)
        {
            // If cancellation does not succeed without throwing, the result stays false with an
            // empty message.
            bool status = false;
            string message = string.Empty;
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            try
            {
                var toMailingList = new List<EmployeeModel>();
                #region to get all Cancel Request Sent Mail
                // The request is read before cancelling so that its data can fill the cancellation
                // email.
                WebApiResponse<ApiMasterRequestsModel> GetMissingRequestResponse = await _apiWFAcademicService.GetCoExtraCurricularActivityWithOutSigById(id);
                var model = GetMissingRequestResponse.Response;
                #endregion //to get all Cancel Request Sent Mail

                ApiMasterRequestsModel apiModel = new ApiMasterRequestsModel();
                // Builds a minimal payload carrying the request id, the cancelling user and both
                // calendar stamps.
                apiModel.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime));

                var CancelRequestResponse = await _apiWFAcademicService.CancelRequest(apiModel);
                // The cancel call returns the list of employees to notify.
                toMailingList = CancelRequestResponse.Response;
                if (CancelRequestResponse.IsSucceded)
                {
                    var emailModel = await GetEmailTemplateForRequest(model, EmailTemplateCodes.CancelRequest, toMailingList);
                    SendMailWithEmbeddedImageWFAcademic(RequestTypeEnum, model.TrackCode, toMailingList, null, null, emailModel.Subject, emailModel.Body);
                    message = WFCommonRes.RequestCancelSaveSuccess;
                    status = true;
                }
            }
            catch (Exception ex)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                WriteLog(ex.ToString(), LogCategory.Exception, "Cancel Co-Extra Curricular Activity Request Error", false);
            }
            return Json(new { success = status, message = message });
        }

        /// <summary>
        /// Returns the signature states of a request as a partial view.
        /// </summary>
        public async Task<ActionResult> RequestSignaturesStatus(int id)
        {
            var response = (await _apiWFAcademicService.GetMasterRequestsSignatures(id)).Response;
            return PartialView("_RequestSignaturesStatus", response);
        }

        public async Task<ActionResult> Details(int id)
        {
            

            #region Details Page

            var response = (await _apiWFAcademicService.GetCoExtraCurricularActivityRequestDetails(id)).Response;

            // Derived requests show the parent's activity; the navigation is cleared after the
            // copy, so the view gets only the flattened data.
            if (response != null && response.MainType > 0)
            {
                response.AcademicCoExtraCurricularActivity = response.ParentRequestNavigation.AcademicCoExtraCurricularActivity;
                response.ParentRequestNavigation = null;
            }
            #endregion //Details Page
            return PartialView(response);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult ShowRequstFile(string filePath, string code)
        {
            // The code is parsed before the try block, so a non-numeric code throws instead of
            // returning empty content.
            int intCode = Convert.ToInt32(code);
            try
            {
                // The folder is WorkFlowFolder/<type as three digits>/<code as seven digits>; code
                // "42" gives folder "0000042".
                var fileStore = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.WorkFlowFolder + "/" + RequestTypeInt.ToString("000") + "//"), intCode.ToString("0000000"));
                // Only the file name part of filePath is joined to the folder.
                string fullPath = Path.Combine(fileStore, Path.GetFileName(filePath));
                Response.AppendHeader("content-disposition", "inline; filename=" + filePath);
                // The MIME type comes from the file extension, and the inline disposition lets the
                // browser show the file instead of downloading it.
                return new FileContentResult(System.IO.File.ReadAllBytes(fullPath), System.Web.MimeMapping.GetMimeMapping(filePath));
            }
            catch (Exception ex)
            {
                WriteLog(ex.ToString(), LogCategory.Exception, "Show  Request File Error");
            }
            // A missing or unreadable file is logged and returns empty content.
            return Content(string.Empty);
        }

        /// <summary>
        /// Lists every outcome type for the grid and, for an existing request, marks which ones the
        /// request uses, with their evidence file name and activity code.
        /// </summary>
        public async Task<ActionResult> OutcomeTypeCoExtraCA_Read([DataSourceRequest] DataSourceRequest request, int? masterRequestCode)
        {

            IList<AcademicOutcomeTypeModel> academicOutcomeTypes = (await _apiWFAcademicService.GetAcademicOutcomeType()).Response;

            // Without a positive request code, outcome types are returned as loaded, with nothing
            // marked.
            if (masterRequestCode != null && masterRequestCode > 0)
            {
                var model = (await _apiWFAcademicService.GetCoExtraCurricularActivityRequest(masterRequestCode.GetValueOrDefault())).Response;
                if (model != null && model.MainType > 0)
                {
                    model.AcademicCoExtraCurricularActivity = model.ParentRequestNavigation.AcademicCoExtraCurricularActivity;
                    model.ParentRequestNavigation = null;
                }
                foreach (var outcomeType in academicOutcomeTypes)
                {
                    // Each type is matched by code against the request's outcome rows; with no
                    // match the file name is null and the activity code is the default.
                    outcomeType.IsSelected = model.AcademicCoExtraCurricularActivity.CoExtraCurricularActivitiesOutComeTypes.Any(p => p.OutComeTypeCode == outcomeType.OutcomeTypeCode);
                    outcomeType.FileName = model.AcademicCoExtraCurricularActivity.CoExtraCurricularActivitiesOutComeTypes.Where(p => p.OutComeTypeCode == outcomeType.OutcomeTypeCode).Select(p => p.OutComeEvidence).FirstOrDefault();
                    outcomeType.CoExtraCurricularActivityCode = model.AcademicCoExtraCurricularActivity.CoExtraCurricularActivitiesOutComeTypes.Where(p => p.OutComeTypeCode == outcomeType.OutcomeTypeCode).Select(p => p.CoExtraCurricularActivityCode).FirstOrDefault();
                }

                return Json(academicOutcomeTypes.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }
            return Json(academicOutcomeTypes.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion //General Methods

    }
}
