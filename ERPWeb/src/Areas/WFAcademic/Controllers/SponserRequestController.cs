/*
 * Handles a user's sponsor requests as one fixed workflow request type. It lists the user's
 * requests, builds the create/edit form, saves through the academic API service, keeps each
 * request's attachment folder in step with the posted file list, and emails recipients when the
 * request type allows it. It also deletes and cancels requests and shows their details and
 * signatures. Each action reads and writes through the two injected services. The save post
 * depends on the API returning the request code before files are written or mail is built. Save
 * and Cancel both build their email through GetEmailTemplateForRequest.
 */
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Areas.WorkFlow.Controllers;
using ERPWeb.Helper;
using DALTATO.Integration.Dto;
using BLL.Base;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.AcademicDto;
using Models.WorkFlow.ApiDto;
using DALTATOArchitectureBase.Paging;
using DALTATOWeb.Helper;
using System.Web;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Common;
using Microsoft.Web.Administration;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    public class SponserRequestController : WorkFlowBaseController
    {
        #region constructor

        private readonly IApiWFAcademicService _apiWFAcademicService;
        private readonly IApiWorkFlowService _apiWorkFlowService;
        /// <summary>
        /// Fixes this controller to the sponsor request type. The int form is what the search, the
        /// model, the folder path and the API calls use.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.SponserRequest;
        private const int RequestTypeInt = (int)RequestTypeEnum;

        public SponserRequestController(IApiWFAcademicService apiWFAcademicService, IApiWorkFlowService apiWorkFlowService)
        {
            _apiWFAcademicService = apiWFAcademicService;
            _apiWorkFlowService = apiWorkFlowService;
        }

        #endregion constructor

        #region Render View

        [DALTATOAuthorizationActionFilterBefore]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        #endregion Render View

        #region SponserRequest CRUD
        /// <summary>
        /// Read MasterRequests
        /// </summary>
        /// <param name="searchModel"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> SponserRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // Overwrites whatever the client posted, so the user filter and request type always
            // come from the server. A null SrchMainType becomes 0.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchMainType = searchModel.SrchMainType.GetValueOrDefault();
            searchModel.SrchRequestType = RequestTypeInt;

            // Turns the Kendo grid's page, sort and filter state into the API's paging request.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            //search method in api requests controller
            PagingResult<ApiMasterRequestsModel> items = (await _apiWFAcademicService.GetSearchSponserRequest(searchModel)).Response;

            //update academicSponser of master to be get of parentRequest.AcademicSponser
            if(items != null && items.Items != null)
            {
                // Rows whose MainType is greater than zero show the sponsor data of their parent
                // request instead of their own.
                if (items.Items.Any(p => p.MainType > 0))
                {
                    items.Items.Where(p => p.MainType > 0).ToList().ForEach(p =>
                    {
                        p.AcademicSponser = p.ParentRequestNavigation.AcademicSponser;
                    });
                }

            }


            // Returned as a GET-allowed JSON result shaped for the Kendo grid.
            return Json(ConvertPagingResultToDataSourceResult(items), JsonRequestBehavior.AllowGet);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            // Client-local time derived from UTC. Both the Gregorian stamp and the Hijri stamp
            // come from this one value.
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            ApiMasterRequestsModel model;
            // An id means an existing request is loaded and stamped with edit metadata. Without an
            // id a fresh model is created for the current user.
            if (id.HasValue)
            {
                //details or update
                model = (await _apiWFAcademicService.GetSponser(id.Value)).Response;
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, clientDateTime, ERPWeb.Helper.DateUtilities.ConvertDateToHijri(clientDateTime), CurrentLanguage);
            }
            else
            {
                //create new
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode,
                    clientDateTime,
                    ERPWeb.Helper.DateUtilities.ConvertDateToHijri(clientDateTime));
                model.RequestTypeCode = RequestTypeInt;

                // The track lookup needs an employee code, so a user without one gets the blank
                // form with no track name or code.
                if (CurrentUser.EmployeeCode == null)
                {
                    return PartialView(model);
                }

                // The track is resolved from the employee and this request type. A null TrackId is
                // stored as 0.
                ApiTrackModel trackModel = (await _apiWorkFlowService.GetEmployeeTrack(CurrentUser.EmployeeCode.Value, RequestTypeInt)).Response;

                //evaluate workflow track
                model.TrackName = trackModel.TrackName;
                model.TrackCode = trackModel.TrackId.GetValueOrDefault();
            }
            // Set again after both branches so a loaded existing request also carries this request
            // type.
            model.RequestTypeCode = RequestTypeInt;

            return PartialView(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            // Posted model validation errors are returned as JSON before any API call.
            if (!ModelState.IsValid)
            {
                return Json(new { Status = false, Message = GetModelError() });
            }

            //valid request can edit if have any approval have any approval
            if (model.MasterRequestCode.HasValue)
            {
                var storedRequest = (await _apiWFAcademicService.GetSponser(model.MasterRequestCode.Value)).Response;
                // Editing is refused when the stored request is missing, already has any approval,
                // is no longer in New status, or was created by another user.
                if (storedRequest == null || storedRequest.HaveAnyApproval || storedRequest.MainType != (byte)SponserRequestStatus.New || storedRequest.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new { Status = false, Message = Models.WorkFlow.Resources.WFCommonRes.MsgCantEditRequestHaveAction });
                }
            }

            string message = string.Empty;
            List<EmployeeModel> toMailingList = new List<EmployeeModel>();

            // The request type is forced on the server side, whatever value was posted.
            model.RequestTypeCode = RequestTypeInt;
            WebApiResponse<MasterRequestPostResponseModel> response;

            // A present MasterRequestCode selects edit; a missing one selects create.
            if (model.MasterRequestCode.HasValue)//Edit Mode
            {
                response = await _apiWFAcademicService.EditSponser(model, model.MasterRequestCode);

            }
            else
            {
                // create - ApiResponse
                response = await _apiWFAcademicService.AddSponser(model);

            }


            // On API failure the API message is returned, and no files are written and no mail is
            // sent.
            if (!response.IsSucceded)
            {
                return Json(new { Status = false, Message = response.Message });
            }

            toMailingList = response.Response.lstMailAddresses;
            // The code returned by the API is written back. On create this gives the request an id
            // for its attachment folder and the email.
            model.MasterRequestCode = response.Response.MasterRequestCode;

            #region save Physical attachment

            // Each posted file is moved from its temporary location into the request's folder.
            if (model.WfMasterRequestsFiles?.Any() == true)
            {
                foreach (var file in model.WfMasterRequestsFiles)
                {
                    string serverTempFile;

                    var pathTempFile = GetWorkFlowPathAttachment(file.FileName, model.MasterRequestCode.Value, (RequestType)RequestTypeInt, out serverTempFile);
                    AttachmentHelper.SaveRequestFile(pathTempFile, serverTempFile, file.FileName, false);
                }
            }

            #region remove deleted file from folder
            // Folder path is the branch workflow folder, then the request type padded to 3 digits,
            // then the request code padded to 7 digits. For example, type 12 and code 345 give
            // ".../012/0000345".
            string pathSaveOfServer = Server.MapPath($"{CommonHelper.SelectedBranch.WorkFlowFolder}/" + string.Format("{0:000}/", RequestTypeInt) + model.MasterRequestCode.GetValueOrDefault().ToString("0000000"));
            DirectoryInfo directory = new DirectoryInfo(pathSaveOfServer);

            // A missing folder yields an empty array, so nothing is deleted.
            var foldeFiles = directory.Exists ? directory.GetFiles() : new FileInfo[0];

            for (int i = 0; i < foldeFiles.Length; i++)
            {
                FileInfo item = foldeFiles[i];
                // Every file on disk whose name is not in the posted list is removed. If the list
                // is null, all files in the folder are removed.
                if (!(model.WfMasterRequestsFiles?.Any(p => p.FileName == item.Name) ?? false))
                {
                    item.Delete();
                }
            }

            #endregion remove deleted file from folder
            #endregion

            // called in both Create and Update modes

            var trackModel = (await _apiWorkFlowService.GetRequestType(RequestTypeInt)).Response;
            // Mail is sent only when the request type has email notification switched on. The
            // recipients are the list the save API returned.
            if (trackModel.SendEmailNotification)
            {
                //Evaluate Email Address content
                var emailTemplate = await GetEmailTemplateForRequest(model, EmailTemplateCodes.ForwardSponserRequest, toMailingList);

                //get workflow received info
                //We should use email from workflow receiver mail address so pass null

                //Send mail
                SendMailWithEmbeddedImageWFAcademic( RequestType.SponserRequest, model.TrackCode, toMailingList, null, null
                    , emailTemplate.Subject, emailTemplate.Body);
            }

            // This success message is returned only after the files and the mail steps have run.
            message = Models.Base.Resources.ValidationMessageRes.SaveSuccess;

            //return success message
            return Json(new { Status = response.IsSucceded, Message = message });
        }

        /// <summary>
        /// Builds the localized email for a request from a template chosen by code and employee
        /// level. It loads the request owner's and the current user's employee records, fills
        /// SponserRequestFields, renders the body as a Razor template, and optionally appends a
        /// name to the subject. Save uses it with the forward template and Cancel with the cancel
        /// template.
        /// </summary>
        private async Task<EmailTemplateModel> GetEmailTemplateForRequest(ApiMasterRequestsModel model, EmailTemplateCodes emailTemplateCodes, List<EmployeeModel> lstMailAddresses)
        {
            //employee info
            WebApiResponse<EmployeeModel> employeeInfo = await _apiWorkFlowService.GetEmployeeInfo(model.EmployeeCode.GetValueOrDefault());
            var employee = employeeInfo.Response;

            //Current Employee Info
            WebApiResponse<EmployeeModel> currentEmployeeInfo = await _apiWorkFlowService.GetEmployeeInfo(CurrentUser.EmployeeCode.GetValueOrDefault());
            var currentEmployee = currentEmployeeInfo.Response;


            // The template is picked by its code and by the request owner's LevelCode, with null
            // treated as 0, in the current language.
            var emailTemplate = new EmailTemplateRepository(ConnectionString, CurrentLanguage).GetEmailTemplate((int)emailTemplateCodes, employee.LevelCode.GetValueOrDefault());

            #region set email receiver name
            string receiverUserNameAr;
            string receiverUserNameEn;
            // Exactly one recipient gets addressed by their own names. Zero or several recipients
            // get the fixed collective label in both languages.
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

            #endregion

            #region set RechrultRequestFields

            var templateFields = new SponserRequestFields();
            // The fund status name is looked up only when a code is set; otherwise both language
            // fields are empty strings.
            if(model.AcademicSponser.FundStatusCode.HasValue)
            {
                var fundStatusResult = (await _apiWFAcademicService.GetAcademicFundStatus(model.AcademicSponser.FundStatusCode)).Response;
                templateFields.FundStatusEn = fundStatusResult.Name;
                templateFields.FundStatusAr = fundStatusResult.Arabic_Name;

            }
            else
            {
                templateFields.FundStatusEn = string.Empty;
                templateFields.FundStatusAr = string.Empty;
            }

            // Dates are formatted as yyyy-MM-dd, and an absent date becomes an empty string.
            if(model.AcademicSponser.StartDate.HasValue)
            {
                templateFields.StartDate = model.AcademicSponser.StartDate.Value.ToString("yyyy-MM-dd");
            }
            else
            {
                templateFields.StartDate = string.Empty;
            }
           if(model.AcademicSponser.EndDate.HasValue)
            {
                templateFields.EndDate = model.AcademicSponser.EndDate.Value.ToString("yyyy-MM-dd");
            }
            else
            {
                templateFields.EndDate = string.Empty;
            }
            templateFields.ProjectTitle = model.AcademicSponser.ProjectTitle;
            templateFields.AgencyTitle = model.AcademicSponser.AgencyTitle;

            templateFields.EmployeeName = employee.English_Name;
            templateFields.EmployeeNameAr = employee.Arabic_Name;
            templateFields.DepartmentName = employee.DepartmentName;
            templateFields.DepartmentNameAr = employee.DepartmentNameAr;
            templateFields.SectionName = employee.SectionName;
            templateFields.SectionNameAr = employee.SectionNameAr;
            // A null RequestDate falls back to DateTime.MinValue and is rendered as 0001-01-01.
            templateFields.RequestDate = model.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd");
            templateFields.PositionName = employee.PositionName;
            templateFields.PositionNameAr = employee.PositionNameAr;
            templateFields.EmployeeCode = employee.EmployeeCode.ToString();
            // The signatory is the user performing the action, not the request owner.
            templateFields.SignatoryName = currentEmployee.English_Name;
            templateFields.SignatoryNameAr = currentEmployee.Arabic_Name;
            templateFields.ReceiverUserNameAr = receiverUserNameAr;
            templateFields.ReceiverUserNameEn = receiverUserNameEn;



            // The body is rendered as a Razor template against the filled fields.
            emailTemplate.Body = emailTemplate.Body.RazorParse(templateFields);


            #endregion set RechrultRequestFields

            #region if Email Template has Subject Append then Append Selected Item to the Subject

            // The template's append code chooses the employee's Arabic or English name. Any other
            // code leaves the appended text empty, so only a trailing space is added.
            if (emailTemplate.SubjectAppendCode.HasValue)
            {
                var appndItemStr = string.Empty;
                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode)
                {
                    case SubjectAppendItems.EmployeeNameAr:
                        appndItemStr = employee.Arabic_Name;
                        break;
                    case SubjectAppendItems.EmployeeName:
                        appndItemStr = employee.English_Name;
                        break;
                }

                emailTemplate.Subject = emailTemplate.Subject + " " + appndItemStr;
            }
            #endregion if Email Template has Subject Append then Append Selected Item to the Subject


            return emailTemplate;
        }
        /// <summary>
        /// Deletion is refused when the request has any approval or was created by another user. An
        /// API failure returns DeleteFailed, and an exception is logged and returns GeneralError.
        /// </summary>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            bool isSucceded;
            string message;
            try
            {
                #region valid seletc by id if can be deleted

                var item = (await _apiWFAcademicService.GetSponser(id)).Response;

                //valid request can delete if have any approval have any approval
                if (item.HaveAnyApproval || item.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new { Status = false, Message = Models.WorkFlow.Resources.WFCommonRes.MsgCantDeleteRequestHaveAction });
                }

                var responseApi = await _apiWFAcademicService.RemoveSponserRequest(id);
                if (responseApi.IsSucceded)
                {
                    isSucceded = true;
                    message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    isSucceded = false;
                    message = Models.Base.Resources.ValidationMessageRes.DeleteFailed;
                }
                #endregion

            }
            catch (Exception ex)
            {
                isSucceded = false;
                message = Models.Base.Resources.ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Delete Sponser Request Error", false);
            }

            return Json(new { Status = isSucceded, Message = message });
        }
        #endregion

        #region Cancel Sponser Request

        /// <summary>
        /// Cancels a request and notifies the recipients returned by the cancel API.
        /// </summary>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Cancel(int id)
        {
            var status = false;
            string message = string.Empty;
            List<EmployeeModel> lstMailAddresses = new List<EmployeeModel>();

            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            try
            {
                // The request is read before cancelling so its data is available for the cancel
                // email.
                WebApiResponse<ApiMasterRequestsModel> SponserRequestInfo = await _apiWFAcademicService.GetSponserWithOutSigById(id);
                var SponserRequestModel = SponserRequestInfo.Response;

                #region Cancel Request

                ApiMasterRequestsModel cancelModel = new ApiMasterRequestsModel();
                // The cancel model carries only the request id, the user, and the Gregorian and
                // Hijri stamps.
                cancelModel.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, clientDateTime, ERPWeb.Helper.DateUtilities.ConvertDateToHijri(clientDateTime));

                var response = await _apiWFAcademicService.CancelRequest(cancelModel);
                lstMailAddresses = response.Response;

                #endregion


                // When the API reports failure, no mail is sent and the JSON carries Status false
                // with an empty message.
                if (response.IsSucceded)
                {
                    //Evaluate Email Address content
                    var emailTemplate = await GetEmailTemplateForRequest(SponserRequestModel, EmailTemplateCodes.CancelSponserRequest, lstMailAddresses);
                    SendMailWithEmbeddedImageWFAcademic(RequestType.SponserRequest,
                        SponserRequestModel.TrackCode, lstMailAddresses, null, null
                        , emailTemplate.Subject, emailTemplate.Body);

                    message = Models.WorkFlow.Resources.WFCommonRes.RequestCancelSaveSuccess;
                    status = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from building or sending the mail, is logged and
                // reported as GeneralError.
                status = false;
                message = Models.Base.Resources.ValidationMessageRes.GeneralError;

                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Cancel Sponser Request Error", false);
            }


            return Json(new { Status = status, Message = message });
        }

        #endregion

        #region ShowRequestStatus
        /// <summary>
        /// Returns the request's signature list in the _RequestSignaturesStatus partial view.
        /// </summary>
        public async Task<ActionResult> RequestSignaturesStatus(int id)
        {
            var model = (await _apiWFAcademicService.GetMasterRequestsSignatures(id)).Response;

            return PartialView("_RequestSignaturesStatus", model);
        }

        public async Task<ActionResult> Details(int id)
        {
            var model = (await _apiWFAcademicService.GetSponserRequestDetails(id)).Response;


            //update academicSponser of master to be get of parentRequest.AcademicSponser
            if (model != null && model.MainType > 0)
            {
                // The parent's sponsor data replaces the request's own, as in the grid. The parent
                // navigation is then cleared before the view is rendered.
                model.AcademicSponser = model.ParentRequestNavigation.AcademicSponser;
                model.ParentRequestNavigation = null;
            }
            return PartialView(model);
        }
        #endregion
    }
}
