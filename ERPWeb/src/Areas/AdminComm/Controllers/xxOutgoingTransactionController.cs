/*
 * Serves the outgoing-transaction screens of the administrative communication area: a filtered
 * grid, create and edit forms, deletion, and download of attached files. Each GET form action
 * builds a TransactionModel for the view, and its POST partner validates the posted model. The
 * POST partner then writes the transaction, its locations, its files and its in-app notifications
 * inside one TransactionScope, which commits only when every step reports success. After the
 * commit come the hub refresh, the email sending and the audit log on a background thread.
 * Attachments are staged in a per-user temp folder and then copied into a folder named by the
 * seven-digit transaction code, which Delete removes. Save and its GET form refer a department's
 * transaction to administrative communication, while SaveAC and its GET form number the
 * transaction and refer it to destination authorities.
 */
using BLL.AdminComm;
using BLL.Base;
using BLL.Common;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.AdminComm;
using Models.AdminComm.Resources;
using Models.Base;
using Models.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Transactions;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.AdminComm.Controllers
{
    /// <summary>
    /// Holds no fields of its own, so each action creates the repositories it needs from
    /// ConnectionString and CurrentLanguage and keeps nothing between requests.
    /// </summary>
    public class xxOutgoingTransactionController : BaseController
    {
        #region Outgoing Transaction

        /// <summary>
        /// Grid page for outgoing transactions. The ViewBag flags set here decide which actions the
        /// view offers, from the AC mode setting and the kinds of authority the user holds.
        /// </summary>
        [Audit]
        public ActionResult Index(TransactionSearch search)
        {
            // The privilege check runs first, so a user without the privilege sees the
            // unauthorized view even when no authorities are defined.
            if (!CheckAuthorization((int)AdminCommPrivileges.OutgoingTransactions))
            {
                return View(UnAuthorized);
            }
            // Users with no authority get a message window instead of the page, because the lines
            // below call First() on the list, and First() throws on an empty list.
            if (CurrentUser.UserAuthorities == null || CurrentUser.UserAuthorities.Count == 0)
            {
                return View("_ShowMessage",
                    new Models.WindowMessage
                    {
                        Message =
                            Models.Base.Resources.ValidationMessageRes
                                .MsgUserAuthorityUndefined,
                    });
            }

            var isAcAuthority = CurrentUser.UserAuthorities.Any(p => p.AuthorityKind == (int)AuthorityKinds.AdministrativeCommunication);
            // Export is allowed for everyone in manual mode but only for AC-authority holders in
            // electronic mode. For example, a user with only a CEO authority can export in manual
            // mode but not in electronic mode.
            ViewBag.CanExportTransaction = AppSettings.ACMode == (int)ACModes.Manual || isAcAuthority;
            ViewBag.IsMainLocation = CurrentUser.IsMainLocation;
            ViewBag.LocationCode = CurrentUser.LocationCode;
            // Revoking is the reverse case: it needs electronic mode and an AC authority.
            ViewBag.CanRevokeTransaction = AppSettings.ACMode == (int)ACModes.Electronic && isAcAuthority;
            // The first authority in the user's list is treated as the user's current authority,
            // the same choice the Save form makes for new transactions.
            ViewBag.UserAuthorityCode = CurrentUser.UserAuthorities.First().AuthorityCode;
            ViewBag.IsACMode = AppSettings.ACMode == (int)ACModes.Electronic;

            ViewBag.IsCeoAuthority = CurrentUser.UserAuthorities.Any(p => p.AuthorityKind == (int)AuthorityKinds.CEO);

            ViewBag.IsAcAuthority = CurrentUser.UserAuthorities.Any(p => p.AuthorityKind == (int)AuthorityKinds.AdministrativeCommunication);
            return View(search);
        }

        /// <summary>
        /// Kendo grid data source. The search is narrowed to the caller's own authorities and the
        /// AC mode before paging is applied in the repository.
        /// </summary>
        public ActionResult OutgoingTransaction_Read([DataSourceRequest] DataSourceRequest request, TransactionSearch search)
        {
            // Model binding can leave the search null when no filter fields are posted, so an
            // empty search stands in and only the authority and mode filters below apply.
            if (search == null)
            {
                search = new TransactionSearch();
            }

            // The codes are cast to int? to match the type of the search property. Any authority
            // the user holds counts, not only the first one.
            search.MyAuthoritiesIdz = CurrentUser.UserAuthorities.Select(p => (int?)p.AuthorityCode);
            search.SrchACMode = AppSettings.ACMode;

            // The Kendo page, sort and filter request is converted to the repository's paging
            // form, and the time zone from settings is passed along for date handling.
            var transactions = new TransactionRepository(ConnectionString, CurrentLanguage).GetOutgoingTransactions(search, AppSettings.TimeZoneInfo, ConvertDataSourceRequestToPagingRequest(request));

            // Total is the repository's full match count, not the size of the page, so the grid
            // can show the right number of pages.
            DataSourceResult result = new DataSourceResult()
            {
                Data = transactions.Items,
                Total = transactions.Count
            };
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Form for a department's outgoing transaction. With no id it prepares a new transaction
        /// owned by the user's first authority; with an id it loads the stored one for editing. The
        /// id decides which privilege is checked, add or edit.
        /// </summary>
        public ActionResult Save(int? id, bool isExternal)
        {
            AdminCommPrivileges permission = id == null ? AdminCommPrivileges.OutgoingTransactionsAdd : AdminCommPrivileges.OutgoingTransactionsEdit;
            if (!CheckAuthorization((int)permission))
            {
                return View(UnAuthorized);
            }

            if (CurrentUser.UserAuthorities == null || CurrentUser.UserAuthorities.Count == 0)
            {
                return View("_ShowMessage",
                    new Models.WindowMessage
                    {
                        Message =
                            Models.Base.Resources.ValidationMessageRes
                                .MsgUserAuthorityUndefined,
                    });
            }

            TransactionModel transactionModel;
            // One client-local timestamp, derived from the current UTC time, is reused for every
            // date and Hijri date stamped below, so all of them agree.
            var clientDate = GetClientDateTime(DateTime.UtcNow);

            BLL.AdminComm.TransactionRepository repository = new BLL.AdminComm.TransactionRepository(ConnectionString, CurrentLanguage);
            if (id != null)
            {
                transactionModel = repository.GetById((int)id);
                // Opening an existing transaction for editing resets its transaction date to now,
                // not only its modification date.
                transactionModel.TransactionDate = clientDate;
                transactionModel.TransactionDateHijri = DateUtilities.ConvertDateToHijri(clientDate);
                transactionModel.ModifiedBy = CurrentUser.UserCode;
                transactionModel.ModificationDate = clientDate;
                transactionModel.ModificationDateHijri = DateUtilities.ConvertDateToHijri(clientDate);

                // A transaction that administrative communication revoked is flagged as an update
                // request. When it is posted back, Save then sends a referral-update notification
                // instead of a new-referral one, and logs the action as a revoked-based update.
                transactionModel.IsUpdateRequest = transactionModel.TransactionStatusCode == (int)TransactionStatuses.Revoked;

                // Update notification status
                var notificationRepository = new NotificationRepository(ConnectionString, CurrentLanguage);
                // Opening the edit form marks as read the notification that sent the user here,
                // whether it was a return or an update request about this transaction.
                int[] notificationTypes = {
                                              (int) Models.Base.EmailTemplateCodes.TransactionReturn,
                                              (int)Models.Base.EmailTemplateCodes.TransactionReferralUpdateRequest
                                          };

                int notificationCode = notificationRepository
                    .GetNotificationCodeByEntityCodeAndType((int)id, notificationTypes);
                notificationRepository.MarkAsRead(notificationCode, CurrentUser.UserCode, clientDate);
            }
            else
            {
                // New transactions start as public in both body and overall confidentiality. The
                // dates and creator are stamped from the shared client timestamp, and isExternal
                // comes from the query.
                transactionModel = new TransactionModel
                {
                    AuthorityCode = CurrentUser.UserAuthorities.First().AuthorityCode,
                    LocationCode = CurrentUser.LocationCode,
                    TransactionDate = clientDate,
                    TransactionDateHijri = DateUtilities.ConvertDateToHijri(clientDate),
                    CreatedBy = CurrentUser.UserCode,
                    CreationDate = clientDate,
                    CreationDateHijri = DateUtilities.ConvertDateToHijri(clientDate),
                    IsExternal = isExternal,
                    BodyConfidentialityDegree = (int)ConfidentialityDegrees.Public,
                    ConfidentialityDegree = (int)ConfidentialityDegrees.Public
                };
                var priorityRepository = new PriorityDegreeRepository(ConnectionString, CurrentLanguage);
                // The priority degree is not hard-coded; the repository supplies whichever degree
                // is marked as the default.
                transactionModel.PriorityDegreeCode = priorityRepository.GetDefaultPriorityDegreeCode();
            }

            AuthorityRepository authorityRepository = new AuthorityRepository(ConnectionString, CurrentLanguage);
           
                // The authority choices shown in the form are limited to those the user holds at
                // the current location.
                ViewBag.UserAuthorities =
                    authorityRepository.GetUserAuthorities(CurrentUser.UserCode, CurrentUser.LocationCode);
         
            LookupRepository lookupRepository = new LookupRepository(ConnectionString, CurrentLanguage);
            ViewBag.ActionTypes = lookupRepository.GetActionTypes();

            // Ajax callers get only the form markup, for loading into a window, while direct
            // navigation gets the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(transactionModel);
            }
            return View(transactionModel);
        }

        /// <summary>
        /// Saves a department's transaction as a draft or refers it to administrative
        /// communication. Checks run in order: privilege, defined authorities, AC authority in
        /// electronic mode, model state, then file names. Returns JSON with success, message, the
        /// audit status code and whether mail was queued.
        /// </summary>
        [HttpPost]
        public ActionResult Save(TransactionModel model)
        {
            if (!CheckAuthorization((int)AdminCommPrivileges.OutgoingTransactionsSave))
            {
                return View(UnAuthorized);
            }

            if (CurrentUser.UserAuthorities == null || CurrentUser.UserAuthorities.Count == 0)
            {
                return View("_ShowMessage",
                    new Models.WindowMessage
                    {
                        Message =
                            Models.Base.Resources.ValidationMessageRes
                                .MsgUserAuthorityUndefined,
                    });
            }

            //Validate AC Authority Code
            if (CurrentUser.ACAuthorityCode == 0 && AppSettings.ACMode == (int)ACModes.Electronic)
            {
                // In electronic mode a referral needs an AC authority for the user's location, so
                // the save stops here when CurrentUser.ACAuthorityCode is 0.
                return View("_ShowMessage",
                   new Models.WindowMessage
                   {
                       Message = Models.Base.Resources.ValidationMessageRes.MsgACAuthorityUndefinedForLocation
                   });
            }

            if (!ModelState.IsValid)
                return Json(new { success = false, message = GetModelError() });

            try
            {
                // Verify Extensions of Files
                foreach (var transactionFile in model.TransactionFiles)
                {
                    // Every attached file name is rejected if it contains any of these characters.
                    // For example, "a,b.pdf" or "x&y.docx" fails before anything is written.
                    var deniedExtensions = new[] { ",", "+", "@", "?", "&" };
                    for (int i = 0; i < deniedExtensions.Length; i++)
                    {
                        if (transactionFile.FilePath.Contains(deniedExtensions[i]))
                        {
                            return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.FileContainSymboleNotValid });
                        }
                    }
                }

                bool success = false;
                EmailTemplateModel emailTemplate = new EmailTemplateModel();
                var clientDateTime = GetClientDateTime(DateTime.UtcNow);
                List<SecurityUserModel> users = new List<SecurityUserModel>();
                // Starts as the user's own AC authority. The history step below may replace it
                // with the main location's AC authority.
                var acAuthorityCode = CurrentUser.ACAuthorityCode;
                TransactionRepository repository = new TransactionRepository(ConnectionString, CurrentLanguage);

                TransactionModel oldEntity = null;
                // The stored state is captured before editing so the audit log can record old and
                // new values; new transactions and disabled auditing leave it null.
                if (model.TransactionCode != null && AppSettings.AuditingDataEnabled)
                {
                    oldEntity = repository.GetTransactionForLog((int)model.TransactionCode);
                }

                TransactionTemplateRepository transactionTemplateRepository = new TransactionTemplateRepository(ConnectionString, CurrentLanguage);
                AuthorityRepository authorityRepository = new AuthorityRepository(ConnectionString, CurrentLanguage);

                // The first destination authority supplies the name merged into template bodies.
                // With an empty destination list this line throws, and the catch below returns
                // GeneralError.
                var transAuthority = authorityRepository.GetById(model.TransactionAuthorities.FirstOrDefault().AuthorityCode);
                if (model.TransactionTemplateCode != null)
                {
                    // When a template is chosen, the posted body is replaced by the template body
                    // rendered with the destination authority's name and the posted authority
                    // content. IsRtl picks the Arabic name.
                    var selectedTransactionTemplate = transactionTemplateRepository.GetById((int)model.TransactionTemplateCode);
                    if (selectedTransactionTemplate != null)
                    {
                        model.Body = selectedTransactionTemplate.Body.RazorParse(new TransactionContentFields { Authority = CommonHelper.IsRtl ? transAuthority.Arabic_Name : transAuthority.Name, AuthorityContent = model.AuthorityContent });
                    }
                }

                using (TransactionScope transaction = new TransactionScope(TransactionScopeOption.Required))
                {

                    // Set history
                    if (model.TransactionStatusCode != (int)TransactionStatuses.Draft)
                    {
                        // For a user outside the main location, the referral goes to the main
                        // location's AC authority as soon as any destination authority belongs to
                        // another location. For example, a branch user sending to one local and
                        // one head-office authority gets an export code from the main location.
                        if (CurrentUser.IsMainLocation == false)
                        {
                            foreach (var authority in model.TransactionAuthorities)
                            {

                                if (authorityRepository.GetById(authority.AuthorityCode).LocationCode != CurrentUser.LocationCode)
                                {
                                    acAuthorityCode = authorityRepository.GetAuthorityByLocationAndKind(AppSettings.MainLocationCode, (int)AuthorityKinds.AdministrativeCommunication);
                                    break;
                                }

                            }

                        }
                        // Drafts get no history row. Any other status adds one row recording who
                        // changed it, when, the releasing authority and the AC authority that will
                        // export it.
                        TransactionHistoryModel history = new TransactionHistoryModel
                        {
                            TransactionStatusCode = model.TransactionStatusCode,
                            ChangedBy = CurrentUser.UserCode,
                            ChangeDate = clientDateTime,
                            ChangeDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime),
                            Comment = model.Comment,
                            AuthorityReleaseCode = model.AuthorityCode,
                            AuthorityExportCode = acAuthorityCode
                        };
                        model.TransactionHistories.Add(history);
                    }

                    if (model.TransactionCode != null)
                    {
                        // Edit and Add both set OperationResult, which gates every later step. Add
                        // returns the new code that the files folder and the notifications need.
                        repository.Edit(model);
                    }
                    else
                    {
                        model.TransactionCode = repository.Add(model);
                    }

                    // The check repeats after SaveTransactionLocations because that call updates
                    // OperationResult, so file saving runs only when the location write also
                    // succeeded.
                    if (repository.OperationResult > 0)
                    {
                        repository.SaveTransactionLocations((int)model.TransactionCode, model.LocationCode);
                    }


                    if (repository.OperationResult > 0)
                    {
                        success = SaveTransactionFiles(model);
                    }

                    // Send Notification to AC users
                    if (success && model.TransactionStatusCode == (int)TransactionStatuses.DepartmentReferral)
                    {
                        // An update request after revocation is announced with its own template,
                        // so AC users can tell a resubmission from a new referral.
                        var notificationType = model.IsUpdateRequest
                                                       ? EmailTemplateCodes.TransactionReferralUpdateRequest
                                                       : EmailTemplateCodes.TransactionReferral;

                        emailTemplate = GetEmailTemplate((int)model.TransactionCode, notificationType);
                        // Only users of the single AC authority chosen above are notified.
                        users = GetNotifiedUsers(new List<int> { acAuthorityCode });
                        success = SendNotificationToUsers(clientDateTime, (int)model.TransactionCode,
                            emailTemplate, notificationType, users);
                    }

                    // Leaving Complete uncalled makes disposal of the scope roll back the
                    // transaction, history, location and notification rows written above.
                    if (success)
                    {
                        transaction.Complete();
                    }
                }

                // These follow-up steps run only after the scope has committed. The return
                // notification is marked as acted on for the user's authority, and the hub call
                // runs so other screens refresh their transaction counts.
                if (success)
                {
                    // Update notification status
                    new NotificationRepository(ConnectionString, CurrentLanguage).UpdateNotificationActionTaken((int)model.TransactionCode, CurrentUser.UserAuthorityCode,
                        (int)Models.Base.EmailTemplateCodes.TransactionReturn);
                    int authorityCode = new AuthorityRepository(ConnectionString, CurrentLanguage).GetAuthorityByLocationAndKind(CurrentUser.LocationCode, (int)AuthorityKinds.AdministrativeCommunication);
                    List<int> authorityCodes = new List<int>();
                    authorityCodes.Add(authorityCode);
                    ERPWeb.Hubs.AdminCommHub.GetActiveInOutTransactions(true);
                }

                string message = success ? Models.Base.Resources.ValidationMessageRes.SaveSuccess : Models.Base.Resources.ValidationMessageRes.SaveFailed;

                // Send Notifications via Email
                bool isMailSent = false;
                // Emails go out only for a successful department referral, using the template and
                // recipients already prepared inside the scope.
                if (success && model.TransactionStatusCode == (int)TransactionStatuses.DepartmentReferral)
                {
                    string mailSubject, mailBody;

                    mailSubject = emailTemplate.Subject;
                    mailBody = emailTemplate.Body;

                    // The mailing list is built from the notified users and the template type.
                    // When no address results, no mail is sent and isMailSent stays false.
                    var mailingList = GetToMailingList(users, emailTemplate.EmailTemplateTypeCode);
                    if (mailingList != null && mailingList.Any())
                    {
                        string transType = model.IsUpdateRequest ? ReportsEnums.TransactionNotification.TransactionUpdate.ToString() : ReportsEnums.TransactionNotification.NewTransaction.ToString();

                        // Embedded images are resolved from the branch's email files folder, or
                        // from the application root when none is set.
                        SendMailWithEmbeddedImagesAsync(ConnectionString, mailingList, null, null, mailSubject, mailBody, Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""), transType, (int)model.TransactionCode, (int)RepositoryExtenstions.ReportName.NewTransaction, null, false, true);

                        // isMailSent only tells the client that a mailing list was found and the
                        // send call was made.
                        isMailSent = true;
                    }

                }

                // Maps the posted status to the audit status. A draft stays Draft; otherwise an
                // update request becomes Revoked and everything else becomes DepartmentReferral.
                // For example, a revoked transaction resubmitted for referral is logged as
                // Revoked.
                var logAuditType = model.TransactionStatusCode == (int)TransactionStatuses.Draft ? (int)TransactionStatuses.Draft
                    : model.IsUpdateRequest ? (int)TransactionStatuses.Revoked : (int)TransactionStatuses.DepartmentReferral;
                if (success && AppSettings.AuditingDataEnabled)
                {
                    LogDataSave((int)model.TransactionCode, oldEntity, logAuditType);
                }

                return Json(new { success, message, statusCode = logAuditType, isMailSent });
            }
            catch (Exception e)
            {
                // Any exception, including those from repositories and file handling, is logged
                // and turned into a GeneralError JSON reply below instead of an error page.
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Transaction Error");
            }
            return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Writes the save audit entry on a background thread so the response is not delayed. The
        /// entry compares the freshly reloaded transaction with the snapshot taken before the save.
        /// </summary>
        private void LogDataSave(int transactionCode, TransactionModel oldEntity, int statusCode)
        {
            // Start a new thread to log the audit
            var request = HttpContext.Request;
            // Request, user and connection strings are copied into locals before the thread
            // starts, so the thread works with this request's values.
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            var scopeVariable = new System.Threading.Thread(t =>
            {
                var transactionRepository = new TransactionRepository(connectionString, CurrentLanguage);
                // Reloaded inside the thread so the new state reflects what was committed,
                // including codes assigned by Add.
                var newEntity = transactionRepository.GetTransactionForLog(transactionCode);
                string remarks = string.Empty, remarksAr = string.Empty;
                // Each known status gets a fixed English and Arabic remark. Any other status
                // leaves both remarks empty.
                if (statusCode == (int)TransactionStatuses.Draft)
                {
                    remarks = "Save Transaction as draft";
                    remarksAr = "حفظ المعاملة كمسودة";
                }
                else if (statusCode == (int)TransactionStatuses.Revoked)
                {
                    remarks = "Update Transaction based on the request for AC";
                    remarksAr = "تعديل المعاملة بناءاً على طلب الاتصالات الادارية";
                }
                else if (statusCode == (int)TransactionStatuses.DepartmentReferral)
                {
                    remarks = "Save and Referral Transaction to AC";
                    remarksAr = "حفظ و إحالة المعاملة للاتصالات الادارية";
                }
                else if (statusCode == (int)TransactionStatuses.AuthorityReferral)
                {
                    // Only the authority-referral remark includes the transaction's encoded
                    // number, read from the reloaded entity.
                    remarks = "Save and Referral Transaction " + newEntity.TransactionEncode;
                    remarksAr = "حفظ و إحالة المعاملة " + newEntity.TransactionEncode;
                }
                var loggingModel = new LoggingModel
                {
                    NewEntity = newEntity,
                    OldEntity = oldEntity,
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = oldEntity == null ? (int)AuditTypes.Insert : (int)AuditTypes.Update
                };

                LogAsync(request, userCode, (int)SystemMenus.OutgoingTransactions, new List<LoggingModel> { loggingModel }, connectionString, loggingConnectionString);
            })
            {
                // As a background thread it does not keep the process alive if the application
                // shuts down.
                IsBackground = true
            };

            scopeVariable.Start();
        }

        /// <summary>
        /// Looks up the security users attached to the given authorities. Save passes one AC
        /// authority, SaveAC passes every destination authority.
        /// </summary>
        private List<SecurityUserModel> GetNotifiedUsers(List<int> authoritiesIds)
        {
            SecurityUserAuthorityRepository repository = new SecurityUserAuthorityRepository(ConnectionString, CurrentLanguage);
            return repository.GetAuthoritiesUsers(authoritiesIds);
        }

        /// <summary>
        /// Builds the notification text for a transaction. It loads the stored template for the
        /// given code and renders its body with the transaction's fields. The subject is returned
        /// as stored.
        /// </summary>
        private EmailTemplateModel GetEmailTemplate(int transactionCode, EmailTemplateCodes emailTemplateCode)
        {
            TransactionRepository transRepository = new TransactionRepository(ConnectionString, CurrentLanguage);
            // The minimal details are read from the database, so the transaction must already be
            // saved; both callers invoke this after Add or Edit.
            var transactionModel = transRepository.GetTransactionMinDetail(transactionCode);
            EmailTemplateRepository emailRepository = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            var emailTemplate = emailRepository.GetEmailTemplate((int)emailTemplateCode);

            //generate the mail content.
            var transactionFields = new TransactionFields
            {
                TransactionEncode = transactionModel.TransactionEncode,
                ReleaseAuthority = transactionModel.AuthorityName,
                TransactionDate = transactionModel.TransactionDate.ToString("yyyy-MM-dd"),
                PriorityDegree = transactionModel.PriorityDegreeName,
                TransactionKind = transactionModel.IsExternal ? Models.Base.Resources.CommonRes.MsgExternal : Models.Base.Resources.CommonRes.MsgInternal,
                Subject = transactionModel.Subject,
                Body = transactionModel.Body
            };
            emailTemplate.Body = emailTemplate.Body.RazorParse(transactionFields);

            return emailTemplate;
        }

        /// <summary>
        /// Makes the transaction's files folder match the posted file list. Files named in the list
        /// are copied in from the user's temp folder, and any other file in the folder is deleted.
        /// Returns false on any mismatch or exception so the caller's scope is not completed.
        /// </summary>
        private bool SaveTransactionFiles(TransactionModel model)
        {
            try
            {
                // The folder name is the transaction code padded to seven digits. For example,
                // code 42 gives "0000042" under the branch's transaction folder, or under the
                // application root when none is set.
                string outPath = System.IO.Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.AdminCommTransactionFolder ?? ""),
                    model.TransactionCode.GetValueOrDefault().ToString("0000000"));

                foreach (var transactionFile in model.TransactionFiles)
                {
                    // Each posted name is resolved against the current user's temp archive folder.
                    string tempFolder = Server.MapPath($"{CommonHelper.SelectedBranch.TempArchiveFolder}{CurrentUserFolderName}");
                    string filePath = System.IO.Path.Combine(tempFolder, transactionFile.FilePath);
                    // A name that resolves outside the temp folder, for example one containing
                    // "..", stops the whole save with false.
                    if (!IsInsideFolder(tempFolder, filePath))
                    {
                        return false;
                    }
                    DALTATOWeb.Helper.AttachmentHelper.SaveRequestFile(outPath, filePath, transactionFile.FilePath, false);
                }
                // Delete removed files
                if (System.IO.Directory.Exists(outPath))
                {
                    // A file that is already in the folder but absent from the posted list was
                    // removed in the form, so it is deleted here.
                    foreach (System.IO.FileInfo file in new System.IO.DirectoryInfo(outPath).GetFiles()
                        .Where(file => model.TransactionFiles.All(p => p.FilePath != file.Name)))
                    {
                        file.Delete();
                    }
                }
                else if (model.TransactionFiles.Count > 0)
                {
                    return false;
                }

                // A final count check: two posted files must leave exactly two files in the
                // folder. A transaction with no files and no folder passes.
                if (model.TransactionFiles.Count > 0 && new System.IO.DirectoryInfo(outPath).GetFiles().Length != model.TransactionFiles.Count)
                    return false;

                return true;
            }
            catch (Exception e)
            {
                // The exception is only written to the console here. Callers learn of it solely
                // through the false result.
                Console.WriteLine(e);
                return false;
            }
        }

        /// <summary>
        /// Deletes a transaction, its files folder and, when auditing is on, writes an audit entry.
        /// Returns JSON with success and a message that explains a refusal.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CheckAuthorization((int)AdminCommPrivileges.OutgoingTransactionsDelete))
            {
                return View(UnAuthorized);
            }

            bool success = false;
            string message;
            try
            {
                TransactionRepository repository = new TransactionRepository(ConnectionString, CurrentLanguage);

                Models.AdminComm.TransactionModel oldEntity = null;
                // The snapshot must be read before deletion, because the row no longer exists
                // afterwards.
                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntity = repository.GetTransactionForLog(id);
                }
                //Validate
                int validationCode = 1;

                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    validationCode = repository.ValidateDelete(id);
                    // In electronic mode a failed validation blocks the delete; in any other mode
                    // the delete proceeds whatever ValidateDelete returned. For example, a code of
                    // -2 in manual mode still deletes.
                    if (validationCode == 1 || AppSettings.ACMode != (int)ACModes.Electronic)
                    {
                        repository.Delete(id);
                    }
                    if (repository.OperationResult > 0)
                    {
                        // The files folder is removed inside the scope, after the row delete
                        // succeeded.
                        DeleteTransactionFiles(id);
                        success = true;
                    }

                    if (success)
                    {
                        scope.Complete();
                    }
                }

                // The reply is decided by the repository's result, not by the local flag. On
                // failure the validation code picks the message: -1 referral exists, -2 running,
                // -3 closed, anything else a general failure.
                if (repository.OperationResult > 0)
                {
                    success = true;
                    message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    success = false;
                    switch (validationCode)
                    {
                        case -1: message = TransactionRes.MsgTransactionAlreadyHasReferral; break;
                        case -2: message = TransactionRes.MsgTransactionAlreadyRunning; break;
                        case -3: message = TransactionRes.MsgTransactionAlreadyClosed; break;
                        default: message = Models.Base.Resources.ValidationMessageRes.DeleteFailed; break;
                    }

                }

                if (success && AppSettings.AuditingDataEnabled)
                {
                    LogDataDelete(oldEntity);
                }
            }
            catch (Exception e)
            {
                success = false;
                message = Models.Base.Resources.ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Delete Transaction Error");
            }
            return Json(new { success, message });
        }

        /// <summary>
        /// Writes the delete audit entry on a background thread with only the old state, since
        /// nothing remains to compare against.
        /// </summary>
        private void LogDataDelete(TransactionModel oldEntity)
        {
            // Start a new thread to log the audit
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            var scopeVariable = new System.Threading.Thread(t =>
            {
                var loggingModel = new LoggingModel
                {
                    OldEntity = oldEntity,
                    Remarks = "Delete Transaction",
                    RemarksAr = "حذف المعاملة",
                    AuditType = (int)AuditTypes.Delete
                };

                LogAsync(request, userCode, (int)SystemMenus.OutgoingTransactions, new List<LoggingModel> { loggingModel }, connectionString, loggingConnectionString);
            })
            {
                IsBackground = true
            };

            scopeVariable.Start();
        }

        private static bool IsInsideFolder(string folder, string path)
        {
            string fullFolder = System.IO.Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                .TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            return System.IO.Path.GetFullPath(path).StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Removes the whole seven-digit folder for the code, with all files and subfolders. A
        /// missing folder is not an error.
        /// </summary>
        private void DeleteTransactionFiles(int transactionCode)
        {
            string outPath = System.IO.Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.AdminCommTransactionFolder ?? ""),
                transactionCode.ToString("0000000"));
            if (System.IO.Directory.Exists(outPath))
            {
                System.IO.Directory.Delete(outPath, true);
            }
        }

        /// <summary>
        /// Streams a transaction attachment for viewing in the browser. The MIME type is taken from
        /// the file extension. Any rejected path or read failure yields an empty response instead
        /// of an error.
        /// </summary>
        public ActionResult ShowTransactionFile(int code, string filePath)
        {
            try
            {
                string transactionFolder = System.IO.Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.AdminCommTransactionFolder ?? ""),
                    code.ToString("0000000"));
                string fileFullPath = System.IO.Path.Combine(transactionFolder, filePath);
                if (!IsInsideFolder(transactionFolder, fileFullPath))
                {
                    return Content(string.Empty);
                }

                // "inline" asks the browser to display the file instead of saving it. The posted
                // relative name is used as the file name.
                Response.AppendHeader("content-disposition", "inline; filename=" + filePath);
                return new FileContentResult(System.IO.File.ReadAllBytes(fileFullPath), System.Web.MimeMapping.GetMimeMapping(filePath));
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Show Transaction File Error");
            }
            return Content(string.Empty);
        }

        /// <summary>
        /// Same lookup as ShowTransactionFile but in the employee transaction folder. That folder
        /// is used as configured, without Server.MapPath, so it must hold a real file system path.
        /// </summary>
        public ActionResult ShowEmpTransactionFile(int code, string filePath)
        {
            try
            {
                string transactionFolder = System.IO.Path.Combine(CommonHelper.SelectedBranch.AdminCommEmpTransactionFolder ?? "",
                    code.ToString("0000000"));
                string fileFullPath = System.IO.Path.Combine(transactionFolder, filePath);
                if (!IsInsideFolder(transactionFolder, fileFullPath))
                {
                    return Content(string.Empty);
                }

                // Passing a download name to File makes MVC send the file as an attachment, so
                // browsers save it rather than show it.
                return File(fileFullPath, System.Web.MimeMapping.GetMimeMapping(filePath), filePath);
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Show Emp Transaction File Error");
            }
            return Content(string.Empty);
        }

        #endregion

        #region AC

        /// <summary>
        /// Form for administrative communication to number and refer a transaction. The user's
        /// first authority serves as the AC authority. The serial fields are filled on every open,
        /// for new and existing transactions alike.
        /// </summary>
        public ActionResult SaveAC(int? id, bool isExternal)
        {
            AdminCommPrivileges permission = id == null ? AdminCommPrivileges.OutgoingTransactionsAdd : AdminCommPrivileges.OutgoingTransactionsEdit;
            if (!CheckAuthorization((int)permission))
            {
                return View(UnAuthorized);
            }

            if (CurrentUser.UserAuthorities == null)
            {
                return View("_ShowMessage",
                    new Models.WindowMessage
                    {
                        Message =
                            Models.Base.Resources.ValidationMessageRes
                                .MsgUserAuthorityUndefined
                    });
            }

            var acAuthority = CurrentUser.UserAuthorities.First();
            TransactionModel transactionModel;
            var clientDate = GetClientDateTime(DateTime.UtcNow);

            BLL.AdminComm.TransactionRepository repository = new BLL.AdminComm.TransactionRepository(ConnectionString, CurrentLanguage);
            if (id != null)
            {
                // Existing transactions keep their creation data; only the modification stamp is
                // refreshed here.
                transactionModel = repository.GetById((int)id);

                transactionModel.ModifiedBy = CurrentUser.UserCode;
                transactionModel.ModificationDate = clientDate;
                transactionModel.ModificationDateHijri = DateUtilities.ConvertDateToHijri(clientDate);

                // Update notification status
                var notificationRepository = new NotificationRepository(ConnectionString, CurrentLanguage);

                // Only a return notification is marked as read here, unlike Save, which also marks
                // update requests.
                int[] notificationTypes = { (int)Models.Base.EmailTemplateCodes.TransactionReturn };
                int notificationCode = notificationRepository
                    .GetNotificationCodeByEntityCodeAndType((int)id, notificationTypes);
                notificationRepository.MarkAsRead(notificationCode, CurrentUser.UserCode, clientDate);
            }
            else
            {
                transactionModel = new TransactionModel
                {
                    AuthorityCode = acAuthority.AuthorityCode,
                    LocationCode = CurrentUser.LocationCode,
                    CreatedBy = CurrentUser.UserCode,
                    CreationDate = clientDate,
                    CreationDateHijri = DateUtilities.ConvertDateToHijri(clientDate),
                    IsExternal = isExternal,
                    BodyConfidentialityDegree = (int)ConfidentialityDegrees.Public,
                    ConfidentialityDegree = (int)ConfidentialityDegrees.Public
                };
                var priorityRepository = new PriorityDegreeRepository(ConnectionString, CurrentLanguage);
                transactionModel.PriorityDegreeCode = priorityRepository.GetDefaultPriorityDegreeCode();
                var emailTemplageRepository = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
                // A new AC transaction starts with the stored referral body template as its text.
                transactionModel.Body = emailTemplageRepository.GetEmailTemplateBody((int)EmailTemplateCodes.TransactionReferralBody);
            }

            // Set transaction data
            int transactionYear = (byte)(clientDate.Year % 100);
            // The isExternal argument, not the stored flag, picks between the authority's external
            // and internal serial.
            transactionModel.AuthoritySerial = isExternal ? acAuthority.ExternalAuthoritySerial : acAuthority.AuthoritySerial;
            transactionModel.TransactionDate = clientDate;
            transactionModel.TransactionDateHijri = DateUtilities.ConvertDateToHijri(clientDate);
            transactionModel.TransactionYear = (byte)transactionYear;
            // An existing serial is kept. Otherwise the repository proposes the next one for the
            // location, the two-digit year and the internal or external kind.
            transactionModel.TransactionSerial = transactionModel.TransactionSerial ??
                                                 repository.GetNextTransactionSerial(transactionModel.LocationCode,
                                                     (byte)transactionYear, isExternal);


            LookupRepository lookupRepository = new LookupRepository(ConnectionString, CurrentLanguage);
            ViewBag.ActionTypes = lookupRepository.GetActionTypes();

            AuthorityRepository authorityRepository = new AuthorityRepository(ConnectionString, CurrentLanguage);
            ViewBag.UserAuthorities = authorityRepository.GetUserAuthorities(CurrentUser.UserCode, CurrentUser.LocationCode);
            ViewBag.ACMode = AppSettings.ACMode;

            if (Request.IsAjaxRequest())
            {
                return PartialView(transactionModel);
            }

            return View(transactionModel);
        }

        /// <summary>
        /// Saves an AC transaction as a draft or refers it to its destination authorities. Drafts
        /// lose their numbering. Referrals get a unique-serial check, delegation substitution, one
        /// history row per authority and incoming-transaction notifications. Returns the same JSON
        /// shape as Save, with the posted status as statusCode.
        /// </summary>
        [HttpPost]
        public ActionResult SaveAC(TransactionModel model)
        {
            if (!CheckAuthorization((int)AdminCommPrivileges.OutgoingTransactionsSave))
            {
                return View(UnAuthorized);
            }

            if (CurrentUser.UserAuthorities == null)
            {
                return View("_ShowMessage",
                    new Models.WindowMessage
                    {
                        Message =
                            Models.Base.Resources.ValidationMessageRes
                                .MsgUserAuthorityUndefined
                    });
            }

            //Validate AC Authority Code
            if (CurrentUser.ACAuthorityCode == 0 && AppSettings.ACMode == (int)ACModes.Electronic)
            {
                // With no AC authority in electronic mode, the message depends on whether a CEO
                // authority exists for the location: none gives the CEO message, otherwise the AC
                // message.
                if (CurrentUser.CEOAuthorityCode == 0)
                {
                return View("_ShowMessage",
                  new Models.WindowMessage
                  {
                      Message = Models.Base.Resources.ValidationMessageRes.MsgCEOAuthorityUndefinedForLocation
                  });

                }
                else
                {
                    return View("_ShowMessage",
                  new Models.WindowMessage
                  {
                      Message = Models.Base.Resources.ValidationMessageRes.MsgACAuthorityUndefinedForLocation
                  });

                }
                
            }

            if (!ModelState.IsValid)
                return Json(new { success = false, message = GetModelError() });

            // Verify Extensions of Files
            foreach (var transactionFile in model.TransactionFiles)
            {
                // The same file-name character rule as Save, applied here before the try block.
                var deniedExtensions = new[] { ",", "+", "@", "?", "&" };
                for (int i = 0; i < deniedExtensions.Length; i++)
                {
                    if (transactionFile.FilePath.Contains(deniedExtensions[i]))
                    {
                        return
                            Json(new
                            {
                                success = false,
                                message = Models.Base.Resources.ValidationMessageRes.FileContainSymboleNotValid
                            });
                    }
                }
            }

            var clientDateTime = GetClientDateTime(DateTime.UtcNow);

            // The notification link points to the transaction flow page.
            model.NotificationUrl = Url.Action("Index", "TransactionFlow",
                                               new { area = "AdminComm" });

            // Check the Transaction Serial
            if (model.TransactionStatusCode == (int)TransactionStatuses.AuthorityReferral)
            {
                // A referral is refused when the repository finds the same serial, year and kind
                // already used at this location. The transaction's own code is passed along with
                // them.
                bool isTransactionSerialExit = new TransactionRepository(ConnectionString, CurrentLanguage).IsTransactionSerialExist(model.LocationCode, model.TransactionCode, model.TransactionSerial, model.TransactionYear, model.IsExternal);
                if (isTransactionSerialExit)
                {
                    return Json(new
                    {
                        success = false,
                        message = TransactionRes.TransactionSerialAlreadyExist
                    });
                }

            }
            else if (model.TransactionStatusCode == (int)TransactionStatuses.Draft)
            {
                // Drafts carry no number, so the serial, year and authority serial are cleared
                // before saving.
                model.TransactionSerial = null;
                model.TransactionYear = null;
                model.AuthoritySerial = null;

            }

            try
            {
                if (model.TransactionStatusCode == (int)TransactionStatuses.AuthorityReferral)
                {
                    AuthorityDelegationRepository delegationRepository = new AuthorityDelegationRepository(ConnectionString, CurrentLanguage);

                    foreach (var authority in model.TransactionAuthorities)
                    {
                        // An authority that has delegated its work on the transaction date is
                        // replaced by its delegate. This happens before the history, notification
                        // and file steps, so all of them target the delegate.
                        int? delegationId = delegationRepository.GetDelegatedAuthority(authority.AuthorityCode
                            , model.TransactionDate); ;

                        if (delegationId != null)
                        {
                            authority.AuthorityCode = (int)delegationId;
                        }
                    }
                }

                bool success = false;
                EmailTemplateModel emailTemplate = new EmailTemplateModel();
                List<SecurityUserModel> users = new List<SecurityUserModel>();

                TransactionRepository repository = new TransactionRepository(ConnectionString, CurrentLanguage);

                TransactionModel oldEntity = null;
                if (model.TransactionCode != null && AppSettings.AuditingDataEnabled)
                {
                    oldEntity = repository.GetTransactionForLog((int)model.TransactionCode);
                }

                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    // Set Histories
                    if (model.TransactionStatusCode != (int)TransactionStatuses.Draft)
                    {
                        // For non-draft statuses, CreateTransactionHistories adds one row per
                        // destination authority, but only for AuthorityReferral; any other
                        // non-draft status adds none.
                        model.TransactionHistories.AddRange(CreateTransactionHistories(clientDateTime, model));
                    }

                    if (model.TransactionCode != null)
                    {
                        repository.Edit(model);
                    }
                    else
                    {

                        model.TransactionCode = repository.Add(model);
                    }

                    if (repository.OperationResult > 0)
                    {
                        repository.SaveTransactionLocations((int)model.TransactionCode, model.LocationCode);
                    }

                    if (repository.OperationResult > 0)
                    {
                        success = SaveTransactionFiles(model);
                    }

                    // Send Notifications
                    if (success && model.TransactionStatusCode != (int)TransactionStatuses.Draft)
                    {
                        // Every non-draft AC save notifies the users of all destination
                        // authorities, with the incoming-transaction template.
                        EmailTemplateCodes notificationType = EmailTemplateCodes.IncomingTransaction;

                        emailTemplate = GetEmailTemplate((int)model.TransactionCode, notificationType);

                        var authoritiesIds = model.TransactionAuthorities.Select(p => p.AuthorityCode).ToList();
                        users = GetNotifiedUsers(authoritiesIds);
                        success = SendNotificationToUsers(clientDateTime, (int)model.TransactionCode, emailTemplate, notificationType, users);
                    }

                    if (success)
                    {
                        // As in Save, only Complete keeps the database work, so a failed file or
                        // notification step rolls back the transaction rows.
                        scope.Complete();
                    }
                }

                if (success)
                {
                    ERPWeb.Hubs.AdminCommHub.GetActiveInOutTransactions(true);
                }

                string message = success ? Models.Base.Resources.ValidationMessageRes.SaveSuccess : Models.Base.Resources.ValidationMessageRes.SaveFailed;

                // Send Notifications via Email
                bool isMailSent = false;
                if (success && model.TransactionStatusCode != (int)TransactionStatuses.Draft)
                {
                    var mailingList = GetToMailingList(users, emailTemplate.EmailTemplateTypeCode);
                    if (mailingList != null && mailingList.Any())
                    {
                        string transType = ReportsEnums.TransactionNotification.IncomingTransaction.ToString();
                        SendMailWithEmbeddedImagesAsync(ConnectionString, mailingList, null, null, emailTemplate.Subject, emailTemplate.Body, Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""), transType, (int)model.TransactionCode, (int)RepositoryExtenstions.ReportName.NewTransaction, null, false, true);

                        isMailSent = true;
                    }

                }

                if (success && AppSettings.AuditingDataEnabled)
                {
                    // The posted status goes straight to the audit log. For example,
                    // AuthorityReferral gets a remark containing the encoded number, and statuses
                    // without a remark log empty text.
                    LogDataSave((int)model.TransactionCode, oldEntity, model.TransactionStatusCode);
                }

                return Json(new { success, message, statusCode = model.TransactionStatusCode, isMailSent });
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Transaction Error");
            }
            return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Returns one history row per destination authority for AuthorityReferral, each exporting
        /// to that authority. Every other status yields an empty list.
        /// </summary>
        private List<TransactionHistoryModel> CreateTransactionHistories(DateTime clientDateTime, TransactionModel model)
        {
            var transactionHistories = new List<TransactionHistoryModel>();

            if (model.TransactionStatusCode == (int)TransactionStatuses.AuthorityReferral)
            {
                foreach (var authority in model.TransactionAuthorities)
                {
                    TransactionHistoryModel history = new TransactionHistoryModel
                    {
                        TransactionStatusCode = model.TransactionStatusCode,
                        ChangedBy = CurrentUser.UserCode,
                        ChangeDate = clientDateTime,
                        ChangeDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime),
                        Comment = model.Comment,
                        AuthorityReleaseCode = model.AuthorityCode,
                        AuthorityExportCode = authority.AuthorityCode
                    };
                    transactionHistories.Add(history);
                }
            }

            return transactionHistories;
        }

        /// <summary>
        /// Creates a single in-app notification addressed to all given users. It returns the
        /// repository's success so callers can keep or roll back their scope.
        /// </summary>
        private bool SendNotificationToUsers(DateTime clientDateTime, int transactionCode, EmailTemplateModel emailTemplate, EmailTemplateCodes notificationType, List<SecurityUserModel> users)
        {
            // With no recipients there is nothing to store, and the result is still true, so the
            // caller's save is not failed for lack of users.
            if (users == null || users.Count == 0)
                return true;

            var notification = new NotificationModel
            {
                NotificationTypeCode = (int)notificationType,
                EntityCode = transactionCode,
                Subject = emailTemplate.Subject,
                Body = emailTemplate.Body,
                CreatedBy = CurrentUser.UserCode,
                CreationDate = clientDateTime,
                NotificationUrl = Url.Action("Index", "TransactionFlow", new { area = "AdminComm" }) +
                    "?SrchTransactionCode=" + EncryptionManager.EncryptUrl(transactionCode.ToString())
            };

            foreach (SecurityUserModel user in users)
            {
                notification.NotificationUsers.Add(new NotificationUserModel
                {
                    UserCode = user.SecurityUserCode.GetValueOrDefault(),
                    IsReaded = false
                });
            }

            NotificationRepository repository = new NotificationRepository(ConnectionString, CurrentLanguage);
            repository.Add(notification);
            return repository.OperationResult > 0;
        }

        /// <summary>
        /// Returns the stored body of the chosen template as JSON for the form to load; GET
        /// requests are allowed.
        /// </summary>
        public ActionResult GetTemplateByTransTemplateCode(int transactionTemplateCode)
        {
            TransactionTemplateRepository transTemplateRepository = new TransactionTemplateRepository(ConnectionString, CurrentLanguage);
            var template = transTemplateRepository.GetTemplateBodyById(transactionTemplateCode);
            return Json(template, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Popup listing the users of an authority. The code is handed to the view through ViewBag
        /// so its grid can pass it to AuthorityUsers_Read.
        /// </summary>
        public ActionResult AuthorityUsers(int? authorityCode)
        {
            ViewBag.AuthorityCode = authorityCode;
            return PartialView();
        }

        public ActionResult AuthorityUsers_Read([DataSourceRequest] DataSourceRequest request, int? authorityCode)
        {
            SecurityUserAuthorityRepository authorityUserRepository = new SecurityUserAuthorityRepository(ConnectionString, CurrentLanguage);
            // A missing authority code is read as 0. ToDataSourceResult then applies the grid's
            // paging, sorting and filtering in memory.
            var data = authorityUserRepository.GetAuthorityUsers(authorityCode.GetValueOrDefault());
            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
