/*
 * Serves the incoming-transaction screens of the AdminComm area: the list page and its grid reads,
 * statistics, referring or filing a transaction, changing its priority degree, linking related
 * transactions, and enquiries sent to the authorities a transaction is pending on. Each action
 * creates its own repositories from ConnectionString and CurrentLanguage. The grid reads replace
 * the client's authority, location and AC-mode filters with the current user's own values. The
 * referral POST saves the history rows, the referral, the transaction locations and the in-app
 * notifications inside one TransactionScope, and completes it only when the notifications are
 * stored. Emails, notification action flags, the hub push and audit logging run only after that
 * scope is completed. Audit logging runs on a background thread that reloads the transaction after
 * the save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BLL.AdminComm;
using BLL.Base;
using BLL.Common;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using ERPWeb.Hubs;
using ERPWeb.WebModels;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.AdminComm;
using Models.AdminComm.Resources;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using DALTATOArchitectureBase.Paging;
namespace ERPWeb.Areas.AdminComm.Controllers
{
    /// <summary>
    /// Relies on BaseController for CurrentUser, CheckAuthorization, GetClientDateTime, the
    /// connection strings and the mail and log helpers; it declares no fields, so per-request state
    /// lives only in locals and ViewBag.
    /// </summary>
    public class xxIncomingTransactionController : BaseController
    {
        #region Incoming Transaction

        /// <summary>
        /// Entry page of the incoming list; it only prepares ViewBag flags, and the grid fetches
        /// its rows later through IncomingTransaction_Read.
        /// </summary>
        [Audit]
        public ActionResult Index(TransactionSearch search)
        {
            // Menu permission is checked before the authority check, so a user without the menu
            // gets the unauthorized view even if their authority list is empty.
            if (!CheckAuthorization((int)SystemMenus.IncommingTransaction))
                return View(UnAuthorized);

            // Rejecting an empty authority list here is what keeps the First() call further down
            // from throwing on users with no authority.
            if (CurrentUser.UserAuthorities == null || CurrentUser.UserAuthorities.Count == 0)
                return View("_ShowMessage",
                    new WindowMessage { Message = ValidationMessageRes.MsgUserAuthorityUndefined });

            // Each flag is true if any one of the user's authorities has that kind, so a user
            // holding both a CEO and an AC authority gets both flags set.
            ViewBag.IsCeoAuthority = CurrentUser.UserAuthorities.Any(p => p.AuthorityKind == (int)Authorities.CEO);
            var isAcAuthority = CurrentUser.UserAuthorities.Any(p =>
                p.AuthorityKind == (int)Authorities.AC);
            ViewBag.IsAcAuthority = isAcAuthority;
            ViewBag.ACMode = AppSettings.ACMode;
            ViewBag.IsMainLocation = CurrentUser.IsMainLocation;
            ViewBag.LocationCode = CurrentUser.LocationCode;
            // Only the first authority's code reaches the view; with several authorities, the
            // order of the UserAuthorities collection decides which one is used.
            ViewBag.UserAuthorityCode =
                CurrentUser.UserAuthorities.First().AuthorityCode;

            // The incoming search is handed back as the model so the view can restore the filter
            // values it was opened with.
            return View(search);
        }

        /// <summary>
        /// Feeds the dashboard counters; it takes no parameters and builds its scope entirely from
        /// the current user and settings.
        /// </summary>
        public JsonResult GetStatistics()
        {
            // Scoped to the single UserAuthorityCode, while the grid reads pass every authority
            // the user holds, so for a multi-authority user the counters and the grid rows can be
            // based on different sets.
            var myAuthoritiesIdz = new List<int?> { CurrentUser.UserAuthorityCode };
            var search = new TransactionSearch
            {
                MyAuthoritiesIdz = myAuthoritiesIdz,
                LocationCode = CurrentUser.LocationCode,
                SrchACMode = AppSettings.ACMode
            };
            var repository = new TransactionRepository(ConnectionString, CurrentLanguage);
            var totalTransactions = repository.GetIncomingTransactionsCount(search);
            var pendingTransactionCount = repository.GetPendingTransactionsCount(search);
            // Executed is derived rather than queried: with 40 incoming and 12 pending this yields
            // 28, which holds only while pending rows are a subset of the incoming count.
            var executedTransactions = totalTransactions - pendingTransactionCount;
            // The outgoing pending count uses the same authority, location and AC-mode scope as
            // the incoming counts.
            var pendingOutGoingTransactionCount =
                repository.GetPendingOutGoingTransactionsCount(search);

            // AllowGet is required because MVC refuses to return JSON to a GET request by default.
            return Json(new
            {
                PendingTransactions = pendingTransactionCount,
                PendingOutGoingTransactions = pendingOutGoingTransactionCount,
                ExecutedTransactions = executedTransactions,
                TotalTransactions = totalTransactions
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// IncomingTransaction_Read
        /// </summary>
        public ActionResult IncomingTransaction_Read([DataSourceRequest] DataSourceRequest request,
            TransactionSearch search)
        {
            // A missing search is replaced so that the server-side scope fields below can be
            // assigned.
            if (search == null) search = new TransactionSearch();
            // The client's values for authorities, location and AC mode are always overwritten
            // with the current user's, so only the other filter fields come from the request.
            search.MyAuthoritiesIdz =
                CurrentUser.UserAuthorities.Select(p => (int?)p.AuthorityCode);
            var authorityCode = CurrentUser.UserAuthorityCode;
            search.LocationCode = CurrentUser.LocationCode;
            search.SrchACMode = AppSettings.ACMode;
            // The export permission comes from the AcCanExportTransaction configuration parameter
            // and is re-read and converted to a boolean on every grid request.
            search.CanExportTransaction =
                Convert.ToBoolean(CommonHelper.GetConfigParameter("AcCanExportTransaction")
                    .ConfigValue);
            var repository = new TransactionRepository(ConnectionString, CurrentLanguage);
            // The false flag and the user's own authority code are the two differences from
            // IncomingTransForRelatedAll_Read, which sends true; Kendo's page, sort and filter
            // request is translated into the repository's paging request.
            PagingResult<TransactionModel> result = repository.GetIncomingTransactionsPaging(search,
                AppSettings.TimeZoneInfo, false, authorityCode,
                ConvertDataSourceRequestToPagingRequest(request));

            // Kendo grids expect Data and Total; Total is the full match count, not the page size,
            // so the pager can compute the number of pages.
            var dataSource = new DataSourceResult
            {
                Data = result.Items,
                Total = result.Count
            };

            return Json(dataSource, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Unpaged variant of the grid read: it returns the whole matching list and neither sets
        /// CanExportTransaction nor takes a Kendo request.
        /// </summary>
        public JsonResult GetIncomingTransaction_Read(TransactionSearch search)
        {
            if (search == null) search = new TransactionSearch();
            search.MyAuthoritiesIdz =
                CurrentUser.UserAuthorities.Select(p => (int?)p.AuthorityCode);
            search.LocationCode = CurrentUser.LocationCode;
            search.SrchACMode = AppSettings.ACMode;
            var repository = new TransactionRepository(ConnectionString, CurrentLanguage);
            var records = repository.GetIncomingTransactions(search, AppSettings.TimeZoneInfo);

            return Json(records, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// IncomingTransactionFollowups
        /// </summary>
        public ActionResult ReferralTransaction(int id, bool isExternal, TransactionSearch search, bool isTransactionFlow = false)
        {
            // Either the referral menu or the non-AC incoming menu is enough to open this screen.
            if (!CheckAuthorization((int)SystemMenus.ReferralTransaction) && !CheckAuthorization((int)SystemMenus.NonAcIncomingTransaction))
                return View(UnAuthorized);

            if (CurrentUser.UserAuthorities == null || CurrentUser.UserAuthorities.Count == 0)
                return View("_ShowMessage", new WindowMessage { Message = ValidationMessageRes.MsgUserAuthorityUndefined });

            // All timestamps use the client's local time as produced by GetClientDateTime, not
            // server UTC.
            var currentDateTime = GetClientDateTime(DateTime.UtcNow);
            // Keeps only the last two digits of the client-local year (year % 100) as a byte, the
            // form stored in TransactionYear.
            var currentYear = (byte?)(currentDateTime.Year % 100);
            var repository = new TransactionRepository(ConnectionString, CurrentLanguage);
            var model = repository.GetById(id);
            model.IsExternal = isExternal;
            model.ModifiedBy = CurrentUser.UserCode;
            model.ModificationDate = currentDateTime;
            model.ModificationDateHijri = DateUtilities.ConvertDateToHijri(currentDateTime);
            // Year and serial are assigned only on the first referral; a transaction that already
            // has them keeps them, and a new serial is drawn per location, two-digit year and
            // internal or external kind.
            model.TransactionYear = model.TransactionYear == null ? currentYear : model.TransactionYear;
            model.TransactionSerial = model.TransactionSerial == null
                ? repository.GetNextTransactionSerial(model.LocationCode, currentYear, isExternal)
                : model.TransactionSerial;
            // The authority serial shown depends on the isExternal query value, picking the
            // external or the internal serial from the release authority.
            model.AuthoritySerial = isExternal
                ? model.AuthorityRelease.ExternalAuthoritySerial
                : model.AuthorityRelease.AuthoritySerial;
            var authorityRepository = new AuthorityRepository(ConnectionString, CurrentLanguage);
            // Authorities and action types are loaded for the view's dropdowns.
            ViewBag.Authorities = authorityRepository.GetAll();
            var actionTypeRepository = new LookupRepository(ConnectionString, CurrentLanguage);
            ViewBag.ActionTypes = actionTypeRepository.GetActionTypes();
            ViewBag.IsTransactionFlow = isTransactionFlow;
            // The list filters are serialized back to a query string so the view can return to the
            // same filtered list.
            ViewBag.TransactionSearch = search.ToQueryString();
            // make notification as read
            var notificationRepository = new NotificationRepository(ConnectionString, CurrentLanguage);
            // Notifications of these types for this transaction are looked up: the two named
            // template codes plus the literal codes 1, 15 and 11; the single code found is then
            // marked read for the current user.
            int[] notificationTypeCodes = { 1, (int)EmailTemplateCodes.TransactionExport, (int)EmailTemplateCodes.NewTransactionAdded, 15, 11 };
            var notificationCode =
                notificationRepository.GetNotificationCodeByEntityCodeAndType(id, notificationTypeCodes);
            notificationRepository.MarkAsRead(notificationCode, CurrentUser.UserCode, currentDateTime);

            // AJAX callers get the partial for a popup, other callers get the full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }
        /// <summary>
        /// Opens the related-transactions editor with an empty model; the target transaction
        /// travels in ViewBag and its existing links come from IncomingTransactionRelated_Read.
        /// </summary>
        public ActionResult TransactionRelated(int transactionCode)
        {
            if (!CheckAuthorization((int)SystemMenus.TransactionRelation))
                return View(UnAuthorized);

            var model = new TransactionRelatedModel();

            ViewBag.transactionCode = transactionCode;
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }
        [HttpPost]
        public ActionResult ReferralTransaction(TransactionModel model)
        {
            // Same permission rule as the GET: either menu grants access.
            if (!CheckAuthorization((int)SystemMenus.ReferralTransaction) && !CheckAuthorization((int)SystemMenus.NonAcIncomingTransaction))
                return View(UnAuthorized);

            // Only a null authority list is rejected here; an empty list passes this check, unlike
            // in the GET.
            if (CurrentUser.UserAuthorities == null)
                return View("_ShowMessage",
                    new WindowMessage { Message = ValidationMessageRes.MsgUserAuthorityUndefined });
            // Both referral and filing require a CEO authority defined for the user's location.
            if (CurrentUser.CEOAuthorityCode == 0)
                return View("_ShowMessage",
                    new WindowMessage { Message = ValidationMessageRes.MsgCEOAuthorityUndefinedForLocation });
            // An AC authority is required only when ACMode equals 26; other modes skip this check.
            if (CurrentUser.ACAuthorityCode == 0 && AppSettings.ACMode == 26)
                return View("_ShowMessage",
                    new WindowMessage { Message = ValidationMessageRes.MsgACAuthorityUndefinedForLocation });

            // Validation errors come back as JSON for the popup, while the checks above return
            // views.
            if (!ModelState.IsValid)
                return Json(new { success = false, message = GetModelError() });

            // Check if transaction serial already exist
            if (model.TransactionStatusCode == (int)TransactionStatus.Referred)
            {
                var repository = new TransactionRepository(ConnectionString, CurrentLanguage);
                // Uniqueness is checked against location, serial, year and internal or external
                // kind, and the transaction's own code is passed along with them.
                if (repository.IsTransactionSerialExist(model.LocationCode, model.TransactionCode, model.TransactionSerial, model.TransactionYear, model.IsExternal))
                {
                    return Json(new { success = false, message = TransactionRes.TransactionSerialAlreadyExist });
                }
            }
            else if (model.TransactionStatusCode == (int)TransactionStatus.FilingTransaction)
            {
                // Filing without a comment is refused, since the comment becomes the text of the
                // filing history row.
                if (string.IsNullOrEmpty(model.Comment))
                    return Json(new { success = false, message = TransactionRes.CommentRequired });

                // A filed transaction is saved without year, serial or authority serial, even if
                // the GET filled them in.
                model.TransactionYear = null;
                model.TransactionSerial = null;
                model.AuthoritySerial = null;
            }

            // Save Transaction Referral
            try
            {
                if (model.TransactionStatusCode == (int)TransactionStatus.Referred)
                {
                    var authorityDelegationRepository = new AuthorityDelegationRepository(ConnectionString, CurrentLanguage);
                    // Each target authority is replaced by its delegate as of the transaction
                    // date, when one exists; this runs before the histories and notifications are
                    // built, so both use the delegated codes.
                    foreach (var authority in model.TransactionAuthorities)
                    {
                        int? delegatedAuthority = authorityDelegationRepository.GetDelegatedAuthority(authority.AuthorityCode, model.TransactionDate);

                        if (delegatedAuthority != null)
                            authority.AuthorityCode = (int)delegatedAuthority;
                    }
                }
                // Stays false unless the notification rows are saved, and that single flag decides
                // the commit, the reply and every follow-up step.
                var operationCompleted = false;
                var currentDateTime = GetClientDateTime(DateTime.UtcNow);
                EmailTemplateModel emailTemplateForAuthority1 = null;
                EmailTemplateModel emailTemplateForAuthority2 = null;
                EmailTemplateModel emailTemplateForRequestUpdate = null;
                var repo = new TransactionRepository(ConnectionString, CurrentLanguage);

                TransactionModel oldEntity = null;
                if (AppSettings.AuditingDataEnabled)
                {
                    // The pre-save snapshot for the audit diff is read only when auditing is on,
                    // and before the scope opens, so it reflects the stored state.
                    oldEntity = repo.GetTransactionForLog(model.TransactionCode.GetValueOrDefault());
                }

                // If Complete is not called, whether because a step returned no result or because
                // an exception escaped, disposing the scope rolls back the work enlisted in it, so
                // the referral, the locations and the notifications are kept or dropped together.
                using (var transaction = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required))
                {
                    // History rows are attached to the model before the save so
                    // ReferralTransaction persists them with it; for example, a referral to three
                    // authorities adds three rows.
                    model.TransactionHistories.AddRange(CreateTransactionHistories(currentDateTime, model));
                    // Each later step is gated on OperationResult being positive, so a save that
                    // reports nothing skips the rest and leaves the scope uncompleted.
                    repo.ReferralTransaction(model);
                    // Update transaction Locations
                    if (repo.OperationResult > 0)
                        repo.SaveTransactionLocations(model.TransactionCode.GetValueOrDefault(), model.LocationCode);
                    // Send notification/email
                    if (repo.OperationResult > 0)
                    {
                        // The templates are built after the save so GetEmailTemplate reads the
                        // saved transaction; a referral needs the export and new-transaction
                        // templates, any other status the request-update template.
                        if (model.TransactionStatusCode == (int)TransactionStatus.Referred)
                        {
                            emailTemplateForAuthority1 = GetEmailTemplate(model.TransactionCode.GetValueOrDefault(),
                                EmailTemplateCodes.TransactionExport);
                            emailTemplateForAuthority2 = GetEmailTemplate(model.TransactionCode.GetValueOrDefault(),
                                EmailTemplateCodes.NewTransactionAdded);
                        }
                        else
                            emailTemplateForRequestUpdate = GetEmailTemplate(model.TransactionCode.GetValueOrDefault(),
                                EmailTemplateCodes.RequestTransactionUpdate);
                        // The notification save result becomes the commit decision, and the same
                        // template variables are passed on to SendEmailToUsers after the scope.
                        operationCompleted = SendNotificationToUsers(currentDateTime, model,
                            emailTemplateForAuthority1, emailTemplateForAuthority2,
                            emailTemplateForRequestUpdate);
                    }
                    if (operationCompleted) transaction.Complete();
                }


                // The message follows the committed outcome, not merely whether the save call ran.
                var message = operationCompleted
                    ? TransactionRes.MsgTransactionReferralSuccess
                    : TransactionRes.MsgTransactionReferralFailed;
                var sentCopyToAuthorityEmail = false;
                if (operationCompleted)
                {
                    var notificationRepository = new NotificationRepository(
                        ConnectionString, CurrentLanguage);
                    // After a commit, the current user's authority is flagged as having acted on
                    // notification types 1 and 11 for this transaction.
                    notificationRepository.UpdateNotificationActionTaken(model.TransactionCode.GetValueOrDefault(), CurrentUser.UserAuthorityCode, 1);
                    notificationRepository.UpdateNotificationActionTaken(model.TransactionCode.GetValueOrDefault(), CurrentUser.UserAuthorityCode, 11);
                    // Emails go out only after the commit; the out flag tells the client whether
                    // any recipient list was non-empty.
                    SendEmailToUsers(model, emailTemplateForAuthority1,
                        emailTemplateForAuthority2, emailTemplateForRequestUpdate,
                        out sentCopyToAuthorityEmail);
                    // Pushes refreshed incoming and outgoing counts to connected clients over the
                    // SignalR hub.
                    AdminCommHub.GetActiveInOutTransactions(true);
                }
                if (operationCompleted && AppSettings.AuditingDataEnabled)
                {
                    LogDataTransactionReferral(model.TransactionCode.GetValueOrDefault(), oldEntity);
                }
                // The status is echoed back so the client can tell a referral from a filing when
                // it handles the reply.
                return Json(new
                {
                    success = operationCompleted,
                    message,
                    status = model.TransactionStatusCode,
                    sentCopyToAuthorityEmail
                });
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown inside the scope, which then rolls back, is
                // logged and answered with the general error below.
                LogInterface.WriteLog(ex.ToString(),
                    LogInterface.LogCategory.Exception,
                    "Save Transaction Referral Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        public ActionResult EditTransaction(int transactionCode)
        {
            if (!CheckAuthorization((int)SystemMenus.EditTransaction))
                return View(UnAuthorized);

            TransactionModel model = new TransactionModel();
            // Loads the full transaction for the priority-degree edit form.
            model = new TransactionRepository(ConnectionString, CurrentLanguage).GetTransactionById(transactionCode);
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }
        /// <summary>
        /// Change Poriorty Degree
        /// </summary>
        [HttpPost]
        public ActionResult EditTransaction(int transactionCode, int priorityDegreeCode)
        {
            // Only the priority degree changes here; the history row built below records the
            // change under the transaction's current status.
            if (!CheckAuthorization((int)SystemMenus.EditTransaction))
                return View(UnAuthorized);

            try
            {
                TransactionModel oldEntity = null;
                var operationCompleted = false;
                var repository = new TransactionRepository(ConnectionString, CurrentLanguage);
                // The old entity is loaded regardless of the auditing setting, because the history
                // row needs its status and its latest export authority.
                oldEntity = repository.GetTransactionForLog(transactionCode);

                var currentDateTime = GetClientDateTime(DateTime.UtcNow);

                // The release code is the user's first authority, and the export code comes from
                // the newest history by ChangeDate; with no prior history FirstOrDefault yields
                // null, the property access throws, and the catch returns the general error.
                var transactionHistory = new TransactionHistoryModel
                {
                    TransactionStatusCode = oldEntity.TransactionStatusCode,
                    ChangedBy = CurrentUser.UserCode,
                    ChangeDate = currentDateTime,
                    ChangeDateHijri = DateUtilities.ConvertDateToHijri(currentDateTime),
                    AuthorityReleaseCode = CurrentUser.UserAuthorities.First().AuthorityCode,
                    AuthorityExportCode =
                        oldEntity.TransactionHistories.OrderByDescending(p => p.ChangeDate)
                            .FirstOrDefault()
                            .AuthorityExportCode,
                    TransactionCode = transactionCode,
                    Comment = TransactionRes.ChangePriorityDegreeLabel
                };
                // The repository receives the priority degree and the history row together in one
                // call.
                repository.ChangePriorityDegree(transactionCode, priorityDegreeCode, transactionHistory);
                operationCompleted = repository.OperationResult > 0;

                if (operationCompleted && AppSettings.AuditingDataEnabled)
                {
                    // The flag switches the audit remarks to the priority-change wording.
                    LogDataTransactionReferral(transactionCode, oldEntity, isChangePriorityDegree: true);
                }
                return Json(new
                {
                    success = operationCompleted,
                    message = ValidationMessageRes.SaveSuccess
                });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(),
                    LogInterface.LogCategory.Exception,
                    "Save Transaction Change Poriorty Degree Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        private void LogDataTransactionReferral(int transactionCode, TransactionModel oldEntity, bool isChangePriorityDegree = false)
        {
            // Request, user code and both connection strings are read on the request thread and
            // captured before the worker starts.
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            // A background thread lets the action return without waiting for the audit write;
            // exceptions raised on it are not caught by this method.
            new System.Threading.Thread(new System.Threading.ParameterizedThreadStart((t) =>
            {
                var repository = new TransactionRepository(connectionString, CurrentLanguage);
                // The entity is reloaded after the save so the log holds both the old and the new
                // state.
                var newEntity = repository.GetTransactionForLog(transactionCode);

                // English and Arabic remarks are both suffixed with the transaction's encoded
                // number, and the priority flag replaces both texts.
                var remarks = "Referral Transaction " + newEntity.TransactionEncode;
                var remarksAr = "إحالة المعاملة " + newEntity.TransactionEncode;
                if (isChangePriorityDegree)
                {
                    remarks = "Change Priority Degree " + newEntity.TransactionEncode;
                    remarksAr = "تغير درجة الاهمية " + newEntity.TransactionEncode;
                }

                // Both referral and priority changes are logged with AuditType Referral; only the
                // remarks tell them apart.
                global::Models.Base.LoggingModel loggingModel = new global::Models.Base.LoggingModel
                {
                    NewEntity = newEntity,
                    OldEntity = oldEntity,
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Referral
                };

                // The entry is logged under the AC_IncomingTransaction menu with the captured
                // request context.
                LogAsync(request, userCode, global::Models.Base.SystemMenus.AC_IncomingTransaction, new List<global::Models.Base.LoggingModel> { loggingModel }, connectionString, loggingConnectionString);
            }))
            { IsBackground = true }
            .Start();
        }

        /// <summary>
        /// Builds the history rows for a referral POST: filing adds one row, exported to
        /// model.AuthorityCode; referral adds one row per target authority; any other status yields
        /// an empty list. All rows share the client time, the comment and the user's AC authority
        /// as the releasing authority.
        /// </summary>
        private List<TransactionHistoryModel> CreateTransactionHistories(DateTime clientDateTime, TransactionModel model)
        {
            var histories = new List<TransactionHistoryModel>();
            if (model.TransactionStatusCode == (int)TransactionStatus.FilingTransaction)
            {
                var transactionHistory = new TransactionHistoryModel();
                transactionHistory.TransactionStatusCode = model.TransactionStatusCode;
                transactionHistory.ChangedBy = CurrentUser.UserCode;
                transactionHistory.ChangeDate = clientDateTime;
                transactionHistory.ChangeDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                transactionHistory.Comment = model.Comment;
                transactionHistory.AuthorityReleaseCode = CurrentUser.ACAuthorityCode;
                transactionHistory.AuthorityExportCode = model.AuthorityCode;
                histories.Add(transactionHistory);
            }
            else if (model.TransactionStatusCode == (int)TransactionStatus.Referred)
            {
                foreach (var transactionAuthority in model.TransactionAuthorities)
                {
                    var transactionHistory = new TransactionHistoryModel();
                    transactionHistory.TransactionStatusCode = model.TransactionStatusCode;
                    transactionHistory.ChangedBy = CurrentUser.UserCode;
                    transactionHistory.ChangeDate = clientDateTime;
                    transactionHistory.ChangeDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                    transactionHistory.Comment = model.Comment;
                    transactionHistory.AuthorityReleaseCode = CurrentUser.ACAuthorityCode;
                    transactionHistory.AuthorityExportCode = transactionAuthority.AuthorityCode;
                    histories.Add(transactionHistory);
                }
            }
            return histories;
        }

        /// <summary>
        /// Creates the in-app notifications that decide whether the referral commits. A referral
        /// can yield two notifications, one for the release authority's users and one for the
        /// target authorities' users; other statuses yield one for the release authority. Each
        /// template passed in must be non-null for the branch that uses it, which matches how the
        /// caller fills them.
        /// </summary>
        private bool SendNotificationToUsers(DateTime clientDateTime, TransactionModel model,
            EmailTemplateModel emailTemplate1, EmailTemplateModel emailTemplate2,
            EmailTemplateModel emailTemplate3)
        {

            var notifications = new List<NotificationModel>();
            if (model.TransactionStatusCode == (int)TransactionStatus.Referred)
            {
                // Users of model.AuthorityCode receive the TransactionExport notice.
                var notifiedUsersFromCEO = GetNotifiedUsers(new List<int>
                {model.AuthorityCode});

                if (notifiedUsersFromCEO != null)
                {
                    // The link opens the TransactionFlow list filtered on this transaction, with
                    // the code encrypted in the query string.
                    var newNotification1 = new NotificationModel
                    {
                        NotificationTypeCode = (int)EmailTemplateCodes.TransactionExport,
                        EntityCode = model.TransactionCode,
                        Subject = emailTemplate1.Subject,
                        Body = emailTemplate1.Body,
                        CreatedBy = CurrentUser.UserCode,
                        CreationDate = clientDateTime,
                        NotificationUrl = Url.Action("Index", "TransactionFlow", new { area = "AdminComm" }) + "?SrchTransactionCode=" + EncryptionManager.EncryptUrl(model.TransactionCode.ToString())
                    };
                    // One unread recipient row is added per user; users are not de-duplicated, so
                    // a user returned twice gets two rows.
                    foreach (var userCode in notifiedUsersFromCEO)
                    {
                        newNotification1.NotificationUsers.Add(new NotificationUserModel
                        {
                            UserCode = userCode,
                            IsReaded = false
                        });
                    }

                    notifications.Add(newNotification1);
                }

                // Users of every target authority, after delegation, share a single
                // NewTransactionAdded notification.
                var notifiedUsersFromAC = GetNotifiedUsers(model.TransactionAuthorities
                    .Select(p => p.AuthorityCode).ToList());
                if (notifiedUsersFromAC != null)
                {
                    var newNotification2 = new NotificationModel
                    {
                        NotificationTypeCode = (int)EmailTemplateCodes.NewTransactionAdded,
                        EntityCode = model.TransactionCode,
                        Subject = emailTemplate2.Subject,
                        Body = emailTemplate2.Body,
                        CreatedBy = CurrentUser.UserCode,
                        CreationDate = clientDateTime,
                        NotificationUrl = Url.Action("Index", "TransactionFlow", new { area = "AdminComm" }) + "?SrchTransactionCode=" + EncryptionManager.EncryptUrl(model.TransactionCode.ToString())
                    };
                    foreach (var userCode in notifiedUsersFromAC)
                    {
                        newNotification2.NotificationUsers.Add(new NotificationUserModel
                        {
                            UserCode = userCode,
                            IsReaded = false
                        });
                    }
                    notifications.Add(newNotification2);
                }
            }
            else
            {
                // Non-referral statuses notify only the release authority's users that an update
                // is requested.
                var notifiedUsers = GetNotifiedUsers(new List<int> { model.AuthorityCode });
                if (notifiedUsers != null)
                {
                    var newNotification3 = new NotificationModel
                    {
                        NotificationTypeCode = (int)EmailTemplateCodes.RequestTransactionUpdate,
                        EntityCode = model.TransactionCode,
                        Subject = emailTemplate3.Subject,
                        Body = emailTemplate3.Body,
                        CreatedBy = CurrentUser.UserCode,
                        CreationDate = clientDateTime,
                        NotificationUrl = Url.Action("Index", "TransactionFlow", new { area = "AdminComm" }) + "?SrchTransactionCode=" + EncryptionManager.EncryptUrl(model.TransactionCode.ToString())
                    };

                    foreach (var userCode in notifiedUsers)
                    {
                        newNotification3.NotificationUsers.Add(new NotificationUserModel
                        {
                            UserCode = userCode,
                            IsReaded = false
                        });
                    }
                    notifications.Add(newNotification3);
                }
            }

            // All notifications are saved in one AddRange call, and a positive OperationResult is
            // what the caller treats as success.
            var repository = new NotificationRepository(ConnectionString, CurrentLanguage);
            repository.AddRange(notifications);

            return repository.OperationResult > 0;
        }

        /// <summary>
        /// Sends emails to the same recipient groups the notifications targeted, using the same
        /// templates; the out flag turns true once any group has a non-empty mailing list.
        /// </summary>
        private void SendEmailToUsers(TransactionModel model,
            EmailTemplateModel emailTemplate1, EmailTemplateModel emailTemplate2,
            EmailTemplateModel emailTemplate3, out bool sentEmailNotification)
        {
            sentEmailNotification = false;
            var repository = new SecurityUserAuthorityRepository(ConnectionString,
                CurrentLanguage);
            if (model.TransactionStatusCode == (int)TransactionStatus.Referred)
            {
                // Recipients are resolved from the authorities' users, and GetToMailingList builds
                // the list from those users and the template's type code.
                var usersFromCEO =
                    repository.GetAuthoritiesUsers(new List<int> { model.AuthorityCode });
                var toMailingListFromCEO = GetToMailingList(usersFromCEO,
                    emailTemplate1.EmailTemplateTypeCode);
                if (toMailingListFromCEO != null && toMailingListFromCEO.Any())
                {
                    // Embedded images come from the selected branch's EmailFilesFolder mapped to a
                    // server path, or from the mapped root when that setting is null; the label
                    // names the email kind for this transaction.
                    SendMailWithEmbeddedImagesAsync(ConnectionString,
                        toMailingListFromCEO, null, null, emailTemplate1.Subject,
                        emailTemplate1.Body,
                        Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""),
                        "TransactionExport", model.TransactionCode.GetValueOrDefault(), 2, null, false, true);
                    sentEmailNotification = true;
                }

                // The target authorities' mailing list uses the new-transaction template.
                var usersFromAC = repository.GetAuthoritiesUsers(model.TransactionAuthorities
                    .Select(p => p.AuthorityCode).ToList());
                var toMailingListFromAC = GetToMailingList(usersFromAC,
                    emailTemplate2.EmailTemplateTypeCode);
                if (toMailingListFromAC != null && toMailingListFromAC.Any())
                {
                    SendMailWithEmbeddedImagesAsync(ConnectionString,
                        toMailingListFromAC, null, null, emailTemplate2.Subject,
                        emailTemplate2.Body,
                        Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""),
                        "IncomingTransaction", model.TransactionCode.GetValueOrDefault(), 2, null, false, true);
                    sentEmailNotification = true;
                }
            }
            else
            {
                // For a non-referral status only the release authority's users are emailed, with
                // the request-update template.
                var users = repository.GetAuthoritiesUsers(new List<int> { model.AuthorityCode });
                var toMailingList = GetToMailingList(users,
                    emailTemplate3.EmailTemplateTypeCode);
                if (toMailingList != null && toMailingList.Any())
                {
                    SendMailWithEmbeddedImagesAsync(ConnectionString,
                        toMailingList, null, null, emailTemplate3.Subject, emailTemplate3.Body,
                        Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""),
                        "RequestTransactionUpdate", model.TransactionCode.GetValueOrDefault(), 2, null, false, true);
                    sentEmailNotification = true;
                }
            }
        }

        /// <summary>
        /// Maps the users of the given authorities to their user codes, with a null code becoming
        /// 0; the result is a lazy projection evaluated when it is enumerated.
        /// </summary>
        private IEnumerable<int> GetNotifiedUsers(List<int> authoritiesIds)
        {
            var repository = new SecurityUserAuthorityRepository(ConnectionString,
                CurrentLanguage);
            var securityUserModels = repository.GetAuthoritiesUsers(authoritiesIds);
            return securityUserModels.Select(p => p.SecurityUserCode.GetValueOrDefault());
        }

        /// <summary>
        /// Fills a stored email template with this transaction's details; only the body goes
        /// through RazorParse, and the subject is returned as stored.
        /// </summary>
        private EmailTemplateModel GetEmailTemplate(int transactionCode,
            EmailTemplateCodes emailTemplateCode)
        {
            var repository = new TransactionRepository(ConnectionString, CurrentLanguage);
            var model = repository.GetTransactionMinDetail(transactionCode);
            var emailTemplateRepository =
                new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            var template = emailTemplateRepository.GetEmailTemplate((int)emailTemplateCode);
            var fields = new TransactionFields
            {
                TransactionEncode = model.TransactionEncode,
                ReleaseAuthority = model.AuthorityName,
                TransactionDate = model.TransactionDate.ToString("yyyy-MM-dd"),
                PriorityDegree = model.PriorityDegreeName,
                TransactionKind = model.IsExternal ? CommonRes.MsgExternal : CommonRes.MsgInternal,
                Subject = model.Subject,
                Body = model.Body
            };
            template.Body = template.Body.RazorParse(fields);
            return template;
        }
        #endregion Incoming Transaction

        public ActionResult IncomingTransForRelatedAll_Read([DataSourceRequest] DataSourceRequest request,
            TransactionSearch search)
        {
            // The related-transaction picker sends its own Related filter fields; copying them
            // into the main fields lets it reuse the incoming paging query.
            search.SrchTransactionSerial = search.SrchTransactionSerialRelated;
            search.SrchSubject = search.SrchSubjectRelated;
            search.SrchTransactionDate = search.SrchTransactionRelatedDate;
            search.SrchToTransactionDate = search.SrchToTransactionRelatedDate;
            search.SrchTransactionStatusCode = search.SrchTransactionRelatedStatusCode;
            search.SrchIsExternal = search.SrchIsExternalRelated;

            if (search == null) search = new TransactionSearch();
            // As in the main grid read, the scope fields are replaced with the current user's
            // values.
            search.MyAuthoritiesIdz =
                CurrentUser.UserAuthorities.Select(p => (int?)p.AuthorityCode);
            search.LocationCode = CurrentUser.LocationCode;
            search.SrchACMode = AppSettings.ACMode;

            var repository = new TransactionRepository(ConnectionString, CurrentLanguage);
            // Passes true where the main grid passes false, together with the user's authority
            // code.
            PagingResult<TransactionModel> result = repository.GetIncomingTransactionsPaging(search,
                AppSettings.TimeZoneInfo, true, CurrentUser.UserAuthorityCode,
                ConvertDataSourceRequestToPagingRequest(request));

            var dataSource = new DataSourceResult
            {
                Data = result.Items,
                Total = result.Count
            };

            return Json(dataSource, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// IncomingTransactionRelated_Read
        /// </summary>
        public ActionResult IncomingTransactionRelated_Read([DataSourceRequest] DataSourceRequest request, int transactionCode)
        {
            var repository = new TransactionRepository(ConnectionString, CurrentLanguage);
            // Only the scope fields are set; no client filters apply to the list of existing
            // links.
            var search = new TransactionSearch();
            search.MyAuthoritiesIdz =
    CurrentUser.UserAuthorities.Select(p => (int?)p.AuthorityCode);
            search.LocationCode = CurrentUser.LocationCode;
            search.SrchACMode = AppSettings.ACMode;

            var details = repository.GetTransactionRelated(transactionCode, search, AppSettings.TimeZoneInfo, CurrentUser.UserAuthorityCode);
            // The repository returns the full related list, and ToDataSourceResult applies Kendo's
            // paging, sorting and filtering to it in memory.
            return Json(details.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// JsonFilter binds the transactionRelated parameter from the JSON request body as a list.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        [JsonFilter(Param = "transactionRelated", JsonDataType = typeof(List<TransactionRelatedModel>))]
        public ActionResult TransactionRelated(List<TransactionRelatedModel> transactionRelated, int transactionCode)
        {
            if (!CheckAuthorization((int)SystemMenus.TransactionRelation))
                return View(UnAuthorized);

            // Every link row gets the same creator, client-local creation time and Hijri date.
            var currentDateTime = GetClientDateTime(DateTime.UtcNow);

            var CreationDateHijri = DateUtilities.ConvertDateToHijri(currentDateTime);

            transactionRelated.ForEach(p => p.CreatedBy = CurrentUser.UserCode);
            transactionRelated.ForEach(p => p.CreationDate = currentDateTime);
            transactionRelated.ForEach(p => p.CreationDateHijri = CreationDateHijri);
            try
            {
                 

                var repository = new TransactionRepository(ConnectionString, CurrentLanguage);
                // The whole list is saved against the one transaction code in a single repository
                // call.
                repository.SaveTransactionRelated(transactionRelated, transactionCode);

                var success = false;
                var message = "";
                // A positive OperationResult is reported as saved; anything else as failed.
                if (repository.OperationResult > 0)
                {
                    success = true;
                    message = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    success = false;
                    message = ValidationMessageRes.SaveFailed;
                }

                return Json(new
                {
                    success,
                    message = message
                });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(),
                    LogInterface.LogCategory.Exception,
                    "Save Transaction related Error");
            }

            return Json(new
                { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// SendTransEnquiry
        /// </summary>
        public ActionResult SendTransEnquiry(int transactionCode)
        {
            // Prepares the form for a new enquiry, or shows details when the transaction already
            // has an open enquiry.
            if (!CheckAuthorization((int)SystemMenus.SendTransEnquiry))
                return View(UnAuthorized);

            var transRepository = new TransactionRepository(ConnectionString, CurrentLanguage);
            // The ACPendingOnOneAuthority setting decides how GetPendingAuthorities resolves the
            // pending authorities.
            var acPendingOnOneAuthority =
                Convert.ToBoolean(CommonHelper.GetConfigParameter("ACPendingOnOneAuthority")
                    .ConfigValue);
            // Get Pending on Authorities
            var authorities = transRepository.GetPendingAuthorities(transactionCode, acPendingOnOneAuthority);
            // An open enquiry on the transaction switches the view to details mode.
            var isViewDetails = transRepository.CheckTransHaveOpenEnquiry(transactionCode);
            ViewBag.IsViewDetails = isViewDetails;
            ViewBag.transactionCode = transactionCode;
            ViewBag.IsAcAuthority = false;

            var model = new TransactionEnquiryModel();
            // When any pending authority is of AC kind, the content is replaced by a refusal
            // message; otherwise, when no enquiry is open, it is prefilled with the raw enquiry
            // template body, which is not parsed here.
            if (authorities.Count(p => p.AuthorityKind == (int)Authorities.AC) > 0)
            {
                ViewBag.IsAcAuthority = true;
                model.Content = TransactionRes.CantAddEnquiryToAC;
            }
            else if (!isViewDetails)
            {
                var emailTemplateRepository =
                    new EmailTemplateRepository(ConnectionString, CurrentLanguage);
                var template =
                    emailTemplateRepository.GetEmailTemplate((int)EmailTemplateCodes
                        .TransactionEnquiryAdded);
                model.Content = template.Body;
            }

            // Creation fields are stamped here with client-local time and posted back with the
            // form.
            var currentDateTime = GetClientDateTime(DateTime.UtcNow);
            model.CreationDate = currentDateTime;
            model.CreatedBy = CurrentUser.UserCode;
            model.CreationDateHijri = DateUtilities.ConvertDateToHijri(currentDateTime);
            // The default penalty department comes from configuration, and its name is shown in
            // the current language.
            var penaltyDepartmentCode =
                CommonHelper.GetConfigParameter("ACDefaultPenaltyDepartment").ConfigValue;
            model.PenaltyDepartmentCode = penaltyDepartmentCode;
            var repository = new DepartmentRepository(ConnectionString, CurrentLanguage);
            var department = repository.GetDepartmentByCode(penaltyDepartmentCode);
            ViewBag.PenaltyDepartmentName = CurrentLanguage == Languages.Arabic
                ? department.Arabic_Name
                : department.Name;
            // The full department list feeds the department dropdown.
            ViewBag.Departments = repository.GetDepartments("", DropDownTextKinds.FullDescription);
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        /// <summary>
        /// SaveTransEnquiry
        /// </summary>
        [HttpPost]
        public ActionResult SaveTransEnquiry(TransactionEnquiryModel model)
        {
            if (!CheckAuthorization((int)SystemMenus.SendTransEnquiry))
                return View(UnAuthorized);

            if (!ModelState.IsValid)
                return Json(new { success = false, message = GetModelError() });

            try
            {
                // Save Enquiry
                var operationCompleted = false;
                var template = new EmailTemplateModel();
                var currentDateTime = GetClientDateTime(DateTime.UtcNow);
                var repository = new TransactionRepository(ConnectionString, CurrentLanguage);
                // An enquiry without an id is new and starts as Open.
                if (!model.TransactionEnquiryId.HasValue) model.Status = (byte)Status.Open;
                var acPendingOnOneAuthority =
                    Convert.ToBoolean(CommonHelper.GetConfigParameter("ACPendingOnOneAuthority")
                        .ConfigValue);
                // Get Pending on Authorities
                var authorities =
                    repository.GetPendingAuthorities(model.TransactionCode, acPendingOnOneAuthority);
                // The same model is saved once per pending authority, with only AuthorityCode
                // changed between calls, so one enquiry row is stored for each authority.
                foreach (var authorityModel in authorities)
                {
                    model.AuthorityCode = authorityModel.AuthorityCode.GetValueOrDefault();
                    repository.SaveTransactionEnquiry(model);
                }

                // OperationResult is read only once, after the loop.
                if (repository.OperationResult > 0)
                    operationCompleted = true;

                // Send Notification
                template = GetEmailTemplate(model.TransactionCode,
                    EmailTemplateCodes.TransactionEnquiryAdded);
                // The notification step runs whatever the save reported, addressing the users of
                // every pending authority in one notification.
                var notifiedUsers = GetNotifiedUsers(authorities
                    .Select(p => p.AuthorityCode.GetValueOrDefault()).ToList());
                if (notifiedUsers != null)
                {
                    // The link opens the TransactionFlow list filtered on the encrypted
                    // transaction code.
                    var newNotification = new NotificationModel
                    {
                        NotificationTypeCode = (int)EmailTemplateCodes.TransactionEnquiryAdded,
                        EntityCode = model.TransactionCode,
                        Subject = template.Subject,
                        Body = template.Body,
                        CreatedBy = CurrentUser.UserCode,
                        CreationDate = currentDateTime,
                        NotificationUrl = Url.Action("Index", "TransactionFlow", new { area = "AdminComm" }) + "?SrchTransactionCode=" + EncryptionManager.EncryptUrl(model.TransactionCode.ToString())
                    };
                    foreach (var userCode in notifiedUsers)
                    {
                        newNotification.NotificationUsers.Add(new NotificationUserModel
                        {
                            UserCode = userCode,
                            IsReaded = false
                        });
                    }
                    // Unlike the referral path, the notification is stored with a single Add call,
                    // and its result does not affect the reply.
                    var rep = new NotificationRepository(ConnectionString, CurrentLanguage);
                    rep.Add(newNotification);

                    // Pushes the refreshed enquiry notification list to connected clients over the
                    // hub.
                    AdminCommHub.GetEnquiryNotification(CommonHelper.GetEnquiryTransactionNotifications());
                }


                var message = operationCompleted
                    ? ValidationMessageRes.SaveSuccess
                    : ValidationMessageRes.SaveFailed;

                // sendToAuthority simply mirrors the save outcome.
                return Json(new
                {
                    success = operationCompleted,
                    message,
                    sendToAuthority = operationCompleted
                });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(),
                    LogInterface.LogCategory.Exception,
                    "Save Transaction Enquiry Error");
            }

            return Json(new
                { success = false, message = ValidationMessageRes.GeneralError });
        }
      
        /// <summary>
        /// GetTransactionEnquiry_Read
        /// </summary>
        public JsonResult GetTransactionEnquiry_Read([DataSourceRequest] DataSourceRequest request,
            int? transactionCode)
        {
            // A missing transaction code is passed on as 0.
            var repository = new TransactionRepository(ConnectionString, CurrentLanguage);
            var result = repository.GetTransactionEnquiry(transactionCode.GetValueOrDefault(),
                ConvertDataSourceRequestToPagingRequest(request));

            var dataSource = new DataSourceResult
            {
                Data = result.Items,
                Total = result.Count
            };

            return Json(dataSource, JsonRequestBehavior.AllowGet);
        }
        
        /// <summary>
        /// EditTransactionEnquiry
        /// </summary>
        [HttpPost]
        public ActionResult EditTransactionEnquiry(int transactionEnquiryId, bool isEdit)
        {
            // Posted both to view an enquiry (isEdit false) and to load it for editing; both
            // render the _TransEnquiry partial.
            if (!CheckAuthorization((int)SystemMenus.SendTransEnquiry))
                return View(UnAuthorized);

            var transRepository = new TransactionRepository(ConnectionString, CurrentLanguage);
            TransactionEnquiryModel transEnquiry =
                transRepository.GetTransEnquiryById(transactionEnquiryId);
            var depRepository = new DepartmentRepository(ConnectionString, CurrentLanguage);
            // The enquiry's penalty department name is resolved in the current language.
            var department =
                depRepository.GetDepartmentByCode(transEnquiry.PenaltyDepartmentCode);

            ViewBag.PenaltyDepartmentName =
                CurrentLanguage == Languages.Arabic
                    ? department.Arabic_Name
                    : department.Name;
            // View mode: replies are gathered only when the enquiry is no longer Open, so an open
            // enquiry shows its content alone.
            if (!isEdit)
            {
                ViewBag.IsViewDetails = true;
                if (transEnquiry.Status != (byte)Status.Open)
                {
                    var authRepository = new AuthorityRepository(ConnectionString, CurrentLanguage);
                    // The enquiry's authority is loaded by code, with a null code becoming 0, to
                    // display its name.
                    var authority = authRepository.GetById(transEnquiry.AuthorityCode.GetValueOrDefault());
                    transEnquiry.AuthorityName = CurrentLanguage == Languages.Arabic
                        ? authority.Arabic_Name
                        : authority.Name;
                    var replyRepository = new TransEnquiryReplyRepository(ConnectionString, CurrentLanguage);
                    var enquiryReplies = replyRepository.GetByEnquiryId(transactionEnquiryId);
                    List<Reply> replyList = new List<Reply>();
                    // The authority user's reply stored on the enquiry itself comes first,
                    // followed by the reply-table rows in the order the repository returns them.
                    if (transEnquiry.AuthorityUserCode.HasValue)
                    {
                        Reply authorityReply = new Reply();
                        var authorityUser =
                            replyRepository.GetSecurityUser(transEnquiry.AuthorityUserCode.GetValueOrDefault());
                        authorityReply.ReplyContent = transEnquiry.ReplyContent;
                        authorityReply.SecurityUserName = CurrentLanguage == Languages.Arabic
                            ? authorityUser.Arabic_Name
                            : authorityUser.Name;
                        replyList.Add(authorityReply);
                    }
                    if (enquiryReplies.Count > 0)
                    {
                        foreach (var reply in enquiryReplies)
                        {
                            Reply allReply = new Reply();
                            // Each reply's author name is loaded separately, one lookup per reply.
                            var securityUser =
                                replyRepository.GetSecurityUser(reply.UserCode.GetValueOrDefault());
                            allReply.ReplyContent = reply.ReplyContent;
                            allReply.SecurityUserName = CurrentLanguage == Languages.Arabic
                                ? securityUser.Arabic_Name
                                : securityUser.Name;
                            replyList.Add(allReply);
                        }
                    }

                    // ReplyList is set only when at least one reply exists; otherwise it keeps
                    // whatever the loaded enquiry had.
                    if (replyList.Count > 0)
                    {
                        transEnquiry.ReplyList = new List<Reply>();
                        transEnquiry.ReplyList.AddRange(replyList);
                    }
                }
                return PartialView("_TransEnquiry", transEnquiry);
            }
            // Edit mode stamps the modifier and the client-local modification time before the form
            // is shown, so a later save carries them.
            ViewBag.IsViewDetails = false;
            var currentDateTime = GetClientDateTime(DateTime.UtcNow);
            transEnquiry.ModifiedBy = CurrentUser.UserCode;
            transEnquiry.ModificationDate = currentDateTime;
            transEnquiry.ModificationDateHijri = DateUtilities.ConvertDateToHijri(currentDateTime);
            return PartialView("_TransEnquiry", transEnquiry);
        }
    }
}
