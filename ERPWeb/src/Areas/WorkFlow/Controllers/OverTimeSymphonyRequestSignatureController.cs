/*
 * Handles the signing step for symphony overtime requests. It lists the requests found for the
 * current user and shows one request with its employee, position, section and event details. It
 * records an approval or refusal, one at a time or in bulk. Each signature is saved inside a
 * transaction. After a successful save, the workflow hub is started, MailBody builds notification
 * mails and SendMail sends them, and, when data auditing is on, LogData compares the signatures
 * read before the save with those read afterwards on a background thread. ShowRequstFile serves
 * attachments from a per-branch folder named after the request code, and Details shows the
 * request's employee lines with cost, budget and actual figures.
 */
using BLL.Base;
using BLL.Personal;
using BLL.WorkFlow;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Transactions;
using System.Web;
using System.Web.Mvc;
using BLL.Common;
using Models.Base.Resources;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using System.Linq;
using Models.WorkFlow.Resources;
using System.Threading;
using Models.Base;
using Models.Logging;
using System.Threading.Tasks;
using SectionModel = Models.BasicData.SectionModel;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Controller for signing overtime requests, built on the permission checks, client time, hub
    /// and mail helpers of WorkFlowBaseController.
    /// </summary>
    public class OverTimeSymphonyRequestSignatureController : WorkFlowBaseController
    {
        /// <summary>
        /// The request type shared by the request type lookup, the workflow hub and the mail sender
        /// in this controller.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.OverTimeSymphonyRequest;
        private const int RequestTypeInt = (int)RequestTypeEnum;

        /// <summary>
        /// Entry page for the signature grid, which is also the target of the link placed in
        /// notification mails.
        /// </summary>
        [Audit]
        public ActionResult Index(int? requestId)
        {
            // Users without the signature permission get the unauthorized view, and no request
            // type data is loaded for them.
            if (!CheckAuthorization((int)AuthorizationPermissions.OverTimeRequestSignature))
            {
                return View(UnAuthorized);
            }

            // These flags tell the view whether a comment must be typed before refusing or
            // approving.
            var requestType = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById((int)RequestTypeEnum);

            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = requestType.SignatureApprovedCommentMandatory;
            ViewBag.RequestEmployeeTypes = ERPWeb.Helper.CommonHelper.GetEmployeeOverTimeRequestType();


            // When the page is opened from a mail link, requestId is passed to the view so it can
            // open that request directly.
            if (requestId != null)
            {
                ViewBag.RequestId = requestId;
            }



            return View();
        }

        /// <summary>
        /// Grid data source for the signature list. A fresh query runs only for the first page or
        /// for an explicit search. Other page, sort or filter requests reuse the list stored in
        /// TempData.
        /// </summary>
        public ActionResult OverTimeRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {

            if (request.Page == 1 || isSearch == true)
            {
                // The search is always scoped to the logged-in user, whatever user id the client
                // sent.
                searchModel.SrchUserId = CurrentUser.UserCode;
                var repository = new OverTimeSymphonyRequestSignatureRepository(ConnectionString, CurrentLanguage);
                TempData["OverTimeRequestSignatures"] = repository.GetOverTimeSymphonyRequestByUser(searchModel);
            }

            // Peek reads the cached list without marking it for removal, so it stays in TempData
            // for the next page request.
            List<OverTimeSymphonyRequestModel> data = TempData.Peek("OverTimeRequestSignatures") as List<OverTimeSymphonyRequestModel>;
            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Builds the signing popup for one request. Codes on the loaded request are replaced by
        /// readable names for the current language, and an empty signature model carries the ids
        /// that the POST Save needs.
        /// </summary>
        public async Task<ActionResult> Save(int? id, int? requestId)
        {
            if (!CheckAuthorization((int)AuthorizationPermissions.OverTimeRequestSignatureAdd))
            {
                return View(UnAuthorized);
            }

            OverTimeSymphonyRequestSignatureRepository overTimeSymphonyRequestSignatureRepository = new OverTimeSymphonyRequestSignatureRepository(ConnectionString, CurrentLanguage);

            // A missing requestId becomes 0 through GetValueOrDefault, so the lookup still runs
            // with id 0.
            var overtimeRequest = overTimeSymphonyRequestSignatureRepository.GetOvertimeSymphonyRequestById(requestId.GetValueOrDefault());

            EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);

            if (overtimeRequest.RequestTypeCode == 1)
            {
                EmployeeModel employee = employeeRepository.GetEmployeeInfo(overtimeRequest.EmployeeId.GetValueOrDefault());
                employee.UserImage = await GetEmployeeImage(overtimeRequest.EmployeeId.GetValueOrDefault());
                ViewBag.EmployeeModel = employee;
            }

            // PositionCode is overwritten with the position's English or Arabic name, so the model
            // sent to the view no longer holds the code.
            if (!string.IsNullOrEmpty(overtimeRequest.PositionCode))
            {
                PositionRepository positionRepository = new PositionRepository(ConnectionString, CurrentLanguage);

                overtimeRequest.PositionCode = CurrentLanguage == Languages.English ? 
                    positionRepository.GetById(overtimeRequest.PositionCode).Name 
                    : positionRepository.GetById(overtimeRequest.PositionCode).Arabic_Name;
            }
            
            if(overtimeRequest.GenderCode.HasValue)
            {
                // Gender code 1 shows as male, and any other value shows as female.
                overtimeRequest.GenderName = overtimeRequest.GenderCode.GetValueOrDefault() == 1 ? CommonRes.Male : CommonRes.Female;
            }

            // As with the position, the section code is replaced by the section name in the
            // current language.
            if (!string.IsNullOrEmpty(overtimeRequest.SectionCodeRequest))
            {
                SectionRepository sectionRepository = new SectionRepository(ConnectionString, CurrentLanguage);

                overtimeRequest.SectionCodeRequest = CurrentLanguage == Languages.English ?
                               sectionRepository.GetSectionByCode(overtimeRequest.SectionCodeRequest, DropDownTextKinds.English).Name
                               : sectionRepository.GetSectionByCode(overtimeRequest.SectionCodeRequest, DropDownTextKinds.English).Arabic_Name;

            }

            // Any code other than 1 gets the casual label.
            overtimeRequest.RequestTypeName = overtimeRequest.RequestTypeCode == 1 ? OverTimeRequestRes.IsHotelLabel : OverTimeRequestRes.IsCasualLabel;
            OvertimeEventTypeRepository eventTypeRepository = new OvertimeEventTypeRepository(ConnectionString, CurrentLanguage);
            overtimeRequest.EventTypeName = eventTypeRepository.GetOvertimeEventTypeName(overtimeRequest.EventTypeCode.GetValueOrDefault());

            ViewBag.OverTimeRequest = overtimeRequest;
            var requestType = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById(3);
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = requestType.SignatureApprovedCommentMandatory;

            // Id and requestId default to 0 when absent. EmployeeCode and the request file name
            // ride along so the POST has them without another lookup.
            OverTimeSymphonyRequestSignatureModel requestSignatureModel = new OverTimeSymphonyRequestSignatureModel
            {
                OverTimeRequestSignatureId = id.GetValueOrDefault(),
                OverTimeRequestId = requestId.GetValueOrDefault(),
                RequestFileName = overtimeRequest.FileName,
                EmployeeCode = overtimeRequest.EmployeeId.GetValueOrDefault(),
            };

            return PartialView(requestSignatureModel);
        }

        /// <summary>
        /// Records one signature. An Approved value of 0 is turned away with a prompt to pick
        /// another option. Any other value is saved, followed by notification mails and optional
        /// audit logging. The JSON result carries CommandStatus and a localized message.
        /// </summary>
        [HttpPost]
        public ActionResult Save(OverTimeSymphonyRequestSignatureModel requestSignatureModel)
        {
            if (!CheckAuthorization((int)AuthorizationPermissions.OverTimeRequestSignatureSave))
            {
                return View(UnAuthorized);
            }
            try
            {
                if (requestSignatureModel.Approved != 0)
                {
                   
                    OverTimeSymphonyRequestSignatureRepository overTimeSymphonyRequestSignatureRepository = new OverTimeSymphonyRequestSignatureRepository(ConnectionString, CurrentLanguage);
                    List<OverTimeSymphonyRequestSignatureModel> oldSignatures = new List<OverTimeSymphonyRequestSignatureModel>();
                    // Signatures are read before the save only when auditing is on, so LogData has
                    // the previous state to compare with.
                    if (AppSettings.AuditingDataEnabled)
                    {
                        oldSignatures.AddRange(overTimeSymphonyRequestSignatureRepository.GetAll(requestSignatureModel.OverTimeRequestId));
                    }

                    // The signature is stamped with the client's local time, as a date, an
                    // HH:mm:ss string and the Hijri date. For example, 14:05:09 gives
                    // SignatureTime "14:05:09".
                    DateTime now = GetClientDateTime(DateTime.UtcNow);
                    requestSignatureModel.SignatureDate = now;
                    requestSignatureModel.SignatureTime = now.ToString("HH:mm:ss");
                    requestSignatureModel.SignatureDateHijri = DateUtilities.ConvertDateToHijri(now);
                    requestSignatureModel.Turn = 1;
                    requestSignatureModel.UserId = CurrentUser.UserCode;


                    bool saveStatus = false;
                    int nextSignatoryUserId = 0;
                    // If OperationResult is not positive, Complete is never called, so disposing
                    // the scope rolls the save back.
                    using (TransactionScope scope = new TransactionScope())
                    {
                        // SaveSignature returns the user id of the next signatory, or 0 when it
                        // returns none. That value decides who gets the pending mail below.
                        nextSignatoryUserId = overTimeSymphonyRequestSignatureRepository.SaveSignature(requestSignatureModel);
                        if (overTimeSymphonyRequestSignatureRepository.OperationResult > 0)
                        {
                            saveStatus = true;
                        }
                        if (saveStatus)
                            scope.Complete();
                    }
                    // Mails, the hub and audit logging run after the transaction has ended, so
                    // they are not part of the rollback.
                    if (overTimeSymphonyRequestSignatureRepository.OperationResult > 0)
                    {
                        this.StartWorkFlowHub(RequestType.OverTimeSymphonyRequest);
                        EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
                        // The signer's employee record supplies the signatory name inside every
                        // mail built below.
                        var currentUser = employeeRepository.GetEmployeeByUserType(0, 15, CurrentUser.UserCode, "", "");
                        var model = overTimeSymphonyRequestSignatureRepository.GetOvertimeSymphonyRequestById(requestSignatureModel.OverTimeRequestId);
                        // The requesting employee's user account is compared with RecordAddBy, to
                        // avoid mailing the creator when the creator is that same employee.
                        var requestEmployeeUser = employeeRepository.GetUserIdByEmployeeCode(model.EmployeeId.GetValueOrDefault());
                        var requestType = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById((int)RequestType.OverTimeSymphonyRequest);
                        // With notification mail enabled for the request type, the employee on the
                        // request is always told of the decision.
                        if (requestType.SendEmailNotification)
                        {
                            var employee = employeeRepository.GetEmpMiniInfo(model.EmployeeId.GetValueOrDefault());
                            var emailTemplate = MailBody(model, requestSignatureModel.Approved, currentUser, employee);
                            SendMail(employee, emailTemplate, model);
                        }
                        // On a refusal, the user who created the record gets a copy too, unless
                        // that user is the requesting employee.
                        if (requestSignatureModel.Approved == (byte)EmployeeSignType.Refused)
                        {
                            if (!((requestEmployeeUser.HasValue && model.RecordAddBy == requestEmployeeUser)) && requestType.SendEmailNotification)
                            {
                                var employee = employeeRepository.GetEmployeeByUserType(0, 15, model.RecordAddBy, "", "");
                                var emailTemplate = MailBody(model, requestSignatureModel.Approved, currentUser, employee);
                                SendMail(employee, emailTemplate, model);
                            }
                        }
                        if (nextSignatoryUserId != 0 && requestType.SendEmailNotification)
                        {
                            var employee = employeeRepository.GetEmployeeByUserType(0, 15, nextSignatoryUserId, "", "");
                            var emailTemplate = MailBody(model, (byte)EmployeeSignType.Pending, currentUser, employee);
                            SendMail(employee, emailTemplate, model);
                        }
                        else if (requestSignatureModel.Approved == (byte)EmployeeSignType.Approved)
                        {
                            if (!(requestEmployeeUser.HasValue && model.RecordAddBy == requestEmployeeUser) && requestType.SendEmailNotification)
                            {
                                var employee = employeeRepository.GetEmployeeByUserType(0, 15, model.RecordAddBy, "", "");
                                var emailTemplate = MailBody(model, requestSignatureModel.Approved, currentUser, employee);
                                SendMail(employee, emailTemplate, model);
                            }
                        }

                        // Auditing runs on a background thread, so the JSON reply does not wait
                        // for it.
                        if (AppSettings.AuditingDataEnabled)
                        {
                            LogData(requestSignatureModel.OverTimeRequestId, oldSignatures, model.DepartmentApproval);
                        }

                        saveStatus = true;
                        return Json(new { CommandStatus = saveStatus, message = ValidationMessageRes.SaveSuccessWithSendingEmail });
                    }
                    else
                    {
                        saveStatus = false;
                        return Json(new { CommandStatus = saveStatus, message = ValidationMessageRes.SaveFailed });
                    }
                }
                else
                {
                    return Json(new { CommandStatus = false, message = ValidationMessageRes.SelectAnotherOption });
                }
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save OverTime Request Signature Error");
            }
            return Json(new { CommandStatus = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Writes audit entries for the signatures of one request by pairing each signature read
        /// after the save with its copy in oldSignatures.
        /// </summary>
        private void LogData(long overtimeRequestId, List<OverTimeSymphonyRequestSignatureModel> oldSignatures, byte departmentApproval)
        {
            // The request, user code and connection strings are read into locals on the request
            // thread, so the background thread uses values that were captured before it started.
            HttpRequestBase request = this.HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            var connString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            new Thread(t =>
            {
                var overTimeSymphonyRequestSignatureRepository = new OverTimeSymphonyRequestSignatureRepository(connString, CurrentLanguage);
                var lstOverTimeSymphonyRequestSignatures = overTimeSymphonyRequestSignatureRepository.GetAll(overtimeRequestId);

                List<LoggingModel> loggingModels = new List<LoggingModel>();
                foreach (var newEntity in lstOverTimeSymphonyRequestSignatures)
                {
                    // Single needs exactly one old signature with the same id. A signature id
                    // missing from the pre-save snapshot throws inside the thread, and the audit
                    // entries for this call are then not written.
                    var oldEntity = oldSignatures.Single(p => p.OverTimeRequestSignatureId == newEntity.OverTimeRequestSignatureId);
                    loggingModels.Add(new LoggingModel
                    {
                        Remarks = "Updating Overtime request Signatures",
                        RemarksAr = "تعديل اعتمادات طلب الوقت الإضافي",
                        AuditType = AuditTypes.Edit,
                        OldEntity = oldEntity,
                        NewEntity = newEntity
                    });
                }

                // A non-zero department approval adds an extra entry showing DepartmentApproval
                // moving from 0 to the current value.
                if (departmentApproval != 0)
                {
                    loggingModels.Add(new LoggingModel
                        {
                            Remarks = "Updating Overtime request Signatures",
                            RemarksAr = "تعديل اعتمادات طلب الوقت الإضافي",
                            AuditType = AuditTypes.Edit,
                            OldEntity = new OverTimeSymphonyRequestModel { OverTimeRequestId = overtimeRequestId, DepartmentApproval = 0 },
                            NewEntity = new OverTimeSymphonyRequestModel { OverTimeRequestId = overtimeRequestId, DepartmentApproval = departmentApproval }
                        });
                }
                // LogAsync gets both connection strings because it reads from the main database
                // and writes to the logging database.
                LogAsync(request, userCode, SystemMenus.OverTimeSymphonyRequestSignatures, loggingModels, connString, loggingConnectionString);
            })
            { IsBackground = true }.Start();
        }


        /// <summary>
        /// Sends one mail to a single recipient with no CC or BCC. It is tagged with the request's
        /// track code and id so the base sender can link it to this request.
        /// </summary>
        void SendMail(EmployeeModel employee, EmailTemplateModel emailTemplate, OverTimeSymphonyRequestModel model)
        {
            List<EmployeeModel> toRecipients = new List<EmployeeModel>
                {
                    employee
                };

            SendMailWithEmbeddedImagesAsync(RequestType.OverTimeSymphonyRequest, model.TrackCode, toRecipients, null, null,
                emailTemplate.Subject, emailTemplate.Body, model.OverTimeRequestId.GetValueOrDefault());
        }
        /// <summary>
        /// Builds the subject and body for a notification. emptype 1 selects the approved template,
        /// 2 the rejected template, and any other value the general signature template.
        /// </summary>
        EmailTemplateModel MailBody(OverTimeSymphonyRequestModel model, byte emptype, EmployeeModel signatoryEmployee, EmployeeModel receiverUser)
        {
            var redirectText = CommonHelper.GetConfigParameter("RedirectLinkText").ConfigValue;

            // The link is an absolute URL to Index, using the current request's scheme, and
            // carries the request id and the encrypted selected branch id as query parameters.
            string redirectLink = "<a href='"
                    + Url.Action("Index", "OverTimeSymphonyRequestSignature", new { area = "WorkFlow" }, Request.Url.Scheme)
                    + "?requestId=" + model.OverTimeRequestId.GetValueOrDefault().ToString()
                    + "&branchId=" + EncryptionManager.EncryptUrl(CurrentUser.SelectedBranchId.ToString())
                    + "'>" + redirectText + "</a>";

            var employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            // The request's creator, not the mail's receiver, is the one whose level code picks
            // the template variant.
            EmployeeModel requestEmployee = employeeRepository.GetEmployeeByUserType(0, 15, model.RecordAddBy, "", "");
            EmailTemplateCodes templateCode;
            switch (emptype)
            {
                case 1:
                    templateCode = EmailTemplateCodes.OvertimeRequestSignatureApproved;
                    break;
                case 2:
                    templateCode = EmailTemplateCodes.OvertimeRequestSignatureRejected;
                    break;
                default:
                    templateCode = EmailTemplateCodes.OvertimeRequestSignature;
                    break;
            }
            EmailTemplateRepository emailTemplateRepository = new EmailTemplateRepository(ConnectionString, CurrentLanguage);

            // Templates are looked up by template code and by the creator's level code. A missing
            // level code becomes 0.
            var emailTemplate = emailTemplateRepository.GetEmailTemplate((int)templateCode, requestEmployee.LevelCode.GetValueOrDefault(), null);

            OverTimeRequestFields overTimeRequestFields = new OverTimeRequestFields();
            overTimeRequestFields.RequestDate = model.RequestDate.ToString("yyyy-MM-dd");
            overTimeRequestFields.EventLocation = model.EventLocation;
            overTimeRequestFields.Comment = model.Comment;
            // A null signatory or receiver leaves its English and Arabic names empty instead of
            // failing.
            overTimeRequestFields.SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name;
            overTimeRequestFields.SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name;
            overTimeRequestFields.ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name;
            overTimeRequestFields.ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name;
            overTimeRequestFields.SignatureLink = redirectLink;

            // RazorParse fills the placeholders in the template body from the fields object built
            // above.
            emailTemplate.Body = emailTemplate.Body.RazorParse(overTimeRequestFields);


            // When the template names a subject append item, the chosen name is added after a
            // space. An item other than the two handled cases adds only a trailing space.
            if (emailTemplate.SubjectAppendCode != null)
            {
                string appendsubject = string.Empty;
                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode.Value)
                {
                    case SubjectAppendItems.EmployeeName:
                        appendsubject = requestEmployee.Arabic_Name;
                        break;
                    case SubjectAppendItems.ReceiverName:
                        appendsubject = requestEmployee.English_Name;
                        break;
                }
                emailTemplate.Subject += " " + appendsubject;

            }

            return emailTemplate;
        }

        /// <summary>
        /// Streams an attachment of a request. The request code is padded to seven digits, so 42
        /// becomes folder "0000042" under the branch's workflow folder. Any failure, such as a
        /// missing file, is logged and returns empty content.
        /// </summary>
        public ActionResult ShowRequstFile(int code, string filePath)
        {
            try
            {
                var basePath = Server.MapPath(CommonHelper.SelectedBranch.WorkFlowFolder + @"/OverTimeSymphonyRequest/");
                var path = Path.Combine(basePath, code.ToString("0000000"));
                // The separator appended here makes the prefix test exact. Without it, a file in a
                // sibling folder such as "00000421" would also start with "...\0000042".
                string requestFolder = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                string fullPath = Path.GetFullPath(Path.Combine(path, filePath));
                // The resolved path must stay inside the request folder. A filePath with ".."
                // segments that leaves the folder returns empty content and no file is read.
                if (!fullPath.StartsWith(requestFolder, StringComparison.OrdinalIgnoreCase))
                {
                    return Content(string.Empty);
                }

                // inline asks the browser to show the file, not download it. The MIME type comes
                // from the file name's extension.
                Response.AppendHeader("content-disposition", "inline; filename=" + filePath);
                return new FileContentResult(System.IO.File.ReadAllBytes(fullPath),
                    MimeMapping.GetMimeMapping(filePath));
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Show Requst OverTime File Error");
            }
            return Content(string.Empty);
        }
        
        /// <summary>
        /// Shows the employees listed on a request together with the section's total cost, budget
        /// and actual figures. The same action serves a popup for AJAX calls and a full page
        /// otherwise.
        /// </summary>
        public ActionResult Details(int requestId)
        {
            if (!CheckAuthorization((int)AuthorizationPermissions.OverTimeRequestSignatureAdd))
            {
                return View(UnAuthorized);
            }
            OverTimeSymphonyRequestRepository overTimeSymphonyRequestRepository = new OverTimeSymphonyRequestRepository(ConnectionString, CurrentLanguage);
            var requestModel = overTimeSymphonyRequestRepository.GetById(requestId);
            // The employee lines and the total cost are both keyed on the request's unit number,
            // so the request header has to be loaded first.
            var viewModel = overTimeSymphonyRequestRepository.GetOverTimeRequestEmployees(requestId, requestModel.UnitNumber);
            viewModel.TotalCost = overTimeSymphonyRequestRepository.GetTotalCost(requestModel.UnitNumber);
            
            ViewBag.RequestEmployeeTypes = ERPWeb.Helper.CommonHelper.GetEmployeeOverTimeRequestType();
            ViewBag.GenderType = ERPWeb.Helper.CommonHelper.GetGender();
            PositionRepository positionRepository = new PositionRepository(ConnectionString, CurrentLanguage);
            ViewBag.Positions = positionRepository.GetAll();
            // The section name follows the current language, and the section code also keys the
            // budget and actual lookups.
            SectionModel section = new SectionRepository(ConnectionString, CurrentLanguage).GetSectionByCode(viewModel.SectionCodeRequest, DropDownTextKinds.English);
            ViewBag.SectionNameRequest = CurrentLanguage == Languages.English ? section.Name : section.Arabic_Name;
            BudgetRepository budgetRepository = new BudgetRepository(ConnectionString, CurrentLanguage);
            ViewBag.Budget = budgetRepository.GetBudgetBySection(viewModel.SectionCodeRequest);
            ViewBag.Actual = budgetRepository.GetActualBySection(viewModel.SectionCodeRequest);

            if (Request.IsAjaxRequest())
            { 
                return PartialView(viewModel);
            }
            return View(viewModel);
        }

        /// <summary>
        /// Bulk approval. The JSON filter reads the posted list of signatures from the request
        /// body. Each entry is saved in its own transaction and mailed on its own, so one failing
        /// entry does not undo the others.
        /// </summary>
        [HttpPost]
        [JsonFilterAttribute(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<OverTimeSymphonyRequestSignatureModel>))]
        public ActionResult SaveOverTimeSignatureLst(List<OverTimeSymphonyRequestSignatureModel> lstRequestSignatureModel)
        {
            // The bulk path checks its own permission, separate from the single Save.
            if (!CheckAuthorization((int)AuthorizationPermissions.OverTimeRequestSignatureBulkApproveSave))
            {
                return View(UnAuthorized);
            }
            bool sendWithError = false;
            foreach (var requestSignatureModel in lstRequestSignatureModel)
            {
                try
                {
                    // Entries with Approved 0 are skipped without setting the error flag.
                    if (requestSignatureModel.Approved != 0)
                    {
                        OverTimeSymphonyRequestSignatureRepository overTimeSymphonyRequestSignatureRepository = new OverTimeSymphonyRequestSignatureRepository(ConnectionString, CurrentLanguage);
                        List<OverTimeSymphonyRequestSignatureModel> oldSignatures = new List<OverTimeSymphonyRequestSignatureModel>();
                        if (AppSettings.AuditingDataEnabled)
                        {
                            oldSignatures.AddRange(overTimeSymphonyRequestSignatureRepository.GetAll(requestSignatureModel.OverTimeRequestId));
                        }

                        DateTime now = GetClientDateTime(DateTime.UtcNow);
                        requestSignatureModel.SignatureDate = now;
                        requestSignatureModel.SignatureTime = now.ToString("HH:mm:ss");
                        requestSignatureModel.SignatureDateHijri = DateUtilities.ConvertDateToHijri(now);
                        requestSignatureModel.Turn = 1;
                        requestSignatureModel.UserId = CurrentUser.UserCode;


                        int nextSignatoryUserId = 0;
                        bool saveStatus = false;
                        // As in the single Save, the scope completes only when OperationResult is
                        // positive.
                        using (TransactionScope scope = new TransactionScope())
                        {
                            nextSignatoryUserId = overTimeSymphonyRequestSignatureRepository.SaveSignature(requestSignatureModel);
                            if (overTimeSymphonyRequestSignatureRepository.OperationResult > 0)
                            {
                                saveStatus = true;
                            }
                            if (saveStatus)
                                scope.Complete();
                        }
                        if (overTimeSymphonyRequestSignatureRepository.OperationResult > 0)
                        {
                            
                            EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString,
                                CurrentLanguage);
                            var currentUser = employeeRepository.GetEmployeeByUserType(0, 15, CurrentUser.UserCode, "", "");
                            var model = overTimeSymphonyRequestSignatureRepository.GetOvertimeSymphonyRequestById(requestSignatureModel.OverTimeRequestId);
                            var requestEmployeeUser = employeeRepository.GetUserIdByEmployeeCode(model.EmployeeId.GetValueOrDefault());
                            // Unlike the single Save, these mails are sent without checking the
                            // request type's SendEmailNotification flag.
                            var employee = employeeRepository.GetEmpMiniInfo(model.EmployeeId.GetValueOrDefault());
                            var emailTemplate = MailBody(model, requestSignatureModel.Approved, currentUser, employee);
                            SendMail(employee, emailTemplate, model);
                            if (requestSignatureModel.Approved == (byte)EmployeeSignType.Refused)
                            {
                                if (!(requestEmployeeUser.HasValue && model.RecordAddBy == requestEmployeeUser))
                                {
                                    var emp = employeeRepository.GetEmployeeByUserType(0, 15, model.RecordAddBy, "", "");
                                    var notificationEmailTemplate = MailBody(model, requestSignatureModel.Approved, currentUser, emp);
                                    SendMail(emp, notificationEmailTemplate, model);
                                }
                            }
                            // The next signatory gets the pending mail. Otherwise a final approval
                            // mails the creator, unless the creator is the requesting employee.
                            if (nextSignatoryUserId != 0)
                            {
                                var empl = employeeRepository.GetEmployeeByUserType(0, 15, nextSignatoryUserId, "", "");
                                var emailTemplate1 = MailBody(model, (byte)EmployeeSignType.Pending, currentUser, empl);
                                SendMail(empl, emailTemplate1, model);
                            }
                            else if (requestSignatureModel.Approved == (byte)EmployeeSignType.Approved)
                            {
                                if (!(requestEmployeeUser.HasValue && model.RecordAddBy == requestEmployeeUser))
                                {
                                    var empl = employeeRepository.GetEmployeeByUserType(0, 15, model.RecordAddBy, "", "");
                                    var notificationEmailTemplate = MailBody(model, requestSignatureModel.Approved, currentUser, empl);
                                    SendMail(empl, notificationEmailTemplate, model);
                                }
                            }

                            if (AppSettings.AuditingDataEnabled)
                            {
                                LogData(requestSignatureModel.OverTimeRequestId, oldSignatures, model.DepartmentApproval);
                            }
                        }
                        else
                        {
                            // A save that reports no affected result marks the batch as partly
                            // failed, and the loop moves on to the next entry.
                            sendWithError = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    sendWithError = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Overtime Request Signature Error");
                }
            }

            // With exactly one entry, an error gives a plain failure reply and the hub is not
            // started.
            if (sendWithError && lstRequestSignatureModel.Count == 1)
            {
                return Json(new { CommandStatus = false, message = ValidationMessageRes.SaveFailed });
            }
            // The hub is started once for the whole batch. This includes an empty list, which ends
            // in the full success message.
            this.StartWorkFlowHub(RequestType.OverTimeSymphonyRequest);
            if (sendWithError)
            {
                return Json(new { CommandStatus = true, message = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });
            }
            return Json(new { CommandStatus = true, message = ValidationMessageRes.SaveSuccessWithSendingEmail });
        }
    }
}
