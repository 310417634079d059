/*
 * Serves the signing side of change-section and department workflow requests, with every remote
 * call going through the injected workflow API service. Index loads the request type's comment
 * rules and resets the stored ordered-track flag. The grid read action returns the current user's
 * signatures for this request type. The GET Save builds the signing form for one signature, and
 * the POST Save submits a batch of approve or refuse decisions. MailBody and SendMail build and
 * send the notification email for a request.
 */
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using static BLL.Base.LogInterface;
using Telerik.Reporting;
using System.Web.UI.WebControls;
using Utility = ERPWeb.Helper.Utility;
using DALTATO.Integration.Dto;
using step = Models.WorkFlow.Step;
using Questions = Models.WorkFlow.Questions;
using System.Threading.Tasks;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class ChangeSectionDepartRequestSignatureController : WorkFlowBaseController
    {
        private const RequestType RequestTypeEnum = RequestType.ChangeSectionDepartRequest;
        private readonly IApiWorkFlowService _apiWorkFlowService;
        /// <summary>
        /// Integer form of the request type, used wherever the API or the header data expect a
        /// number rather than the enum.
        /// </summary>
        private const int RequestTypeInt = (int)RequestTypeEnum;

        public ChangeSectionDepartRequestSignatureController(IApiWorkFlowService apiWFService)
        {
            _apiWorkFlowService = apiWFService;
            // Replaces the integration manager's header data with data built for this request type
            // when the controller is constructed, so it is set before any action uses the service.
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        private bool ChangeSectionDepartRequestTrackIsOrdered
        {
            // Peek reads the value without marking it for removal, so the flag survives later
            // requests until it is overwritten; a missing entry reads as false.
            get => (bool)(TempData.Peek("ChangeSectionDepartRequestTrackIsOrdered") ?? false);
            set => TempData["ChangeSectionDepartRequestTrackIsOrdered"] = value;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] {15082 })]
        public async Task<ActionResult> Index()
        {
            var requestTypeModel = await _apiWorkFlowService.GetRequestType(RequestTypeInt);

            // A null result from the request-type lookup shows the failure view, and the
            // comment-mandatory flags are never put in the ViewBag.
            if (requestTypeModel is null)
                return View(ApiResponseFailure);

            var data = requestTypeModel.Response;
            ViewBag.SignatureRefusedComentMandatory = data.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = data.SignatureApprovedCommentMandatory;
            // Each visit to the list page resets the flag to false.
            ChangeSectionDepartRequestTrackIsOrdered = false;
            return View();
        }

        public async Task<ActionResult> ChangeSectionDepartRequestSignature_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // The user, the request type and the paging are overwritten on the server whatever the
            // client posted, so the grid only ever lists this user's signatures of this type.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var res = await _apiWorkFlowService.GetRequestSignaturesByUser(searchModel);
            var data = res.Response;

            // A null response becomes an empty paging result, so the grid gets an empty page
            // instead of a failed conversion.
            if (data is null)
                data = new();

            return Json(ConvertPagingResultToDataSourceResult(data), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15084, 15083 })]
        public async Task<ActionResult> Save(int id, int requestId)
        {
            // Builds the form model from the signature id and request id; its MasterRequestCode is
            // what the request lookup below uses.
            var requestSignatureModel = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);

            var modelResult = await _apiWorkFlowService.GetChangeSectionDepartRequest(requestSignatureModel.MasterRequestCode);

            var model = modelResult.Response;

            // A null model ends the action here, before any of its members are read.
            if (model is null)
                return View(ApiResponseFailure);

            // When MainType is above zero, the change-section details are taken from the parent
            // request, and the parent graph is then dropped so the view model does not carry it.
            if (model != null && model.MainType > 0)
            {
                model.ChangeSectionDepartRequest = model.ParentRequestNavigation.ChangeSectionDepartRequest;
                model.ParentRequestNavigation = null;

            }

            // Finds the signature row this form is for; if no row has the given id, StepNumber
            // falls back to 0.
            var signatureModel = model.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id);

            requestSignatureModel.StepNumber = signatureModel?.StepNumber ?? 0;
            ViewBag.TrackIsOrdered = model.TrackCodeNavigation.IsOrdered;
            ViewBag.RequestModel = model;
            // Loads the request type again so that the form gets the same approve and refuse
            // comment rules as the list page.
            var requestTypeModel = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            var data = requestTypeModel.Response;
            ViewBag.SignatureApprovedCommentMandatory = data.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = data.SignatureRefusedComentMandatory;

            return PartialView(requestSignatureModel);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15084 })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            var anyException = false;

            // A single undecided row (Approved == 0) rejects the whole batch before anything is
            // saved. For example, with three rows where one is 0, none of them is saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
            {

                return Json(new { IsSuccess = false, message = ValidationMessageRes.SelectAnotherOption });
            }

            // Each row is saved on its own. A failed result or an exception only sets anyException
            // and the loop goes on, so earlier saves are not rolled back.
            foreach (var requestSignature in lstRequestSignatureModel)
            {
                try
                {
                    // The client's local time is worked out for each row, and the Hijri date is
                    // derived from that same value, so both dates stored on a row agree.
                    var localDate = GetClientDateTime(DateTime.UtcNow);
                    requestSignature.SetFactorBeforeSaveSig(localDate, DateUtilities.ConvertDateToHijri(localDate), CurrentUser.UserCode, RequestTypeInt);
                    var result = await _apiWorkFlowService.SaveSignature(requestSignature);
                    var res = result.Response;
                    if (!result.IsSucceded)
                        anyException = true;

                }
                catch (Exception ex)
                {
                    anyException = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, $"Save  Change Section Depart Request Signature Error");
                }
            }

            // A failure is reported as a failure only for a one-row batch, and that path returns
            // before the hub is notified. With three rows and one failure, the reply is IsSuccess
            // true with the partial-error message.
            if (anyException && lstRequestSignatureModel.Count == 1)
                return Json(new { IsSuccess = false, message = ValidationMessageRes.SaveFailed });

            // Notifies the workflow hub for this request type whenever the batch got past the
            // single-row failure check.
            StartWorkFlowHub((RequestType)RequestTypeInt);

            return anyException ? Json(new { IsSuccess = true, message = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows }) : Json(new { IsSuccess = true, message = ValidationMessageRes.SaveSuccessWithSendingEmail });
        }

        /// <summary>
        /// Wraps the one recipient in a list for the shared send helper. The request's track code
        /// and master request code go along, with the code read as 0 when it is null.
        /// </summary>
        void SendMail(EmployeeModel employee, EmailTemplateModel emailTemplate, ApiMasterRequestsModel model)
        {
            List<EmployeeModel> employees = new List<EmployeeModel>
            {
                employee
            };

            SendMailWithEmbeddedImagesAsync(RequestTypeEnum, model.TrackCode, employees, null, null, emailTemplate.Subject, emailTemplate.Body, model.MasterRequestCode.GetValueOrDefault());

        }

        /// <summary>
        /// Builds the email for a request. emptype picks the reject, returned or reply template for
        /// the current user's level, read as 0 when LevelCode is null. Any other emptype leaves an
        /// empty template model. A given afterTrackEmailTemplateCode replaces whichever template
        /// was chosen, by loading it by id.
        /// </summary>
        async Task<EmailTemplateModel> MailBody(ApiMasterRequestsModel model, byte emptype, EmployeeModel signatoryEmployee, EmployeeModel receiverUser, int? afterTrackEmailTemplateCode = null)
        {
            // Holds the current user's employee details, which drive both the template level and
            // the optional subject suffix below.
            var employeeModel = new EmployeeRepository(ConnectionString, CurrentLanguage).GetEmpInfoForEmailTemplate(CurrentUser.EmployeeCode.GetValueOrDefault());
            EmailTemplateRepository _emailBLL = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            EmailTemplateModel emailTemplate = new EmailTemplateModel();

            switch (emptype)
            {
                case (int)Models.Common.EmplTemp.EmplTempReject:
                    emailTemplate = _emailBLL.GetEmailTemplate((int)EmailTypes.ChangeSectionDepartRequest_reject, employeeModel.LevelCode ?? 0);
                    break;

                case (int)Models.Common.EmplTemp.EmplTemplReturned:
                    emailTemplate = _emailBLL.GetEmailTemplate((int)EmailTypes.ChangeSectionDepartRequest_returned, employeeModel.LevelCode ?? 0);
                    break;

                case (int)Models.Common.EmplTemp.EmplTempReply:
                    emailTemplate = _emailBLL.GetEmailTemplate((int)EmailTypes.ChangeSectionDepartRequest_reply, employeeModel.LevelCode ?? 0);
                    break;
            }


            if (afterTrackEmailTemplateCode.HasValue)
            {
                emailTemplate = _emailBLL.GetById(afterTrackEmailTemplateCode.Value);
            }

            // Each division and department name pair is filled from its navigation object when it
            // is loaded. Otherwise both language fields are set to empty strings so the template
            // still renders.
            var mailParameter = new ChangeSectionDepartRequestFields();

            if (model.ChangeSectionDepartRequest.OldDivisionCodeNavigation != null)
            {
                mailParameter.OldDivisionAr = model.ChangeSectionDepartRequest.OldDivisionCodeNavigation.ArabicName;
                mailParameter.OldDivisionEn = model.ChangeSectionDepartRequest.OldDivisionCodeNavigation.Name;
            }
            else
            {
                mailParameter.OldDivisionAr = string.Empty;
                mailParameter.OldDivisionEn = string.Empty;
            }

            if (model.ChangeSectionDepartRequest.NewDivisionCodeNavigation != null)
            {
                mailParameter.NewDivisionAr = model.ChangeSectionDepartRequest.NewDivisionCodeNavigation.ArabicName;
                mailParameter.NewDivisionEn = model.ChangeSectionDepartRequest.NewDivisionCodeNavigation.Name;

            }
            else
            {
                mailParameter.NewDivisionAr = string.Empty;
                mailParameter.NewDivisionEn = string.Empty;
            }

            if (model.ChangeSectionDepartRequest.OldDepartmentCodeNavigation != null)
            {
                mailParameter.OldDepartmentAr = model.ChangeSectionDepartRequest.OldDepartmentCodeNavigation.Arabic_Name;
                mailParameter.OldDepartmentEn = model.ChangeSectionDepartRequest.OldDepartmentCodeNavigation.Name;
            }
            else
            {
                mailParameter.OldDepartmentAr = string.Empty;
                mailParameter.OldDepartmentEn = string.Empty;
            }

            // New department and section names are filled only when SectionCode is set
            // and both the new department and section navigations are loaded; in every other case
            // all four fields are blank strings.
            if (!string.IsNullOrEmpty(model.ChangeSectionDepartRequest.SectionCode) && model.ChangeSectionDepartRequest.NewDepartmentCodeNavigation is not null
                && model.ChangeSectionDepartRequest.SectionCodeNavigation is not null)
            {
                mailParameter.NewDepartmentAr = model.ChangeSectionDepartRequest.NewDepartmentCodeNavigation.Arabic_Name;
                mailParameter.NewDepartmentEn = model.ChangeSectionDepartRequest.NewDepartmentCodeNavigation.Name;
                mailParameter.SectionNameAr = model.ChangeSectionDepartRequest.SectionCodeNavigation.ArabicName;
                mailParameter.SectionNameEn = model.ChangeSectionDepartRequest.SectionCodeNavigation.Name;
            }
            else
            {
                mailParameter.NewDepartmentAr = string.Empty;
                mailParameter.NewDepartmentEn = string.Empty;
                mailParameter.SectionNameAr = string.Empty;
                mailParameter.SectionNameEn = string.Empty;
            }

            // A null RequestDate formats as the default DateTime, giving "0001-01-01".
            mailParameter.RequestDate = model.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd");
            // A null signatory or receiver gives empty names rather than an exception.
            mailParameter.SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name;
            mailParameter.SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name;
            mailParameter.ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name;
            mailParameter.ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name;
            // Renders the template body as Razor markup, with mailParameter as its model, so
            // placeholders in the body are filled from the fields set above.
            emailTemplate.Body = ExtentionMethods.RazorParse(emailTemplate.Body, mailParameter);

            // When SubjectAppendCode is set, the current user's Arabic or English name is added
            // after a space. For example, a subject "Request" with the Arabic-name code becomes
            // "Request" followed by a space and that name. An unrecognised code adds only a
            // trailing space.
            if (emailTemplate.SubjectAppendCode != null)
            {
                string subjectLine = string.Empty;
                switch (emailTemplate.SubjectAppendCode.Value)
                {
                    case (byte)SubjectAppendItems.subjectAppendItemEmployeeNameAr:
                        subjectLine = employeeModel.Arabic_Name;
                        break;

                    case (byte)SubjectAppendItems.subjectAppendItemEmployeeNameEn:
                        subjectLine = employeeModel.English_Name;
                        break;
                }

                emailTemplate.Subject = emailTemplate.Subject + " " + subjectLine;
            }

            return emailTemplate;
        }

    }
}
