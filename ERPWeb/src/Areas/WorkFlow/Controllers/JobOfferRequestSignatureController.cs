/*
 * Serves the signature screens for job offer workflow requests. It lists the current user's
 * pending signatures, shows per-request signature status, and builds a signature form pre-filled
 * from the candidate's latest job offer. It also saves batches of signature decisions through the
 * workflow API. After a successful save it cancels the offer on rejection. When the request's
 * department approval equals candidate-approved, it emails the candidate the offer text with a PDF
 * report attached. GetEmailBody fills the offer template's placeholders, and GetAttachments picks
 * the report engine from a config flag. Every workflow API call relies on the job offer request
 * type header set on the integration manager.
 */
using Kendo.Mvc.UI;
using Models.WorkFlow;
using Models.Base;
using Models.Base.Resources;
using Models.Recruitment;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using BLL.Common;
using BLL.Personal;
using static BLL.Common.EmailTemplateRepository;
using DALTATOArchitectureBase.Paging;
using Models.Common;
using ERPWeb.Helper;
using BLL.Recruitment;
using DAL.Base45;
using ERPWeb.Areas.Recruitment.IServices;
using BLL.Recruitment.Services;
using SectionModel = Models.BasicData.SectionModel;
using Models.WorkFlow.ApiDto;
using NodaTime;
using DALTATO.Integration.Dto;
using DALTATO.Integration;
using ERPWeb.Areas.Recruitment.Controllers;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Workflow controller tied to the job offer request type; RequestTypeInt is stamped onto
    /// searches, signature saves and status lookups sent to the workflow API.
    /// </summary>
    public class JobOfferRequestSignatureController : WorkFlowBaseController
    {
        private const RequestType RequestTypeEnum = RequestType.JobOfferRequest;
        private const int RequestTypeInt = (int)RequestTypeEnum;
        private readonly IApiRecruitmentService _apiRecruitmentService;
        private readonly IApiWorkFlowService _apiWorkFlowService;
        private readonly IJobOfferService _jobOfferService;
        private readonly IRecruitJobCandidatesService _jobCandidatesService;
        private readonly IRecruitJobService _recruitJobService;

        #region Constructors
        /// <summary>
        /// Dependencies are injected; the workflow service's integration header is set here so
        /// later API calls from this controller carry the job offer request type.
        /// </summary>
        public JobOfferRequestSignatureController(IApiRecruitmentService apiRecruitmentService, IApiWorkFlowService apiWFService, IJobOfferService jobOfferService, IRecruitJobCandidatesService jobCandidatesService, IRecruitJobService recruitJobService)
        {
            _jobCandidatesService = jobCandidatesService;
            _apiRecruitmentService = apiRecruitmentService;
            _apiWorkFlowService = apiWFService;

            _jobOfferService = jobOfferService;
            // Setting HeaderData before any action runs means the workflow service's first call
            // already carries the correct request type.
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData((int)RequestTypeInt);

            _recruitJobService = recruitJobService;
        }
        #endregion

        /// <summary>
        /// Per-user flag kept in TempData so it can be read across requests rather than only within
        /// one.
        /// </summary>
        private bool JObOfferRequestTrackIsOrdered
        {
            // Peek reads without marking the entry for removal, so the flag survives later
            // requests; a missing key casts to null and yields false.
            get { return (bool?)TempData.Peek("JObOfferRequestTrackIsOrdered") ?? default(bool); }
            set { TempData["JObOfferRequestTrackIsOrdered"] = value; }
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)Security.Recruit.SecurityPrivilegeEnum.JobOfferAcceptanceOrRejection })]
        [Audit]
        public async Task<ActionResult> Index(int? requestId)
        {
            // Loads the request type definition to learn which signature decisions need a comment;
            // a null response shows the failure view instead of the grid.
            var responseRequestType = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            if (responseRequestType == null)
            {
                return View(ApiResponseFailure);
            }
            var requestType = responseRequestType.Response;
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;

            // Resets the ordered-track flag each time the screen is opened, so no earlier value
            // carries over.
            JObOfferRequestTrackIsOrdered = false;
            if (requestId != null)
            {
                // An incoming requestId is handed to the view only when supplied; without it the
                // view gets no RequestId entry.
                ViewBag.RequestId = requestId;
            }

            // The page also checks the acceptance-or-rejection privilege itself and renders the
            // unauthorized view when it fails.
            return CheckAuthorization((int)Security.Recruit.SecurityPrivilegeEnum.JobOfferAcceptanceOrRejection) ? View() : View(UnAuthorized);
        }

        /// <summary>
        /// Kendo grid read action; the Kendo paging request is converted to the API's paging model
        /// and the result is converted back for the grid.
        /// </summary>
        public async Task<ActionResult> JobOfferRequestSignature_Read([DataSourceRequest] DataSourceRequest request, Models.WorkFlow.RequestSearch searchModel)
        {
            BLL.Common.ForeignerUserRepository foreignerUserRepo = new ForeignerUserRepository(ConnectionString, CurrentLanguage);

            // User code and request type are overwritten on the search model, so the grid shows
            // this user's signatures of this request type whatever the client sent.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var response = await _apiWorkFlowService.GetRequestSignaturesByUser(searchModel);
            // A null API response becomes an empty paging result, so the grid receives an empty
            // data set rather than an error.
            PagingResult<ApiMasterRequestsSignatureModel> model = response.Response ?? new PagingResult<ApiMasterRequestsSignatureModel>();

            return Json(ConvertPagingResultToDataSourceResult(model), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Maps a job offer code to its workflow request and shows the combined signature states; a
        /// request id of 0 means no request exists, and the partial is rendered with no model.
        /// </summary>
        public async Task<ActionResult> RequestSignaturesStatusByJobOfferCode(int id)
        {
            var jobOfferRequestResponse = await _apiWorkFlowService.GetJobOfferRequestId(id);
            int requestId = jobOfferRequestResponse.Response;
            if (requestId == 0)
            {
                return PartialView("_AllRequestSignatureStates");
            }
            var response = await _apiWorkFlowService.GetCommonRequestSignatureState(requestId, RequestTypeInt);
            List<CommonRequestSignatureStateModel> model = response.Response;
            return PartialView("_AllRequestSignatureStates", model);
        }
        /// <summary>
        /// Finds the job offer request for a job and candidate pair and shows each master signature
        /// row; a request id of 0 renders the common-states partial with no model.
        /// </summary>
        public async Task<ActionResult> RequestSignaturesStatusByRecruitJobCodeAndForeignerUserCode(int recruitJobCode, int foreignerUserCode)
        {
            var jobOfferRequestIdResponse = await _apiWorkFlowService.GetJobOfferRequestIdByRecruitJobCodeAndForeignerUserCode(recruitJobCode, foreignerUserCode);
            int requestId = jobOfferRequestIdResponse.Response;
            if (requestId == 0)
            {
                return PartialView("_AllRequestSignatureStates");
            }
            // The request type header is set again right before fetching master signatures, so
            // this call carries the job offer type.
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData((int)RequestTypeInt);
            var masterRequestsSignaturesResponse = await _apiWorkFlowService.GetMasterRequestsSignatures(requestId);
            List<ApiMasterRequestsSignatureModel> model = masterRequestsSignaturesResponse.Response;
            return PartialView("_RequestSignaturesStatus", model);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)Security.Recruit.SecurityPrivilegeEnum.JobOfferAcceptance,
            (int)Security.Recruit.SecurityPrivilegeEnum.JobOfferRejection})]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // Both ids arrive encrypted in the URL; after decryption Convert.ToInt32 throws if the
            // text is not a number.
            var id = Convert.ToInt32(BLL.Base.EncryptionManager.DecryptUrl(strId));
            var requestId = Convert.ToInt32(BLL.Base.EncryptionManager.DecryptUrl(strRequestId));
            var model = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);

            var response = await _apiWorkFlowService.GetJobOfferRequestByMasterCode(model.MasterRequestCode);
            var request = response.Response;
            // A MainType above 0 marks a child request whose job offer data lives on its parent.
            // The parent's JobOfferRequest is copied down and the parent navigation cleared, so
            // later code reads request.JobOfferRequest in both cases.
            if (request != null && request.MainType > 0)
            {
                request.JobOfferRequest = request.ParentRequestNavigation.JobOfferRequest;
                request.ParentRequestNavigation = null;
            }
            BLL.Common.ForeignerUserRepository foreignerUserRepo = new ForeignerUserRepository(ConnectionString, CurrentLanguage);
            // Picks this signature's row among the request's signatures, keeping only the one with
            // Turn 0; SingleOrDefault throws if two such rows match.
            var masterRequestSignature = request.WfMasterRequestsSignatures.Where(p => p.MasterRequestSignatureCode == id).SingleOrDefault(p => p.Turn == 0);
            // The step number falls back to 0 when no Turn 0 row matches the signature code.
            model.StepNumber = masterRequestSignature?.StepNumber ?? 0;

            ForeignerUserModel jobOfferCandidate = foreignerUserRepo.GetForeignerById(request.JobOfferRequest.ForeignerUserCode);
            ViewBag.CandidateName = jobOfferCandidate.Arabic_Name;
            // The view uses the track's IsOrdered value to decide how signing steps are shown.
            ViewBag.TrackIsOrdered = request.TrackCodeNavigation.IsOrdered;

            var emailTemplateRepo = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            var recJob = (await _apiRecruitmentService.GetByIdJobOfferRequest(request.JobOfferRequest.RecruitJobCode)).Response;
            SectionModel section = new SectionRepository(ConnectionString, CurrentLanguage).GetSectionByCode(request.JobOfferRequest.SectionCode,
                                                                                                             DropDownTextKinds.CodeAndName);

            // The section name shown follows the UI language: Arabic name for Arabic, otherwise
            // the default name.
            ViewBag.sectionName = CurrentLanguage == Languages.Arabic ? section.Arabic_Name : section.Name;

            // Default offer email subject and body come from the template for the job's general
            // type and job type; an earlier offer may replace them below.
            var emailTemplate = emailTemplateRepo.GetEmailTemplateByJobType((int)EmailTypes.SendOfferForCndidate,
                                                                            recJob.GeneralTypeCode,
                                                                            recJob.JobTypeCode);
            // The client's local time is used for both the Gregorian and Hijri creation dates.
            DateTime todayDate = GetClientDateTime(DateTime.UtcNow);

            JobOfferModel jobOffermodel = new JobOfferModel
            {
                ForeignerUserCode = request.JobOfferRequest.ForeignerUserCode,
                RecruitJobCode = request.JobOfferRequest.RecruitJobCode,
                CreatedBy = CurrentUser.UserCode
                ,
                CreationDate = todayDate,
                CreationDateHijri = todayDate.ConvertDateToHijri(),
                EmailSubject = emailTemplate.Subject,
                EmailContent = emailTemplate.Body
            };
            // Existing offers for this job and candidate decide which email text and parameter
            // values are shown.
            var offerList = _jobCandidatesService.GetJobOffer(CurrentLanguage, request.JobOfferRequest.RecruitJobCode, request.JobOfferRequest.ForeignerUserCode);
            int lastOfferId = 0;

            // When offers exist, the one with the highest JobOfferCode wins; for offers 12 and 15,
            // offer 15's subject and body replace the template. If every code is null, Max yields
            // null and lastOfferId stays 0.
            if (offerList.Count > 0)
            {
                lastOfferId = offerList.Max(p => p.JobOfferCode) ?? default(int);
                var jobOffer = offerList.Where(p => p.JobOfferCode == lastOfferId).FirstOrDefault();
                jobOffermodel.EmailSubject = jobOffer.EmailSubject;
                jobOffermodel.EmailContent = jobOffer.EmailContent;
            }
            // With no earlier offer, lastOfferId is 0 and the details lookup uses code 0.
            JobOfferModel offerDetails = _jobOfferService.GetOfferDetailsById(lastOfferId, CurrentLanguage);

            List<JobOfferDetailModel> joboffDetailsList = new List<JobOfferDetailModel>();
            // One detail row is built for each parameter configured on the job. Values come from
            // the latest offer's detail with the same parameter code, or null when there is no
            // offer or no match.
            foreach (var jobOfferParameterModel in _recruitJobService.GetJobOfferParameters(request.JobOfferRequest.RecruitJobCode, CurrentLanguage))
            {
                joboffDetailsList.Add(new JobOfferDetailModel
                {
                    JobOfferParameterCode = jobOfferParameterModel.JobOfferParameterCode,
                    OrderNo = jobOfferParameterModel.StepNumber,
                    ParameterType = jobOfferParameterModel.ParameterType,
                    ParameterName = jobOfferParameterModel.Name,
                    ParameterNameAr = jobOfferParameterModel.Arabic_Name,

                    ParameterValue = offerDetails != null
                        ? offerDetails.JobOfferDetails.Where(p => p.JobOfferParameterCode == jobOfferParameterModel.JobOfferParameterCode).Select(s => s.ParameterValue).FirstOrDefault()
                        : null,
                    ParameterValue2 = offerDetails != null
                        ? offerDetails.JobOfferDetails.Where(p => p.JobOfferParameterCode == jobOfferParameterModel.JobOfferParameterCode).Select(s => s.ParameterValue2).FirstOrDefault()
                        : null,
                    ParameterValueEn = offerDetails != null
                        ? offerDetails.JobOfferDetails.Where(p => p.JobOfferParameterCode == jobOfferParameterModel.JobOfferParameterCode).Select(s => s.ParameterValueEn).FirstOrDefault()
                        : null
                });
            }
            // Rows are sorted by the parameter's StepNumber, copied into OrderNo, so the form
            // lists them in configured order.
            jobOffermodel.JobOfferDetails = joboffDetailsList.OrderBy(x => x.OrderNo).ToList();

            var candidateInfo = _jobCandidatesService.GetCandidateNameAndEmail(request.JobOfferRequest.ForeignerUserCode);
            jobOffermodel.CandidateName = CurrentLanguage == Languages.Arabic ? candidateInfo?.Arabic_Name : candidateInfo?.Name;
            jobOffermodel.CandidateEmail = candidateInfo?.Email;
            jobOffermodel.RecruitJobName = _recruitJobService.GetJobName(request.JobOfferRequest.RecruitJobCode, CurrentLanguage);
            // Offer details are viewable only when earlier offers exist. This is switched off
            // again below when the latest offer is already with the candidate or closed.
            ViewBag.IsViewDetails = offerList.Count > 0;

            // The serial number comes from the job offer service's maximum serial for this
            // candidate and job.
            jobOffermodel.SerialNumber = _jobOfferService.GetMaxSerialNumber(jobOffermodel.ForeignerUserCode, jobOffermodel.RecruitJobCode);

            if (offerDetails != null)
            {
                if (offerDetails.OfferStatus == (int)RecruitmentOfferState.CandidateOffer || offerDetails.OfferStatus == (int)RecruitmentOfferState.OfferClosed)
                {
                    ViewBag.IsViewDetails = false;
                }
            }

            ViewBag.RequestModel = request;

            // Comment-mandatory flags are read straight from the WF_RequestType row for this
            // request type and passed to the view.
            var requestType = DapperDataLayer.Query<RequestTypeModel>(ConnectionString, $"select * from WF_RequestType where RequestTypeId ={RequestTypeInt}").FirstOrDefault();
            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.JobOffer = jobOffermodel;
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)Security.Recruit.SecurityPrivilegeEnum.JobOfferAcceptance })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            bool anyException = false;
            bool anySaved = false;
            DateTime todayDate = GetClientDateTime(DateTime.UtcNow);
            string message = String.Empty;
            // One row left undecided (Approved 0) rejects the whole batch before anything is
            // saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
            {
                return Json(new { success = false, message = ValidationMessageRes.SelectAnotherOption });
            }

            // Each row is saved on its own; a failure or exception is recorded and the loop moves
            // on to the next row.
            foreach (var model in lstRequestSignatureModel)
            {
                try
                {
                    // Stamps the decision date in Gregorian and Hijri form, the signing user and
                    // the request type before the API call.
                    model.SetFactorBeforeSaveSig(todayDate, todayDate.ConvertDateToHijri(), CurrentUser.UserCode, RequestTypeInt);
                    var responseOfSaving = await _apiWorkFlowService.SaveSignature(model);
                    _ = responseOfSaving.Response;
                    // Only a successful save sets anySaved and goes on to follow-up work; an
                    // unsuccessful response counts the row as failed.
                    if (responseOfSaving.IsSucceded)
                    {
                        anySaved = true;
                        // The request is fetched again after saving, so follow-up steps read its
                        // state after the new signature.
                        var requestResponse = await _apiWorkFlowService.GetJobOfferRequestByMasterCode(model.MasterRequestCode);
                        var request = requestResponse.Response;
                        // Same parent remap as the form action, so request.JobOfferRequest carries
                        // the offer data for child requests.
                        if (request != null && request.MainType > 0)
                        {
                            request.JobOfferRequest = request.ParentRequestNavigation.JobOfferRequest;
                            request.ParentRequestNavigation = null;
                        }
                        // Approved == 2 is the rejection value. The linked job offer is cancelled
                        // as Rejected right after the signature is saved. This happens after the
                        // parent-request remap, so it uses the JobOfferRequest that carries the
                        // offer data.
                        if (request != null && model.Approved == 2)
                        {
                            _jobOfferService.CancelJobOffer(request.JobOfferRequest.JobOfferCode ?? default(int), CurrentLanguage, (byte)RecruitmentOfferState.Rejected);
                        }
                        // The offer is read after any cancellation above, so the email uses its
                        // current subject and content.
                        var jobOfferModel = _jobOfferService.GetById(request.JobOfferRequest.JobOfferCode ?? default(int), CurrentLanguage);
                        // Recipients are the candidate's own addresses that pass validation; the
                        // list may be empty.
                        var lstToMail = GetToMailingList(new List<int>() { request.JobOfferRequest.ForeignerUserCode });
                        // An email goes out only when the candidate has a valid address and the
                        // request's department approval equals CandidateApproved.
                        if (lstToMail != null && lstToMail.Any() && request.DepartmentApproval == (int)OfferStatus.CandidateApproved)
                        {
                            //get recept offer
                            List<Attachment> attachments = GetAttachments(request.JobOfferRequest.JobOfferCode ?? default(int));
                            // Sends the offer subject and filled body with the report attached.
                            // Embedded files are resolved from the branch's email folder. The call
                            // is tagged with the email type name, offer code and CandidateOffer
                            // state.
                            SendMailWithEmbeddedImagesAsync(ConnectionString, lstToMail,
                                  null,
                                  attachments,
                                  jobOfferModel.EmailSubject,
                                  GetEmailBody(jobOfferModel),
                                  Server.MapPath(ERPWeb.Helper.CommonHelper.SelectedBranch.EmailFilesFolder ?? ""),
                                 EmailTypes.SendOfferForCndidate.ToString(), jobOfferModel.JobOfferCode ?? default(int),
                                 (byte)RecruitmentOfferState.CandidateOffer);

                        }
                    }
                    else
                    {
                        anyException = true;
                    }


                }
                catch (Exception ex)
                {
                    // Exceptions are logged with their full text and the row counts as failed,
                    // without stopping the remaining rows.
                    anyException = true;
                    BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save JOb Offer Request Signature Error", false);


                }

            }

            // A single-row save that fails, or a save where no row was saved, reports failure. A
            // multi-row save with some failures still reports success, using the partial-error message.
            if (anyException && (lstRequestSignatureModel.Count == 1 || !anySaved))
            {
                return Json(new { success = false, message = String.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message });
            }
            // The workflow hub is started only when the batch is not reported as failed, that is,
            // after at least one row was saved.
            this.StartWorkFlowHub((RequestType)RequestTypeInt);
            if (anyException)
                return Json(new { success = true, message = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });

            return Json(new { success = true, message = ValidationMessageRes.SaveSuccessWithSendingEmail });

        }


        /// <summary>
        /// Returns a list holding one PDF of the offer report. The WFViewReportInCrystal config
        /// value chooses Crystal or Telerik, and Convert.ToBoolean throws if that value is not
        /// boolean text.
        /// </summary>
        public List<Attachment> GetAttachments(int jobOfferCode)
        {
            List<Attachment> AttachmentList = new List<Attachment>();

            if (Convert.ToBoolean(CommonHelper.GetConfigParameter("WFViewReportInCrystal").ConfigValue))
            {
                // get Crystal Report 
                Attachment crystalReport = GetCrystalReport(jobOfferCode);
                AttachmentList.Add(crystalReport);

            }
            else
            {
                Attachment telerikReport = GetTeleriKReport(jobOfferCode);
                AttachmentList.Add(telerikReport);
            }

            return AttachmentList;
        }
        /// <summary>
        /// Renders the offer report with Crystal Reports. A report placed under the branch's
        /// database-name folder is preferred, and the shared report file is used when that file
        /// does not exist.
        /// </summary>
        private static Attachment GetCrystalReport(int jobOfferCode)
        {
            var reportPath = "Areas/Recruitment/Reports/Rpt/Custom/" + CommonHelper.SelectedBranch.DatabaseName + "/RecruitmentOffers.rpt";
            var reportFullPath = Path.Combine(CommonHelper.ApplicationPath, reportPath);
            if (!System.IO.File.Exists(reportFullPath))
            {
                reportPath = "Areas/Recruitment/Reports/Rpt/RecruitmentOffers.rpt";
                reportFullPath = Path.Combine(CommonHelper.ApplicationPath, reportPath);
            }
            // Crystal selection formula that limits the report to the one job offer.
            var selectionFormula = ("{Rec_JobOffer.JobOfferCode}=" + jobOfferCode);

            DALTATOWeb.Helper.FormulaFieldModel fields = new DALTATOWeb.Helper.FormulaFieldModel();
            // Formula field values are wrapped in single quotes, so Crystal reads them as string
            // literals.
            fields.Company = "'" + CommonHelper.BranchNameAr + "'";
            fields.UserName = "'" + CommonHelper.CurrentUser.UserName + "'";

            var reportDocument = CrystalReportHelper.ConfigureCrystalReport(reportFullPath, selectionFormula,
                fields, "");
            // The PDF stream is rewound to the start so the mail attachment reads it from the
            // beginning.
            var stream = reportDocument.ExportToStream(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat);
            stream.Seek(0, SeekOrigin.Begin);

            // The report document is closed and disposed once exported; the exported stream stays
            // open for the attachment.
            reportDocument.Close();
            reportDocument.Dispose();
            var name = "RecruitmentOffers.pdf";

            return new Attachment(stream, name, "application/pdf");
        }

        /// <summary>
        /// Renders the offer report with Telerik Reporting from its .trdx definition. The data
        /// source is pointed at the branch database, and a where clause is appended to limit rows
        /// to one offer.
        /// </summary>
        private static Attachment GetTeleriKReport(int jobOfferCode)
        {
            string reportPath = @"Areas/Recruitment/Reports/RecruitmentOffers.trdx";

            Telerik.Reporting.Report reportDocument;
            using (var reportFileStream = new FileStream(Path.Combine(CommonHelper.ApplicationPath, reportPath), FileMode.Open,
                FileAccess.Read))
            {
                // The file stream only needs to live while the definition is deserialized; the
                // report object is used after it closes.
                reportDocument = new Telerik.Reporting.XmlSerialization.ReportXmlSerializer().Deserialize(reportFileStream) as Telerik.Reporting.Report;
            }
            (reportDocument.DataSource as Telerik.Reporting.SqlDataSource).ConnectionString = CommonHelper.BranchAppConnection;
            var selectionFormula = " where [Rec_JobOffer].[JobOfferCode] = " + jobOfferCode;
            string selectCommandText = (reportDocument.DataSource as Telerik.Reporting.SqlDataSource).SelectCommand;
            (reportDocument.DataSource as Telerik.Reporting.SqlDataSource).SelectCommand = selectCommandText + selectionFormula;
            Telerik.Reporting.Processing.ReportProcessor reportProcessor = new Telerik.Reporting.Processing.ReportProcessor();
            var printController = new System.Drawing.Printing.StandardPrintController();
            reportProcessor.PrintController = printController;
            // Rendered PDF bytes are wrapped in a memory stream at position 0, and the attachment
            // is named after the report.
            Stream stream = new MemoryStream(reportProcessor.RenderReport("PDF", reportDocument, null).DocumentBytes)
            { Position = 0 };
            var attachment = new Attachment(stream, reportDocument.Name + ".pdf");
            return attachment;
        }
        /// <summary>
        /// Loads email details for the given foreign users and keeps only valid addresses, each
        /// paired with the user's name as display name.
        /// </summary>
        private List<MailAddress> GetToMailingList(List<int> lstForeignerUser)
        {
            List<ForeignerUserModel> emailToForeignerUsersList = new ForeignerUserRepository(ConnectionString, CurrentLanguage).GetEmailForeignerUser(lstForeignerUser).Where(p => IsValidEmailAddress(p.Email)).ToList();
            return emailToForeignerUsersList.Select(user => new MailAddress  (user.Email, user.Name)).ToList();
        }
        private string GetEmailBody(JobOfferModel model)
        {

            if (String.IsNullOrEmpty(model.EmailContent))
            {
                return String.Empty;
            }
            var curriences = new LookupRepository(ConnectionString, CurrentLanguage).GetCurriences();
            var details = _recruitJobService.GetJobOfferParameters(model.RecruitJobCode, CurrentLanguage);
            string body = model.EmailContent;
            // Parameter values come from the same offer's saved details, matched by parameter
            // code; unmatched parameters get null values.
            var offerDetails = _jobOfferService.GetOfferDetailsById(model.JobOfferCode ?? default(int), CurrentLanguage);

            List<JobOfferDetailModel> jobOfferDetails = new List<JobOfferDetailModel>();
            foreach (var jobOfferParameterModel in details)
            {
                jobOfferDetails.Add(new JobOfferDetailModel
                {
                    JobOfferParameterCode = jobOfferParameterModel.JobOfferParameterCode,
                    OrderNo = jobOfferParameterModel.StepNumber,
                    ParameterType = jobOfferParameterModel.ParameterType,
                    ParameterName = jobOfferParameterModel.Name,
                    ParameterNameAr = jobOfferParameterModel.Arabic_Name,

                    ParameterValue = offerDetails != null
                        ? offerDetails.JobOfferDetails.Where(p => p.JobOfferParameterCode == jobOfferParameterModel.JobOfferParameterCode).Select(s => s.ParameterValue).FirstOrDefault()
                        : null,
                    ParameterValue2 = offerDetails != null
                        ? offerDetails.JobOfferDetails.Where(p => p.JobOfferParameterCode == jobOfferParameterModel.JobOfferParameterCode).Select(s => s.ParameterValue2).FirstOrDefault()
                        : null,
                    ParameterValueEn = offerDetails != null
                        ? offerDetails.JobOfferDetails.Where(p => p.JobOfferParameterCode == jobOfferParameterModel.JobOfferParameterCode).Select(s => s.ParameterValueEn).FirstOrDefault()
                        : null
                });
            }
            foreach (JobOfferDetailModel param in jobOfferDetails)
            {
                // Placeholder keys are the parameter name with spaces and the characters @ & ; ' 2
                // removed, so "Basic Salary" becomes @Model.BasicSalary.
                foreach (var skipVal in new[] { " ", "@", "&", ";", "'", "2" })
                {
                    param.ParameterName = param.ParameterName.Replace(skipVal, String.Empty);
                }
                // Salary parameters also fall through to the else branch below, but their
                // placeholder is already replaced by then, so the second replace finds nothing.
                if (param.ParameterType == (int)ParametersValueType.SalaryType)
                {
                    // For salary parameters the placeholder becomes the salary amount followed by
                    // the currency name looked up from ParameterValue2. Convert.ToInt16 returns 0
                    // for a null ParameterValue2, and it throws on text that is not a number.
                    string currencyNameUsed = param.ParameterValue + " " + curriences.Where(p => p.CurrencyCode == Convert.ToInt16(param.ParameterValue2)).Select(p => p.Name).FirstOrDefault();
                    string parameterModel = "@Model." + (param.ParameterName.Replace(" ", ""));
                    body = body.Replace(parameterModel, EscapeRazorText(currencyNameUsed));
                }
                if (param.ParameterType == (int)ParametersValueType.Text)
                {
                    // The Arabic placeholder (name plus AR) must be replaced first. @Model.Name is
                    // a prefix of @Model.NameAR, so replacing the English one first would leave a
                    // stray AR after the value.
                    string parameterModelAr = "@Model." + (param.ParameterName.Replace(" ", "")) + "AR";
                    // A null value makes Replace remove the placeholder, since String.Replace
                    // treats a null replacement as empty.
                    body = body.Replace(parameterModelAr, EscapeRazorText(param.ParameterValue));
                    string parameterModelEN = "@Model." + (param.ParameterName.Replace(" ", ""));
                    body = body.Replace(parameterModelEN, EscapeRazorText(param.ParameterValueEn));
                }
                else
                {
                    string parameterModel = "@Model." + (param.ParameterName.Replace(" ", ""));
                    body = body.Replace(parameterModel, EscapeRazorText(param.ParameterValue));
                }
            }
            // Candidate and position names are supplied as the model for the final Razor pass over
            // the already-substituted body.
            var foreignerInfo = new ForeignerUserRepository(ConnectionString, CurrentLanguage).GetForeignerById(model.ForeignerUserCode);
            var jobInfo = _recruitJobService.GetById(model.RecruitJobCode, CurrentLanguage);
            var positionInfo = new PositionRepository(ConnectionString, CurrentLanguage).GetById(jobInfo.PositionCode);
            var sendOfferForCndidateFields = new SendOfferForCndidateFields() ;
            sendOfferForCndidateFields.CandidateName =  foreignerInfo.Name;
            sendOfferForCndidateFields.CandidateNameAr = foreignerInfo.Arabic_Name;
            sendOfferForCndidateFields.RecruitmentJobNameEn = positionInfo.Name;
            sendOfferForCndidateFields.RecruitmentJobNameAr = positionInfo.Arabic_Name;
            // RazorParse runs last; the values inserted above had their @ signs doubled, so they
            // print as plain text rather than Razor code.
            body = body.RazorParse(sendOfferForCndidateFields);
            return body;
        }

        /// <summary>
        /// Doubles each @ so Razor prints it literally; null input returns null.
        /// </summary>
        private static string EscapeRazorText(string value)
        {
            return value?.Replace("@", "@@");
        }

        /// <summary>
        /// Opens the offer report viewer filtered to one offer by a where clause. Ajax calls get
        /// the partial, other calls get the full view.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)Security.Recruit.SecurityPrivilegeEnum.JobOfferReport })]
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
        /// Same as JobOfferReport but for the signature report view, with its own privilege; Ajax
        /// calls get the partial.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)Security.Recruit.SecurityPrivilegeEnum.JobOfferReportWithSignature })]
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


    }
}
