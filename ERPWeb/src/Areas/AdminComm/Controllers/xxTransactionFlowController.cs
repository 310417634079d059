/*
 * Drives the administrative-communication transaction flow screen. It shows a transaction with
 * grids for its replies, histories, authorities and images. It creates, edits, deletes and refers
 * replies and their attached files. Actions check privileges and the user's authorities, read
 * configuration parameters, and pass the work to repository classes. Write actions run their
 * database steps inside a TransactionScope that completes only when the save, the file copy and
 * the in-app notifications all succeed. E-mails, audit logs and the hub refresh run after that
 * scope. Reply files move from a per-user temp folder into a folder named after the zero-padded
 * reply code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Mail;
using System.Threading;
using System.Transactions;
using System.Web;
using System.Web.Mvc;
using BLL.AdminComm;
using BLL.Base;
using BLL.Common;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using ERPWeb.WebModels;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.AdminComm;
using Models.Base;
using Models.Common;
using Microsoft.AspNet.SignalR;
using ERPWeb.Hubs;


namespace ERPWeb.Areas.AdminComm.Controllers
{
    /// <summary>
    /// Members such as CurrentUser, ConnectionString, CheckAuthorization, GetClientDateTime and
    /// LogAsync are not declared here and come from BaseController. Each action builds its
    /// repositories from the current connection string and language, so no repository instance is
    /// shared between requests.
    /// </summary>
    public class xxTransactionFlowController : BaseController
    {
        #region Function


        /// <summary>
        /// Builds the transaction detail page. It checks the privilege and the user's authorities
        /// and fills ViewBag flags from authorities and configuration. It decrypts any encrypted
        /// codes in the query, then loads the detail and the enquiry state. It starts the
        /// background receiving update, marks the opening notification read and records image
        /// receiving. Finally it reduces the search to a query string for the view's links.
        /// </summary>
        [Audit]
        public ActionResult Index(TransactionSearch search)
        {
            // The same numeric privilege also gates GoToIndex, which builds the URL that leads
            // back here.
            if (!CheckAuthorization(2027))
                return View(UnAuthorized);

            // This stops before any First() or Any() call on the authority list below, which would
            // otherwise be called on null.
            if (CurrentUser.UserAuthorities == null)
                return View("_ShowMessage", new WindowMessage { Message = global::Models.Base.Resources.ValidationMessageRes.MsgUserAuthorityUndefined });


            // Only the first authority's code is exposed as UserAuthorityCode. The full list is
            // exposed as AuthoritiesIdz for views that must check every authority.
            ViewBag.UserAuthorityCode = CurrentUser.UserAuthorities.First().AuthorityCode;
            ViewBag.ACMode = AppSettings.ACMode;
            ViewBag.IsMainLocation = CurrentUser.IsMainLocation;
            ViewBag.AuthoritiesIdz = CurrentUser.UserAuthorities.Select(p => p.AuthorityCode).ToList();

            ViewBag.IsCeoAuthority = CurrentUser.UserAuthorities.Any(p => p.AuthorityKind == (int)Enums.AuthorityKinds.Ceo);
            ViewBag.IsAcAuthority = CurrentUser.UserAuthorities.Any(p => p.AuthorityKind == (int)Enums.AuthorityKinds.AcAuthority);

            ViewBag.ConfidentialityDegrees = CommonHelper.GetConfidentialityDegrees();

            // Convert.ToBoolean on a string accepts "True" or "False" in any case. Other text
            // throws FormatException, and a null value gives false.
            var canExportTransaction = Convert.ToBoolean(CommonHelper.GetConfigParameter("AcCanExportTransaction").ConfigValue);
            var isAC = CurrentUser.UserAuthorities.Any(p => p.AuthorityKind == (int)Enums.AuthorityKinds.AcAuthority);
            // Export is allowed in New AC mode, for any AC-authority user, or when the config flag
            // is on and the user holds no CEO authority. Example: mode not New, a CEO-only user
            // and the flag true gives false. The same user with the flag true and an AC authority
            // gives true.
            ViewBag.CanExportTransaction = AppSettings.ACMode == (int)Enums.ACMode.New || isAC || (canExportTransaction && !ViewBag.IsCeoAuthority);

            // This is passed to the view as the raw config string. TransactionReply_Read and
            // ContentReplies convert the same parameter to bool themselves.
            ViewBag.ViewRepliesOfOtherAuthorities = CommonHelper.GetConfigParameter("ACViewRepliesOfOtherAuthorities").ConfigValue;

            #region TransactionSearch
            // Notification links carry the code encrypted with EncryptUrl, as
            // SendNotificationsToAuthorities shows. When present, the decrypted value overwrites
            // any plain TransactionCode. Convert.ToInt32 throws if the decrypted text is not an
            // integer.
            if (!string.IsNullOrEmpty(search.SrchTransactionCode))
            {
                var decSrchTransactionCode = BLL.Base.EncryptionManager.DecryptUrl(search.SrchTransactionCode);
                search.TransactionCode = Convert.ToInt32(decSrchTransactionCode);
            }

            // The notification code follows the same pattern. The decrypted value replaces any
            // bound notificationCode, so the check further down sees it.
            if (!string.IsNullOrEmpty(search.SrchNotificationCode))
            {
                var decSrchNotificationCode = BLL.Base.EncryptionManager.DecryptUrl(search.SrchNotificationCode);
                search.notificationCode = Convert.ToInt32(decSrchNotificationCode);
            }
            #endregion

            var repo = new TransactionRepository(ConnectionString, CurrentLanguage);
            // GetValueOrDefault gives 0 when no code arrived by either route, and every later
            // lookup in this action then uses 0.
            var model = repo.GetTransactionDetail(search.TransactionCode.GetValueOrDefault());

            #region Enquiry
            var transactionEnquiry = repo.GetTransactionEnquiry(search.TransactionCode.GetValueOrDefault());
            // Any() alone would give false on an empty list too. The Count test only makes the
            // empty case explicit.
            if (transactionEnquiry.Count > 0)
            {
                // IsHaveOpenEnquiry is true only when at least one enquiry still has Open status.
                // Closed-only enquiries give false here while IsHaveEnquiry below can still be
                // true.
                ViewBag.IsHaveOpenEnquiry = transactionEnquiry.Where(p => p.Status == (int)EnquiryStatus.Open).Any();
            }
            else
            {
                ViewBag.IsHaveOpenEnquiry = false;
            }
            #endregion

            // This starts a background thread and returns at once, so the page is rendered without
            // waiting for the receiving update or its audit log.
            UpdateTransactionHistoryReceiving(search.TransactionCode.GetValueOrDefault());
            // Client-local time derived from UTC. It stamps the notification read and the image
            // receiving in this request.
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);

            #region Notification
            ViewBag.IsHaveEnquiry = repo.CheckTransHaveEnquiry(search.TransactionCode.GetValueOrDefault());
            ViewBag.OpenEnquiryTab = false;
            // A null code means the page was not opened from a notification, so nothing is marked
            // read and the enquiry tab stays closed.
            if (search.notificationCode != null)
            {
                var repoNotification = new NotificationRepository(ConnectionString, CurrentLanguage);
                repoNotification.MarkAsRead(search.notificationCode.GetValueOrDefault(), CurrentUser.UserCode, clientDateTime);
                // When the opening notification is of the new-enquiry type, the view opens
                // straight on the enquiry tab.
                if (repoNotification.GetNotificationByCode(search.notificationCode.GetValueOrDefault()).NotificationTypeCode == (int)Ntfn.NewEnquiryAdd)
                    ViewBag.OpenEnquiryTab = true;
            }
            #endregion

            var incomingTransactionRelated = GetIncomingTransactionRelated(search.TransactionCode.GetValueOrDefault());
            ViewBag.IsThereTransactionRelated = incomingTransactionRelated.Any();

            var authorityRepo = new TransactionAuthorityRepository(ConnectionString, CurrentLanguage);
            var haveImage = authorityRepo.CheckTransHaveImage(search.TransactionCode.GetValueOrDefault());
            ViewBag.IsHaveTransactionImage = haveImage;
            // Image receiving is recorded only when the transaction has images. It is recorded for
            // every authority in UserAuthorityLst, a list separate from UserAuthorities.
            if (haveImage)
            {
                authorityRepo.ReceivingTransactionAuthorityImage(search.TransactionCode.GetValueOrDefault(), clientDateTime, CurrentUser.UserCode,
                    CurrentUser.UserAuthorityLst.Select(x => x.AuthorityCode).ToList());
            }

            // Both codes are cleared before serializing, so the query string handed to the view
            // carries only the remaining search filters, not the transaction being shown.
            search.SrchTransactionCode = null;
            search.TransactionCode = null;
            ViewBag.TransactionSearch = search.ToQueryString();

            var depRepo = new DepartmentRepository(ConnectionString, CurrentLanguage);
            // Department list for the user's location only, with text shown without codes.
            ViewBag.Departments = depRepo.GetDepartments(CurrentUser.LocationCode, DropDownTextKinds.WithoutCode);


            return View(model);
        }


        /// <summary>
        /// Collects transactions related to the given one as the current user may see them.
        /// Visibility depends on the user's authorities, location and the AC mode, which go into
        /// the search object. The result's Any() drives IsThereTransactionRelated in Index.
        /// </summary>
        public List<TransactionModel> GetIncomingTransactionRelated(int transactionCode)
        {
            var repo = new TransactionRepository(ConnectionString, CurrentLanguage);

            // The authority sequence is cast to int? to match MyAuthoritiesIdz and is left
            // unmaterialized. The repository enumerates it when it reads the filter.
            var msr = new TransactionSearch
            {
                MyAuthoritiesIdz = CurrentUser.UserAuthorities.Select(p => (int?)p.AuthorityCode),
                LocationCode = CurrentUser.LocationCode,
                SrchACMode = AppSettings.ACMode
            };

            // The app time zone and the user's primary authority code go alongside the search, so
            // the repository can shape dates and filtering per user.
            return repo.GetTransactionRelated(transactionCode, msr, AppSettings.TimeZoneInfo, CurrentUser.UserAuthorityCode);
        }

        /// <summary>
        /// Marks the transaction history as received by the current user on a background thread. It
        /// writes an audit log of the before and after histories when auditing is on. Request, user
        /// code, connection strings and the authority list are read before the thread starts, so
        /// the worker uses captured values for them.
        /// </summary>
        private void UpdateTransactionHistoryReceiving(int transactionCode)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;

            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            var myAuthoritiesIdz = CurrentUser.UserAuthorities.Select(p => (int?)p.AuthorityCode).ToList();

            // IsBackground is set, so this thread does not keep the process alive and nothing in
            // the request waits for it or sees its result.
            var thread = new Thread((t) =>
            {
                var repo = new TransactionRepository(connectionString, CurrentLanguage);

                // The snapshot before the update is taken only when auditing is on, because it is
                // needed only for the old side of the log.
                List<TransactionHistoryModel> oldEntity = null;
                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntity = repo.GetTransactionHistoryForLog(transactionCode);
                }

                var clientDateTime = GetClientDateTime(DateTime.UtcNow);
                // Receiving is stamped with the client-local time, in both Gregorian and Hijri
                // form.
                var model = new TransactionHistoryModel
                {
                    TransactionCode = transactionCode,
                    IsRecieved = true,
                    RecievedBy = userCode,
                    ReceivingDate = clientDateTime,
                    ReceivingDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime, 0)
                };
                // The update is scoped to the user's authorities, so histories addressed to other
                // authorities are not marked received by this user.
                repo.UpdateTransactionHistoryReceiving(model, myAuthoritiesIdz);

                // A log entry is written only when the update reported affected rows and auditing
                // is on. Re-opening an already received transaction therefore logs nothing if the
                // repository reports no change.
                if (repo.OperationResult > 0 && AppSettings.AuditingDataEnabled)
                {
                    var newEntity = repo.GetTransactionHistoryForLog(transactionCode);
                    // Both old and new histories are wrapped in TransactionModel objects carrying
                    // the same code, so the log compares the two history lists of one transaction.
                    var loggingModel = new LoggingModel
                    {
                        OldEntity = new TransactionModel
                        {
                            TransactionCode = transactionCode,
                            TransactionHistories = oldEntity
                        },
                        NewEntity = new TransactionModel
                        {
                            TransactionCode = transactionCode,
                            TransactionHistories = newEntity
                        },
                        Remarks = "Receiving Transaction modification",
                        RemarksAr = "استلام التعديل على المعاملة",
                        AuditType = AuditTypes.Update
                    };

                    LogAsync(request, userCode, SystemMenus.AdminComm, new List<LoggingModel> { loggingModel }, connectionString, loggingConnectionString);
                }
            }) {IsBackground = true};
            thread.Start();
        }


        /// <summary>
        /// Kendo grid read for the replies of one transaction, paged by the repository. The
        /// visibility of other authorities' replies comes from the ACViewRepliesOfOtherAuthorities
        /// config parameter. It is combined with the user's location, authorities and AC mode.
        /// </summary>
        public ActionResult TransactionReply_Read([DataSourceRequest] DataSourceRequest request, int transactionCode, string viewRepliesOfOtherAuthorities)
        {
            #region Get Data Source
            var authoritiesIdz = CurrentUser.UserAuthorities.Select(p => p.AuthorityCode).ToList();
            var repo = new TransactionReplyRepository(ConnectionString, CurrentLanguage);

            // ConvertDataSourceRequestToPagingRequest turns the grid's page, sort and filter state
            // into the repository's paging request, so only one page is fetched.
            var pagingResult = repo.GetTransactionReplies(CurrentUser.LocationCode, transactionCode, authoritiesIdz,
                Convert.ToBoolean(CommonHelper.GetConfigParameter("ACViewRepliesOfOtherAuthorities").ConfigValue), AppSettings.ACMode, ConvertDataSourceRequestToPagingRequest(request));
            // Items and total count are returned separately, so the grid can show the page while
            // computing the page count from the full total.
            var dataSourceResult = new DataSourceResult
            {
                Data = pagingResult.Items,
                Total = pagingResult.Count
            };

            return Json(dataSourceResult, JsonRequestBehavior.AllowGet);
            #endregion
        }


        /// <summary>
        /// Grid read for a transaction's status histories. The whole list is loaded, and
        /// ToDataSourceResult applies the grid's paging, sorting and filtering in memory.
        /// </summary>
        public ActionResult TransactionHistory_Read([DataSourceRequest] DataSourceRequest request, int transactionCode)
        {
            #region Get Data Source
            var repo = new TransactionRepository(ConnectionString, CurrentLanguage);
            var dataSource = repo.GetTransactionHistories(transactionCode);

            return Json(dataSource.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            #endregion
        }


        /// <summary>
        /// Grid read for an employee transaction's comment history. The true argument is passed
        /// straight to the repository.
        /// </summary>
        public ActionResult EmpTransactionHistory_Read([DataSourceRequest] DataSourceRequest request, int empTransactionCode)
        {
            #region Get Data Source
            var repo = new EmpTransactionRepository(ConnectionString, CurrentLanguage);
            var dataSource = repo.GetEmpTransactionComments(empTransactionCode, true);

            return Json(dataSource.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            #endregion
        }


        /// <summary>
        /// Grid read for all authorities attached to a transaction, paged in memory like the
        /// history grid.
        /// </summary>
        public ActionResult TransactionAuthorities_Read([DataSourceRequest] DataSourceRequest request, int transactionCode)
        {
            #region Get Data Source
            var repo = new TransactionAuthorityRepository(ConnectionString, CurrentLanguage);
            var dataSource = repo.GetAll(transactionCode);

            return Json(dataSource.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            #endregion
        }


        /// <summary>
        /// Grid read for the transaction flow's authority images. These are the same images Index
        /// records as received.
        /// </summary>
        public ActionResult TransactionAuthorityImages_Read([DataSourceRequest] DataSourceRequest request, int transactionCode)
        {
            #region Get Data Source
            var repo = new TransactionAuthorityRepository(ConnectionString, CurrentLanguage);
            var dataSource = repo.GetTransactionAuthorityImageForTransactionFlow(transactionCode);

            return Json(dataSource.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            #endregion
        }


        /// <summary>
        /// Opens the reply form for a new reply, or for an existing one when id is given. The edit
        /// or add privilege is chosen by id. The repository must allow the user's authorities to
        /// reply under the pending-on-one-authority setting. Then the reply authority and the
        /// export-authority choices are resolved.
        /// </summary>
        public ActionResult Save(int transactionCode, bool isExternal, int? id)
        {
            var privilege = id != null ? AdminCommPrivileges.EditReply : AdminCommPrivileges.AddReply;
            if (!CheckAuthorization((int)privilege))
                return View(UnAuthorized);

            if (CurrentUser.UserAuthorities == null)
                return View("_ShowMessage", new WindowMessage { Message = global::Models.Base.Resources.ValidationMessageRes.MsgUserAuthorityUndefined });


            var canAddReply = true;
            // ACPendingOnOneAuthority changes how pending authorities and reply permissions are
            // computed in the repository calls below.
            var isPendingOnOneAuthority = Convert.ToBoolean(CommonHelper.GetConfigParameter("ACPendingOnOneAuthority").ConfigValue);

            var authoritiesIdz = CurrentUser.UserAuthorities.Select(p => (int?)p.AuthorityCode).ToList();

            var replyRepo = new TransactionReplyRepository(ConnectionString, CurrentLanguage);
            var transRepo = new TransactionRepository(ConnectionString, CurrentLanguage);

            // The id != null flag tells the repository whether this is an edit. For an edit, an
            // existing reply may be allowed where a new one would not be.
            canAddReply = replyRepo.CanAddReply(transactionCode, authoritiesIdz, id != null, isPendingOnOneAuthority);

            // The message is returned as a popup partial bound to SaveTransactionReplyWindow, so
            // it replaces the content of that client window.
            if (!canAddReply)
                return PartialView("_ShowMessage", new WindowMessage { Message = global::Models.AdminComm.Resources.TransactionReplyRes.MsgCannotAddReply, WindowName = "SaveTransactionReplyWindow", IsPopup = true });

            var pendingAuthorities = transRepo.GetPendingAuthorities(transactionCode, isPendingOnOneAuthority);
            ViewBag.PendingAuthorities = pendingAuthorities;

            // The first pending authority becomes the reply authority, whatever the user holds.
            // First needs at least one pending authority. SaveAC instead prefers the user's own
            // authority.
            var authorityCode = pendingAuthorities.First().AuthorityCode.GetValueOrDefault();

            TransactionReplyModel model;
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);

            // The candidate export authorities depend on the reply authority, edit mode, pending
            // setting, user and location.
            var replyAuthorities = replyRepo.GetReplyAuthorities(transactionCode, authorityCode, id != null, isPendingOnOneAuthority, CurrentUser.UserCode, CurrentUser.LocationCode);

            if (id != null)
            {
                // On edit, the stored reply is loaded and only modification stamps are added.
                model = replyRepo.GetById(id.GetValueOrDefault());
                model.ModifiedBy = CurrentUser.UserCode;
                model.ModificationDate = clientDateTime;
                model.ModificationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime, 0);
                // A reply in WaitingRevision status is being revised on request. This flag later
                // selects the ReplyUpdate template and the WaitingRevision status reported by the
                // POST Save.
                model.IsUpdateRequest = model.ReplyStatusCode == (int)TransactionStatus.WaitingRevision;

                var repoNotification = new NotificationRepository(ConnectionString, CurrentLanguage);
                // Opening the edit form counts as reading the notification about this reply,
                // whether it is an update request or a reply update.
                int[] notificationTypes = { (int)EmailTemplateCodes.RequestAcReplyUpdate, (int)EmailTemplateCodes.ReplyUpdate };
                var notificationCode = repoNotification.GetNotificationCodeByEntityCodeAndType(id.GetValueOrDefault(), notificationTypes);
                repoNotification.MarkAsRead(notificationCode, CurrentUser.UserCode, clientDateTime);
            }
            else
            {
                // The parent transaction is read only to copy its priority into the new reply.
                var model1 = transRepo.GetById(transactionCode);

                model = new TransactionReplyModel
                {
                    TransactionCode = transactionCode,
                    AuthorityCode = authorityCode,
                    CreatedBy = CurrentUser.UserCode,
                    CreationDate = clientDateTime,
                    CreationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime, 0),
                    PriorityDegreeCode = model1.PriorityDegreeCode
                };

                // With exactly one candidate export authority, it is preselected. With zero or
                // several, the field is left for the user.
                if (replyAuthorities.Count == 1)
                {
                    model.ExportAuthorityCode = replyAuthorities.First().AuthorityCode.GetValueOrDefault();
                }
            }

            ViewBag.IsExternal = isExternal;
            ViewBag.ReplyAuthorities = replyAuthorities;
            // The flag is true when the user holds any authority whose kind is not
            // BranchSecurityManger. A user with only that kind gets false, and a user with that
            // kind plus any other gets true.
            ViewBag.IsCeoOrAcAuthority = CurrentUser.UserAuthorities
                .Any(p => p.AuthorityKind != (int) Enums.AuthorityKinds.BranchSecurityManger);

            // AJAX requests get the form as a partial for a popup, and other requests get the full
            // view.
            return IsAjaxRequest() ? PartialView(model) : (ActionResult)View(model);
        }


        /// <summary>
        /// Saves a new or edited reply. It validates, renders the body from a template, then opens
        /// a TransactionScope. Inside, it writes the history, the reply, the transaction location,
        /// the files and the notifications. After the scope it e-mails the AC users, logs the audit
        /// and refreshes the hub. It returns JSON with success, message, the reported status and
        /// whether an e-mail was sent.
        /// </summary>
        [HttpPost]
        public ActionResult Save(TransactionReplyModel model)
        {
            if (!CheckAuthorization(2031))
                return View(UnAuthorized);

            // In TorroRen mode a user whose location has no AC authority code (0) cannot save. The
            // code is needed as the default export authority below.
            if (CurrentUser.ACAuthorityCode == 0 && AppSettings.ACMode == (int)ACMode.TorroRen)
                return View("_ShowMessage", new WindowMessage { Message = global::Models.Base.Resources.ValidationMessageRes.MsgACAuthorityUndefinedForLocation });


            if (!ModelState.IsValid)
                return Json(new { success = false, message = GetModelError() });

            #region Check File Name

            // Any listed file whose name contains a comma, plus, at sign or question mark rejects
            // the whole save before anything is written.
            foreach (var item in model.TransactionReplyFiles)
            {
                char[] charsArray = new[] { ',', '+', '@', '?' };
                for (int i = 0; i < charsArray.Length; i++)
                {
                    if (item.FilePath.Contains(charsArray[i]))
                    {
                        return Json(new { success = false, message = global::Models.Base.Resources.ValidationMessageRes.FileContainSymboleNotValid });
                    }
                }
            }


            #endregion

            try
            {
                // result stays false unless the files are saved. That makes every later step, and
                // the scope completion, depend on the file step.
                var result = false;
                var emailTemplate = new EmailTemplateModel();

                var clientDateTime = GetClientDateTime(DateTime.UtcNow);

                // By default the history's export authority is the user's AC authority. It is
                // replaced only in the cross-location case below.
                var exportAuthorityCode = CurrentUser.ACAuthorityCode;

                var repo = new TransactionReplyRepository(ConnectionString, CurrentLanguage);
                // The previous reply's code is read before this save adds a new one, so its
                // notifications can be closed afterwards.
                var lastTransactionReplyCode = repo.GetLastTransactionReplyCode(model.TransactionCode);
                // Snapshot for the audit log, taken before any change and only when auditing is
                // on.
                TransactionModel oldEntity = null;
                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntity = repo.GetTransactionForLog(model.TransactionCode);
                }


                var transactionTemplateRepo = new TransactionTemplateRepository(ConnectionString, CurrentLanguage);
                var authRepo = new AuthorityRepository(ConnectionString, CurrentLanguage);

                var exportAuth = authRepo.GetById(model.ExportAuthorityCode);
                // When no template is chosen, the default SendingReply template is used. The body
                // is rendered with the export authority's Arabic or English name, chosen by IsRtl,
                // and the user's AuthorityContent. If no template is found, ReplyBody keeps what
                // the client sent.
                var transactionTemplate = model.TransactionTemplateCode == null ? transactionTemplateRepo.GetDefaultByEmailTemplateTypeCode((int)EmailTemplate.SendingReply) : transactionTemplateRepo.GetById(model.TransactionTemplateCode.GetValueOrDefault());
                if (transactionTemplate != null)
                {
                    model.ReplyBody = transactionTemplate.Body.RazorParse(new TransactionContentFields
                    {
                        Authority = CommonHelper.IsRtl ? exportAuth.Arabic_Name : exportAuth.Name,
                        AuthorityContent = model.AuthorityContent
                    });
                }

                // Repository work inside this scope is rolled back when it is disposed without
                // Complete, which happens whenever result ends false or an exception leaves the
                // block.
                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    #region Save ReplyHistory
                    // Only a SentReply gets a history row here. Drafts and other statuses save the
                    // reply without a new history entry.
                    if (model.ReplyStatusCode == (int)TransactionStatus.SentReply)
                    {
                        // For a user outside the main location whose export authority sits at a
                        // different location, the history points to the main location's AC
                        // authority. Example: user at location 3 and export authority at location
                        // 5 gives the main location's AC authority code. Both at 3 keeps the
                        // user's AC code.
                        if (!CurrentUser.IsMainLocation)
                        {
                            var exportAuthLocation = authRepo.GetById(model.ExportAuthorityCode).LocationCode;
                            if (CurrentUser.LocationCode != exportAuthLocation)
                                exportAuthorityCode = authRepo.GetAuthorityByLocationAndKind(AppSettings.MainLocationCode, (int)Enums.AuthorityKinds.AcAuthority);
                        }

                        var replyHistory = new TransactionHistoryModel
                        {
                            TransactionCode = model.TransactionCode,
                            TransactionStatusCode = model.ReplyStatusCode,
                            ChangedBy = CurrentUser.UserCode,
                            ChangeDate = clientDateTime,
                            ChangeDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime, 0),
                            Comment = model.Comment,
                            AuthorityReleaseCode = model.AuthorityCode,
                            AuthorityExportCode = exportAuthorityCode
                        };

                        model.TransactionReplyHistories.Add(replyHistory);
                    }

                    // Only users holding a CEO authority may change the transaction's priority
                    // through a reply, and only when a priority was sent.
                    var IsAuthorityKindOne = CurrentUser.UserAuthorities.Any(x => x.AuthorityKind == (int) Enums.AuthorityKinds.Ceo);
                    if (IsAuthorityKindOne)
                    {
                        if (model.PriorityDegreeCode != null)
                        {
                            var transactionRepository = new TransactionRepository(ConnectionString, CurrentLanguage);
                            var transaction = transactionRepository.GetTransactionById(model.TransactionCode);
                            transaction.PriorityDegreeCode = model.PriorityDegreeCode.GetValueOrDefault();
                            transactionRepository.EditPriorty(transaction);
                        }
                    }

                    // A null reply code means a new reply. Add returns its code, which names the
                    // file folder and is the entity of every notification that follows.
                    if (model.TransactionReplyCode == null)
                    {
                        model.TransactionReplyCode = repo.Add(model);
                    }
                    else
                    {
                        repo.Edit(model);
                    }
                    #endregion

                    // When the reply and export authorities sit at different locations, the
                    // location record is written with Referral status. The saved status is then
                    // restored so the Draft and SentReply checks below see the original. Example:
                    // SentReply from location 1 to location 2 is recorded as Referral, and the
                    // model is back to SentReply afterwards.
                    if (repo.OperationResult > 0)
                    {
                        var backStatus = model.ReplyStatusCode;
                        var replyAuthLocation = authRepo.GetById(model.AuthorityCode).LocationCode;
                        var exportAuthLocation = authRepo.GetById(model.ExportAuthorityCode).LocationCode;

                        if (replyAuthLocation != exportAuthLocation)
                        {
                            model.ReplyStatusCode = (int)TransactionStatus.Referral;

                        }
                        
                        repo.AddTransactionLocation(model.TransactionCode, model.ExportAuthorityCode, model.ReplyStatusCode);
                        model.ReplyStatusCode = backStatus;
                    }


                    // File saving runs only if the repository still reports success after the
                    // location step.
                    if (repo.OperationResult > 0)
                    {
                        result = SaveTransactionReplyFiles(model);
                    }

                    // For any non-draft save, the user's open notifications on this transaction
                    // are marked Done. Those of the previous reply are closed as well.
                    if (result && model.ReplyStatusCode != (int)TransactionStatus.Draft)
                    {
                        var repoNotification = new NotificationRepository(ConnectionString, CurrentLanguage);
                        repoNotification.UpdateNotificationActionTaken(model.TransactionCode, CurrentUser.UserAuthorityCode, (int)NtfnActionTaken.Done);

                        if (lastTransactionReplyCode > 0)
                        {
                            repoNotification.UpdateNotificationActionTaken(lastTransactionReplyCode, CurrentUser.UserAuthorityCode);
                        }
                    }

                    // A sent reply notifies the users of the computed export authority in-app. If
                    // storing that notification fails, result turns false and the whole scope
                    // rolls back.
                    if (result && model.ReplyStatusCode == (int)TransactionStatus.SentReply)
                    {
                        // A revision of a reply that was waiting revision uses the ReplyUpdate
                        // template, and a fresh reply uses NewReply.
                        var notificationType = model.IsUpdateRequest ? EmailTemplateCodes.ReplyUpdate : EmailTemplateCodes.NewReply;
                        emailTemplate = GetEmailTemplate(model.TransactionReplyCode.GetValueOrDefault(), (int)TransactionStatus.SentReply, notificationType);

                        result = SendNotificationsToAuthorities(model, notificationType,
                            emailTemplate, clientDateTime, exportAuthorityCode);
                    }

                    if (result)
                        scope.Complete();
                }


                // The message reflects only result. Validation failures have already returned
                // before this point.
                var message = result ? global::Models.Base.Resources.ValidationMessageRes.SaveSuccess : global::Models.Base.Resources.ValidationMessageRes.SaveFailed;

                var sentEmailNotification = false;
                // E-mail goes out only after the scope and only for a sent reply. Recipients come
                // from the users of the current user's AC authority, filtered by GetToMailingList
                // against the template type.
                if (result && model.ReplyStatusCode == (int)TransactionStatus.SentReply)
                {
                    var receivedUsers = new SecurityUserAuthorityRepository(ConnectionString, CurrentLanguage).GetAuthoritiesUsers(new List<int> { CurrentUser.ACAuthorityCode });
                    var toMailingList = GetToMailingList(receivedUsers, emailTemplate.EmailTemplateTypeCode);
                    if (toMailingList != null && toMailingList.Any())
                    {
                        var type = model.IsUpdateRequest ? "ReplyUpdate" : "NewReply";
                        SendMailWithEmbeddedImagesAsync(ConnectionString, toMailingList, null, null, emailTemplate.Subject, emailTemplate.Body, Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""), type, model.TransactionCode, (int)SendFormat.SystemMail);
                        // sentEmailNotification tells the client whether any mail was dispatched.
                        // It stays false when the mailing list is empty or null.
                        sentEmailNotification = true;
                    }
                }


                // Reported status: Draft stays Draft, an update request reports WaitingRevision,
                // and everything else reports SentReply. Example: a non-draft save with
                // IsUpdateRequest true reports WaitingRevision.
                var status = model.ReplyStatusCode == (int)TransactionStatus.Draft ? (int)TransactionStatus.Draft : model.IsUpdateRequest ? (int)TransactionStatus.WaitingRevision : (int)TransactionStatus.SentReply;

                // The audit log runs on a background thread. It reads the transaction again after
                // the save as the new entity.
                if (result && AppSettings.AuditingDataEnabled)
                {
                    LogDataSave(model.TransactionCode, oldEntity, status);
                }

                // The hub is refreshed on every path that reaches this line, whether or not the
                // save succeeded.
                AdminCommHub.GetActiveInOutTransactions(true);

                return Json(new { success = result, message, status, sentEmailNotification });
            }
            catch (Exception ex)
            {
                // Any exception is logged. The using block has already disposed the scope without
                // Complete, and the generic error JSON below is returned.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Database, "Save Reply Error");
            }

            return Json(new { success = false, message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Writes a reply-save audit entry on a background thread. It pairs the snapshot taken
        /// before the save with a fresh read after it. The remarks are chosen by the status passed
        /// in, so callers must pass the status they want described.
        /// </summary>
        private void LogDataSave(int transactionCode, TransactionModel oldEntity, int statusCode)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;

            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            // Request, user and connection strings are captured before the thread starts. Only the
            // fresh read and the log call run on the worker.
            var thread = new Thread((t) =>
            {
                var repo = new TransactionReplyRepository(connectionString, CurrentLanguage);
                var newEntity = repo.GetTransactionForLog(transactionCode);

                var remarks = string.Empty;
                var remarksAr = string.Empty;
                // Draft, WaitingRevision, SentReply and Referral each get English and Arabic
                // remarks. Any other status leaves both remarks empty.
                if (statusCode == (int)TransactionStatus.Draft)
                {
                    remarks = "Save Transaction Reply as draft";
                    remarksAr = "حفظ الرد على المعاملة كمسودة";
                }
                else if (statusCode == (int)TransactionStatus.WaitingRevision)
                {
                    remarks = "Update Transaction Reply based on the request for AC";
                    remarksAr = "تعديل الرد على المعاملة بناءاً على طلب الاتصالات الادارية";
                }
                else if (statusCode == (int)TransactionStatus.SentReply)
                {
                    remarks = "Save Transaction Reply and Referral it to AC";
                    remarksAr = "حفظ الرد على المعاملة و إحالته للاتصالات الادارية";
                }
                else if (statusCode == (int)TransactionStatus.Referral)
                {
                    remarks = "Save and Referral Transaction Reply";
                    remarksAr = "حفظ و إحالة الرد على المعاملة";
                }

                var loggingModel = new LoggingModel
                {
                    NewEntity = newEntity,
                    OldEntity = oldEntity,
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Update
                };

                LogAsync(request, userCode, SystemMenus.AdminComm, new List<LoggingModel> { loggingModel }, connectionString, loggingConnectionString);

            })
            { IsBackground = true };
            thread.Start();
        }

        /// <summary>
        /// Renders an e-mail template for a reply. It loads the reply's minimal detail, takes the
        /// newest history entry with the requested status, and fills the template body with the
        /// transaction encode, authority, creator, that entry's date and its comment. The subject
        /// is returned unrendered.
        /// </summary>
        private EmailTemplateModel GetEmailTemplate(int transactionReplyCode, int replyStatus, EmailTemplateCodes emailTemplateCode)
        {
            var repo = new TransactionReplyRepository(ConnectionString, CurrentLanguage);
            var reply = repo.GetReplyMinDetail(transactionReplyCode);

            var rf = new TransactionReplyFields
            {
                TransactionEncode = reply.TransactionEncode,
                AuthorityName = reply.AuthorityName,
                CreatedByName = reply.CreatedByName,

                ReplyDate = (reply.TransactionReplyHistories.Where(p => p.TransactionStatusCode == replyStatus)
                    .OrderByDescending(p => p.ChangeDate)).First().ChangeDate.ToString("yyyy-MM-dd HH:mm:ss"),
                Comment = (reply.TransactionReplyHistories.Where(p => p.TransactionStatusCode == replyStatus)
                    .OrderByDescending(p => p.ChangeDate)).First().Comment
            };

            var emailTemplateRepo = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            var emailTemplate = emailTemplateRepo.GetEmailTemplate((int)emailTemplateCode);

            // Only the body is parsed as a Razor template against the reply fields.
            emailTemplate.Body = emailTemplate.Body.RazorParse(rf);

            return emailTemplate;
        }

        /// <summary>
        /// Moves a reply's attachments from the user's temp folder into the reply's own folder. It
        /// removes files that are no longer listed and checks that the folder ends up holding
        /// exactly the listed files. Any exception is written to the console and gives false, which
        /// keeps the caller's scope from completing.
        /// </summary>
        private bool SaveTransactionReplyFiles(TransactionReplyModel model)
        {
            try
            {

                var archiveSharePath = Server.MapPath(CommonHelper.SelectedBranch.AdminCommTransactionReplyFolder ?? "");
                // The folder is named by the reply code padded to seven digits. Example: reply 42
                // uses folder 0000042, the same name DeleteTransactionReplyFiles and ShowReplyFile
                // build.
                var adminCommSharePath = Path.Combine(archiveSharePath, model.TransactionReplyCode.GetValueOrDefault().ToString("0000000"));


                foreach (var item in model.TransactionReplyFiles)
                {
                    // Uploads wait in a per-user folder under the temp archive folder. Source
                    // names are resolved there.
                    var tempFolder = Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName);
                    var sourcePath = Path.Combine(tempFolder, item.FilePath);
                    // Both the source and the destination must resolve inside their folders. A
                    // name such as ..\x that escapes either one fails the whole save.
                    if (!IsPathInsideFolder(sourcePath, tempFolder) ||
                        !IsPathInsideFolder(Path.Combine(adminCommSharePath, item.FilePath), adminCommSharePath))
                    {
                        return false;
                    }
                    // Each listed file is handed to the attachment helper with the destination
                    // folder, the source path and the file name.
                    DALTATOWeb.Helper.AttachmentHelper.SaveRequestFile(adminCommSharePath, sourcePath, item.FilePath, false);
                }

                if (Directory.Exists(adminCommSharePath))
                {
                    var directoryInfo = new DirectoryInfo(adminCommSharePath);

                    // Files in the folder whose names match no listed FilePath are deleted. These
                    // are attachments removed while editing. The != comparison is ordinal and
                    // case-sensitive.
                    var oldFiles = directoryInfo.GetFiles().Where(file => model.TransactionReplyFiles.All(p => p.FilePath != file.Name));
                    foreach (var file in oldFiles)
                    {
                        file.Delete();
                    }
                }
                else
                {
                    // A missing folder is acceptable only when no files are listed, as for a reply
                    // without attachments.
                    if (model.TransactionReplyFiles.Count > 0)
                    {
                        return false;
                    }
                }


                // Example: listed a.pdf and b.pdf, folder held a.pdf, b.pdf and old.docx. old.docx
                // is deleted, two files remain, and the result is true. If a copy left only a.pdf,
                // the count 1 differs from 2 and the result is false.
                if (model.TransactionReplyFiles.Count > 0 &&
                    new DirectoryInfo(adminCommSharePath).GetFiles().Length !=
                    model.TransactionReplyFiles.Count)
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return false;
            }
        }


        /// <summary>
        /// Deletes a reply and its file folder. The database delete runs in a scope that completes
        /// only when the repository reports success. The message is then chosen from
        /// OperationResult, and the audit log runs on success.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CheckAuthorization((int)AdminCommPrivileges.DeleteReply))
                return View(UnAuthorized);

            var success = false;
            string message;

            try
            {
                var repo = new TransactionReplyRepository(ConnectionString, CurrentLanguage);

                TransactionReplyModel oldEntity = null;
                // The reply is loaded before deletion only for the audit log, because it cannot be
                // read afterwards.
                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntity = repo.GetById(id);
                }

                using (var scope = new TransactionScope())
                {
                    repo.Delete(id);

                    // The folder is removed only after the repository reports a successful delete,
                    // and before the scope completes.
                    if (repo.OperationResult > 0)
                    {
                        DeleteTransactionReplyFiles(id);

                        success = true;
                    }

                    if (success)
                        scope.Complete();
                }

                // OperationResult decides the message: above 0 means deleted, -1 means the reply
                // is already approved and cannot be deleted, and anything else means failure.
                if (repo.OperationResult > 0)
                {
                    success = true;
                    message = global::Models.Base.Resources.ValidationMessageRes.DeleteSuccess;
                }
                else if (repo.OperationResult == -1)
                {
                    success = false;
                    message = global::Models.AdminComm.Resources.TransactionReplyRes.MsgCannotDeleteApprovedReply;
                }
                else
                {
                    success = false;
                    message = global::Models.Base.Resources.ValidationMessageRes.DeleteFailed;
                }

                if (success && AppSettings.AuditingDataEnabled)
                {
                    LogDataDelete(oldEntity);
                }
            }
            catch (Exception ex)
            {
                // Errors, including a failure while deleting the folder, report GeneralError and
                // are logged.
                success = false;
                message = global::Models.Base.Resources.ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Database, "Delete Reply Error");
            }

            return Json(new { success, message });
        }

        /// <summary>
        /// Writes the reply-delete audit entry on a background thread. It carries only the entity
        /// as it was before deletion.
        /// </summary>
        private void LogDataDelete(TransactionReplyModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;

            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            var thread = new Thread((t) =>
            {
                var loggingModel = new LoggingModel
                {
                    OldEntity = oldEntity,
                    Remarks = "Delete Transaction Reply",
                    RemarksAr = "حذف الرد على المعاملة",
                    AuditType = AuditTypes.Delete
                };

                LogAsync(request, userCode, SystemMenus.AdminComm, new List<LoggingModel> { loggingModel }, connectionString, loggingConnectionString);

            })
            { IsBackground = true };
            thread.Start();
        }

        /// <summary>
        /// Removes the reply's whole folder recursively. A missing folder is skipped, so replies
        /// without files delete cleanly.
        /// </summary>
        private void DeleteTransactionReplyFiles(int transactionReplyCode)
        {
            var archiveSharePath = Server.MapPath(CommonHelper.SelectedBranch.AdminCommTransactionReplyFolder ?? "");
            var adminCommSharePath = Path.Combine(archiveSharePath, transactionReplyCode.ToString("0000000"));

            if (Directory.Exists(adminCommSharePath))
            {
                Directory.Delete(adminCommSharePath, true);
            }
        }


        /// <summary>
        /// Shows a transaction with all replies visible to the user. Each body goes through
        /// GetReplyBody, so replies stored before template rendering still display wrapped in their
        /// template.
        /// </summary>
        public ActionResult ContentReplies(int transactionCode)
        {
            var repo = new TransactionRepository(ConnectionString, CurrentLanguage);
            var model = repo.GetTransactionMinDetail(transactionCode);
            ViewBag.IsCeoAuthority = CurrentUser.UserAuthorities.Any(p => p.AuthorityKind == (int)Enums.AuthorityKinds.Ceo);


            ViewBag.AuthoritiesIdz = CurrentUser.UserAuthorities.Select(p => p.AuthorityCode).ToList();
            var isViewRepliesOfOtherAuthorities = Convert.ToBoolean(CommonHelper.GetConfigParameter("ACViewRepliesOfOtherAuthorities").ConfigValue);
            var authoritiesIdz = CurrentUser.UserAuthorities.Select(p => p.AuthorityCode).ToList();
            var transReply = new TransactionReplyRepository(ConnectionString, CurrentLanguage);
            // The same visibility rules as the grid read apply: location, the user's authorities,
            // the ACViewRepliesOfOtherAuthorities flag and the AC mode.
            var replies = transReply.GetTransactionReplies(CurrentUser.LocationCode, transactionCode, authoritiesIdz, Convert.ToBoolean(isViewRepliesOfOtherAuthorities), AppSettings.ACMode);
            replies.ForEach(x => { x.ReplyBody = GetReplyBody(x); });

            model.TransactionReplies = replies;


            return IsAjaxRequest() ? PartialView(model) : (ActionResult)View(model);
        }

        /// <summary>
        /// Returns the displayable body of a stored reply. A reply with a template code but no
        /// AuthorityContent treats its stored body as the authority content and renders the
        /// template around it with the export authority's name. Other replies return their body
        /// unchanged. The model is modified in place.
        /// </summary>
        private string GetReplyBody(TransactionReplyModel model)
        {
            if (model.TransactionTemplateCode != null)
            {
                if (model.AuthorityContent == null)
                {
                    model.AuthorityContent = model.ReplyBody;
                    var transactionTemplateRepo = new TransactionTemplateRepository(ConnectionString, CurrentLanguage);
                    var authRepo = new AuthorityRepository(ConnectionString, CurrentLanguage);
                    var exportAuth = authRepo.GetById(model.ExportAuthorityCode);
                    var transactionTemplate =
                        transactionTemplateRepo.GetById(model.TransactionTemplateCode.GetValueOrDefault());
                    if (transactionTemplate != null)
                    {
                        model.ReplyBody = transactionTemplate.Body.RazorParse(new TransactionContentFields
                        {
                            Authority = CommonHelper.IsRtl ? exportAuth.Arabic_Name : exportAuth.Name,
                            AuthorityContent = model.AuthorityContent
                        });
                    }
                }
            }

            return model.ReplyBody;
        }

        /// <summary>
        /// Print view of a transaction's histories, with the same CEO flag and authority list the
        /// detail page uses.
        /// </summary>
        public ActionResult PrintTransactionHistories(int transactionCode)
        {
            var repo = new TransactionRepository(ConnectionString, CurrentLanguage);
            var model = repo.GetTransactionMinDetail(transactionCode);

            ViewBag.IsCeoAuthority = CurrentUser.UserAuthorities.Any(p => p.AuthorityKind == (int)Enums.AuthorityKinds.Ceo);
            ViewBag.AuthoritiesIdz = CurrentUser.UserAuthorities.Select(p => p.AuthorityCode).ToList();

            return IsAjaxRequest() ? PartialView(model) : (ActionResult)View(model);
        }


        /// <summary>
        /// Opens the referral form an AC user uses to refer or return a reply. It chooses the
        /// selectable authorities, marks the reply's notifications read, and decides whether the
        /// user may refer from this location. When the reply has no template, it defaults to the
        /// user's SendingReply template.
        /// </summary>
        public ActionResult ReferralReply(int id, bool isExternal)
        {
            if (CurrentUser.UserAuthorities == null)
                return View("_ShowMessage", new WindowMessage { Message = global::Models.Base.Resources.ValidationMessageRes.MsgUserAuthorityUndefined });

            var repo = new TransactionReplyRepository(ConnectionString, CurrentLanguage);
            var model = repo.GetReplyDetail(id);

            ViewBag.IsExternal = isExternal;
            ViewBag.ACMode = AppSettings.ACMode;
            ViewBag.AuthoritiesIdz = CurrentUser.UserAuthorities.Select(p => p.AuthorityCode).ToList();
            ViewBag.IsCeoAuthority = CurrentUser.UserAuthorities.Any(p => p.AuthorityKind == (int)Enums.AuthorityKinds.Ceo);
            ViewBag.IsAcAuthority = CurrentUser.UserAuthorities.Any(x => x.AuthorityKind == (int) Enums.AuthorityKinds.AcAuthority);

            #region Authorities

            var repoAuthority = new AuthorityRepository(ConnectionString, CurrentLanguage);
            ViewBag.Authorities = repoAuthority.GetAll();
            var isPendingOnOneAuthority = Convert.ToBoolean(CommonHelper.GetConfigParameter("ACPendingOnOneAuthority").ConfigValue);
            // With pending-on-one-authority on, only the repository's reply authorities are
            // offered. Otherwise every authority loaded above is offered.
            ViewBag.ReplyAuthorities = isPendingOnOneAuthority ? repo.GetReplyAuthorities(model.TransactionCode, model.AuthorityCode, true, true, CurrentUser.UserCode, CurrentUser.LocationCode) : ViewBag.Authorities;
            ViewBag.IsPendingOnOneAuthority = isPendingOnOneAuthority;
            #endregion

            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            var repoNotification = new NotificationRepository(ConnectionString, CurrentLanguage);
            // Opening this form marks read the reply's notification of any of these four types.
            int[] notificationTypes = { (int)EmailTemplateCodes.NewReply, (int)EmailTemplateCodes.ExportReply, (int)EmailTemplateCodes.IncomingReply, (int)EmailTemplateCodes.ReplyUpdate };
            var notificationCode = repoNotification.GetNotificationCodeByEntityCodeAndType(id, notificationTypes);
            repoNotification.MarkAsRead(notificationCode, CurrentUser.UserCode, clientDateTime);

            bool isTransactionHasSingleLocation = model.IsTransactionHasMultiLocation == false;
            // A transaction confined to one location can always be referred from here.
            if (isTransactionHasSingleLocation)
            {
                ViewBag.CanReferralFromAC = true;
            }
            else
            {
                var replyAuthLocation = repoAuthority.GetById(model.AuthorityCode).LocationCode;
                var exportAuthLocation = repoAuthority.GetById(model.ExportAuthorityCode).LocationCode;

                // With several locations, referral is allowed when both authorities share the
                // user's location, or when they differ and the user is at the main location.
                // Example: reply at 2, export at 2, user at 2 gives true. Reply at 2, export at 4,
                // user at a branch gives false.
                ViewBag.CanReferralFromAC = ((replyAuthLocation == exportAuthLocation && replyAuthLocation == CurrentUser.LocationCode) || replyAuthLocation != exportAuthLocation && CurrentUser.IsMainLocation);
            }

            if (model.TransactionTemplateCode == null)
            {
                var securityUserTemplateRepo = new SecurityUserTemplateRepository(ConnectionString, CurrentLanguage);
                // The user's default SendingReply template is used. templateCode must not be null
                // here.
                var templateCode = securityUserTemplateRepo.GetTransactionTemplateDefaultByType((int)EmailTemplate.SendingReply);
                model.TransactionTemplateCode = templateCode.TransactionTemplateCode;
            }

            return IsAjaxRequest() ? PartialView(model) : (ActionResult)View(model);
        }


        /// <summary>
        /// Handles an AC decision on a reply. Referral sends it on to the export authority, with
        /// delegation applied, and anything else returns it to the reply authority, such as
        /// WaitingRevision with a required comment. Inside a scope it writes the history, then runs
        /// the referral, authority, location and notification steps, each only after the previous
        /// one reports success. E-mails and the audit log follow after the scope.
        /// </summary>
        [HttpPost]
        public ActionResult ReferralReply(TransactionReplyModel model)
        {
            // Either the referral privilege or the comment-editing privilege is enough to proceed.
            if (!CheckAuthorization((int)AdminCommPrivileges.ReferralReply) && !CheckAuthorization((int)AdminCommPrivileges.EditReplyComment))
                return View(UnAuthorized);

            if (CurrentUser.UserAuthorities == null)
                return View("_ShowMessage", new WindowMessage { Message = global::Models.Base.Resources.ValidationMessageRes.MsgUserAuthorityUndefined });

            if (CurrentUser.ACAuthorityCode == 0 && AppSettings.ACMode == (int)ACMode.TorroRen)
                return View("_ShowMessage", new WindowMessage { Message = global::Models.Base.Resources.ValidationMessageRes.MsgACAuthorityUndefinedForLocation });

            if (!ModelState.IsValid)
                return Json(new { success = false, message = GetModelError() });

            // Sending a reply back for revision requires a comment, which becomes the history
            // comment the reply authority sees.
            if (model.ReplyStatusCode == (int)TransactionStatus.WaitingRevision && string.IsNullOrEmpty(model.Comment))
                return Json(new { success = false, message = global::Models.AdminComm.Resources.TransactionRes.CommentRequired });

            try
            {
                var success = false;
                var clientDateTime = GetClientDateTime(DateTime.UtcNow);

                if (model.ReplyStatusCode == (int)TransactionStatus.Referral)
                {
                    var authorityDelegationRepo = new AuthorityDelegationRepository(ConnectionString, CurrentLanguage);
                    // If the chosen export authority has delegated to another at this time, the
                    // delegate receives the referral in its place.
                    var delegatedAuthority = authorityDelegationRepo.GetDelegatedAuthority(model.ExportAuthorityCode, clientDateTime);
                    if (delegatedAuthority != null)
                    {
                        model.ExportAuthorityCode = delegatedAuthority.GetValueOrDefault();
                    }
                }

                EmailTemplateModel emailTemplate1 = null, emailTemplate2 = null, emailTemplate3 = null;

                var repo = new TransactionReplyRepository(ConnectionString, CurrentLanguage);
                var lastTransactionReplyCode = repo.GetLastTransactionReplyCode(model.TransactionCode);
                TransactionModel oldEntity = null;
                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntity = repo.GetTransactionForLog(model.TransactionCode);
                }

                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    // The history is released by the user's AC authority. It is exported to the
                    // export authority on Referral, and otherwise back to the reply's own
                    // authority.
                    var replyHistory = new TransactionHistoryModel
                    {
                        TransactionCode = model.TransactionCode,
                        TransactionStatusCode = model.ReplyStatusCode,
                        ChangedBy = CurrentUser.UserCode,
                        ChangeDate = clientDateTime,
                        ChangeDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime, 0),
                        Comment = model.Comment,
                        AuthorityReleaseCode = CurrentUser.ACAuthorityCode,
                        AuthorityExportCode = (model.ReplyStatusCode == (int)TransactionStatus.Referral ? model.ExportAuthorityCode : model.AuthorityCode)
                    };

                    model.TransactionReplyHistories.Add(replyHistory);

                    repo.ReferralReply(model);

                    // Each step runs only if the previous one reported success through
                    // OperationResult. A failure leaves success false and the scope rolls back.
                    if (repo.OperationResult > 0)
                    {
                        repo.AddTransactionAuthority(model.TransactionCode, model.ExportAuthorityCode, model.ReplyStatusCode);
                    }

                    if (repo.OperationResult > 0)
                    {
                        repo.AddTransactionLocation(model.TransactionCode, model.ExportAuthorityCode, model.ReplyStatusCode);
                    }

                    if (repo.OperationResult > 0)
                    {
                        var repoNotification = new NotificationRepository(ConnectionString, CurrentLanguage);
                        // The previous reply's notifications are closed once the referral is
                        // stored.
                        if (lastTransactionReplyCode > 0)
                        {
                            repoNotification.UpdateNotificationActionTaken(lastTransactionReplyCode, CurrentUser.UserAuthorityCode);
                        }

                        // A referral needs two templates, ExportReply for the reply authority and
                        // IncomingReply for the receiving authority. A return needs only
                        // RequestAcReplyUpdate. The unused templates stay null.
                        if (model.ReplyStatusCode == (int)TransactionStatus.Referral)
                        {
                            emailTemplate1 = GetEmailTemplate(model.TransactionReplyCode.GetValueOrDefault(), model.ReplyStatusCode, EmailTemplateCodes.ExportReply);
                            emailTemplate2 = GetEmailTemplate(model.TransactionReplyCode.GetValueOrDefault(), model.ReplyStatusCode, EmailTemplateCodes.IncomingReply);
                        }
                        else
                        {
                            emailTemplate3 = GetEmailTemplate(model.TransactionReplyCode.GetValueOrDefault(), model.ReplyStatusCode, EmailTemplateCodes.RequestAcReplyUpdate);
                        }

                        // success comes only from storing the in-app notifications, so a failed
                        // notification insert undoes the referral too.
                        success = SendNotificationToUsers(clientDateTime, model, emailTemplate1, emailTemplate2, emailTemplate3);
                    }

                    if (success)
                        scope.Complete();
                }


                var message = success ? global::Models.AdminComm.Resources.TransactionReplyRes.MsgReplyReferralSuccess : global::Models.AdminComm.Resources.TransactionReplyRes.MsgReplyReferralFailed;

                var sentEmailNotification = false;
                if (success)
                {
                    // E-mails follow the same split as the notifications, and set
                    // sentEmailNotification for the client.
                    SendEmailToUsers(model, emailTemplate1, emailTemplate2, emailTemplate3, out sentEmailNotification);
                }

                if (success && AppSettings.AuditingDataEnabled)
                {
                    LogDataSave(model.TransactionCode, oldEntity, model.ReplyStatusCode);
                }

                AdminCommHub.GetActiveInOutTransactions(true);

                return Json(new { success, message, status = model.ReplyStatusCode, sentEmailNotification });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Database, "Referral Reply Error");
            }

            return Json(new { success = false, message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Builds and stores the in-app notifications for a referral decision. A referral creates
        /// one ExportReply notice for the reply authority's users and one IncomingReply notice for
        /// the export authority's users. Other statuses create one RequestAcReplyUpdate notice for
        /// the reply authority's users. The templates must match this split, and the list is stored
        /// with a single AddRange.
        /// </summary>
        private bool SendNotificationToUsers(DateTime clientDateTime, TransactionReplyModel model, EmailTemplateModel emailTemplate1, EmailTemplateModel emailTemplate2, EmailTemplateModel emailTemplate3)
        {
            var notificationLst = new List<NotificationModel>();


            if (model.ReplyStatusCode == (int)TransactionStatus.Referral)
            {
                var authLst1 = new List<int> { model.AuthorityCode };
                var notifiedUsers1 = GetNotifiedUsers(authLst1);
                if (notifiedUsers1 != null)
                {
                    var notification1 = new NotificationModel
                    {
                        NotificationTypeCode = (int)EmailTemplateCodes.ExportReply,
                        EntityCode = model.TransactionReplyCode.GetValueOrDefault(),
                        Subject = emailTemplate1.Subject,
                        Body = emailTemplate1.Body,
                        CreatedBy = CurrentUser.UserCode,
                        CreationDate = clientDateTime,
                        NotificationUrl = Url.Action("Index", "TransactionFlow", new { area = "AdminComm" }) + "?SrchTransactionCode=" + BLL.Base.EncryptionManager.EncryptUrl(model.TransactionCode.ToString())
                    };
                    // One unread NotificationUserModel row is added per user of the authority.
                    foreach (var user in notifiedUsers1)
                    {
                        notification1.NotificationUsers.Add(new NotificationUserModel
                        {
                            UserCode = user,
                            IsReaded = false
                        });
                    }

                    notificationLst.Add(notification1);
                }


                var authLst2 = new List<int> { model.ExportAuthorityCode };
                var notifiedUsers2 = GetNotifiedUsers(authLst2);
                if (notifiedUsers2 != null)
                {
                    var notification2 = new NotificationModel
                    {
                        NotificationTypeCode = (int)EmailTemplateCodes.IncomingReply,
                        EntityCode = model.TransactionReplyCode.GetValueOrDefault(),
                        Subject = emailTemplate2.Subject,
                        Body = emailTemplate2.Body,
                        CreatedBy = CurrentUser.UserCode,
                        CreationDate = clientDateTime,
                        NotificationUrl = Url.Action("Index", "TransactionFlow", new { area = "AdminComm" }) + "?SrchTransactionCode=" + BLL.Base.EncryptionManager.EncryptUrl(model.TransactionCode.ToString())
                    };
                    foreach (var user in notifiedUsers2)
                    {
                        notification2.NotificationUsers.Add(new NotificationUserModel
                        {
                            UserCode = user,
                            IsReaded = false
                        });
                    }

                    notificationLst.Add(notification2);
                }
            }
            else
            {
                var authLst1 = new List<int> { model.AuthorityCode };
                var notifiedUsers1 = GetNotifiedUsers(authLst1);
                if (notifiedUsers1 != null)
                {
                    var notification1 = new NotificationModel
                    {
                        NotificationTypeCode = (int)EmailTemplateCodes.RequestAcReplyUpdate,
                        EntityCode = model.TransactionReplyCode.GetValueOrDefault(),
                        Subject = emailTemplate3.Subject,
                        Body = emailTemplate3.Body,
                        CreatedBy = CurrentUser.UserCode,
                        CreationDate = clientDateTime,
                        NotificationUrl = Url.Action("Index", "TransactionFlow", new { area = "AdminComm" }) + "?SrchTransactionCode=" + BLL.Base.EncryptionManager.EncryptUrl(model.TransactionCode.ToString())
                    };
                    foreach (var user in notifiedUsers1)
                    {
                        notification1.NotificationUsers.Add(new NotificationUserModel
                        {
                            UserCode = user,
                            IsReaded = false
                        });
                    }

                    notificationLst.Add(notification1);
                }
            }

            var repo = new NotificationRepository(ConnectionString, CurrentLanguage);
            repo.AddRange(notificationLst);

            // Success is judged only by the AddRange result.
            return repo.OperationResult > 0;
        }

        /// <summary>
        /// Sends the e-mails that match SendNotificationToUsers. On referral it mails the reply
        /// authority's users with template 1 and the export authority's users with template 2.
        /// Otherwise it mails the reply authority's users with template 3. The out flag is true
        /// when at least one mailing list was non-empty.
        /// </summary>
        private void SendEmailToUsers(TransactionReplyModel model, EmailTemplateModel emailTemplate1, EmailTemplateModel emailTemplate2, EmailTemplateModel emailTemplate3, out bool sentEmailNotification)
        {
            sentEmailNotification = false;

            var securityUserAuthRepo = new SecurityUserAuthorityRepository(ConnectionString, CurrentLanguage);
            if (model.ReplyStatusCode == (int)TransactionStatus.Referral)
            {
                var receivedUsers = securityUserAuthRepo.GetAuthoritiesUsers(new List<int> { model.AuthorityCode });
                var toMailingList1 = GetToMailingList(receivedUsers, emailTemplate1.EmailTemplateTypeCode);
                if (toMailingList1 != null && toMailingList1.Any())
                {
                    SendMailWithEmbeddedImagesAsync(ConnectionString, toMailingList1, null, null, emailTemplate1.Subject, emailTemplate1.Body, Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""), "ReplyExport", model.TransactionCode, (int)SendFormat.SystemMail);
                    sentEmailNotification = true;
                }


                var authIdz = new List<int> { model.ExportAuthorityCode };
                var receivedUsers2 = securityUserAuthRepo.GetAuthoritiesUsers(authIdz);
                var toMailingList2 = GetToMailingList(receivedUsers2, emailTemplate2.EmailTemplateTypeCode);
                if (toMailingList2 != null && toMailingList2.Any())
                {
                    SendMailWithEmbeddedImagesAsync(ConnectionString, toMailingList2, null, null, emailTemplate2.Subject, emailTemplate2.Body, Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""), "IncomingReply", model.TransactionCode, (int)SendFormat.SystemMail);
                    sentEmailNotification = true;
                }

                // The referral branch ends here, so template 3 is touched only for non-referral
                // statuses.
                return;
            }


            var receivedUsers3 = securityUserAuthRepo.GetAuthoritiesUsers(new List<int> { model.AuthorityCode });
            var toMailingList = GetToMailingList(receivedUsers3, emailTemplate3.EmailTemplateTypeCode);
            if (toMailingList != null && toMailingList.Any())
            {
                SendMailWithEmbeddedImagesAsync(ConnectionString, toMailingList, null, null, emailTemplate3.Subject, emailTemplate3.Body, Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""), "RequestReplyUpdate", model.TransactionCode, (int)SendFormat.SystemMail);
                sentEmailNotification = true;
            }
        }

        /// <summary>
        /// Maps the users of the given authorities to their user codes. A null SecurityUserCode
        /// becomes 0, and the sequence is evaluated lazily when the caller iterates it.
        /// </summary>
        private IEnumerable<int> GetNotifiedUsers(List<int> authoritiesIds)
        {
            var usersIdz = new SecurityUserAuthorityRepository(ConnectionString, CurrentLanguage).GetAuthoritiesUsers(authoritiesIds);

            return usersIdz.Select(p => p.SecurityUserCode.GetValueOrDefault());
        }


        /// <summary>
        /// Streams one reply attachment inline. The path is built from the reply's padded folder
        /// name, and names resolving outside that folder are refused. Any error is logged, and
        /// every failure returns empty content.
        /// </summary>
        public ActionResult ShowReplyFile(int code, string filePath)
        {
            try
            {
                var cPath = Server.MapPath(CommonHelper.SelectedBranch.AdminCommTransactionReplyFolder ?? "");

                var replyFolder = Path.Combine(cPath, code.ToString("0000000"));
                var path = Path.Combine(replyFolder, filePath);
                if (!IsPathInsideFolder(path, replyFolder))
                    return Content(string.Empty);
          

              // The filename is placed in content-disposition for inline display. The MIME type is
              // looked up from the file's extension.
              Response.AppendHeader("content-disposition", "inline; filename=" + filePath);
                return new FileContentResult(System.IO.File.ReadAllBytes(path), MimeMapping.GetMimeMapping(filePath));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Database, "Show Reply File Error");
            }

            return Content(string.Empty);
        }

        /// <summary>
        /// Tells whether a path resolves inside a folder. Both are normalized with GetFullPath, and
        /// the folder gets exactly one trailing separator before a case-insensitive prefix test.
        /// Example: folder C:\r\0000042 matches C:\r\0000042\a.pdf but not C:\r\00000421\a.pdf or
        /// C:\r\0000042\..\x.pdf.
        /// </summary>
        private static bool IsPathInsideFolder(string path, string folder)
        {
            var fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }


        /// <summary>
        /// Opens the reply form in its AC variant. The checks match the Save form, but the reply
        /// authority is chosen from the user's own authorities among the pending ones. On edit, the
        /// reply's history is loaded and only the update-request notification is marked read.
        /// </summary>
        public ActionResult SaveAC(int transactionCode, bool isExternal, int? id)
        {
            var privilege = id != null ? AdminCommPrivileges.EditReply : AdminCommPrivileges.AddReply;
            if (!CheckAuthorization((int)privilege))
                return View(UnAuthorized);

            if (CurrentUser.UserAuthorities == null)
                return View("_ShowMessage", new WindowMessage { Message = global::Models.Base.Resources.ValidationMessageRes.MsgUserAuthorityUndefined });

            var canAddReply = true;
            var isPendingOnOneAuthority = Convert.ToBoolean(CommonHelper.GetConfigParameter("ACPendingOnOneAuthority").ConfigValue);

            var authoritiesIdz = CurrentUser.UserAuthorities.Select(p => (int?)p.AuthorityCode).ToList();

            var replyRepo = new TransactionReplyRepository(ConnectionString, CurrentLanguage);
            var transRepo = new TransactionRepository(ConnectionString, CurrentLanguage);

            canAddReply = replyRepo.CanAddReply(transactionCode, authoritiesIdz, id != null, isPendingOnOneAuthority);

            if (!canAddReply)
                return PartialView("_ShowMessage", new WindowMessage { Message = global::Models.AdminComm.Resources.TransactionReplyRes.MsgCannotAddReply, WindowName = "SaveTransactionReplyWindow", IsPopup = true });


            var pendingAuthorities = transRepo.GetPendingAuthorities(transactionCode, isPendingOnOneAuthority);
            ViewBag.PendingAuthorities = pendingAuthorities;

            // The user's primary authority is preferred if pending, then any pending authority the
            // user holds, else 0. Example: pending 5 and 8 with primary 8 gives 8. Primary 3 and
            // authorities 3 and 5 gives 5. None gives 0.
            var authorityCode = ((pendingAuthorities.FirstOrDefault(x => x.AuthorityCode == CurrentUser.UserAuthorityCode)
                ?? pendingAuthorities.FirstOrDefault(x => authoritiesIdz.Contains(x.AuthorityCode)))?.AuthorityCode).GetValueOrDefault();


            TransactionReplyModel model;
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);

            var replyAuthorities = replyRepo.GetReplyAuthorities(transactionCode, authorityCode, id != null, isPendingOnOneAuthority, CurrentUser.UserCode, CurrentUser.LocationCode);

            if (id != null)
            {
                model = replyRepo.GetById(id.GetValueOrDefault());
                model.ModifiedBy = CurrentUser.UserCode;
                model.ModificationDate = clientDateTime;
                model.ModificationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime, 0);
                // The histories are loaded so the edit form can show the earlier decisions on this
                // reply.
                model.TransactionReplyHistories = replyRepo.GetTransReplayHistory(id.GetValueOrDefault());

                var repoNotification = new NotificationRepository(ConnectionString, CurrentLanguage);
                int[] notificationTypes = { (int)EmailTemplateCodes.RequestAcReplyUpdate };
                var notificationCode = repoNotification.GetNotificationCodeByEntityCodeAndType(id.GetValueOrDefault(), notificationTypes);
                repoNotification.MarkAsRead(notificationCode, CurrentUser.UserCode, clientDateTime);
            }
            else
            {
                model = new TransactionReplyModel
                {
                    TransactionCode = transactionCode,
                    AuthorityCode = authorityCode,
                    CreatedBy = CurrentUser.UserCode,
                    CreationDate = clientDateTime,
                    CreationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime, 0)
                };
                if (replyAuthorities.Count == 1)
                {
                    model.ExportAuthorityCode = replyAuthorities.First().AuthorityCode.GetValueOrDefault();
                }
            }

            ViewBag.IsExternal = isExternal;
            ViewBag.ACMode = AppSettings.ACMode;
            ViewBag.ReplyAuthorities = replyAuthorities;


            return IsAjaxRequest() ? PartialView(model) : (ActionResult)View(model);
        }


        /// <summary>
        /// Saves a reply in AC mode. A referral to a CEO authority may turn into a sent reply, and
        /// delegation applies. Every non-draft status gets a history, the export authority and
        /// location are attached on send or referral, and the files are saved. IncomingReply
        /// notifications and e-mails go to the computed export authority.
        /// </summary>
        [HttpPost]
        public ActionResult SaveAC(TransactionReplyModel model)
        {
            if (!CheckAuthorization(2031))
                return View(UnAuthorized);

            if (CurrentUser.UserAuthorities == null)
                return View("_ShowMessage", new WindowMessage { Message = global::Models.Base.Resources.ValidationMessageRes.MsgUserAuthorityUndefined });

            if (!ModelState.IsValid)
                return Json(new { success = false, message = GetModelError() });

            #region Check File Name
            foreach (var item in model.TransactionReplyFiles)
            {
                char[] charsArray = new[] { ',', '+', '@', '?' };
                for (int i = 0; i < charsArray.Length; i++)
                {
                    if (item.FilePath.Contains(charsArray[i]))
                    {
                        return Json(new { success = false, message = global::Models.Base.Resources.ValidationMessageRes.FileContainSymboleNotValid });
                    }
                }
            }
            #endregion
            try
            {
                var result = false;
                var clientDateTime = GetClientDateTime(DateTime.UtcNow);

                // exportAuthorityCode is fixed from the posted value here, and only the CEO case
                // below replaces it. A later delegation changes only model.ExportAuthorityCode,
                // not this variable.
                var exportAuthorityCode = model.ExportAuthorityCode;

                var authRepo = new AuthorityRepository(ConnectionString, CurrentLanguage);
                var exportAuthority = authRepo.GetById(model.ExportAuthorityCode);
                var replyAuthority = authRepo.GetById(model.AuthorityCode);

                var isExportCeoAuth = exportAuthority.AuthorityKind == (int)Enums.AuthorityKinds.Ceo;
                var isReplyAcAuth = replyAuthority.AuthorityKind == (int)Enums.AuthorityKinds.AcAuthority;

                var canExportTransaction = Convert.ToBoolean(CommonHelper.GetConfigParameter("AcCanExportTransaction").ConfigValue);

                // When a non-AC reply authority refers to a CEO and the AC-export flag is on, the
                // reply becomes a SentReply routed to AC. Example: Referral to a CEO from a
                // department authority with the flag true becomes SentReply, with the user's AC
                // code or the main location's AC code as export authority.
                if (model.ReplyStatusCode == (int)TransactionStatus.Referral && isExportCeoAuth && !isReplyAcAuth && canExportTransaction)
                {
                    model.ReplyStatusCode = (int)TransactionStatus.SentReply;
                    exportAuthorityCode = CurrentUser.ACAuthorityCode;

                    if (!CurrentUser.IsMainLocation)
                    {
                        var exportAuthLocation = authRepo.GetById(model.ExportAuthorityCode).LocationCode;
                        if (CurrentUser.LocationCode != exportAuthLocation)
                            exportAuthorityCode = authRepo.GetAuthorityByLocationAndKind(AppSettings.MainLocationCode, (int)Enums.AuthorityKinds.AcAuthority);
                    }
                }

                // Delegation is applied only when the export authority is not already part of the
                // transaction.
                if (model.ReplyStatusCode == (int)TransactionStatus.Referral)
                {
                    if (!new TransactionAuthorityRepository(ConnectionString, CurrentLanguage).IsAuthorityExistInTransaction(model.TransactionCode, model.ExportAuthorityCode))
                    {
                        var authorityDelegationRepo = new AuthorityDelegationRepository(ConnectionString, CurrentLanguage);
                        var delegatedAuthority = authorityDelegationRepo.GetDelegatedAuthority(model.ExportAuthorityCode, clientDateTime);
                        if (delegatedAuthority != null)
                        {
                            model.ExportAuthorityCode = delegatedAuthority.GetValueOrDefault();
                        }
                    }
                }

                var emailTemplate = new EmailTemplateModel();

                var repo = new TransactionReplyRepository(ConnectionString, CurrentLanguage);
                var lastTransactionReplyCode = repo.GetLastTransactionReplyCode(model.TransactionCode);
                TransactionModel oldEntity = null;
                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntity = repo.GetTransactionForLog(model.TransactionCode);
                }


                var transactionTemplateRepo = new TransactionTemplateRepository(ConnectionString, CurrentLanguage);
                var exportAuth = authRepo.GetById(model.ExportAuthorityCode);

                var transactionTemplate = model.TransactionTemplateCode == null ? transactionTemplateRepo.GetDefaultByEmailTemplateTypeCode((int)EmailTemplate.SendingReply) : transactionTemplateRepo.GetById(model.TransactionTemplateCode.GetValueOrDefault());
                if (transactionTemplate != null)
                {
                    model.ReplyBody = transactionTemplate.Body.RazorParse(new TransactionContentFields
                    {
                        Authority = CommonHelper.IsRtl ? exportAuth.Arabic_Name : exportAuth.Name,
                        AuthorityContent = model.AuthorityContent
                    });
                }

                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    #region Save ReplyHistory

                    // Unlike Save, every non-draft status records a history row here, including
                    // Referral.
                    if (model.ReplyStatusCode != (int)TransactionStatus.Draft)
                    {
                        var replyHistory = new TransactionHistoryModel
                        {
                            TransactionCode = model.TransactionCode,
                            TransactionStatusCode = model.ReplyStatusCode,
                            ChangedBy = CurrentUser.UserCode,
                            ChangeDate = clientDateTime,
                            ChangeDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime, 0),
                            Comment = model.Comment,
                            AuthorityReleaseCode = model.AuthorityCode,
                            AuthorityExportCode = exportAuthorityCode
                        };

                        model.TransactionReplyHistories.Add(replyHistory);
                    }

                    if (model.TransactionReplyCode == null)
                    {
                        model.TransactionReplyCode = repo.Add(model);
                    }
                    else
                    {
                        repo.Edit(model);
                    }
                    #endregion

                    // The export authority and its location are attached for SentReply only when
                    // AC export is enabled, and for Referral always.
                    if (repo.OperationResult > 0 && canExportTransaction && model.ReplyStatusCode == (int)TransactionStatus.SentReply)
                    {
                        repo.AddExportAuthorityToTrans(model.TransactionCode, model.ExportAuthorityCode);
                        repo.AddExportAuthLocationToTrans(model.TransactionCode, model.ExportAuthorityCode);
                    }
                    else if (repo.OperationResult > 0 && model.ReplyStatusCode == (int)TransactionStatus.Referral)
                    {
                        repo.AddExportAuthorityToTrans(model.TransactionCode, model.ExportAuthorityCode);
                        repo.AddExportAuthLocationToTrans(model.TransactionCode, model.ExportAuthorityCode);
                    }

                    // Files are saved when the repository reports success, for drafts as well.
                    if (repo.OperationResult > 0)
                    {
                        result = SaveTransactionReplyFiles(model);
                    }

                    // Notifications are closed for drafts too, unlike Save.
                    if (result)
                    {
                        var repoNotification = new NotificationRepository(ConnectionString, CurrentLanguage);
                        repoNotification.UpdateNotificationActionTaken(model.TransactionCode, CurrentUser.UserAuthorityCode, (int)NtfnActionTaken.Done);

                        if (lastTransactionReplyCode > 0)
                        {
                            repoNotification.UpdateNotificationActionTaken(lastTransactionReplyCode, CurrentUser.UserAuthorityCode);
                        }
                    }

                    if (result && model.ReplyStatusCode != (int)TransactionStatus.Draft)
                    {
                        // Every non-draft AC save uses the IncomingReply template, addressed to
                        // exportAuthorityCode.
                        var notificationType = EmailTemplateCodes.IncomingReply;
                        emailTemplate = GetEmailTemplate(model.TransactionReplyCode.GetValueOrDefault(), model.ReplyStatusCode, notificationType);

                        result = SendNotificationsToAuthorities(model, notificationType, emailTemplate, clientDateTime, exportAuthorityCode);
                    }

                    if (result)
                        scope.Complete();
                }


                var message = result ? global::Models.Base.Resources.ValidationMessageRes.SaveSuccess : global::Models.Base.Resources.ValidationMessageRes.SaveFailed;

                var sentEmailNotification = false;
                if (result && model.ReplyStatusCode != (int)TransactionStatus.Draft)
                {
                    // Mail goes to the users of exportAuthorityCode, the same authority the in-app
                    // notification targeted.
                    var authIdz = new List<int> { exportAuthorityCode };
                    var receivedUsers = new SecurityUserAuthorityRepository(ConnectionString, CurrentLanguage).GetAuthoritiesUsers(authIdz);
                    var toMailingList = GetToMailingList(receivedUsers, emailTemplate.EmailTemplateTypeCode);
                    if (toMailingList != null && toMailingList.Any())
                    {
                        var type = "IncomingReply";
                        SendMailWithEmbeddedImagesAsync(ConnectionString, toMailingList, null, null, emailTemplate.Subject, emailTemplate.Body, Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""), type, model.TransactionCode, (int)SendFormat.SystemMail);
                        sentEmailNotification = true;
                    }
                }



                if (result && AppSettings.AuditingDataEnabled)
                {
                    // The audit remarks follow the status stored after any CEO conversion above.
                    LogDataSave(model.TransactionCode, oldEntity, model.ReplyStatusCode);
                }

                AdminCommHub.GetActiveInOutTransactions(true);

                return Json(new { success = result, message, status = model.ReplyStatusCode, sentEmailNotification });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Database, "Save Reply Error");
            }

            return Json(new { success = false, message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Stores one in-app notification of the given type for all users of one authority, linking
        /// to Index with the encrypted transaction code. It returns the repository's success. A
        /// null user sequence skips storing and returns true.
        /// </summary>
        private bool SendNotificationsToAuthorities(TransactionReplyModel model, EmailTemplateCodes notificationType,
            EmailTemplateModel emailTemplate, DateTime clientDateTime, int authorityExportCode)
        {

            var authIdz = new List<int> { authorityExportCode };
            var notifiedUsers = GetNotifiedUsers(authIdz);
            if (notifiedUsers != null)
            {
                var notification = new NotificationModel
                {
                    NotificationTypeCode = (int)notificationType,
                    EntityCode = model.TransactionReplyCode.GetValueOrDefault(),
                    Subject = emailTemplate.Subject,
                    Body = emailTemplate.Body,
                    CreatedBy = CurrentUser.UserCode,
                    CreationDate = clientDateTime,
                    NotificationUrl = Url.Action("Index", "TransactionFlow", new { area = "AdminComm" }) + "?SrchTransactionCode=" + BLL.Base.EncryptionManager.EncryptUrl(model.TransactionCode.ToString())
                };
                foreach (var user in notifiedUsers)
                {
                    notification.NotificationUsers.Add(new NotificationUserModel
                    {
                        UserCode = user,
                        IsReaded = false
                    });
                }


                var repo = new NotificationRepository(ConnectionString, CurrentLanguage);
                repo.Add(notification);
                return repo.OperationResult > 0;
            }

            return true;
        }


        /// <summary>
        /// Marks read the user's notification of a new, referred, outgoing-referral or
        /// invoice-request transaction. It returns as JSON the Index URL with the search as query
        /// string, for the client to navigate to. The code here travels unencrypted in
        /// TransactionCode.
        /// </summary>
        public ActionResult GoToIndex(TransactionSearch search)
        {
            if (!CheckAuthorization(2027))
                return View(UnAuthorized);

            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            #region Notification

            var repoNotification = new NotificationRepository(ConnectionString, CurrentLanguage);
            int[] notificationTypes = { (int)Ntfn.NewTransaction, (int)Ntfn.Referral, (int)Ntfn.OutGoingReferral, (int)Ntfn.RequestInvoice };
            var notificationCode = repoNotification.GetNotificationCodeByEntityCodeAndType(search.TransactionCode.GetValueOrDefault(), notificationTypes);
            repoNotification.MarkAsRead(notificationCode, CurrentUser.UserCode, clientDateTime);
            #endregion

            var url = Url.Action("Index", "TransactionFlow", new { area = "AdminComm" }) + search.ToQueryString();

            return Json(new { url }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the body of an e-mail template by its id as JSON for client-side filling.
        /// </summary>
        public ActionResult GetTemplate(int emailtemplateTypeCode)
        {
            var emailRepo = new EmailTemplateRepository(ConnectionString, CurrentLanguage);

            var bodyTemplate= emailRepo.GetEmailTemplateBodyById(emailtemplateTypeCode);
            return Json(bodyTemplate, JsonRequestBehavior.AllowGet);
        }

        #endregion

    }
}
