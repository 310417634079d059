/*
 * Serves the screens for scientific activity workflow requests: a Kendo grid search, a create/edit
 * form, delete, cancel, a signatures panel and a details view, all backed by the academic and
 * workflow API services. GET Save builds the form model, either from a stored request or from a
 * new factory model with the employee's track. POST Save checks that the request is still
 * editable, normalizes the beneficiary fields, and calls the edit or save API. It then stores
 * attachments, deletes files the form no longer lists, and may send an email built by
 * GetEmailTemplateForRequest. Cancel reuses that template builder with a cancel template code.
 * Read and Details both copy the activity data from the parent request for rows whose MainType is
 * above zero.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using BLL.Base;
using BLL.Common;
using ERPWeb.Areas.Appraisal.Controllers;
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
using Models.WorkFlow.Resources;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using DALTATOWeb.Helper;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    public class ScientificActivityRequestController : WorkFlowBaseController
    {
        /// <summary>
        /// The controller's own request type, kept as an enum and as an int; the int form is what
        /// the search, track, request-type and folder code in this class take.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.ScientificActivityRequest;
        private const int RequestTypeInt = (int)RequestType.ScientificActivityRequest;

        /// <summary>
        /// The academic service reads and writes the scientific activity records and their lookup
        /// lists. The workflow service supplies employee tracks, employee info and request-type
        /// settings.
        /// </summary>
        private readonly IApiWFAcademicService _apiWFAcademicService;
        private readonly IApiWorkFlowService _apiWorkFlowService;

        public ScientificActivityRequestController(IApiWFAcademicService apiWFAcademicService, IApiWorkFlowService apiWorkFlowService)
        {
            _apiWFAcademicService = apiWFAcademicService;
            _apiWorkFlowService = apiWorkFlowService;
        }


        [DALTATOAuthorizationActionFilterBefore]
        [Audit]
        public async Task<ActionResult> Index()
        {
            // The beneficiary type list feeds the form's dropdown; a null response becomes an
            // empty list so the view can always enumerate it.
            var beenfitTypeModel = await _apiWFAcademicService.GetAcademicBeneficiaryType();
            ViewBag.BeneficiaryTypeList = beenfitTypeModel.Response ?? new List<AcademicBeneficiaryTypeModel>();
            return View();
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> ScientificActivityRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // The user filter and request type are overwritten on the server, so whatever the
            // client sends for them is ignored.
            searchModel.SrchUserId = CurrentUser.UserCode;
            // A missing MainType filter is sent as 0 instead of null.
            searchModel.SrchMainType = (byte)(searchModel.SrchMainType ?? 0);
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var apiResult = await _apiWFAcademicService.GetSearchScientificActivityRequest(searchModel);
            var resultData = apiResult.Response;
            if (resultData != null && resultData.Items != null)
            {
                // Rows with MainType above zero have the activity fields of their parent request
                // copied onto them, so the grid shows the same columns as for other rows. This
                // assumes ParentRequestNavigation is loaded for those rows.
                if (resultData.Items.Any(p => p.MainType > 0))
                {
                    resultData.Items.Where(p => p.MainType > 0).ToList().ForEach(p =>
                    {
                        p.AcademicScientificActivity = p.ParentRequestNavigation
                            .AcademicScientificActivity;
                    });
                }
            }

            return Json(ConvertPagingResultToDataSourceResult(resultData), JsonRequestBehavior.AllowGet);
        }



        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            // Client-local time; it is passed with its Hijri conversion to the model factories
            // below.
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            ApiMasterRequestsModel model;
            if (id != null)
            {
                var apiResult = await _apiWFAcademicService.GetScientificActivity(id.GetValueOrDefault());
                model = apiResult.Response;
                // Stamps the loaded model for editing with the current user, client time, Hijri
                // date and language.
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, clientDateTime, clientDateTime.ConvertDateToHijri(), CurrentLanguage);




                // Derives the radio choice the form shows. It is 1 only when the title is null or
                // empty and the type code is null, and 2 in every other case. Example: title ""
                // and code null gives 1; any title or any code gives 2. POST Save clears both
                // fields when 1 comes back, so the two rules match.
                if (string.IsNullOrEmpty(model.AcademicScientificActivity.BeneficiaryTitle) &&  model.AcademicScientificActivity.BeneficiaryTypeCode == null)
                {

                    model.AcademicScientificActivity.BeneficiaryNUOrOther = 1;
                }
                else
                {
                    model.AcademicScientificActivity.BeneficiaryNUOrOther = 2;
                }
            }
            else
            {
                // A new request starts from the factory with the current user and employee codes
                // and the client time.
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode, clientDateTime, clientDateTime.ConvertDateToHijri());
                model.RequestTypeCode = RequestTypeInt;
                // With no employee code, no track can be looked up, so the form is returned
                // without a track name or code.
                if (CurrentUser.EmployeeCode == null) return PartialView(model);
                var empTrack = await _apiWorkFlowService.GetEmployeeTrack(CurrentUser.EmployeeCode.GetValueOrDefault(), RequestTypeInt, false);
                model.TrackName = empTrack.Response.TrackName;
                // A null track id is stored as 0.
                model.TrackCode = empTrack.Response.TrackId.GetValueOrDefault();
            }

            model.RequestTypeCode = RequestTypeInt;
            return PartialView(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            // Validation errors are returned as JSON with status false instead of a view, like
            // every other failure in this action.
            if (!ModelState.IsValid) return Json(new { status = false, message = GetModelError() });

            // An edit is refused if the stored request is missing, has any approval, has a
            // non-zero MainType, or was created by a different user.
            if (model.MasterRequestCode != null)
            {
                var storedResult = await _apiWFAcademicService.GetScientificActivity(model.MasterRequestCode.GetValueOrDefault());
                var storedModel = storedResult.Response;
                if (storedModel == null || storedModel.HaveAnyApproval || storedModel.MainType != 0 || storedModel.CreatedBy != CurrentUser.UserCode)
                    return Json(new
                    {
                        status = false,
                        message = WFCommonRes.MsgCantEditRequestHaveAction
                    });
            }

            var message = string.Empty;
            var toMailingList = new List<EmployeeModel>();

            model.RequestTypeCode = RequestTypeInt;
            // Choice 1 means no beneficiary details, so any title or type code still posted from
            // the hidden inputs is dropped before saving.
            if (model.AcademicScientificActivity.BeneficiaryNUOrOther == 1)
            {
                model.AcademicScientificActivity.BeneficiaryTitle = null;
                model.AcademicScientificActivity.BeneficiaryTypeCode = null;
            }
            WebApiResponse<MasterRequestPostResponseModel> apiResult = null;
            if (model.MasterRequestCode != null)
            {
                apiResult = await _apiWFAcademicService.EditScientificActivity(model, model.MasterRequestCode);
            }
            else
            {
                apiResult = await _apiWFAcademicService.SaveScientificActivity(model);
            }

            // When the save or edit call fails, the API's own message is returned and no files or
            // mail are handled.
            if (!apiResult.IsSucceded) return Json(new { status = false, message = apiResult.Message });
            toMailingList = apiResult.Response.lstMailAddresses;
            // The code from the API response is needed below for attachment paths; for a new
            // request it is the only source of that code.
            model.MasterRequestCode = apiResult.Response.MasterRequestCode;
            if (model.WfMasterRequestsFiles?.Any() == true)
            {
                foreach (var fileModel in model.WfMasterRequestsFiles)
                {
                    // Each listed attachment gets a target path from the request code and type,
                    // and is then saved into the returned directory.
                    var fileName = GetWorkFlowPathAttachment(fileModel.FileName, model.MasterRequestCode.GetValueOrDefault(),
                        (RequestType)RequestTypeInt,
                        out var fileDirectory);
                    AttachmentHelper.SaveRequestFile(fileName, fileDirectory, fileModel.FileName);
                }
            }

            ////Move request attachment from temp folder to that request folder
            var requestTypeFolder = string.Format("{0}/{1:000}/", CommonHelper.SelectedBranch.WorkFlowFolder, RequestTypeInt);
            // The folder path is the branch workflow folder, the request type padded to three
            // digits, and the request code padded to seven. Example: request code 42 becomes
            // "0000042".
            var attachFolder = new DirectoryInfo(Server.MapPath(requestTypeFolder +
                                                               model.MasterRequestCode
                                                                   .GetValueOrDefault()
                                                                   .ToString("0000000")));

            if (attachFolder.Exists)
            {
                foreach (var file in attachFolder.GetFiles())
                {
                    // Any file in the folder whose name is not in the posted attachment list is
                    // deleted. A null or empty list therefore empties the folder.
                    if ((model.WfMasterRequestsFiles?.Any(p => p.FileName == file.Name) ?? false) == false) file.Delete();
                }
            }

            // The request-type settings decide whether a notification email is sent at all.
            var workFlowData = await _apiWorkFlowService.GetRequestType(RequestTypeInt);

            //Send Mail
            if (workFlowData.Response.SendEmailNotification)
            {
                // The recipients used here are the ones returned by the save or edit API call, not
                // a list built in this controller.
                var templateFields = await GetEmailTemplateForRequest(model,
                    EmailTemplateCodes.NewScientificActivityRequestCreate, toMailingList);

                SendMailWithEmbeddedImageWFAcademic(RequestType.ScientificActivityRequest, model.TrackCode,
                    toMailingList, null, null, templateFields.Subject, templateFields.Body);
            }

            message = ValidationMessageRes.SaveSuccess;

            return Json(new { status = apiResult.IsSucceded, message });
        }

        /// <summary>
        /// Fills an email template for a request. The requester comes from model.EmployeeCode and
        /// the signatory is the current user. The template is chosen by the given code and the
        /// requester's level. Optional lookup names, employee details, receiver names and the
        /// request date are then merged into the body.
        /// </summary>
        private async Task<EmailTemplateModel> GetEmailTemplateForRequest(ApiMasterRequestsModel model, EmailTemplateCodes emailTemplateCodes,  List<EmployeeModel> lstMailAddresses)
        {
            var employeeResult = await _apiWorkFlowService.GetEmployeeInfo(model.EmployeeCode.GetValueOrDefault());
            var employee = employeeResult.Response;

            var currentEmployeeResult =
                await _apiWorkFlowService.GetEmployeeInfo(CurrentUser.EmployeeCode.GetValueOrDefault());
            var currentEmployee = currentEmployeeResult.Response;

            var emailTemplate = new EmailTemplateRepository(ConnectionString, CurrentLanguage).GetEmailTemplate(
                (int)emailTemplateCodes, employee.LevelCode.GetValueOrDefault(), null);

            var receiverUserNameAr = string.Empty;
            var receiverUserNameEn = string.Empty;

            // The receiver greeting uses the single recipient's names only when there is exactly
            // one recipient. For zero or several recipients it falls back to "All" and its Arabic
            // counterpart.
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

            var templateFields = new ScientificActivityRequestFields();

            // Each optional code is resolved to its Arabic and English names through the API. A
            // null code leaves both names empty, so the template placeholders render blank.
            if (model.AcademicScientificActivity.ScientificActivityTypeCode != null)
            {
                var ScientificActivityTypeCode =
                    await _apiWFAcademicService.GetAcademicScientificActivityType(model.AcademicScientificActivity
                        .ScientificActivityTypeCode);
                templateFields.ScientificActivityTypeAr = ScientificActivityTypeCode.Response.Arabic_Name;
                templateFields.ScientificActivityTypeEn = ScientificActivityTypeCode.Response.Name;
            }
            else
            {
                templateFields.ScientificActivityTypeAr = string.Empty;
                templateFields.ScientificActivityTypeEn = string.Empty;
            }

            if (model.AcademicScientificActivity.BeneficiaryTypeCode != null)
            {
                var BeneficiaryTypeCode =
                    await _apiWFAcademicService.GetAcademicBeneficiaryType(model.AcademicScientificActivity
                        .BeneficiaryTypeCode);
                templateFields.BeneficiaryTypeAr = BeneficiaryTypeCode.Response.Arabic_Name;
                templateFields.BeneficiaryTypeEn = BeneficiaryTypeCode.Response.Name;
            }
            else
            {
                templateFields.BeneficiaryTypeAr = string.Empty;
                templateFields.BeneficiaryTypeEn = string.Empty;
            }


            if (model.AcademicScientificActivity.EventLocationType != null)
            {
                var EventLocationType =
                    await _apiWFAcademicService.GetAcademicAgencyType(model.AcademicScientificActivity
                        .EventLocationType);
                templateFields.EventLocationTypeAr = EventLocationType.Response.Arabic_Name;
                templateFields.EventLocationTypeEn = EventLocationType.Response.Name;
            }
            else
            {
                templateFields.EventLocationTypeAr = string.Empty;
                templateFields.EventLocationTypeEn = string.Empty;
            }





            templateFields.EmployeeName = employee.English_Name;
            templateFields.EmployeeNameAr = employee.Arabic_Name;
            templateFields.DepartmentName = employee.DepartmentName;
            templateFields.DepartmentNameAr = employee.DepartmentNameAr;
            templateFields.SectionName = employee.SectionName;
            templateFields.SectionNameAr = employee.SectionNameAr;
            // A missing request date is rendered as DateTime.MinValue in yyyy-MM-dd form.
            templateFields.RequestDate = model.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd");
            templateFields.PositionName = employee.PositionName;
            templateFields.PositionNameAr = employee.PositionNameAr;
            templateFields.EmployeeCode = employee.EmployeeCode.ToString();
            templateFields.SignatoryName = currentEmployee.English_Name;
            templateFields.SignatoryNameAr = currentEmployee.Arabic_Name;
            templateFields.ReceiverUserNameAr = receiverUserNameAr;
            templateFields.ReceiverUserNameEn = receiverUserNameEn;
            // The Razor-style body is rendered with templateFields as its model. The subject is
            // not rendered and is only appended to below.
            emailTemplate.Body = emailTemplate.Body.RazorParse(templateFields);

            if (emailTemplate.SubjectAppendCode != null)
            {
                var subjectAppend = string.Empty;
                // Only the two employee-name items add text. Any other append code leaves
                // subjectAppend empty, so the subject just gains a trailing space. Example: with
                // Employee_Name_English the result is the subject, a space, then the requester's
                // English name.
                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode.Value)
                {
                    case SubjectAppendItems.Employee_Name_Arabic:
                        subjectAppend = employee.Arabic_Name;
                        break;
                    case SubjectAppendItems.Employee_Name_English:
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
            bool status;
            string message;
            try
            {
                var apiResult = await _apiWFAcademicService.GetScientificActivity(id);
                var model = apiResult.Response;
                // A delete is refused once any approval exists or when the current user did not
                // create the request. If the request is not found, the null model throws here, and
                // the catch turns that into a general error.
                if (model.HaveAnyApproval || model.CreatedBy != CurrentUser.UserCode)
                    return Json(new
                    {
                        status = false,
                        message = WFCommonRes.MsgCantDeleteRequestHaveAction
                    });

                var apiDelResult = await _apiWFAcademicService.RemoveScientificActivityRequest(id);

                if (apiDelResult.IsSucceded)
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
                // Any exception, including one from the API calls, is logged and reported as a
                // general error rather than being rethrown.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.DATABASE, "Delete Scientific Activity Request Error");
            }

            return Json(new { status, message });
        }

        #region Canceling Action

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Cancel(int id)
        {
            // A failed permission check returns the UnAuthorized view, not the JSON shape the rest
            // of this action returns.
            if (!CheckAuthorization(3858)) return View(UnAuthorized);

            var status = false;
            var message = string.Empty;
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            try
            {
                var toMailingList = new List<EmployeeModel>();

                // The request is loaded before cancelling so the email below still has its data.
                var apiResult = await _apiWFAcademicService.GetScientificActivityWithOutSigById(id);
                var model = apiResult.Response;

                var dataModel = new ApiMasterRequestsModel();
                dataModel.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, clientDateTime, clientDateTime.ConvertDateToHijri());
             var cancelResult = await _apiWFAcademicService.CancelRequest(dataModel);
                
                // The cancel call returns the employees to notify.
                toMailingList = cancelResult.Response;

                // On failure, status stays false and the message stays empty, and no mail is sent.
                if (cancelResult.IsSucceded)
                {
                    // Uses the same template builder as Save, with the cancel template code.
                    var templateFields = await GetEmailTemplateForRequest(model, EmailTemplateCodes.ScientificActivityCancelled, toMailingList);

                    SendMailWithEmbeddedImageWFAcademic(RequestType.ScientificActivityRequest, model.TrackCode,toMailingList, null, null, templateFields.Subject, templateFields.Body);
                    message = WFCommonRes.RequestCancelSaveSuccess;
                    status = true;

                }
            }
            catch (Exception ex)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.DATABASE, "Cancel Scientific Activity Request Error");
            }

            return Json(new { status, message });
        }

        #endregion

        #region Approval

        public async Task<ActionResult> RequestSignaturesStatus(int id)
        {
            // Loads the signature records for the request and renders them in the shared
            // signatures partial.
            var apiResult =
                await _apiWFAcademicService
                    .GetMasterRequestsSignatures(id);

            var data = apiResult.Response;

            return PartialView("_RequestSignaturesStatus", data);
        }

        #endregion

        public async Task<ActionResult> Details(int id)
        {
            // A null response is passed to the view as is.
            var apiResult = await _apiWFAcademicService.GetScientificActivityRequestDetails(id);
            var model = apiResult.Response;
            //FILL SCIENTIFIC ACTNIVITY FIEDLDS IN CASE OF RESUBMITTED REQUEST
            if (model != null && model.MainType > 0)
            {
                model.AcademicScientificActivity = model.ParentRequestNavigation.AcademicScientificActivity;
                // The navigation is cleared after its activity is copied, so the view gets only
                // the copied data and not the whole parent request.
                model.ParentRequestNavigation = null;
            }

            return PartialView(model);
        }
    }
}
