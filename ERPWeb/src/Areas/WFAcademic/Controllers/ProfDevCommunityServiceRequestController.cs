/*
 * Serves the screens for professional development community service workflow requests: a Kendo
 * grid listing, a create/edit form, saving with attachments and email notices, delete, cancel,
 * signature status and a details view. Each read and write goes through the academic and workflow
 * API services; the controller adds the current user, the fixed request type and client-side
 * dates. On save, the request is posted first, then attachment files are written and the request's
 * folder is pruned, and only then is the notice email built by GetEmailTemplateForRequest and
 * sent. Rows whose MainType is above zero take their service details from the parent request, both
 * in the grid and in the details view.
 */
using BLL.Base;
using ERPWeb.Areas.WFAcademic;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Areas.WorkFlow.Controllers;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Core;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.AcademicDto;
using Models.WorkFlow.Resources;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;


namespace ERPWeb.Areas.WFAcademic.Controllers
{
    /// <summary>
    /// Members used here but not declared here, such as CurrentUser, GetClientDateTime,
    /// ConvertDataSourceRequestToPagingRequest and SendMailWithEmbeddedImageWFAcademic, are
    /// inherited.
    /// </summary>
    public class ProfDevCommunityServiceRequestController : WorkFlowBaseController
    {
        /// <summary>
        /// The enum form is cast for the track lookup, and the int form fills model fields, the
        /// search filter and the attachment folder path, so every action works on this single
        /// request type.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.ProfDevCommunityService;
        private const int RequestTypeInt = (int)RequestType.ProfDevCommunityService;
        /// <summary>
        /// The null initializers are overwritten by the constructor, so both fields hold the
        /// injected services.
        /// </summary>
        private readonly IApiWFAcademicService _apiWFAcademicService=null;
        private readonly IApiWorkFlowService _apiWorkFlowService=null;
        public ProfDevCommunityServiceRequestController(IApiWFAcademicService apiWFAcademicService, IApiWorkFlowService apiWorkFlowService)
        {
            _apiWFAcademicService = apiWFAcademicService;
            _apiWorkFlowService = apiWorkFlowService;
        }

        #region Actions

        [DALTATOAuthorizationActionFilterBefore]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> ProfDevCommunityServiceRequest_Read([DataSourceRequest]DataSourceRequest request, RequestSearch searchModel)
        {
            // The user, request type and paging are overwritten on the server, so whatever the
            // client sends for these fields is replaced; a null MainType filter becomes 0.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchMainType = searchModel.SrchMainType ?? 0;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var data = (await _apiWFAcademicService.GetSearchProfDevCommunityServiceRequest(searchModel)).Response;
            if (data != null && data.Items != null)
            {
                // Rows with MainType above zero keep their service details on the parent request,
                // so they are copied onto the row itself before the grid receives the data.
                if (data.Items.Any(p => p.MainType > 0))
                {
                    data.Items.Where(p => p.MainType > 0).ToList().ForEach(p =>
                    {
                        p.AcademicProfessionalDevelopmentCommunityService = p.ParentRequestNavigation.AcademicProfessionalDevelopmentCommunityService;
                    });
                }
            }
            return Json(ConvertPagingResultToDataSourceResult(data), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// اضافه وتعديل
        /// </summary>
        /// <param name="id"> في حاله التعديل </param>
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            // Client local time feeds both the Gregorian and the Hijri stamps, so the two dates
            // agree.
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            ApiMasterRequestsModel model;

            // A supplied id means edit: the stored request is loaded and stamped for editing by
            // the current user.
            if (id != null)
            {
                model = (await _apiWFAcademicService.GetProfDevCommunityService(id.Value)).Response;
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, clientDateTime,clientDateTime.ConvertDateToHijri(0), CurrentLanguage);
            }
            else
            {
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode, clientDateTime, clientDateTime.ConvertDateToHijri(0));
                model.RequestTypeCode = RequestTypeInt;
                // A user with no employee code gets the form without a track, because the track
                // lookup below casts EmployeeCode to int and would throw on null.
                if (CurrentUser.EmployeeCode == null)
                {
                    return PartialView(model);
                }

                var track = (await _apiWorkFlowService.GetEmployeeTrack((int)CurrentUser.EmployeeCode, (int)RequestTypeEnum)).Response;
                model.TrackName = track.TrackName;
                // A null TrackId becomes 0.
                model.TrackCode = track.TrackId.GetValueOrDefault();
            }
            // Set again on both paths, so an edited request loaded from the API also carries this
            // type.
            model.RequestTypeCode = RequestTypeInt;
            return PartialView(model);
        }

