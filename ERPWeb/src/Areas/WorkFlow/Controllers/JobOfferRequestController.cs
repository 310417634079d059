/*
 * Serves the job offer workflow request screens: a Kendo grid list, details, create and edit,
 * delete, cancel, refuse and resubmit, emailing the offer as a PDF, and report pages. Data moves
 * through two injected API services, the workflow service for requests and offers and the
 * recruitment service for job parameters and foreigner users. Saving is two-phase: the job offer
 * record is stored first, then the master workflow request is added or edited with the offer's
 * returned codes. prepareJobOffer rebuilds the offer's parameter rows and foreigner contact fields
 * before a form is shown. Successful changes call StartWorkFlowHub so other connected clients are
 * told about them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using BLL.Common;
using BLL.Recruitment;
using CrystalDecisions.CrystalReports.Engine;
using ERPWeb.Areas.Recruitment.IServices;
using ERPWeb.Areas.Recruitment.Services;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Recruitment;
using Models.Security;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using RazorEngine;
using DALTATOWeb.Helper;

namespace ERPWeb.Areas.WorkFlow.Controllers
{

    public class JobOfferRequestController : WorkFlowBaseController
    {

        /// <summary>
        /// The request type is kept both as the enum, which StartWorkFlowHub takes, and as its int
        /// value, which the API calls take.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.JobOfferRequest;
        private const int RequestTypeInt = (int)RequestType.JobOfferRequest;
        #region Objects and Variables

        /// <summary>
        /// Workflow API client. Its integration manager's header data is assigned in the
        /// constructor, before any action uses the service.
        /// </summary>
        private readonly IApiWorkFlowService _apiWFService;
        private readonly IApiRecruitmentService _apiRecruitmentService;
        #endregion

        #region Constructors
        public JobOfferRequestController(IApiWorkFlowService apiWFService, IApiRecruitmentService apiRecruitmentService)
        {
            _apiWFService = apiWFService;
            // Tags the workflow service's integration calls with the job offer request type.
            _apiWFService._integrationManager.HeaderData = DALTATO.Integration.Dto.HeaderData.CreateHeaderData((int)RequestTypeInt);
            _apiRecruitmentService = apiRecruitmentService;
        }
        #endregion

        #region Actions

        /// <summary>
        /// Loads the request type definition only to pass its print setting to the view. If the
        /// lookup returns null, the view is rendered with the base class's failure model instead.
        /// </summary>
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIDs.JobOfferRequestIndex })]
        public async Task<ActionResult> Index()
        {
            var requestTypeResult = await _apiWFService.GetRequestType(RequestTypeInt);
            if (requestTypeResult == null)
            {
                return View(ApiResponseFailure);
            }
            else
            {
                ApiRequestTypeModel requestTypeModel = requestTypeResult.Response;
                ViewBag.RequestTypeRepoPrint = requestTypeModel.RequsetPrint;
            }
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIDs.JobOfferRequestIndex })]
        public async Task<ActionResult> JobOfferRequest_Read([DataSourceRequest] DataSourceRequest request, JobOfferRequestSearch searchModel)
        {
            // The user code and request type are always set on the server, overwriting any values
            // the client posted for these search fields.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = (int)RequestTypeInt;
            // Turns the Kendo grid's paging and sort request into the API's paging format.
            searchModel.PagingRequest = this.ConvertDataSourceRequestToPagingRequest(request);

            var result = await _apiWFService.GetSearchJobOfferRequest(searchModel);

            List<JobOfferRequestOutPutGridModel> model = result.Response;
            // A null response becomes an empty list, so ToDataSourceResult still returns a valid,
            // empty grid result.
            if (model == null)
            {
                model = new List<JobOfferRequestOutPutGridModel>();
            }

            return Json(model.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The id is a master request code. The loaded request is passed through prepareJobOffer so
        /// the read-only view shows the same parameter rows and foreigner fields as the edit form.
        /// </summary>
        public async Task<ActionResult> Details(int id)
        {


            var result = await _apiWFService.GetJobOfferRequestByMasterCode(id);
            ApiMasterRequestsModel model = result.Response;
            await prepareJobOffer(model);
            ViewBag.IsViewDetails = true;
            return View(model);
        }

        /// <summary>
        /// Renders the approval signature status of the master request in a shared partial view.
        /// </summary>
        public async Task<ActionResult> JobOfferRequestSignatures(int id)
        {
            var result = await _apiWFService.GetMasterRequestsSignatures(id);
            List<ApiMasterRequestsSignatureModel> model = result.Response;

            return PartialView("_RequestSignaturesStatus", model);
        }

        /// <summary>
        /// The id arrives encrypted in the URL. An empty value leaves id at 0, which opens a new
        /// request instead of an edit.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIDs.JobOfferRequestAdd, (int)SecurityPrivilegeIDs.JobOfferRequestEdit })]
        public async Task<ActionResult> Save(string strId)
        {
            int id = 0;
            if (!string.IsNullOrEmpty(strId))
            {
                // Convert.ToInt32 throws if the decrypted text is not an integer.
                id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            }
            // Client-local time is used, and the same instant is also converted to a Hijri date
            // for the request's audit fields.
            DateTime CurrentDateTime = GetClientDateTime(DateTime.UtcNow);

            ApiMasterRequestsModel model;
            if (id > 0)
            {
                var result = await _apiWFService.GetJobOfferRequestByMasterCode(id);
                model = result.Response;
                // Stamps the editing user, the time and the language onto the loaded request
                // before it is shown again.
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, CurrentDateTime, DateUtilities.ConvertDateToHijri(CurrentDateTime), CurrentLanguage);
                await prepareJobOffer(model);
            }
            else
            {
                // A new request starts with an empty job offer and an empty detail list. The rows
                // are filled later by GetJobOfferdetail once a job is chosen.
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode, CurrentDateTime, DateUtilities.ConvertDateToHijri(CurrentDateTime));
                model.JobOfferRequest = new JobOfferRequestModel();
                model.JobOfferRequest.JobOfferDetails = new List<WFJobOfferDetailModel>();
                // A user with no employee code gets the form as a partial view with no track, and
                // ViewBag.isViewDetails is not set on that path.
                if (CurrentUser.EmployeeCode == null)
                {
                    return this.PartialView(model);
                }
                else
                {
                    // Looks up the workflow track for the employee and this request type. A null
                    // TrackId becomes 0.
                    var resultTrack = await _apiWFService.GetEmployeeTrack((int)CurrentUser.EmployeeCode, RequestTypeInt, false);
                    if (resultTrack != null && resultTrack.Response != null)
                    {
                        model.TrackName = resultTrack.Response.TrackName;
                        model.TrackCode = resultTrack.Response.TrackId.GetValueOrDefault();
                    }
                }

            }

            ViewBag.isViewDetails = false;
            return View(model);
        }

        /// <summary>
        /// Loads the stored offer by its code, where a null code is sent as 0. If the offer exists,
        /// one detail row is built for each parameter configured for the request's recruit job, and
        /// the stored values are copied by matching parameter code. Example: parameters 5 and 7 are
        /// configured and the offer stores values only for 5, so row 5 gets its values and row 7
        /// gets nulls. Stored values for parameters that are no longer configured are dropped. If
        /// no offer is found, the model is left unchanged.
        /// </summary>
        private async Task prepareJobOffer(ApiMasterRequestsModel model)
        {
            var resultJobOfferResult = await _apiWFService.GetJobOfferCustomForWFRequest(model.JobOfferRequest.JobOfferCode.GetValueOrDefault());
            WFJobOfferModel resultJobOffer = resultJobOfferResult.Response;

            if (resultJobOffer != null)
            {
                List<WFJobOfferDetailModel> jobOfferDetails = new List<WFJobOfferDetailModel>();
                // Only the first stored detail with each parameter code is used for each value
                // column.
                foreach (var jobOfferParameterModel in (await _apiRecruitmentService.GetJobOfferParametersByRecruitJobCode(model.JobOfferRequest.RecruitJobCode)).Response)
                {
                    jobOfferDetails.Add(new WFJobOfferDetailModel()
                    {
                        JobOfferParameterCode = jobOfferParameterModel.JobOfferParameterCode,
                        OrderNo = jobOfferParameterModel.StepNumber,
                        ParameterType = jobOfferParameterModel.ParameterType,
                        ParameterName = jobOfferParameterModel.Name,
                        ParameterNameAr = jobOfferParameterModel.Arabic_Name,
                        ParameterValue = (resultJobOffer != null)
                                                ? resultJobOffer.JobOfferDetails
                                                .Where(p => p.JobOfferParameterCode == jobOfferParameterModel.JobOfferParameterCode)
                                                .Select(s => s.ParameterValue)
                                                .FirstOrDefault()
                                                : null,
                        ParameterValue2 = (resultJobOffer != null)
                                                ? resultJobOffer.JobOfferDetails
                                                .Where(p => p.JobOfferParameterCode == jobOfferParameterModel.JobOfferParameterCode)
                                                .Select(s => s.ParameterValue2)
                                                .FirstOrDefault()
                                                : null,
                        ParameterValueEn = (resultJobOffer != null)
                                                ? resultJobOffer.JobOfferDetails
                                                .Where(p => p.JobOfferParameterCode == jobOfferParameterModel.JobOfferParameterCode)
                                                .Select(s => s.ParameterValueEn)
                                                .FirstOrDefault()
                                                : null
                    });
                }
                // The rebuilt rows replace whatever details the request already had, and the
                // foreigner contact fields come from the stored offer.
                model.JobOfferRequest.JobOfferDetails = jobOfferDetails;
                model.JobOfferRequest.ForeignerArabic_Name = resultJobOffer.ForeignerArabic_Name;
                model.JobOfferRequest.ForeignerName = resultJobOffer.ForeignerName;
                model.JobOfferRequest.ForeignerPhoneNumber = resultJobOffer.ForeignerPhoneNumber;
                model.JobOfferRequest.ForeignerEmail = resultJobOffer.ForeignerEmail;
            }


        }

        /// <summary>
        /// Saves the job offer first, then the workflow request that points at it. offerParams
        /// holds extra form fields keyed by parameter code, which prepareOfferParams merges into
        /// the offer details.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIDs.JobOfferRequestAdd, (int)SecurityPrivilegeIDs.JobOfferRequestEdit, (int)SecurityPrivilegeIDs.RefuseAndAddNewRequest })]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model, Dictionary<string, string>
            offerParams)
        {
            // Copies the offer fields out of the posted request. A null JobOfferCode means the
            // offer is new.
            var jobOfferModel = new WFJobOfferModel
            {
                JobOfferCode = model.JobOfferRequest.JobOfferCode,
                JobOfferDetails = model.JobOfferRequest.JobOfferDetails,
                RecruitJobCode = model.JobOfferRequest.RecruitJobCode,
                ForeignerUserCode = model.JobOfferRequest.ForeignerUserCode,
                ForeignerArabic_Name = model.JobOfferRequest.ForeignerArabic_Name,
                ForeignerPhoneNumber = model.JobOfferRequest.ForeignerPhoneNumber,
                ForeignerEmail = model.JobOfferRequest.ForeignerEmail,
                ForeignerName = model.JobOfferRequest.ForeignerName,
                IdentityNumber = model.JobOfferRequest.IdentityNumber,
                NationalityCode = model.JobOfferRequest.NationalityCode,
                CountryCode = model.JobOfferRequest.CountryCode
            };
            // Must run before the save so the values posted under the extra keys are included in
            // the stored details.
            prepareOfferParams(jobOfferModel, offerParams);
            var resultJobOffer = await _apiWFService.SaveJobOfferFromWF(jobOfferModel);
            var success = resultJobOffer.IsSucceded;
            // The saved offer from the response replaces the local one, so the codes set by the
            // server are available below.
            jobOfferModel = resultJobOffer.Response;
            if (success)
            { 
                model.RequestTypeCode = RequestTypeInt;
                // The request must carry the saved offer's codes. For a new offer these are the
                // newly created foreigner user and offer.
                model.JobOfferRequest.ForeignerUserCode = jobOfferModel.ForeignerUserCode;
                model.JobOfferRequest.JobOfferCode = jobOfferModel.JobOfferCode;

                DALTATO.Integration.Dto.WebApiResponse<ApiMasterRequestsModel> result;
                // A present MasterRequestCode means the request already exists and is edited;
                // otherwise a new request is added.
                if (model.MasterRequestCode.HasValue)
                {
                    result = await _apiWFService.EditJobOfferRequest(model);
                }
                else
                {
                    result = await _apiWFService.AddJobOfferRequest(model);
                }
                if (result.IsSucceded)
                { // Communicate With Other Clients || Contains #SignalR
                    // Notifies other clients through SignalR only after the request itself was
                    // saved.
                    StartWorkFlowHub(RequestTypeEnum);
                    return Json(new { result = true, message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccessWithSendingEmail });

                }
                // If adding a new request fails, the offer saved just above is deleted again so no
                // offer is left without a request. Detail rows are deleted before their parent
                // offer row. An offer saved during a failed edit is kept.
                if (!result.IsSucceded)
                {
                    if (!model.MasterRequestCode.HasValue)
                    {
                        var strSQL = new StringBuilder();
                        strSQL.AppendLine(string.Format("delete from Rec_JobOfferDetail   where JobOfferCode={0}  ", jobOfferModel.JobOfferCode));
                        strSQL.AppendLine(string.Format("delete from Rec_JobOffer where JobOfferCode={0} ", jobOfferModel.JobOfferCode));
                        DALTATO.Dapper.DapperDataLayer.Execute(ConnectionString, strSQL.ToString());
                    }
                }
                // Returns the workflow API's own failure message to the client.
                return Json(new { result = false, message = result.Message });
            }
            else
            {
                // The offer could not be saved, so no request call was made.
                return Json(new { result = false, message = Models.Base.Resources.ValidationMessageRes.SaveFailed });
            }
        }

        /// <summary>
        /// Merges the extra form fields into the offer details, and entries with an empty value are
        /// skipped. A key shaped like "code_column" updates the existing row with that code: "12_1"
        /// sets ParameterValue2, "12_2" sets ParameterValueEn, and other column numbers are
        /// ignored. A key with no underscore, such as "12", adds a new row whose ParameterValue and
        /// ParameterValueEn are both set to the value.
        /// </summary>
        private static void prepareOfferParams(WFJobOfferModel model, Dictionary<string, string> offerParams)
        {
            foreach (var kvp in offerParams)
            {
                if (kvp.Key.Contains('_') && !String.IsNullOrEmpty(kvp.Value))
                {
                    // Convert.ToInt32 throws if either part of the key is not numeric.
                    var jobOfferParameterCode = Convert.ToInt32(kvp.Key.Split('_')[0]);
                    var columnNumber = Convert.ToInt32(kvp.Key.Split('_')[1]);
                    if (columnNumber == 1)
                    {
                        // If no row has that parameter code, the value is dropped without any
                        // error.
                        var currentItem = model.JobOfferDetails.FirstOrDefault(p => p.JobOfferParameterCode == jobOfferParameterCode);
                        if (currentItem != null)
                        {
                            currentItem.ParameterValue2 = kvp.Value;
                        }
                    }
                    else if (columnNumber == 2 && !String.IsNullOrEmpty(kvp.Value)) //english
                    {
                        var currentItem = model.JobOfferDetails.FirstOrDefault(p => p.JobOfferParameterCode == jobOfferParameterCode);
                        if (currentItem != null)
                        {
                            currentItem.ParameterValueEn = kvp.Value;
                        }
                    }
                }
                else
                {
                    if (!String.IsNullOrEmpty((kvp.Value)))
                    {
                        model.JobOfferDetails.Add(
                        new WFJobOfferDetailModel
                        {
                            JobOfferParameterCode = Convert.ToInt32(kvp.Key),
                            ParameterValue = kvp.Value,
                            ParameterValueEn = kvp.Value
                        }
                        );
                    }
                }

            }
        }

        /// <summary>
        /// Builds empty input rows for the parameters configured for the selected recruit job,
        /// ordered by nothing but what the API returns. With no job selected, the partial is
        /// rendered with an empty list.
        /// </summary>
        public async Task<ActionResult> GetJobOfferdetail(int? recruitJobCode)
        {
            if (!recruitJobCode.HasValue)
            {
                return PartialView("_AddOffer", new List<WFJobOfferDetailModel>());
            }

            var model = (await _apiRecruitmentService.GetJobOfferParametersByRecruitJobCode(recruitJobCode.GetValueOrDefault())).Response
                .Select(jobOfferParameterModel => new WFJobOfferDetailModel()
                {
                    JobOfferParameterCode = jobOfferParameterModel.JobOfferParameterCode,
                    OrderNo = jobOfferParameterModel.StepNumber,
                    ParameterType = jobOfferParameterModel.ParameterType,
                    ParameterName = jobOfferParameterModel.Name,
                    ParameterNameAr = jobOfferParameterModel.Arabic_Name
                }).ToList();

            return PartialView("_AddOffer", model);
        }

        /// <summary>
        /// Re-renders the offer rows that were posted back, so the client can refresh the partial
        /// without another API call.
        /// </summary>
        public ActionResult ReloadPartial(List<WFJobOfferDetailModel> jobOfferDetails)
        {
            return PartialView("_AddOffer", jobOfferDetails);
        }

        /// <summary>
        /// Any exception is logged and reported as a general error. The hub is notified only when
        /// the delete succeeded.
        /// </summary>
        [Audit]
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIDs.JobOfferRequestDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            bool success;
            string message;
            try
            {
                var result = await _apiWFService.RemoveJobOfferRequest(id);

                if (result.IsSucceded)
                {
                    success = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    success = false;
                    message = ValidationMessageRes.DeleteFailed;
                }
            }
            catch (Exception ex)
            {
                success = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Delete General Request Error");
            }

            if (success)
            {
                StartWorkFlowHub(RequestTypeEnum);
            }
            return Json(new { result = success, message = message });
        }

        /// <summary>
        /// Builds a cancel request for the master request and sends it to the workflow API. If the
        /// API reports failure without throwing, status stays false and the message stays empty.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIDs.JobOfferRequestCancel })]
        public async Task<ActionResult> Cancel(int id)
        {
            bool status = false;
            string message = string.Empty;
            DateTime CurrentDateTime = GetClientDateTime(DateTime.UtcNow);
            try
            {
                var r = await _apiWFService.GetJobOfferReqWithOutSigById(id);
                var jobOfferRequest = r.Response;
                ApiMasterRequestsModel masterRequest = new ApiMasterRequestsModel();
                // The factory fills the cancel request with the request id, the cancelling user
                // and client-local Gregorian and Hijri times.
                masterRequest.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, CurrentDateTime, DateUtilities.ConvertDateToHijri(CurrentDateTime));

                var requestResult = await _apiWFService.CancelRequest(masterRequest);
                if (requestResult.IsSucceded)
                {
                    message = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    status = true;
                }
            }
            catch (Exception ex)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Cancel Job Offer Request Error");
            }
            // Unlike Delete, the hub is notified whether or not the cancel succeeded.
            StartWorkFlowHub(RequestTypeEnum);
            return Json(new { result = status, message = message });
        }

        /// <summary>
        /// Shows the send email form prefilled with the candidate's address, name, offer and
        /// foreigner user.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIDs.JobOfferRequestSendEmail })]
        public ActionResult SendMail(string mail, string name, int jobOfferCode, int foreignerUserCode)
        {
            JobOfferRequestSendEmailModel model = new JobOfferRequestSendEmailModel()
            {
                Email = mail,
                ForeignerUserName = name,
                JobOfferCode = jobOfferCode,
                ForeignerUserCode = foreignerUserCode
            };
            return PartialView(model);
        }

        /// <summary>
        /// Sends the offer to the candidate as a PDF attachment. If the address fails validation,
        /// the mailing list is empty, nothing is sent and the failure message is returned.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIDs.JobOfferRequestSendEmail })]
        [HttpPost]
        public async Task<ActionResult> SendMail(JobOfferRequestSendEmailModel model)
        {
            var maillingList = GetToMailingList(model.Email, model.ForeignerUserName);
            bool success = false;
            if (maillingList != null && maillingList.Any())
            {
                // The template body is rendered with the foreigner's stored contact data, not with
                // the name typed into the form.
                var emailTemplate = await GetEmailTemplate(model.ForeignerUserCode, EmailTemplateCodes.JobOfferRequestSendEmail);
                var attachments = GetAttachments(model.JobOfferCode);
                success = SendMailWithEmbeddedImagesAsync(ConnectionString, maillingList, null,
                    attachments, emailTemplate.Subject, emailTemplate.Body,
                    Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""), "SendOfferForCndidate",
                model.JobOfferCode, 4);
            }
            if (success)
            {
                return Json(new { result = true, message = ValidationMessageRes.SaveSuccessWithSendingEmail });
            }
            else
            {
                return Json(new { result = false, message = ValidationMessageRes.MsgSendEmailFailed });
            }
        }

        /// <summary>
        /// Loads the foreigner user from the recruitment API and the email template for the current
        /// language. The template body is then rendered through Razor with the foreigner's names,
        /// phone number and email.
        /// </summary>
        private async Task<EmailTemplateModel> GetEmailTemplate(int foreignerUserCode, EmailTemplateCodes emailTemplateCode)
        {
            var foreignerUserModel = await _apiRecruitmentService.GetForeignerUserById(foreignerUserCode);
            var emailTemplate = new EmailTemplateRepository(ConnectionString, CurrentLanguage)
                .GetEmailTemplate((int)emailTemplateCode);
            JobOfferRequestFields model = new JobOfferRequestFields()
            {
                ForeignerArabic_Name = foreignerUserModel.Response.Arabic_Name,
                ForeignerName = foreignerUserModel.Response.Name,
                ForeignerPhoneNumber = foreignerUserModel.Response.PhoneNumber,
                ForeignerEmail = foreignerUserModel.Response.Email
            };
            emailTemplate.Body = RazorParse(emailTemplate.Body, model);
            return emailTemplate;
        }

        private string RazorParse(string body, object model)
        {
            return Razor.Parse("@model " + model.GetType().FullName + Environment.NewLine + body, model);
        }

        /// <summary>
        /// A configuration flag picks the Crystal Reports or the Telerik Reporting renderer, and
        /// either way the list holds exactly one PDF. Convert.ToBoolean throws if the configured
        /// value is not a boolean string.
        /// </summary>
        private List<Attachment> GetAttachments(int jobOfferCode)
        {
            List<Attachment> attachments = new List<Attachment>();
            if (Convert.ToBoolean(CommonHelper.GetConfigParameter("WFViewReportInCrystal").ConfigValue))
            {
                Attachment attachment = GetCrystalReport(jobOfferCode);
                attachments.Add(attachment);
            }
            else
            {
                Attachment attachment = GetTeleriKReport(jobOfferCode);
                attachments.Add(attachment);
            }
            return attachments;
        }

        /// <summary>
        /// A report under Custom/&lt;branch database name&gt; is used when the file exists;
        /// otherwise the shared RecruitmentOffers.rpt is used.
        /// </summary>
        private static Attachment GetCrystalReport(int jobOfferCode)
        {
            var reportName = @"Areas/Recruitment/Reports/Rpt/Custom/" + CommonHelper.SelectedBranch.DatabaseName + "/RecruitmentOffers.rpt";
            var physicalReportPath = Path.Combine(CommonHelper.ApplicationPath, reportName);
            if (!System.IO.File.Exists(physicalReportPath))
            {
                reportName = @"Areas/Recruitment/Reports/Rpt/RecruitmentOffers.rpt";
                physicalReportPath = Path.Combine(CommonHelper.ApplicationPath, reportName);
            }

            // The Crystal record selection formula limits the report to this one job offer.
            string strFormula = "{Rec_JobOffer.JobOfferCode}=" + jobOfferCode;

            FormulaFieldModel ffm = new FormulaFieldModel();
            // Values are wrapped in single quotes so the formula fields receive them as string
            // literals.
            ffm.Company = "'" + CommonHelper.BranchNameAr + "'";
            ffm.UserName = "'" + CommonHelper.CurrentUser.UserName + "'";
            var rpt = CrystalReportHelper.ConfigureCrystalReport(physicalReportPath, strFormula, ffm, "", "",false,false,true);
            Stream stream = rpt.ExportToStream(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat);
            // The stream is rewound so the attachment reads the PDF from its first byte. It stays
            // open after the report is closed and disposed, because the mail attachment still
            // needs it.
            stream.Seek(0, SeekOrigin.Begin);
            rpt.Close();
            rpt.Dispose();

            var fileName = $"RecruitmentOffers.pdf";
            Attachment attachment = new Attachment(stream, fileName, "application/pdf");
            return attachment;
        }

        /// <summary>
        /// Loads the .trdx definition from disk and points its SQL data source at the branch
        /// connection. A WHERE filter on this job offer is appended to the end of the stored select
        /// command, and the report is then rendered to PDF in memory.
        /// </summary>
        private static Attachment GetTeleriKReport(int jobOfferCode)
        {
            string reportFileName = "Areas/Recruitment/Reports/RecruitmentOffers.trdx";
            Telerik.Reporting.Report report;
            using (var fs = new FileStream(Path.Combine(CommonHelper.ApplicationPath, reportFileName), FileMode.Open, FileAccess.Read))
            {
                Telerik.Reporting.XmlSerialization.ReportXmlSerializer xmlSerializer = new Telerik.Reporting.XmlSerialization.ReportXmlSerializer();
                report = (Telerik.Reporting.Report)xmlSerializer.Deserialize(fs);
            }

            (report.DataSource as Telerik.Reporting.SqlDataSource).ConnectionString = CommonHelper.BranchAppConnection;
            string strFilter = " where [Rec_JobOffer].[JobOfferCode] = " + jobOfferCode;
            var strSelectCommand = (report.DataSource as Telerik.Reporting.SqlDataSource).SelectCommand;
            (report.DataSource as Telerik.Reporting.SqlDataSource).SelectCommand = strSelectCommand + strFilter;

            Telerik.Reporting.Processing.ReportProcessor reportProcessor = new Telerik.Reporting.Processing.ReportProcessor();
            // A StandardPrintController is given to the processor, with no print dialog, for
            // rendering on the server.
            var printController = new System.Drawing.Printing.StandardPrintController();
            reportProcessor.PrintController = printController;
            var renderReport = reportProcessor.RenderReport("PDF", report, null);
            // Position 0 lets the attachment read the rendered bytes from the start. The file name
            // comes from the report definition's Name.
            Stream stream = new MemoryStream(renderReport.DocumentBytes) { Position = 0 };

            string fileName = report.Name + ".pdf";
            return new Attachment(stream, fileName);
        }

        /// <summary>
        /// Wraps the single address in a list and filters it through IsValidEmailAddress, so the
        /// result has either one address or none.
        /// </summary>
        private List<MailAddress> GetToMailingList(string mail, string Name)
        {
            var userModels = new List<ForeignerUserModel>
            {
                new ForeignerUserModel
                {
                    Email = mail,
                    Name = Name,
                }
            };
            var filteredList = userModels.Where(p => IsValidEmailAddress(p.Email));
            var result = filteredList
                .Select(user => new MailAddress(user.Email, user.Name) ).ToList();
            return result;
        }

        /// <summary>
        /// Refuses the existing request, then reopens its data as a new request in the Save view.
        /// If the refusal fails, JSON is returned instead of a view.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIDs.RefuseAndAddNewRequest })]
        public async Task<ActionResult> RefuseAndAddNewRequest(int id)
        {
            var resultRefuse=await _apiWFService.JobOfferRequestRefuse(id);
            if (resultRefuse.IsSucceded)
            {
                var result = await _apiWFService.GetJobOfferRequestByMasterCode(id);
                ApiMasterRequestsModel model = result.Response;
                var dateTimeNow = GetClientDateTime(DateTime.UtcNow);
                // Type, approval, creator, dates and employee are reset so the copy saves as a
                // fresh request by the current user.
                model.MainType = default;
                model.DepartmentApproval = default;
                model.CreatedBy = CurrentUser.UserCode;
                model.CreationDate = dateTimeNow;
                model.CreationDateHijri = DateUtilities.ConvertDateToHijri(dateTimeNow);
                model.RequestDate = dateTimeNow;
                model.RequestDateHijri = DateUtilities.ConvertDateToHijri(dateTimeNow);
                model.EmployeeCode = CurrentUser.EmployeeCode.GetValueOrDefault();
                model.ModificationDate =null;
                model.ModifiedBy =null;
                model.ModificationDateHijri = null;
                // prepareJobOffer still needs the old JobOfferCode to load the stored values, so
                // the codes are cleared only after it runs.
                await prepareJobOffer(model);
                ViewBag.isViewDetails = false;
                // With no master request code and no offer codes, the next Save POST creates a new
                // offer and calls AddJobOfferRequest instead of editing.
                model.MasterRequestCode = null;
                model.JobOfferRequest.ForeignerUserCode = 0;
                model.JobOfferRequest.JobOfferCode = null;
                return View("Save", model);
            }
            else
            {
                return Json(new { result = false, message = ValidationMessageRes.GeneralError });
            }         
        }
        #endregion
        #region Reports

        /// <summary>
        /// Passes the report viewer a WHERE filter for the one offer. AJAX calls get a partial
        /// view, other calls get the full page.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIDs.JobOfferReportView })]
        public ActionResult JobOfferReport(int jobOfferCode)
        {
            ViewBag.Filter = " where [Rec_JobOffer].[JobOfferCode] = " + jobOfferCode;
            ViewBag.JobOfferCode = jobOfferCode;
            if (Request.IsAjaxRequest())
            {
                return PartialView("JobOfferReport");
            }
            return View("JobOfferReport");
        }
        /// <summary>
        /// Same as JobOfferReport, but uses the view that includes signatures and needs a separate
        /// privilege.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIDs.JobOfferReportViewWithSignature })]
        public ActionResult JobOfferReportWithSignature(int jobOfferCode)
        {
            ViewBag.Filter = " where [Rec_JobOffer].[JobOfferCode] = " + jobOfferCode;
            ViewBag.JobOfferCode = jobOfferCode;
            if (Request.IsAjaxRequest())
            {
                return PartialView("JobOfferReportWithSignature");
            }
            return View("JobOfferReportWithSignature");
        }
        #endregion

        #region enums
        /// <summary>
        /// Privilege ids checked by the DALTATOPermissionAction attributes on the actions above.
        /// </summary>
        public enum SecurityPrivilegeIDs
        {

            JobOfferRequestIndex = 15633,
            JobOfferRequestAdd = 15634,
            JobOfferRequestEdit = 15635,
            JobOfferRequestDelete = 15636,
            JobOfferRequestAddOnBehalf = 15637,
            JobOfferRequestCancel = 15653,
            JobOfferRequestSendEmail = 15703,
            RefuseAndAddNewRequest = 15704,
            JobOfferReportView = 15705,
            JobOfferReportViewWithSignature = 15706,
        }
        #endregion
    }
}