        /// <summary>
        /// اضافة وتعديل
        /// </summary>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { Result = false, Message = GetModelError() });
            }

            // Editing is refused unless the stored request exists, has no approval, has MainType 0
            // and was created by the current user.
            if (model.MasterRequestCode != null)
            {
                var stored = (await _apiWFAcademicService.GetProfDevCommunityService(model.MasterRequestCode.Value)).Response;
                if ( stored == null
                  || stored.HaveAnyApproval
                  || stored.MainType != 0
                  || stored.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new { Result = false, Message = WFCommonRes.MsgCantEditRequestHaveAction });
                }
            }
            var resultMessage = string.Empty;
            var toMailingList = new List<EmployeeModel>();

            // The posted request type is ignored and replaced with this controller's type.
            model.RequestTypeCode = RequestTypeInt;
            WebApiResponse<MasterRequestPostResponseModel> response;
            if ( model.MasterRequestCode != null)
            {
               response =await _apiWFAcademicService.EditProfDevCommunityService(model, model.MasterRequestCode);

            }
            else
            {
                response =await _apiWFAcademicService.SaveProfDevCommunityService(model);

            }
            // On an API failure its message is returned, and no files are written and no email is
            // sent.
            if (!response.IsSucceded)
            {
                return Json(new { Result = false, Message = response.Message });
            }
            toMailingList = response.Response.lstMailAddresses;
            // For a new request the code exists only after the save, and the attachment paths
            // below depend on it.
            model.MasterRequestCode = response.Response.MasterRequestCode;
            // A null file list is treated like an empty one.
            if (model.WfMasterRequestsFiles?.Any()??false)
            {
                foreach (var file in model.WfMasterRequestsFiles)
                {
                    string PathDB;
                    // For each submitted file, the path is built from the file name, the request
                    // code and the type, and the database path comes back through the out
                    // argument.
                    AttachmentHelper.SaveRequestFile(GetWorkFlowPathAttachment(file.FileName, model.MasterRequestCode ?? 0, (RequestType)RequestTypeInt,
                                out PathDB), PathDB, file.FileName, false, false);
                }
            }

            // Folder layout is WorkFlowFolder, then the type padded to three digits, then the code
            // padded to seven; a type of 7 and a code of 123 give ".../007/0000123".
            var dir = new DirectoryInfo(Server.MapPath($"{CommonHelper.SelectedBranch.WorkFlowFolder}/{RequestTypeInt.ToString("000")}/{(model.MasterRequestCode??0).ToString("0000000")}"));
            if (dir.Exists)
            {
                foreach (var file in dir.GetFiles())
                {
                    // Any file in the folder whose name is not in the submitted list is deleted;
                    // with a null or empty list, the expression yields false, is negated to true,
                    // and every file in the folder goes.
                    if (!(model.WfMasterRequestsFiles?.Any(p => p.FileName == file.Name) ?? false))
                    {
                        file.Delete();
                    }
                }

            }

            var requestType = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            // Notices go out only when the request type has its email flag set; the recipients are
            // those returned by the save call.
            if (requestType.Response.SendEmailNotification)
            {
                var emailTemplate = await GetEmailTemplateForRequest(model, EmailTemplateCodes.ProfDevCommServiceNoticeToNextSignatory, toMailingList);
                SendMailWithEmbeddedImageWFAcademic((RequestType)RequestTypeInt, model.TrackCode, toMailingList, null, null, emailTemplate.Subject, emailTemplate.Body);
            }

            resultMessage = ValidationMessageRes.SaveSuccess;
            // Failures have already returned earlier, so Result is true here.
            return Json(new { Result = response.IsSucceded, Message = resultMessage });
        }

        /// <summary>
        /// Loads the request owner's and the current user's employee records, picks the template by
        /// code and by the owner's level, fills the template fields, Razor-parses the body and may
        /// extend the subject.
        /// </summary>
        private async Task<EmailTemplateModel> GetEmailTemplateForRequest(ApiMasterRequestsModel model, EmailTemplateCodes emailTemplateCodes, List<EmployeeModel> lstMailAddresses)
        {
            var p = await _apiWorkFlowService.GetEmployeeInfo(model.EmployeeCode.GetValueOrDefault());
            var employee = p.Response;
            var p1 = await _apiWorkFlowService.GetEmployeeInfo(CurrentUser.EmployeeCode.GetValueOrDefault());
            var currentEmployee = p1.Response;

            var repo = new BLL.Common.EmailTemplateRepository(ConnectionString, CurrentLanguage);
            // A null level on the owner becomes 0.
            var emailTemplate = repo.GetEmailTemplate((int)emailTemplateCodes, employee.LevelCode ?? 0);
            string receiverUserNameAr = string.Empty;
            string receiverUserNameEn = string.Empty;

            // More than one recipient gets a collective greeting, a single recipient gets their
            // own Arabic and English names, and an empty list leaves both strings empty.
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

            var templateFields = new ProfDevCommunityServiceFields();

            // The service type and partner are looked up only when their codes are set; otherwise
            // the fields stay empty strings.
            if (model.AcademicProfessionalDevelopmentCommunityService.ServiceTypeCode != null)
            {
                var ServiceType = (await _apiWFAcademicService.GetAcademicProfDevCommServiceType(model.AcademicProfessionalDevelopmentCommunityService.ServiceTypeCode)).Response;

                templateFields.ServiceTypeAr = ServiceType.Arabic_Name;
                templateFields.ServiceTypeEn = ServiceType.Name;
            }
            else
            {
                templateFields.ServiceTypeAr = string.Empty;
                templateFields.ServiceTypeEn = string.Empty;
            }

            if (model.AcademicProfessionalDevelopmentCommunityService.PartnerCode != null)
            {
                var Partner = (await _apiWFAcademicService.GetAcademicPartener(model.AcademicProfessionalDevelopmentCommunityService.PartnerCode)).Response;

                templateFields.PartnerAr = Partner.Arabic_Name;
                templateFields.PartnerEn = Partner.Name;
            }
            else
            {
                templateFields.PartnerAr = string.Empty;
                templateFields.PartnerEn = string.Empty;
            }

            templateFields.TotalBudget = model.AcademicProfessionalDevelopmentCommunityService.TotalBudget;

            templateFields.EmployeeName = employee.English_Name;
            templateFields.EmployeeNameAr = employee.Arabic_Name;
            templateFields.DepartmentName = employee.DepartmentName;
            templateFields.DepartmentNameAr = employee.DepartmentNameAr;
            templateFields.SectionName = employee.SectionName;
            templateFields.SectionNameAr = employee.SectionNameAr;

            // A null request date becomes DateTime.MinValue and prints as "0001-01-01".
            templateFields.RequestDate = model.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd");
            templateFields.PositionName = employee.PositionName;
            templateFields.PositionNameAr = employee.PositionNameAr;
            templateFields.EmployeeCode = employee.EmployeeCode.ToString();
            // The signatory is the current user, not the request owner.
            templateFields.SignatoryName = currentEmployee.English_Name;
            templateFields.SignatoryNameAr = currentEmployee.Arabic_Name;

            templateFields.ReceiverUserNameAr = receiverUserNameAr;
            templateFields.ReceiverUserNameEn = receiverUserNameEn;
            // The body is parsed only after every field is set, since parsing reads the values at
            // that moment.
            emailTemplate.Body = emailTemplate.Body.RazorParse(templateFields);
            if (emailTemplate.SubjectAppendCode.HasValue)
            {
                string append = string.Empty;
                // Only the two employee-name codes supply text; any other code appends an empty
                // string, leaving the subject with a trailing space.
                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode.Value)
                {
                    case SubjectAppendItems.EmployeeNameAr:
                        append = employee.Arabic_Name;
                        break;

                    case SubjectAppendItems.EmployeeNameEn:
                        append = employee.English_Name;
                        break;
                }
                emailTemplate.Subject = emailTemplate.Subject + " " + append;
            }
            return emailTemplate;
        }

        /// <summary>
        /// حذف
        /// </summary>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            // The defaults report a general error until the removal succeeds.
            var status = false;
            var message = ValidationMessageRes.GeneralError;
            try
            {
                var p = await _apiWFAcademicService.GetProfDevCommunityService(id);
                var data = p.Response;

                // Deletion is allowed only when the request has no approval and was created by the
                // current user.
                if ( data.HaveAnyApproval
                  || data.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new { Result = false, Message = WFCommonRes.MsgCantDeleteRequestHaveAction });
                }
                var proapi = await _apiWFAcademicService.RemoveProfDevCommunityServiceRequest(id);
                if (proapi.IsSucceded)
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
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Scientific Activity Request Error");
            }
            return Json(new { Result = status, Message = message });
        }

        /// <summary>
        /// الغاء الطلب
        /// </summary>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Cancel(int id)
        {
            // Beyond the action filter, cancelling needs the RequestCancel permission; without it
            // a view is returned rather than JSON.
            if (!CheckAuthorization((int)Permissions.RequestCancel))
            {
                return View(UnAuthorized);
            }
            var status = false;
            var message = string.Empty;
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);

            try
            {
                var toMailingList = new List<EmployeeModel>();
                // The request is loaded before cancelling so the cancellation email can be built
                // from its data.
                var p = await _apiWFAcademicService.GetProfDevCommunityServiceWithOutSigById(id);
                var model = p.Response;
                var apiModel = new ApiMasterRequestsModel();
                apiModel.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, clientDateTime, clientDateTime.ConvertDateToHijri(0));
                var p2 = await _apiWFAcademicService.CancelRequest(apiModel);
                // The cancel call returns the employees to notify.
                toMailingList = p2.Response;
                // If the cancel call fails, status stays false and the message stays empty.
                if (p2.IsSucceded)
                {
                    var emailTemplate = await GetEmailTemplateForRequest(model,EmailTemplateCodes.RequestCanceled, toMailingList);
                    SendMailWithEmbeddedImageWFAcademic((RequestType)RequestTypeInt, model.TrackCode, toMailingList, null, null, emailTemplate.Subject, emailTemplate.Body);
                    message = WFCommonRes.RequestCancelSaveSuccess;
                    status = true;
                }

            }
            catch (Exception ex)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Cancel Scientific Activity Request Error");
            }

            return Json(new { Result = status, Message = message });
        }

        public async Task<ActionResult> RequestSignaturesStatus(int id)
        {
            // The API's signature list for the request is passed unchanged to the shared partial
            // view.
            var signatures = (await _apiWFAcademicService.GetMasterRequestsSignatures(id)).Response;
            return PartialView("_RequestSignaturesStatus", signatures);
        }

        /// <summary>
        /// عرض تفاصيل الطلب
        /// </summary>
        public async Task<ActionResult> Details(int id)
        {
            var data = (await _apiWFAcademicService.GetProfDevCommunityServiceRequestDetails(id)).Response;
            // As in the grid, a child request takes its service details from its parent; the
            // parent is then cleared so the view gets a flat model.
            if (data != null && data.MainType > 0)
            {
                data.AcademicProfessionalDevelopmentCommunityService = data.ParentRequestNavigation.AcademicProfessionalDevelopmentCommunityService;
                data.ParentRequestNavigation = null;
            }
            return PartialView(data);
        }
        #endregion


    }
}
