/*
 * Runs three scheduled jobs over the approval workflow's pending signatures: first-level reminders
 * to the approver, up-level escalations to the approver's manager, and automatic approval of
 * signatures that have waited too long. Each reminder job works per request type in two phases. It
 * first writes notification rows through EmailNotificationRepository, built from the pending
 * approver ids, their pending signatures and each signature's wait date. It then reads the pending
 * rows back, renders a Razor template and sends them by SMTP, marking rows sent only when the send
 * succeeds. Auto approval reuses the same pending-signature and wait-date lookups and passes the
 * overdue signature ids to the signature repository for most types. Each per-type lookup switches
 * on the request type id, and any id not named in a case goes to the shared master tables as a
 * variable request.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Mail;
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using DAL.WorkFlow;
using Models.Base;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using RazorEngine;

namespace BLL.WorkFlow
{
    /// <summary>
    /// Runs the scheduled approval workflow jobs. It queues and sends first-level reminders to
    /// approvers, queues and sends up-level escalations to their managers, and auto-approves
    /// signatures that have waited past the configured number of days. It owns its own
    /// WorkFlowEntities context, so it must be disposed after use.
    /// </summary>
    public class WorkFlowNotificationRepository : BaseRepository
    {
        #region Private Member

        /// <summary>
        /// Set to true after the first Dispose(bool) call, whatever argument that call got. A later
        /// call with disposing true therefore no longer reaches the context.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Every lookup in this class reads through this one context, including the queries made
        /// inside the loops over approvers and signatures. This class never writes through it: new
        /// and updated notification rows and auto-approved signatures all go through the other
        /// repositories.
        /// </summary>
        private readonly WorkFlowEntities _dbContext;
        /// <summary>
        /// Must be set before AutoApprovalRequest runs, because TimeZoneInfo.ConvertTime throws
        /// ArgumentNullException for a null destination zone.
        /// </summary>
        private readonly TimeZoneInfo _timeZoneInfo;

        #endregion

        #region Constructor

        /// <summary>
        /// The time zone is used only to stamp auto-approved signatures. The reminder and
        /// auto-approval checks use the server clock.
        /// </summary>
        public WorkFlowNotificationRepository(string connectionString, Languages language, TimeZoneInfo timeZoneInfo) :
            base(connectionString, language)
        {
            // Built from the same connection string that the base receives and that is later
            // handed to every helper repository, so the reads here and the writes made through
            // those repositories target one database.
            _dbContext = new WorkFlowEntities(connectionString);
            _timeZoneInfo = timeZoneInfo;
        }

        #endregion

        #region Public Member

        /// <summary>
        /// Disposes the context only once and only when called from Dispose. When called from a
        /// finalizer, only the flag is set.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _dbContext.Dispose();
                }
            }
            _disposed = true;
        }

        /// <summary>
        /// First Level Reminder
        /// </summary>
        public void SendReminderFirstLevel()
        {
            //List
            var requestTypeIdz = _dbContext.WF_RequestType.Select(p => p.RequestTypeId).ToList();
            // Each type is handled completely, queueing first and sending second, before the next
            // type starts. Types without a matching setup row are skipped entirely.
            foreach (var requestTypeId in requestTypeIdz)
            {
                // Only setups without auto approval drive first-level reminders. A type that
                // auto-approves gets no first-level emails.
                var correspondingSendEmailSetupExists = _dbContext.WF_SendEmailSetup.Any(p => p.RequestTypeId == requestTypeId && !p.AutoApprovalRequest); //Request Type has no auto approval
                if (correspondingSendEmailSetupExists) //Has Send Email Setup
                {
                    // With several matching setups, FirstOrDefault has no ordering, so which setup
                    // is used is not fixed.
                    var sendEmailSetup = _dbContext.WF_SendEmailSetup.FirstOrDefault(p => p.RequestTypeId == requestTypeId && !p.AutoApprovalRequest);
                    // A comma-separated list of hours on the 24-hour server clock. Example: "9,22"
                    // queues during 09:00–09:59 and 22:00–22:59. int.Parse accepts spaces around
                    // each number. An empty entry such as "9,,22" throws FormatException, and a
                    // null value throws on Split, either of which ends the whole run.
                    var firstLevelHoursRepeatReminder = sendEmailSetup.FLevelHoursRepeatReminder.Split(',').Select(int.Parse).ToList(); //Eg. 9am,10pm //24 hrs format
                    // Stays false unless the current server hour equals one of the listed hours. A
                    // listed value outside 0–23 can never match and has no effect.
                    bool allowSendMailNow = false;
                    // The loop does not stop at the first match, and a duplicated hour only sets
                    // the flag again.
                    foreach (var hour in firstLevelHoursRepeatReminder)
                    {
                        // DateTime.Now is read anew on each pass, so a run that crosses the top of
                        // an hour compares some entries against the old hour and some against the
                        // new one.
                        if (DateTime.Now.Hour == hour)
                        {
                            allowSendMailNow = true;
                        }
                    }

                    // Every run inside a matching hour queues another batch of rows. How often the
                    // scheduler fires within that hour therefore sets how many rows are queued per
                    // approver.
                    if (allowSendMailNow)
                    {
                        // Queues rows from this same setup, so its hour window and its two code
                        // lists decide who gets a row and who is copied on it.
                        SendPendingRequestFirstLevel(sendEmailSetup, requestTypeId);
                    }

                    //Pending emails
                    var emailNotificationRepository = new EmailNotificationRepository(ConnectionString, LanguageId);
                    // Sending is not bound to the hour gate. Rows still pending are retried on
                    // every run until a send succeeds.
                    var pendingNotifications = emailNotificationRepository.GetFirstLevelPendingList();
                    // Loaded once per request type. Its Subject is used unchanged for every email
                    // in this pass, and its Body is rendered again for each row.
                    var templateModel = new EmailTemplateRepository(ConnectionString, LanguageId).GetEmailTemplate((int)CommonEnum.EmailTemplate.PendingRequestFirstLevelReminder, null, null);
                    // The list call takes no request type. Whatever rows it returns are sent
                    // during this type's iteration with this type's hour values in the text. Rows
                    // still pending are read again in each later type's iteration.
                    foreach (var emailNotification in pendingNotifications)
                    {
                        // These setup values only fill the hour range shown in the email text.
                        // Whether a row was queued was decided when it was created.
                        var pendingFromHourCount = sendEmailSetup.FLevelFromHourCount;
                        var pendingToHourCount = sendEmailSetup.FLevelToHourCount;
                        // RequestTypeNameEn fills the English field of the template and
                        // RequestTypeName fills the Arabic one.
                        var requestType = DAL.Base45.DapperDataLayer.Query<RequestTypeModel>(ConnectionString, $"select * from WF_RequestType where RequestTypeId ={emailNotification.RequestTypeCode}", null).FirstOrDefault();

                        // All fields are passed as strings. PendingCount is the count stored when
                        // the row was queued, not a fresh count of signatures still waiting.
                        var notificationFirstLevelFields = new NotificationFirstLevelFields()
                        {
                            PendingCount = emailNotification.PendingCount.ToString(),
                            RequestName = requestType.RequestTypeNameEn,
                            RequestNameAr = requestType.RequestTypeName,
                            PendingFromHourCount = pendingFromHourCount.ToString(),
                            PendingToHourCount = pendingToHourCount.ToString(),
                        };

                        // Rendering happens before the recipient check, so a row that cannot be
                        // sent is still rendered on every run.
                        var emailBody = RazorParse(templateModel.Body, notificationFirstLevelFields);
                        // A first-level row has exactly one direct recipient, the approver it was
                        // queued for.
                        var toUserIdz = new List<int> { emailNotification.SendToUserCode };
                        // Returns an empty list, never null, when the approver has no usable
                        // address. The To check below then leaves the row pending.
                        var to = GetToMailingList(toUserIdz);

                        // Both lists start empty, so a row without stored Cc or Bcc ids passes
                        // empty lists to GetToMailingList and gets no extra recipients.
                        var ccUserIdz = new List<int>();
                        var bccUserIdz = new List<int>();
                        // Cc and Bcc user ids are stored as comma-joined integers, for example
                        // "14,27". An empty string means none. A non-numeric entry throws
                        // FormatException.
                        if (!string.IsNullOrEmpty(emailNotification.BccUsers))
                        {
                            // The names cross when rows are queued: ids resolved from FLevelCC are
                            // stored in BccUsers and ids resolved from FLevelBcc are stored in
                            // CcUsers. The managers found through the setup's CC codes therefore
                            // receive this mail as Bcc.
                            bccUserIdz = emailNotification.BccUsers.Split(',').Select(int.Parse).ToList();
                        }

                        if (!string.IsNullOrEmpty(emailNotification.CcUsers))
                        {
                            ccUserIdz = emailNotification.CcUsers.Split(',').Select(int.Parse).ToList();
                        }

                        // An id with no matching user, or with no address on the user or the
                        // linked employee, drops out here. The Cc and Bcc address lists can
                        // therefore be shorter than the stored id lists.
                        var cc = GetToMailingList(ccUserIdz);
                        var bcc = GetToMailingList(bccUserIdz);

                        // Cc and Bcc recipients alone do not trigger a send. Without at least one
                        // To address the row stays pending.
                        if (to != null && to.Any())
                        {
                            //Recievers exists
                            var isSuccess = SendMailWithEmbeddedImages(to, cc, bcc, null, templateModel.Subject, emailBody);
                            // A row is marked sent only after SmtpClient.Send returns without
                            // error. A failed send or an empty To list leaves PendingForSent true,
                            // so the row is picked up again next run. A row whose approver has no
                            // usable address is never marked.
                            if (isSuccess)
                            {
                                emailNotification.PendingForSent = false;
                                // SendEmailDate uses the server's local clock, the same clock that
                                // set NotificationDate when the row was queued.
                                emailNotification.SendEmailDate = DateTime.Now;
                                // Edit is called once for each sent row, straight after that row's
                                // own send, and not once at the end of the loop.
                                emailNotificationRepository.Edit(emailNotification);
                            }
                        }
                    }
                }

            }
        }


        /// <summary>
        /// Send Pending First Level Request
        /// </summary>
        /// <param name="sendEmailSetup"></param>
        /// <param name="requestTypeId"></param>
        private void SendPendingRequestFirstLevel(WF_SendEmailSetup sendEmailSetup, int requestTypeId)
        {
            // Builds first-level reminder rows. There is one row per approver who has signatures
            // of this type whose wait falls inside the configured hour window.
            var sendEmailSetupRepository = new EmailNotificationRepository(ConnectionString, LanguageId);

            // Both bounds are hours of waiting. If the from value is greater than the to value, no
            // signature can pass the window check and no row is queued for any approver.
            var pendingFromHourCount = sendEmailSetup.FLevelFromHourCount;
            var pendingToHourCount = sendEmailSetup.FLevelToHourCount;
            // A comma-separated list of codes. Each code is passed as the second argument of
            // GetEmployeeByUserType for every approver, so the resulting user ids differ from
            // approver to approver.
            var toMasterUserCodes = sendEmailSetup.FLevelCC;
            var toCompanyMangerUserCodes = sendEmailSetup.FLevelBcc;
            // One employee repository is reused for every approver and every code in this call.
            var masterEmployeeRepository = new EmployeeRepository(ConnectionString, LanguageId);

            // Lists every approver with a pending Turn 0 signature of this type, whatever its age.
            // The wait check below decides whether an approver actually gets a row.
            var pendingRequestUserIdz = GetPendingRequestUserIdLst(requestTypeId);
            // Each approver gets at most one row per call, and that row covers all of the
            // approver's qualifying signatures of this type.
            foreach (var userId in pendingRequestUserIdz)
            {
                //Prepare to Send
                bool pendingForSent = false;
                // The id list, the count and the flag are reset for each approver, so nothing
                // carries over from one approver's row to the next.
                string requestCodes = string.Empty;
                int pendingCount = 0;

                // This per-user list checks only pending status, Turn 0 and the user. It skips the
                // department-approval and inverse-comment conditions used on the auto-approval
                // path, so it can count signatures that auto approval never picks up.
                var requestSigLstByUser = GetRequestSigLstByUser(requestTypeId, userId);
                foreach (var requestSig in requestSigLstByUser)
                {
                    // Usually one query per signature, and two for the disclaimer type. An
                    // approver with many pending signatures therefore costs many round trips on
                    // each run.
                    var lastSignatureDate = GetLastSignatureDate(requestTypeId, requestSig);
                    if (lastSignatureDate.HasValue) //Check First Signature Date
                    {
                        // DateTime subtraction ignores Kind. The hour count is only meaningful
                        // when the stored date was written in the same server-local time as
                        // DateTime.Now.
                        var dateDiff = DateTime.Now - lastSignatureDate.Value;
                        var dateDiffTotalHours = dateDiff.TotalHours;
                        // Both ends of the window are inclusive. Example: with from 24 and to 48,
                        // a signature that has waited 30.5 hours is counted and one that has
                        // waited 48.2 hours is not. A signature that ages out of the window stops
                        // being reminded at this level.
                        if (dateDiffTotalHours >= pendingFromHourCount && dateDiffTotalHours <= pendingToHourCount)
                        {
                            //Check dates range
                            requestCodes = requestCodes + requestSig.RequestId + ",";
                            // pendingCount always ends equal to the number of ids appended to
                            // requestCodes.
                            pendingCount++;
                            pendingForSent = true;
                        }
                    }
                }

                // pendingForSent is true only after at least one id has been appended. That is why
                // the trailing-comma trim below never runs on an empty string.
                if (pendingForSent) //Check there is a request that need to send email
                {
                    //Up level user to master or company manager

                    var toMasterUserIdz = new List<int>();
                    var ccUserIdz = new List<int>();
                    // SingleOrDefault throws InvalidOperationException if two users share this id.
                    // If no user has it, securityUser is null, and the EmployeeCode reads below
                    // throw NullReferenceException whenever either code list is set.
                    var securityUser = _dbContext.SecurityUsers.SingleOrDefault(p => p.SecurityUserCode == userId);
                    // An empty FLevelCC skips this block entirely. The user lookup above still
                    // runs, because the Bcc block needs it as well.
                    if (!string.IsNullOrEmpty(toMasterUserCodes))
                    {
                        // An approver without an employee code gets no manager recipients. The row
                        // is still queued, addressed only to the approver.
                        if (securityUser.EmployeeCode.HasValue)
                        {
                            // The codes are parsed again for each approver. A malformed list such
                            // as "3,x" throws FormatException inside this loop and ends the whole
                            // run. Spaces around a number, as in "3, 5", parse without error.
                            foreach (var userCode in toMasterUserCodes.Split(',').Select(int.Parse).ToList())
                            {
                                //Get By Manager
                                var userModel = masterEmployeeRepository.GetEmployeeByUserType(securityUser.EmployeeCode.GetValueOrDefault(), userCode);
                                // A code that resolves to no employee is skipped, so the stored
                                // list can hold fewer ids than there are codes. Two codes that
                                // resolve to the same user both add that user's id.
                                if (userModel != null)
                                {
                                    toMasterUserIdz.Add(userModel.UserId);
                                }
                            }
                        }
                    }

                    // Resolved the same way as the block above, but the ids found through
                    // FLevelBcc go into ccUserIdz and are stored as CcUsers.
                    if (!string.IsNullOrEmpty(toCompanyMangerUserCodes))
                    {
                        if (securityUser.EmployeeCode.HasValue)
                        {
                            foreach (var userCode in toCompanyMangerUserCodes.Split(',').Select(int.Parse).ToList())
                            {
                                //Get By Manager
                                var userModel = masterEmployeeRepository.GetEmployeeByUserType(securityUser.EmployeeCode.GetValueOrDefault(), userCode);
                                if (userModel != null)
                                {
                                    ccUserIdz.Add(userModel.UserId);
                                }
                            }
                        }
                    }

                    //Remove extra char ,

                    requestCodes = requestCodes.Substring(0, requestCodes.Length - 1);

                    // Example: qualifying signatures on requests 101 and 105 give RequestCodes
                    // "101,105" and PendingCount 2. Two qualifying steps of one request list that
                    // id twice. A new row is added on every call, and nothing here looks for an
                    // identical row from an earlier run.
                    EmailNotificationModel addEmailNotificationModel = new EmailNotificationModel()
                    {
                        NotificationDate = DateTime.Now,
                        RequestTypeCode = requestTypeId,
                        RequestCodes = requestCodes,
                        PendingCount = pendingCount,
                        PendingForSent = pendingForSent,
                        SendToUserCode = userId,
                        BccUsers = string.Join(",", toMasterUserIdz),
                        CcUsers = string.Join(",", ccUserIdz),
                        SendToLevel = 1
                    };
                    // The new key is stored on the model, but nothing else in this method reads
                    // it.
                    addEmailNotificationModel.EmailNotificationCode = sendEmailSetupRepository.Add(addEmailNotificationModel);
                }

            }
        }

        /// <summary>
        /// Up Level Reminder
        /// </summary>
        public void SendReminderUpLevel()
        {
            //List
            var requestTypeIdz = _dbContext.WF_RequestType.Select(p => p.RequestTypeId).ToList();
            // As at the first level, each type queues its escalations and then sends whatever the
            // up-level pending list returns.
            foreach (var requestTypeId in requestTypeIdz)
            {
                // Unlike the first level, this check does not filter on AutoApprovalRequest. Types
                // that auto-approve are still escalated until their signatures are approved.
                var correspondingSendEmailSetupExists = _dbContext.WF_SendEmailSetup.Any(p => p.RequestTypeId == requestTypeId);
                if (correspondingSendEmailSetupExists) //Has Send Email Setup
                {
                    // Without the auto-approval filter, a type that has both kinds of setup row
                    // may get either one here. Its threshold, target type and code lists then all
                    // come from that row.
                    var sendEmailSetup = _dbContext.WF_SendEmailSetup.FirstOrDefault(p => p.RequestTypeId == requestTypeId);
                    // There is no hour-of-day gate here. Every call queues a fresh escalation row
                    // for each late approver whose signatures are still pending.
                    SendPendingRequestUpLevel(sendEmailSetup, requestTypeId);//Same as first level method, but get next level


                    // One repository per type. It reads the pending list and saves each sent row.
                    var notificationRepository = new EmailNotificationRepository(ConnectionString, LanguageId);
                    // Uses the up-level template. Each group renders its Body once per row,
                    // concatenates the sections and sends them under this one Subject.
                    var templateModel = new EmailTemplateRepository(ConnectionString, LanguageId)
                        .GetEmailTemplate((int)CommonEnum.EmailTemplate.PendingRequestUpLevelReminder, null, null);
                    // Used to find the late approver named in each row, so each section can show
                    // whose signature is still pending.
                    var employeeRepository = new EmployeeRepository(ConnectionString, LanguageId);
                    //Pending emails Up Level
                    var pendingNotifications = notificationRepository.GetUpLevelPendingList();

                    //Refine the notifications by make one email per user per his CC and BCC list 
                    //Filter duplicate notifications based on Users Codes (send to user , cc users , bcc users)
                    var uniquePendingNotifications = new List<EmailNotificationModel>();
                    // Every row that starts a new group scans the whole pending list once, so the
                    // work grows with the square of the number of pending rows.
                    foreach (var emailNotification in pendingNotifications)
                    {
                        // Once a row has been placed in a group it is never used to start another
                        // one. This keeps one email per recipient set.
                        if (!uniquePendingNotifications.Contains(emailNotification))
                        {
                            var currentNotificationGroup = new List<EmailNotificationModel>();
                            // Rows match only when SendToUserCode is equal and the CcUsers and
                            // BccUsers strings are identical. The same ids in a different order,
                            // such as "3,5" and "5,3", form separate groups. Rows of different
                            // request types with equal strings are merged into one email.
                            var notificationsForSameUsers = pendingNotifications.Where(p => p.SendToUserCode == emailNotification.SendToUserCode
                                                                                            && p.CcUsers == emailNotification.CcUsers
                                                                                            && p.BccUsers == emailNotification.BccUsers).ToList();
                            // The group always contains at least the row being examined, so this
                            // condition never fails.
                            if (notificationsForSameUsers.Count > 0)
                            {
                                currentNotificationGroup.AddRange(notificationsForSameUsers);
                            }

                            // Adding the whole group here is what makes the Contains check above
                            // skip each of its other members when the outer loop reaches them.
                            uniquePendingNotifications.AddRange(currentNotificationGroup);
                            var upLevelPendingAfterHourCount = sendEmailSetup.ToUpLevelUserAfterHourCount;
                            // The request name in every section of the combined body comes from
                            // the group's first row. The hour count comes from the setup of the
                            // type currently being looped.
                            var requestType = DAL.Base45.DapperDataLayer.Query<RequestTypeModel>(ConnectionString, $"select * from WF_RequestType where RequestTypeId ={emailNotification.RequestTypeCode}", null).FirstOrDefault();
                            // Example: a group of three rows produces one email with three
                            // sections, each one preceded by a newline.
                            string combinedEmailBody = string.Empty;
                            foreach (var notification in currentNotificationGroup)
                            {
                                // A null PendingOnEmployeeCode is looked up as 0.
                                var pendingOnEmployee = employeeRepository.GetById(notification.PendingOnEmployeeCode.GetValueOrDefault());

                                // Within a group, PendingCount and the late approver's names
                                // change from section to section. The request name and the hour
                                // threshold are the same in every section.
                                var notificationUpLevelFields = new NotificationUpLevelFields()
                                {
                                    PendingCount = notification.PendingCount.ToString(),
                                    RequestName = requestType.RequestTypeNameEn,
                                    RequestNameAr = requestType.RequestTypeName,
                                    PendingFromHourCount = upLevelPendingAfterHourCount.ToString(),
                                    PendingOnEmployee = pendingOnEmployee.Name,
                                    PendingOnEmployeeAr = pendingOnEmployee.Arabic_Name,
                                };

                                // Sections are joined only by a newline. Because the mail is sent
                                // as HTML, that newline renders as whitespace, so any visible
                                // separation between sections must come from the template itself.
                                combinedEmailBody += Environment.NewLine + RazorParse(templateModel.Body, notificationUpLevelFields);
                            }

                            // The recipient set is read from the first row only. Every row in the
                            // group has the same three recipient fields, so the choice of row does
                            // not matter.
                            var toUserIdz = new List<int> { emailNotification.SendToUserCode };
                            var to = GetToMailingList(toUserIdz);
                            var ccUserIdz = new List<int>();
                            var bccUserIdz = new List<int>();
                            if (!string.IsNullOrEmpty(emailNotification.BccUsers))
                            {
                                // Up-level rows cross the names the same way: ids resolved from
                                // UpLevelCC are stored as BccUsers and ids from UpLevelBcc as
                                // CcUsers.
                                bccUserIdz = emailNotification.BccUsers.Split(',').Select(int.Parse).ToList();
                            }

                            if (!string.IsNullOrEmpty(emailNotification.CcUsers))
                            {
                                ccUserIdz = emailNotification.CcUsers.Split(',').Select(int.Parse).ToList();
                            }

                            var cc = GetToMailingList(ccUserIdz);
                            var bcc = GetToMailingList(bccUserIdz);


                            // A group whose SendToUserCode is 0, or whose user has no usable
                            // address, is never sent or marked. It is therefore rebuilt and
                            // rendered again on every run.
                            if (to != null && to.Any())
                            {
                                //Recievers exists
                                var isSuccess = SendMailWithEmbeddedImages(to, cc, bcc, null, templateModel.Subject, combinedEmailBody);
                                if (isSuccess)
                                {
                                    // All rows in the group are marked sent together, because one
                                    // email covered all of them. On failure none of them are
                                    // marked, and the whole group is rebuilt on the next run.
                                    foreach (var sentNotification in currentNotificationGroup)
                                    {
                                        sentNotification.PendingForSent = false;
                                        sentNotification.SendEmailDate = DateTime.Now;
                                        notificationRepository.Edit(sentNotification);
                                    }
                                }
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Builds level-2 escalation rows. Each row goes to the approver's manager of type
        /// ToUpLevelUserTypeCode for approvers whose signatures have waited at least
        /// ToUpLevelUserAfterHourCount hours. There is no upper bound, so escalation keeps
        /// repeating while the signature stays pending.
        /// </summary>
        private void SendPendingRequestUpLevel(WF_SendEmailSetup sendEmailSetup, int requestTypeId)
        {
            // A threshold of 0 counts every pending signature that has a known reference date.
            var upLevelPendingAfterHourCount = sendEmailSetup.ToUpLevelUserAfterHourCount;
            // Passed to GetEmployeeByUserType with the late approver's employee code to choose who
            // receives the escalation.
            var toUpLevelUserTypeCode = sendEmailSetup.ToUpLevelUserTypeCode;
            // These codes are resolved against the late approver's employee record, not against
            // the escalation target's.
            var toMasterUserCodes = sendEmailSetup.UpLevelCC;
            var toCompanyMangerUserCodes = sendEmailSetup.UpLevelBcc;
            // Reused for the target lookup and for every Cc and Bcc code in this call.
            var employeeRepository = new EmployeeRepository(ConnectionString, LanguageId);

            // Same approver list as the first level. The threshold check below, not this list,
            // decides who is escalated.
            var pendingRequestUserIdz = GetPendingRequestUserIdLst(requestTypeId);
            foreach (var userId in pendingRequestUserIdz)
            {
                //Prepare to Send
                bool pendingForSent = false;
                string requestCodes = string.Empty;
                int pendingCount = 0;

                // Same per-user list as the first level, again without the department-approval and
                // inverse-comment conditions.
                var requestSigLstByUser = GetRequestSigLstByUser(requestTypeId, userId);
                foreach (var requestSig in requestSigLstByUser)
                {
                    var lastSignatureDate = GetLastSignatureDate(requestTypeId, requestSig);
                    if (lastSignatureDate.HasValue) //Check First Signature Date
                    {
                        // Uses the same server clock and the same reference date as the first
                        // level, so both levels measure the same wait for a given signature.
                        var dateDiff = DateTime.Now - lastSignatureDate.Value;
                        var dateDiffTotalHours = dateDiff.TotalHours;
                        // Example: with a threshold of 72 hours, a signature that has waited 72
                        // hours or more is counted on every run from then on.
                        if (dateDiffTotalHours >= upLevelPendingAfterHourCount)
                        {
                            requestCodes = requestCodes + requestSig.RequestId + ",";
                            pendingCount++;
                            pendingForSent = true;
                        }
                    }
                }

                // Reached only when at least one signature passed the threshold. That also
                // guarantees requestCodes ends with a comma for the trim below.
                if (pendingForSent) //Check there is a request that need to send email
                {
                    //Up level user to master or company manager
                    var toUserIdz = new List<int>();
                    var ccUserIdz = new List<int>();
                    // If the approver has no security user or no employee code, this stays 0 and
                    // the row is still queued with SendToUserCode 0.
                    var pendingOnEmployeeCode = 0;
                    // Throws if two users share the id. A missing user gives null, which the
                    // checks below handle without throwing.
                    var securityUser = _dbContext.SecurityUsers.SingleOrDefault(p => p.SecurityUserCode == userId);
                    // When the user is missing, the target lookup and both code lists are skipped.
                    // The row is then written with SendToUserCode 0 and no Cc or Bcc ids.
                    if (securityUser != null)
                    {
                        if (securityUser.EmployeeCode.HasValue)
                        {
                            // The escalation target is the approver's manager of the configured
                            // type. That manager's UserId becomes SendToUserCode, so the email
                            // goes to the manager and not to the late approver.
                            var userModel = employeeRepository.GetEmployeeByUserType(securityUser.EmployeeCode.GetValueOrDefault(), toUpLevelUserTypeCode);
                            if (userModel != null)
                            {
                                // This holds the manager's UserId, which becomes SendToUserCode.
                                // The late approver's own employee code is stored separately in
                                // PendingOnEmployeeCode.
                                pendingOnEmployeeCode = userModel.UserId;
                            }
                            else
                            {
                                // With no such manager, this approver is skipped completely and no
                                // escalation row is written.
                                continue; //Can't find the pending user by manager type
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(toMasterUserCodes))
                    {
                        // The null-conditional makes a missing user compare as false with true
                        // instead of throwing, so the block is skipped.
                        if (securityUser?.EmployeeCode.HasValue == true)
                        {
                            // Each code is looked up from the late approver's record, so the
                            // copied managers are the approver's own and not the escalation
                            // target's.
                            foreach (var userCode in toMasterUserCodes.Split(',').Select(int.Parse).ToList())
                            {
                                //Get By Manager
                                var userModel = employeeRepository.GetEmployeeByUserType(securityUser.EmployeeCode.GetValueOrDefault(), userCode);
                                if (userModel != null)
                                {
                                    toUserIdz.Add(userModel.UserId);
                                }
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(toCompanyMangerUserCodes))
                    {
                        if (securityUser?.EmployeeCode.HasValue == true)
                        {
                            foreach (var userCode in toCompanyMangerUserCodes.Split(',').Select(int.Parse).ToList())
                            {
                                //Get By Manager
                                var userModel = employeeRepository.GetEmployeeByUserType(securityUser.EmployeeCode.GetValueOrDefault(), userCode);
                                if (userModel != null)
                                {
                                    ccUserIdz.Add(userModel.UserId);
                                }
                            }
                        }
                    }
                    //Remove extra char ,
                    requestCodes = requestCodes.Substring(0, requestCodes.Length - 1);

                    //Send To Master
                    var emailNotificationRepository = new EmailNotificationRepository(ConnectionString, LanguageId);
                    // Example: approver user 40 with employee code 7, whose manager of the
                    // configured type is user 12, gives SendToUserCode 12 and
                    // PendingOnEmployeeCode 7. The sender later shows employee 7 as the one the
                    // requests are waiting on.
                    EmailNotificationModel addEmailNotificationModel = new EmailNotificationModel()
                    {
                        NotificationDate = DateTime.Now,
                        RequestTypeCode = requestTypeId,
                        RequestCodes = requestCodes,
                        PendingCount = pendingCount,
                        PendingForSent = pendingForSent,
                        SendToUserCode = pendingOnEmployeeCode,
                        BccUsers = string.Join(",", toUserIdz),
                        CcUsers = string.Join(",", ccUserIdz),
                        SendToLevel = 2,
                        PendingOnEmployeeCode = securityUser?.EmployeeCode
                    };
                    // If an earlier send for the same recipients failed, this new row joins the
                    // older unsent rows in one group. The email then shows a section for each of
                    // them.
                    addEmailNotificationModel.EmailNotificationCode = emailNotificationRepository.Add(addEmailNotificationModel);
                }

            }
        }

        /// <summary>
        /// Auto Approval
        /// </summary>
        public void AutoApprovalRequest()
        {
            //List
            var autoApprovalRequestLst = _dbContext.WF_SendEmailSetup
                                                  .Where(p => p.AutoApprovalRequest == true && p.AutoApprovalDaysCount.Value > 0).ToList();

            // Each auto-approval setup is processed on its own, with its own day count, against
            // all of its type's pending signatures.
            autoApprovalRequestLst.ForEach(x =>
            {
                // Covers every approver of the type. Each item's RequestTypeId is the setup's
                // type, which AutoApprovalSig relies on to pick the repository.
                var requestSigLst = GetPendingRequestSigLstByUser(x.RequestTypeId);
                // The query above keeps only day counts greater than 0, so GetValueOrDefault
                // always yields a positive number here. Several setups for one type each run in
                // turn with their own counts.
                RequestNeedAutoApproval(requestSigLst, x.AutoApprovalDaysCount.GetValueOrDefault());
            });
        }

        /// <summary>
        /// Auto approve the signatures pending for the given days count or more
        /// </summary>
        /// <param name="requestSigLst"></param>
        /// <param name="daysCount"></param>
        private void RequestNeedAutoApproval(List<NotificationRequestModel> requestSigLst, int daysCount)
        {
            //Get last signature date
            requestSigLst.ForEach(x =>
            {
                // The date is stored on each item so the filter below needs no further query.
                // Items with a null date stay in the list until the filter drops them.
                x.LastSignatureDate = GetLastSignatureDate(x.RequestTypeId, x);
            });

            // Both checks skip the work when nothing is left. AutoApprovalSig reads the first item
            // and must never receive an empty list.
            if (requestSigLst.Count > 0)
            {
                //Filter signatures need auto approve
                requestSigLst = requestSigLst.Where(x =>
                {
                    if (x.LastSignatureDate.HasValue)
                    {
                        // Compares whole calendar days on the server clock, not elapsed hours.
                        // Example: daysCount 3 and a last signature on Monday at 23:50 make the
                        // signature eligible from Thursday 00:00, which is about 72 hours minus
                        // ten minutes. Signatures without a date are never auto-approved.
                        return DateTime.Now.Date >= x.LastSignatureDate.Value.AddDays(daysCount).Date;
                    }

                    return false;
                }).ToList();
            }

            if (requestSigLst.Count > 0)
            {
                AutoApprovalSig(requestSigLst);
            }
        }

        #endregion

        #region Private Member

        /// <summary>
        /// Make an autoapproval to employee signatures
        /// </summary>
        /// <param name="requestSigLst"></param>
        private void AutoApprovalSig(List<NotificationRequestModel> requestSigLst)
        {
            // The auto signature is stamped in the configured time zone. All waiting-time checks
            // in this class use the server's DateTime.Now instead.
            var timeNow = TimeZoneInfo.ConvertTime(DateTime.UtcNow, _timeZoneInfo);
            // A single RequestSignature instance is handed over once, together with all signature
            // ids. Every auto-approved signature in this call gets the same date, time, Hijri
            // date, Turn, status and comment.
            var requestSignature = new RequestSignature()
            {
                SignatureDate = timeNow,
                SignatureTime = timeNow.ToString("HH:mm:ss"),
                SignatureDateHijri = DALTATO.Utilities.DateTimeUtilities.ConvertDateToHijri(timeNow, 0),
                Turn = 1,
                Approved = (int)Common.CommonEnum.Approved.Approved,
                SignatureComment = Models.WorkFlow.Resources.WFCommonRes.MsgAutoApprovedBySystem
            };

            // All items share one request type, because AutoApprovalRequest builds each list from
            // a single setup's type. Taking the type from the first item therefore holds for the
            // whole list. The caller guarantees the list is not empty.
            var requestTypeId = requestSigLst[0].RequestTypeId;
            // Only the signature ids are passed on. For the disclaimer type they come from the
            // pending lookup, which fills SignatureId, unlike the per-user list used for
            // reminders.
            var requestSigIdz = requestSigLst.Select(x => x.SignatureId).ToList();
            // Each case has to use the same signature table that GetPendingRequestSigLstByUser
            // reads for that type. A new named type needs a case in both switches, or it is read
            // and signed as a variable request in the master tables.
            switch (requestTypeId)
            {
                // Vacation signatures are signed through the combined vacations repository.
                case (int)CommonEnum.RequestType.VacationRequest:
                    {
                        var combinedVacationsRequestSignatureRepository = new CombinedVacationsRequestSignatureRepository(ConnectionString, LanguageId);
                        combinedVacationsRequestSignatureRepository.AutoApprovedSignature(requestSigIdz, requestSignature);
                        break;
                    }
                // The shortage type uses the permission request tables here and in every lookup
                // below.
                case (int)CommonEnum.RequestType.ShortageRequest:
                    {
                        var permissionRequestSignatureRepository = new PermissionRequestSignatureRepository(ConnectionString, LanguageId);
                        permissionRequestSignatureRepository.AutoApprovedSignature(requestSigIdz, requestSignature);
                        break;
                    }
                // Only the regular overtime chain is signed here. The final overtime chain has its
                // own case further down.
                case (int)CommonEnum.RequestType.OvertimeRequest:
                    {
                        var overTimeRequestSignatureRepository = new OverTimeRequestSignatureRepository(ConnectionString, LanguageId);
                        overTimeRequestSignatureRepository.AutoApprovedSignature(requestSigIdz, requestSignature);
                        break;
                    }
                // Finger-print signatures are signed by their own repository with the same shared
                // stamp.
                case (int)CommonEnum.RequestType.FingerPrintRequest:
                    {
                        var fingerPrintRequestSignatureRepository = new FingerPrintRequestSignatureRepository(ConnectionString, LanguageId);
                        fingerPrintRequestSignatureRepository.AutoApprovedSignature(requestSigIdz, requestSignature);
                        break;
                    }
                case (int)CommonEnum.RequestType.CasualRequest:
                    {
                        var casualRequestSignatureRepository = new CasualRequestSignatureRepository(ConnectionString, LanguageId);
                        casualRequestSignatureRepository.AutoApprovedSignature(requestSigIdz, requestSignature);
                        break;
                    }
                case (int)CommonEnum.RequestType.LoanRequest:
                    {
                        var loanRequestSignatureRepository = new LoanRequestSignatureRepository(ConnectionString, LanguageId);
                        loanRequestSignatureRepository.AutoApprovedSignature(requestSigIdz, requestSignature);
                        break;
                    }
                // New-hire signatures use the same single shared RequestSignature as every other
                // case.
                case (int)CommonEnum.RequestType.NewHireRequest:
                    {
                        var newHireRequestSignatureRepository = new NewHireRequestSignatureRepository(ConnectionString, LanguageId);
                        newHireRequestSignatureRepository.AutoApprovedSignature(requestSigIdz, requestSignature);
                        break;
                    }
                case (int)CommonEnum.RequestType.PromotionRequest:
                    {
                        var promotionRequestSignatureRepository = new PromotionRequestSignatureRepository(ConnectionString, LanguageId);
                        promotionRequestSignatureRepository.AutoApprovedSignature(requestSigIdz, requestSignature);
                        break;
                    }
                case (int)CommonEnum.RequestType.PenaltyRequest:
                    {
                        var penaltyRequestSignatureRepository = new PenaltyRequestSignatureRepository(ConnectionString, LanguageId);
                        penaltyRequestSignatureRepository.AutoApprovedSignature(requestSigIdz, requestSignature);
                        break;
                    }
                // Only the regular compensation chain is signed here. The final chain has its own
                // case further down.
                case (int)CommonEnum.RequestType.CompensationForADayOfRest:
                    {
                        var compensationRequestForADayOfRestSignatureRepository = new CompensationRequestForADayOfRestSignatureRepository(ConnectionString, LanguageId);
                        compensationRequestForADayOfRestSignatureRepository.AutoApprovedSignature(requestSigIdz, requestSignature);
                        break;
                    }
                case (int)CommonEnum.RequestType.NewEmployeesRequest:
                    {
                        var newEmployeesRequestSignatureRepository = new NewEmployeesRequestSignatureRepository(ConnectionString, LanguageId);
                        newEmployeesRequestSignatureRepository.AutoApprovedSignature(requestSigIdz, requestSignature);
                        break;
                    }
                // The week-holiday change type is stored in the day-off change tables.
                case (int)CommonEnum.RequestType.ChangeOfWeekholiday:
                    {
                        var changeDayoffRequestSignatureRepository = new ChangeDayoffRequestSignatureRepository(ConnectionString, LanguageId);
                        changeDayoffRequestSignatureRepository.AutoApprovedSignature(requestSigIdz, requestSignature);
                        break;
                    }
                case (int)CommonEnum.RequestType.ResignationRequest:
                    {
                        var resignationRequestSignatureRepository = new ResignationRequestSignatureRepository(ConnectionString, LanguageId);
                        resignationRequestSignatureRepository.AutoApprovedSignature(requestSigIdz, requestSignature);
                        break;
                    }
                // Disclaimer signatures are signed in their own table, whichever request type the
                // disclaimer belongs to.
                case (int)CommonEnum.RequestType.DisclaimerForm:
                    {
                        var disclaimerRequestSignatureRepository = new DisclaimerRequestSignatureRepository(ConnectionString, LanguageId);
                        disclaimerRequestSignatureRepository.AutoApprovedSignature(requestSigIdz, requestSignature);
                        break;
                    }
                case (int)CommonEnum.RequestType.AirTicketRequest:
                    {
                        var airTicketRequestSignatureRepository = new AirTicketRequestSignatureRepository(ConnectionString, LanguageId);
                        airTicketRequestSignatureRepository.AutoApprovedSignature(requestSigIdz, requestSignature);
                        break;
                    }
                // Nothing is signed for the two final-approval types. Their pending signatures
                // stay as they are even when the setup enables auto approval.
                case (int)CommonEnum.RequestType.OvertimeRequestFinal:
                    {
                        break;
                    }
                case (int)CommonEnum.RequestType.CompensationForADayOfRestFinal:
                    {
                        break;
                    }
                // Any type id not listed above is handled as a variable request. Its repository
                // needs the type id as well, because those signatures share one table across all
                // variable types.
                default:
                    {
                        //VariableRequest
                        var masterRequestsSignatureRepository = new MasterRequestsSignatureRepository(ConnectionString, LanguageId);
                        masterRequestsSignatureRepository.AutoApprovedSignature(requestSigIdz, requestTypeId, requestSignature);
                        break;
                    }
            }
        }

        /// <summary>
        /// Lists every pending signature of one request type across all approvers; it does not
        /// filter by user. A signature qualifies when it is pending, has Turn 0 and no inverse
        /// comment, and its request is still pending department approval. The disclaimer form has
        /// no department-approval filter. The two final-approval types check FinalApproval instead
        /// and do not filter on the comment.
        /// </summary>
        private List<NotificationRequestModel> GetPendingRequestSigLstByUser(int requestTypeId)
        {
            // Every case assigns this variable, so an empty result means that no signature matched
            // the filter.
            var requestSigLst = new List<NotificationRequestModel>();
            // Unlike the per-user list, every case here fills UserId, SignatureId and
            // RequestTypeId, which auto approval and GetLastSignatureDate need.
            switch (requestTypeId)
            {
                case (int)CommonEnum.RequestType.VacationRequest:
                    {
                        // The parent request must still be pending at department level. This keeps
                        // signatures of requests already decided at that level out of auto
                        // approval, even when their own rows still read pending.
                        requestSigLst = _dbContext.WF_VacationRequestSignature.Where(p => p.WF_VacationRequest.DepartmentApproval == (int)Common.CommonEnum.Approved.Pending
                                                                                     && p.Approved == (int)Common.CommonEnum.Approved.Pending
                                                                                     && p.Turn == 0
                                                                                     && p.SignatureCommentInverse == null) //Request comment the signature automatically added when manager write comment
                                                                                     .Select(p => new NotificationRequestModel()
                                                                                     {
                                                                                         UserId = p.UserId,
                                                                                         StepNumber = p.StepNumber,
                                                                                         RequestId = p.VacationRequestId,
                                                                                         SignatureId = p.VacationRequestSignatureId,
                                                                                         RequestTypeId = requestTypeId
                                                                                     })
                                                                                     .ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.ShortageRequest:
                    {
                        // The shortage type reads permission signatures, keyed by
                        // PermissionRequestId and UserId.
                        requestSigLst = _dbContext.WF_PermissionRequestSignature.Where(p => p.WF_PermissionRequest.DepartmentApproval == (int)Common.CommonEnum.Approved.Pending
                                                                           && p.Approved == (int)Common.CommonEnum.Approved.Pending
                                                                           && p.Turn == 0
                                                                           && p.SignatureCommentInverse == null) //Request comment the signature automatically added when manager write comment
                                                                           .Select(p => new NotificationRequestModel()
                                                                           {
                                                                               UserId = p.UserId,
                                                                               StepNumber = p.StepNumber,
                                                                               RequestId = p.PermissionRequestId,
                                                                               SignatureId = p.PermissionRequestSignatureId,
                                                                               RequestTypeId = requestTypeId
                                                                           })
                                                                           .ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.OvertimeRequest:
                    {
                        requestSigLst = _dbContext.WF_OverTimeRequestSignature.Where(p => p.WF_OverTimeRequest.DepartmentApproval == (int)Common.CommonEnum.Approved.Pending
                                                                             && p.Approved == (int)Common.CommonEnum.Approved.Pending
                                                                             && p.Turn == 0
                                                                             && p.SignatureCommentInverse == null) //Request comment the signature automatically added when manager write comment
                                                                             .Select(p => new NotificationRequestModel()
                                                                             {
                                                                                 UserId = p.UserId,
                                                                                 StepNumber = p.StepNumber,
                                                                                 RequestId = p.OverTimeRequestId,
                                                                                 SignatureId = p.OverTimeRequestSignatureId,
                                                                                 RequestTypeId = requestTypeId
                                                                             })
                                                                             .ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.AirTicketRequest:
                    {
                        // Air ticket signatures use UserCode and Code-suffixed keys. They are
                        // copied into the same model fields as the other types.
                        requestSigLst = _dbContext.WF_AirTicketRequestSignature.Where(p => p.WF_AirTicketRequest.DepartmentApproval == (int)Common.CommonEnum.Approved.Pending
                                                                              && p.Approved == (int)Common.CommonEnum.Approved.Pending
                                                                              && p.Turn == 0
                                                                              && p.SignatureCommentInverse == null) //Request comment the signature automatically added when manager write comment
                                                                              .Select(p => new NotificationRequestModel()
                                                                              {
                                                                                  UserId = p.UserCode,
                                                                                  StepNumber = p.StepNumber,
                                                                                  RequestId = p.AirTicketRequestCode,
                                                                                  SignatureId = p.AirTicketRequestSignatureCode,
                                                                                  RequestTypeId = requestTypeId
                                                                              })
                                                                              .ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.NewHireRequest:
                    {
                        // New-hire rows use UserCode as the approver column, the same column the
                        // user-id list reads for this type.
                        requestSigLst = _dbContext.WF_NewHireRequestSignature.Where(p => p.WF_NewHireRequest.DepartmentApproval == (int)Common.CommonEnum.Approved.Pending
                                                                             && p.Approved == (int)Common.CommonEnum.Approved.Pending
                                                                             && p.Turn == 0
                                                                             && p.SignatureCommentInverse == null) //Request comment the signature automatically added when manager write comment
                                                                             .Select(p => new NotificationRequestModel()
                                                                             {
                                                                                 UserId = p.UserCode,
                                                                                 StepNumber = p.StepNumber,
                                                                                 RequestId = p.NewHireRequestCode,
                                                                                 SignatureId = p.NewHireRequestSignatureCode,
                                                                                 RequestTypeId = requestTypeId
                                                                             })
                                                                             .ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.FingerPrintRequest:
                    {
                        requestSigLst = _dbContext.WF_FingerPrintRequestSignature.Where(p => p.WF_FingerPrintRequest.DepartmentApproval == (int)Common.CommonEnum.Approved.Pending
                                                                               && p.Approved == (int)Common.CommonEnum.Approved.Pending
                                                                               && p.Turn == 0
                                                                               && p.SignatureCommentInverse == null) //Request comment the signature automatically added when manager write comment
                                                                               .Select(p => new NotificationRequestModel()
                                                                               {
                                                                                   UserId = p.UserId,
                                                                                   StepNumber = p.StepNumber,
                                                                                   RequestId = p.FingerPrintRequestId,
                                                                                   SignatureId = p.FingerPrintRequestSignatureId,
                                                                                   RequestTypeId = requestTypeId
                                                                               })
                                                                               .ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.ResignationRequest:
                    {
                        // Resignation rows use UserCode and Code-suffixed keys, like air ticket
                        // rows.
                        requestSigLst = _dbContext.WF_ResignationRequestSignature.Where(p => p.WF_ResignationRequest.DepartmentApproval == (int)Common.CommonEnum.Approved.Pending
                                                                            && p.Approved == (int)Common.CommonEnum.Approved.Pending
                                                                            && p.Turn == 0
                                                                            && p.SignatureCommentInverse == null) //Request comment the signature automatically added when manager write comment
                                                                            .Select(p => new NotificationRequestModel()
                                                                            {
                                                                                UserId = p.UserCode,
                                                                                StepNumber = p.StepNumber,
                                                                                RequestId = p.ResignationRequestCode,
                                                                                SignatureId = p.ResignationRequestSignatureCode,
                                                                                RequestTypeId = requestTypeId
                                                                            })
                                                                            .ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.CasualRequest:
                    {
                        requestSigLst = _dbContext.WF_CasualRequestSignature.Where(p => p.WF_CasualRequest.DepartmentApproval == (int)Common.CommonEnum.Approved.Pending
                                                                          && p.Approved == (int)Common.CommonEnum.Approved.Pending
                                                                          && p.Turn == 0
                                                                          && p.SignatureCommentInverse == null) //Request comment the signature automatically added when manager write comment
                                                                          .Select(p => new NotificationRequestModel()
                                                                          {
                                                                              UserId = p.UserCode,
                                                                              StepNumber = p.StepNumber,
                                                                              RequestId = p.CasualRequestCode,
                                                                              SignatureId = p.CasualRequestSignatureCode,
                                                                              RequestTypeId = requestTypeId
                                                                          })
                                                                          .ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.LoanRequest:
                    {
                        requestSigLst = _dbContext.WF_LoanRequestSignature.Where(p => p.WF_LoanRequest.DepartmentApproval == (int)Common.CommonEnum.Approved.Pending
                                                                        && p.Approved == (int)Common.CommonEnum.Approved.Pending
                                                                        && p.Turn == 0
                                                                        && p.SignatureCommentInverse == null) //Request comment the signature automatically added when manager write comment
                                                                        .Select(p => new NotificationRequestModel()
                                                                        {
                                                                            UserId = p.UserId,
                                                                            StepNumber = p.StepNumber,
                                                                            RequestId = p.LoanRequestId,
                                                                            SignatureId = p.LoanRequestSignatureId,
                                                                            RequestTypeId = requestTypeId
                                                                        })
                                                                        .ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.PromotionRequest:
                    {
                        requestSigLst = _dbContext.WF_PromotionRequestSignature.Where(p => p.WF_PromotionRequest.DepartmentApproval == (int)Common.CommonEnum.Approved.Pending
                                                                              && p.Approved == (int)Common.CommonEnum.Approved.Pending
                                                                              && p.Turn == 0
                                                                              && p.SignatureCommentInverse == null) //Request comment the signature automatically added when manager write comment
                                                                              .Select(p => new NotificationRequestModel()
                                                                              {
                                                                                  UserId = p.UserCode,
                                                                                  StepNumber = p.StepNumber,
                                                                                  RequestId = p.PromotionRequestCode,
                                                                                  SignatureId = p.PromotionRequestSignatureCode,
                                                                                  RequestTypeId = requestTypeId
                                                                              })
                                                                              .ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.PenaltyRequest:
                    {
                        requestSigLst = _dbContext.WF_PenaltyRequestSignature.Where(p => p.WF_PenaltyRequest.DepartmentApproval == (int)Common.CommonEnum.Approved.Pending
                                                                           && p.Approved == (int)Common.CommonEnum.Approved.Pending
                                                                           && p.Turn == 0
                                                                           && p.SignatureCommentInverse == null) //Request comment the signature automatically added when manager write comment
                                                                           .Select(p => new NotificationRequestModel()
                                                                           {
                                                                               UserId = p.UserCode,
                                                                               StepNumber = p.StepNumber,
                                                                               RequestId = p.PenaltyRequestCode,
                                                                               SignatureId = p.PenaltyRequestSignatureCode,
                                                                               RequestTypeId = requestTypeId
                                                                           })
                                                                           .ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.NewEmployeesRequest:
                    {
                        requestSigLst = _dbContext.WF_NewEmployeesRequestSignature.Where(p => p.WF_NewEmployeesRequest.DepartmentApproval == (int)Common.CommonEnum.Approved.Pending
                                                                                 && p.Approved == (int)Common.CommonEnum.Approved.Pending
                                                                                 && p.Turn == 0
                                                                                 && p.SignatureCommentInverse == null) //Request comment the signature automatically added when manager write comment
                                                                                 .Select(p => new NotificationRequestModel()
                                                                                 {
                                                                                     UserId = p.UserCode,
                                                                                     StepNumber = p.StepNumber,
                                                                                     RequestId = p.NewEmployeesRequestCode,
                                                                                     SignatureId = p.NewEmployeesRequestSignatureCode,
                                                                                     RequestTypeId = requestTypeId
                                                                                 })
                                                                                 .ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.DisclaimerForm:
                    {
                        // With no parent condition, a pending disclaimer signature is picked up
                        // whatever state its related request is in.
                        requestSigLst = _dbContext.WF_DisclaimerRequestSignature.Where(p => p.Approved == (int)Common.CommonEnum.Approved.Pending
                                                                          && p.Turn == 0
                                                                          && p.SignatureCommentInverse == null) //Request comment the signature automatically added when manager write comment
                                                                          .Select(p => new NotificationRequestModel()
                                                                          {
                                                                              UserId = p.UserCode,
                                                                              StepNumber = p.StepNumber,
                                                                              RequestId = p.RequestCode,
                                                                              SignatureId = p.DisclaimerRequestSignatureCode,
                                                                              RequestTypeId = requestTypeId
                                                                          })
                                                                          .ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.ChangeOfWeekholiday:
                    {
                        requestSigLst = _dbContext.WF_ChangeDayoffRequestSignature.Where(p => p.WF_ChangeDayoffRequest.DepartmentApproval == (int)Common.CommonEnum.Approved.Pending
                                                                               && p.Approved == (int)Common.CommonEnum.Approved.Pending
                                                                               && p.Turn == 0
                                                                               && p.SignatureCommentInverse == null) //Request comment the signature automatically added when manager write comment
                                                                               .Select(p => new NotificationRequestModel()
                                                                               {
                                                                                   UserId = p.UserId,
                                                                                   StepNumber = p.StepNumber,
                                                                                   RequestId = p.ChangeDayoffRequestId,
                                                                                   SignatureId = p.ChangeDayoffRequestSignatureId,
                                                                                   RequestTypeId = requestTypeId
                                                                               })
                                                                               .ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.OvertimeRequestFinal:
                    {
                        // Final-chain signatures are read from their own table but filtered on the
                        // overtime request's FinalApproval. They therefore qualify only while
                        // final approval is still pending.
                        requestSigLst =
                            _dbContext.WF_OverTimeRequestFinalSignature
                            .Where(p => p.WF_OverTimeRequest.FinalApproval == (int)Common.CommonEnum.Approved.Pending
                            && p.Approved == (int)Common.CommonEnum.Approved.Pending
                            && p.Turn == 0)
                            .Select(p => new NotificationRequestModel()
                            {
                                UserId = p.UserId,
                                StepNumber = p.StepNumber,
                                RequestId = p.OverTimeRequestId,
                                RequestTypeId = requestTypeId,
                                SignatureId = p.OverTimeRequestFinalSignatureId
                            })
                            .ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.CompensationForADayOfRest:
                    {
                        // The regular compensation chain has the same filters as the other regular
                        // types.
                        requestSigLst =
                            _dbContext.WF_CompensationRequestForADayOfRestSignature
                            .Where(p => p.WF_CompensationRequestForADayOfRest.DepartmentApproval == (int)Common.CommonEnum.Approved.Pending
                            && p.Approved == (int)Common.CommonEnum.Approved.Pending
                            && p.Turn == 0
                            && p.SignatureCommentInverse == null) //Request comment the signature automatically added when manager write comment
                            .Select(p => new NotificationRequestModel()
                            {
                                UserId = p.UserId,
                                StepNumber = p.StepNumber,
                                RequestId = p.CompensationRequestForADayOfRestId,
                                SignatureId = p.CompensationRequestForADayOfRestSignatureId,
                                RequestTypeId = requestTypeId
                            })
                            .ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.CompensationForADayOfRestFinal:
                    {
                        // Filtered on the parent's FinalApproval, as in the overtime final chain,
                        // with no inverse-comment condition.
                        requestSigLst =
                            _dbContext.WF_CompensationRequestFinalDayRestSignature
                            .Where(p => p.WF_CompensationRequestForADayOfRest.FinalApproval == (int)Common.CommonEnum.Approved.Pending
                            && p.Approved == (int)Common.CommonEnum.Approved.Pending
                            && p.Turn == 0)
                            .Select(p => new NotificationRequestModel()
                            {
                                UserId = p.UserId,
                                StepNumber = p.StepNumber,
                                RequestId = p.CompensationRequestForADayOfRestId,
                                SignatureId = p.CompensationRequestFinalDayRestSignatureId,
                                RequestTypeId = requestTypeId
                            })
                            .ToList();
                        break;
                    }
                // Every variable type shares the master tables. The RequestTypeCode condition on
                // the parent keeps each type's signatures out of the other types' lists.
                default:
                    {
                        //VariableRequest
                        requestSigLst = _dbContext.WF_MasterRequestsSignature.Where(p => p.WF_MasterRequests.DepartmentApproval == (int)Common.CommonEnum.Approved.Pending
                                                                          && p.Approved == (int)Common.CommonEnum.Approved.Pending
                                                                          && p.Turn == 0
                                                                          && p.SignatureCommentInverse == null //Request comment the signature automatically added when manager write comment
                                                                          && p.WF_MasterRequests.RequestTypeCode == requestTypeId) //By Request Id
                                                                          .Select(p => new NotificationRequestModel()
                                                                          {
                                                                              UserId = p.UserCode,
                                                                              StepNumber = p.StepNumber,
                                                                              RequestId = p.MasterRequestCode,
                                                                              SignatureId = p.MasterRequestSignatureCode,
                                                                              RequestTypeId = requestTypeId
                                                                          })
                                                                          .ToList();
                        break;
                    }
            }
            return requestSigLst;
        }

        private string RazorParse(string body, object model)
        {
            return Razor.Parse("@model " + model.GetType().FullName + Environment.NewLine + body, model);
        }
        /// <summary>
        /// Send Mail
        /// </summary>
        /// <param name="to"></param>
        /// <param name="cc"></param>
        /// <param name="bcc"></param>
        /// <param name="attachments"></param>
        /// <param name="subject"></param>
        /// <param name="mailBody"></param>
        /// <returns></returns>
        private bool SendMailWithEmbeddedImages(List<MailAddress> to, List<MailAddress> cc, List<MailAddress> bcc,
                                          List<Attachment> attachments, string subject, string mailBody)
        {
            // Settings are always read in English, whatever language this repository was built
            // with. They are read again for every email sent.
            var configParameterRepository = new ConfigParameterRepository(ConnectionString, Languages.English);
            // Category 1 must hold all five outgoing mail keys read below.
            var outGoingSetting = configParameterRepository.GetByCategory(1);
            // Single throws when a key is missing or duplicated in config category 1. These
            // lookups sit outside the try, so a bad mail configuration throws out of the reminder
            // run instead of returning false.
            var mailHost = outGoingSetting.Single(p => p.ConfigKey == "MailHost").ConfigValue;
            var mailUserName = outGoingSetting.Single(p => p.ConfigKey == "MailUserName").ConfigValue;
            var mailPassword = outGoingSetting.Single(p => p.ConfigKey == "MailPassword").ConfigValue;
            var mailPort = outGoingSetting.Single(p => p.ConfigKey == "MailPort").ConfigValue;
            var mailSenderName = outGoingSetting.Single(p => p.ConfigKey == "MailSenderName").ConfigValue;
            try
            {
                // A non-numeric MailPort, or a MailUserName that is not a valid address, throws
                // inside the try. Either reports a failed send rather than ending the run.
                using (var smtp = new SmtpClient(mailHost, Convert.ToInt32(mailPort)))
                {
                    var message = new MailMessage
                    {
                        From = new MailAddress(mailUserName, mailSenderName)
                    };
                    // Null lists are accepted for each recipient kind. The reminder callers always
                    // pass lists from GetToMailingList, which are never null.
                    if (to != null)
                    {
                        foreach (var emailTo in to)
                        {
                            message.To.Add(emailTo);
                        }
                    }

                    if (cc != null)
                    {
                        foreach (var emailCc in cc)
                        {
                            message.CC.Add(emailCc);
                        }
                    }

                    if (bcc != null)
                    {
                        foreach (var emailBcc in bcc)
                        {
                            message.Bcc.Add(emailBcc);
                        }
                    }

                    // Both reminder callers pass null here, so no attachment is added on these
                    // paths.
                    if (attachments != null)
                    {
                        foreach (var attachment in attachments)
                        {
                            message.Attachments.Add(attachment);
                        }
                    }

                    message.Body = mailBody;
                    message.Subject = subject;
                    message.IsBodyHtml = true;
                    //Send grid credentials and host
                    if (mailHost == "smtp.sendgrid.net")
                    { 
                        // When the host equals the value compared above, fixed credentials replace
                        // the configured user name and password for login. The configured user
                        // name is still used as the From address.
                        smtp.UseDefaultCredentials = false;
                        smtp.Credentials = new NetworkCredential("apikey", "YOUR_SENDGRID_API_KEY");
                    }
                    else if (!string.IsNullOrEmpty(mailUserName) && !string.IsNullOrEmpty(mailPassword))
                    {
                        // Credentials are set only when both values are present. Otherwise the
                        // client connects without logging in, because UseDefaultCredentials keeps
                        // its default of false and no credentials are assigned.
                        smtp.UseDefaultCredentials = false;
                        smtp.Credentials = new NetworkCredential(mailUserName, mailPassword);
                    }
                    smtp.DeliveryMethod = SmtpDeliveryMethod.Network;
                    // SSL is always on, so the configured host and port must accept a secure
                    // connection.
                    smtp.EnableSsl = true;
                    // int.MaxValue milliseconds is about 24.8 days. A server that accepts the
                    // connection but never answers keeps the job blocked for effectively that
                    // long.
                    smtp.Timeout = int.MaxValue;
                    // Send blocks until the server accepts or refuses the message. Any exception
                    // from it, including a refused recipient, becomes a false return below.
                    smtp.Send(message);
                    // True means the server accepted the message for sending, not that it reached
                    // the recipients.
                    return true;
                }
            }
            catch (Exception)
            {
                // The exception is discarded, so callers see only false and leave their rows
                // pending for the next run.
                return false;
            }
        }

        /// <summary>
        /// Resolves user ids to mail addresses, using the user's own Email and falling back to the
        /// linked employee's EMail. Users with neither are dropped, and an empty id list gives an
        /// empty result. Duplicate ids collapse, because the ids are matched with a SQL IN. A
        /// malformed stored address makes the MailAddress constructor throw FormatException outside
        /// any try.
        /// </summary>
        private List<MailAddress> GetToMailingList(List<int> userIdz)
        {
            // The IN filter and the address fallback run in the database. The empty-address filter
            // and the MailAddress construction run in memory after ToList, where MailAddress can
            // be built.
            var toMailingList = _dbContext.SecurityUsers
             .Where(p => userIdz.Contains(p.SecurityUserCode)).Include(p => p.Employee).Select(p => new SecurityUserModel()
             {
                 Email = string.IsNullOrEmpty(p.Email) ? p.Employee.EMail : p.Email,
                 Name = p.Name,
                 RecieveEmailNotifications = p.RecieveEmailNotifications
             }).ToList().Where(p => !string.IsNullOrEmpty(p.Email))
             .Select(user => new MailAddress(user.Email, user.Name)).ToList();
            return toMailingList;
        }

        /// <summary>
        /// Get the date of the previous signature (or of the request creation) for a pending signature
        /// </summary>
        /// <param name="requestTypeId"></param>
        /// <param name="requestSig"></param>
        /// <returns></returns>
        private DateTime? GetLastSignatureDate(int requestTypeId, NotificationRequestModel requestSig)
        {
            // Every switch branch, the default included, overwrites this initial DateTime.Now. The
            // method therefore returns only what the queries find, and returns null when the
            // request row, the previous step's signature row, or that row's date is missing.
            // Callers skip null dates, so such signatures are never reminded about and never
            // auto-approved.
            DateTime? dateTime = DateTime.Now;
            // The wait is measured from the previous step. Step N has been waiting since step N-1
            // was signed, and step 1 since the request was created. Example: a pending step 3
            // signature is dated by the SignatureDate of step 2 of the same request. If two rows
            // share that step, FirstOrDefault has no ordering, so either one may be used.
            var previousStep = requestSig.StepNumber - 1;
            // Each case picks its own request date column, AddDate, RecordAddDate or CreationDate,
            // and its own key column. The rest of the class depends only on the returned date.
            switch (requestTypeId)
            {
                case (int)CommonEnum.RequestType.VacationRequest:
                    {
                        // Example: a vacation request added Monday at 08:00 whose step 1 is
                        // pending is dated by AddDate. On Tuesday at 14:00 the callers measure a
                        // wait of 30 hours.
                        dateTime = requestSig.StepNumber == 1 ?
                            _dbContext.WF_VacationRequest.FirstOrDefault(p => p.VacationRequestId == requestSig.RequestId)?.AddDate
                            : _dbContext.WF_VacationRequestSignature.FirstOrDefault(p => p.VacationRequestId == requestSig.RequestId && p.StepNumber == previousStep)?.SignatureDate;
                        break;
                    }
                case (int)CommonEnum.RequestType.ShortageRequest:
                    {
                        // Shortage requests are dated from the permission tables, as in the
                        // pending lookups.
                        dateTime = requestSig.StepNumber == 1 ?
                            _dbContext.WF_PermissionRequest.FirstOrDefault(p => p.PermissionRequestId == requestSig.RequestId)?.AddDate
                            : _dbContext.WF_PermissionRequestSignature.FirstOrDefault(p => p.PermissionRequestId == requestSig.RequestId && p.StepNumber == previousStep)?.SignatureDate;
                        break;
                    }
                case (int)CommonEnum.RequestType.OvertimeRequest:
                    {
                        // Step 1 of a regular overtime request is dated by RecordAddDate.
                        dateTime = requestSig.StepNumber == 1 ?
                            _dbContext.WF_OverTimeRequest.FirstOrDefault(p => p.OverTimeRequestId == requestSig.RequestId)?.RecordAddDate
                            : _dbContext.WF_OverTimeRequestSignature.FirstOrDefault(p => p.OverTimeRequestId == requestSig.RequestId && p.StepNumber == previousStep)?.SignatureDate;
                        break;
                    }
                case (int)CommonEnum.RequestType.AirTicketRequest:
                    {
                        // Step 1 of an air ticket request is dated by CreationDate, keyed by
                        // AirTicketRequestCode.
                        dateTime = requestSig.StepNumber == 1 ?
                            _dbContext.WF_AirTicketRequest.FirstOrDefault(p => p.AirTicketRequestCode == requestSig.RequestId)?.CreationDate
                            : _dbContext.WF_AirTicketRequestSignature.FirstOrDefault(p => p.AirTicketRequestCode == requestSig.RequestId && p.StepNumber == previousStep)?.SignatureDate;
                        break;
                    }
                case (int)CommonEnum.RequestType.NewHireRequest:
                    {
                        dateTime = requestSig.StepNumber == 1 ?
                            _dbContext.WF_NewHireRequest.FirstOrDefault(p => p.NewHireRequestCode == requestSig.RequestId)?.CreationDate
                            : _dbContext.WF_NewHireRequestSignature.FirstOrDefault(p => p.NewHireRequestCode == requestSig.RequestId && p.StepNumber == previousStep)?.SignatureDate;
                        break;
                    }
                case (int)CommonEnum.RequestType.FingerPrintRequest:
                    {
                        // Finger-print requests use RecordAddDate for step 1, like overtime and
                        // loan requests.
                        dateTime = requestSig.StepNumber == 1 ?
                            _dbContext.WF_FingerPrintRequest.FirstOrDefault(p => p.FingerPrintRequestId == requestSig.RequestId)?.RecordAddDate
                            : _dbContext.WF_FingerPrintRequestSignature.FirstOrDefault(p => p.FingerPrintRequestId == requestSig.RequestId && p.StepNumber == previousStep)?.SignatureDate;
                        break;
                    }
                case (int)CommonEnum.RequestType.ResignationRequest:
                    {
                        dateTime = requestSig.StepNumber == 1 ?
                            _dbContext.WF_ResignationRequest.FirstOrDefault(p => p.ResignationRequestCode == requestSig.RequestId)?.CreationDate
                            : _dbContext.WF_ResignationRequestSignature.FirstOrDefault(p => p.ResignationRequestCode == requestSig.RequestId && p.StepNumber == previousStep)?.SignatureDate;
                        break;
                    }
                case (int)CommonEnum.RequestType.CasualRequest:
                    {
                        // Casual requests use CreationDate for step 1 and Code-suffixed keys
                        // throughout.
                        dateTime = requestSig.StepNumber == 1 ?
                            _dbContext.WF_CasualRequest.FirstOrDefault(p => p.CasualRequestCode == requestSig.RequestId)?.CreationDate
                            : _dbContext.WF_CasualRequestSignature.FirstOrDefault(p => p.CasualRequestCode == requestSig.RequestId && p.StepNumber == previousStep)?.SignatureDate;
                        break;
                    }
                case (int)CommonEnum.RequestType.LoanRequest:
                    {
                        // Loan requests use RecordAddDate for step 1.
                        dateTime = requestSig.StepNumber == 1 ?
                            _dbContext.WF_LoanRequest.FirstOrDefault(p => p.LoanRequestId == requestSig.RequestId)?.RecordAddDate
                            : _dbContext.WF_LoanRequestSignature.FirstOrDefault(p => p.LoanRequestId == requestSig.RequestId && p.StepNumber == previousStep)?.SignatureDate;
                        break;
                    }
                case (int)CommonEnum.RequestType.PromotionRequest:
                    {
                        dateTime = requestSig.StepNumber == 1 ?
                            _dbContext.WF_PromotionRequest.FirstOrDefault(p => p.PromotionRequestCode == requestSig.RequestId)?.CreationDate
                            : _dbContext.WF_PromotionRequestSignature.FirstOrDefault(p => p.PromotionRequestCode == requestSig.RequestId && p.StepNumber == previousStep)?.SignatureDate;
                        break;
                    }
                case (int)CommonEnum.RequestType.PenaltyRequest:
                    {
                        // Penalty requests use CreationDate for step 1 and the previous penalty
                        // signature for later steps.
                        dateTime = requestSig.StepNumber == 1 ?
                            _dbContext.WF_PenaltyRequest.FirstOrDefault(p => p.PenaltyRequestCode == requestSig.RequestId)?.CreationDate
                            : _dbContext.WF_PenaltyRequestSignature.FirstOrDefault(p => p.PenaltyRequestCode == requestSig.RequestId && p.StepNumber == previousStep)?.SignatureDate;
                        break;
                    }
                case (int)CommonEnum.RequestType.NewEmployeesRequest:
                    {
                        dateTime = requestSig.StepNumber == 1 ?
                            _dbContext.WF_NewEmployeesRequest.FirstOrDefault(p => p.NewEmployeesRequestCode == requestSig.RequestId)?.CreationDate
                            : _dbContext.WF_NewEmployeesRequestSignature.FirstOrDefault(p => p.NewEmployeesRequestCode == requestSig.RequestId && p.StepNumber == previousStep)?.SignatureDate;
                        break;
                    }
                case (int)CommonEnum.RequestType.DisclaimerForm:
                    {
                        // For the disclaimer form, steps after 1 use the previous disclaimer
                        // signature. Step 1 uses the request the disclaimer belongs to: the
                        // vacation request's AddDate when requestSig.RequestTypeId is the vacation
                        // type, otherwise the resignation request's CreationDate.
                        // GetRequestSigLstByUser copies RequestTypeId from the disclaimer row.
                        // GetPendingRequestSigLstByUser sets it to the disclaimer type itself, so
                        // on the auto-approval path the type is read from the disclaimer signature row.
                        var relatedRequestTypeId = requestSig.RequestTypeId == (int)CommonEnum.RequestType.DisclaimerForm
                            ? _dbContext.WF_DisclaimerRequestSignature.Where(p => p.DisclaimerRequestSignatureCode == requestSig.SignatureId).Select(p => p.RequestTypeId).FirstOrDefault()
                            : requestSig.RequestTypeId;
                        dateTime = requestSig.StepNumber != 1 ? _dbContext.WF_DisclaimerRequestSignature.FirstOrDefault(p => p.RequestCode == requestSig.RequestId && p.StepNumber == previousStep)?.SignatureDate
                        : relatedRequestTypeId == (int)CommonEnum.RequestType.VacationRequest ? _dbContext.WF_VacationRequest.FirstOrDefault(p => p.VacationRequestId == requestSig.RequestId)?.AddDate
                        : _dbContext.WF_ResignationRequest.FirstOrDefault(p => p.ResignationRequestCode == requestSig.RequestId)?.CreationDate;
                        break;

                    }
                case (int)CommonEnum.RequestType.ChangeOfWeekholiday:
                    {
                        // Step 1 of a day-off change is dated by RecordAddDate.
                        dateTime = requestSig.StepNumber == 1 ?
                            _dbContext.WF_ChangeDayoffRequest.FirstOrDefault(p => p.ChangeDayoffRequestId == requestSig.RequestId)?.RecordAddDate
                            : _dbContext.WF_ChangeDayoffRequestSignature.FirstOrDefault(p => p.ChangeDayoffRequestId == requestSig.RequestId && p.StepNumber == previousStep)?.SignatureDate;
                        break;
                    }
                case (int)CommonEnum.RequestType.OvertimeRequestFinal:
                    {
                        // If the regular chain has no signature rows, step 1 of the final chain
                        // gets a null date. That step is then neither reminded about nor
                        // auto-approved.
                        dateTime = requestSig.StepNumber != 1 ?
                            _dbContext.WF_OverTimeRequestFinalSignature.FirstOrDefault(p => p.OverTimeRequestId == requestSig.RequestId && p.StepNumber == previousStep)?.SignatureDate //if step number is 1 pick the last overtime signature, else the previous final signature
                            : _dbContext.WF_OverTimeRequestSignature.Where(p => p.OverTimeRequestId == requestSig.RequestId).OrderByDescending(p => p.StepNumber).FirstOrDefault()?.SignatureDate;
                        break;
                    }
                case (int)CommonEnum.RequestType.CompensationForADayOfRest:
                    {
                        // The condition is written the other way round, but it has the usual
                        // shape: step 1 reads the request's RecordAddDate and later steps read the
                        // previous signature.
                        dateTime = requestSig.StepNumber != 1 ?
                            _dbContext.WF_CompensationRequestForADayOfRestSignature
                            .FirstOrDefault(p => p.CompensationRequestForADayOfRestId == requestSig.RequestId && p.StepNumber == previousStep)?.SignatureDate
                        : _dbContext.WF_CompensationRequestForADayOfRest.FirstOrDefault(p => p.CompensationRequestForADayOfRestId == requestSig.RequestId)?.RecordAddDate;
                        break;
                    }
                case (int)CommonEnum.RequestType.CompensationForADayOfRestFinal:
                    {
                        // Works the same way as the overtime final chain. Step 1 of the final
                        // chain is dated by the regular chain's signature with the highest
                        // StepNumber, and later final steps are dated by the previous final step.
                        dateTime = requestSig.StepNumber != 1 ?
                           _dbContext.WF_CompensationRequestFinalDayRestSignature.FirstOrDefault(p => p.CompensationRequestForADayOfRestId == requestSig.RequestId && p.StepNumber == previousStep)?.SignatureDate
                            : _dbContext.WF_CompensationRequestForADayOfRestSignature.Where(p => p.CompensationRequestForADayOfRestId == requestSig.RequestId).OrderByDescending(p => p.StepNumber).FirstOrDefault()?.SignatureDate;
                        break;
                    }
                // Variable requests read the master tables keyed by MasterRequestCode alone. No
                // type condition is needed, because the code already identifies one request.
                default:
                    {
                        //Variable Request
                        dateTime = requestSig.StepNumber == 1 ?
                            _dbContext.WF_MasterRequests.FirstOrDefault(p => p.MasterRequestCode == requestSig.RequestId)?.CreationDate
                            : _dbContext.WF_MasterRequestsSignature.FirstOrDefault(p => p.MasterRequestCode == requestSig.RequestId && p.StepNumber == previousStep)?.SignatureDate;
                        break;
                    }
            }

            return dateTime;
        }

        /// <summary>
        /// Get the list of signatures related to the user Id (User Id + request type) pendings
        /// </summary>
        /// <param name="requestTypeId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        private List<NotificationRequestModel> GetRequestSigLstByUser(int requestTypeId, int userId)
        {
            // Only StepNumber, RequestId and, for most types, SignatureId are filled. UserId stays
            // at its default in every case, and RequestTypeId is filled only in the disclaimer
            // case.
            var requestSigLst = new List<NotificationRequestModel>();
            // For each type, the approver column (UserId or UserCode) matches the one
            // GetPendingRequestUserIdLst reads. An approver listed there therefore finds their own
            // signatures here.
            switch (requestTypeId)
            {
                case (int)CommonEnum.RequestType.VacationRequest:
                    {
                        // Vacation signatures are matched on UserId, the column the vacation
                        // user-id list returns.
                        requestSigLst = _dbContext.WF_VacationRequestSignature.Where(p => p.Approved == (int)Common.CommonEnum.Approved.Pending
                                                                             && p.Turn == 0
                                                                             && p.UserId == userId) //By User
                                                                             .Select(p => new NotificationRequestModel()
                                                                             {
                                                                                 StepNumber = p.StepNumber,
                                                                                 RequestId = p.VacationRequestId,
                                                                                 SignatureId = p.VacationRequestSignatureId
                                                                             })
                                                                             .ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.ShortageRequest:
                    {
                        requestSigLst = _dbContext.WF_PermissionRequestSignature.Where(p => p.Approved == (int)Common.CommonEnum.Approved.Pending
                                                                           && p.Turn == 0
                                                                           && p.UserId == userId) //By User
                                                                                      .Select(p => new NotificationRequestModel()
                                                                                      {
                                                                                          StepNumber = p.StepNumber,
                                                                                          RequestId = p.PermissionRequestId,
                                                                                          SignatureId = p.PermissionRequestSignatureId
                                                                                      })
                                                                           .ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.OvertimeRequest:
                    {
                        requestSigLst = _dbContext.WF_OverTimeRequestSignature.Where(p => p.Approved == (int)Common.CommonEnum.Approved.Pending
                                                                             && p.Turn == 0
                                                                             && p.UserId == userId) //By User
                                                                                   .Select(p => new NotificationRequestModel()
                                                                                   {
                                                                                       StepNumber = p.StepNumber,
                                                                                       RequestId = p.OverTimeRequestId,
                                                                                       SignatureId = p.OverTimeRequestSignatureId
                                                                                   })
                                                                             .ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.AirTicketRequest:
                    {
                        // Air ticket signatures are matched on UserCode, the column the air ticket
                        // user-id list returns.
                        requestSigLst = _dbContext.WF_AirTicketRequestSignature.Where(p => p.Approved == (int)Common.CommonEnum.Approved.Pending
                                                                              && p.Turn == 0
                                                                              && p.UserCode == userId) //By User
                                                                              .Select(p => new NotificationRequestModel()
                                                                              {
                                                                                  StepNumber = p.StepNumber,
                                                                                  RequestId = p.AirTicketRequestCode,
                                                                                  SignatureId = p.AirTicketRequestSignatureCode
                                                                              })
                                                                              .ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.NewHireRequest:
                    {
                        requestSigLst = _dbContext.WF_NewHireRequestSignature.Where(p => p.Approved == (int)Common.CommonEnum.Approved.Pending
                                                                             && p.Turn == 0
                                                                             && p.UserCode == userId) //By User
                                                                                    .Select(p => new NotificationRequestModel()
                                                                                    {
                                                                                        StepNumber = p.StepNumber,
                                                                                        RequestId = p.NewHireRequestCode,
                                                                                        SignatureId = p.NewHireRequestSignatureCode
                                                                                    })
                                                                             .ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.FingerPrintRequest:
                    {
                        requestSigLst = _dbContext.WF_FingerPrintRequestSignature.Where(p => p.Approved == (int)Common.CommonEnum.Approved.Pending
                                                                               && p.Turn == 0
                                                                               && p.UserId == userId) //By User
                                                                                    .Select(p => new NotificationRequestModel()
                                                                                    {
                                                                                        StepNumber = p.StepNumber,
                                                                                        RequestId = p.FingerPrintRequestId,
                                                                                        SignatureId = p.FingerPrintRequestSignatureId
                                                                                    }).ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.ResignationRequest:
                    {
                        requestSigLst = _dbContext.WF_ResignationRequestSignature.Where(p => p.Approved == (int)Common.CommonEnum.Approved.Pending
                                                                            && p.Turn == 0
                                                                            && p.UserCode == userId) //By User
                                                                                      .Select(p => new NotificationRequestModel()
                                                                                      {
                                                                                          StepNumber = p.StepNumber,
                                                                                          RequestId = p.ResignationRequestCode,
                                                                                          SignatureId = p.ResignationRequestSignatureCode
                                                                                      })
                                                                           .ToList();
                        break;
                    }

                case (int)CommonEnum.RequestType.CasualRequest:
                    {
                        requestSigLst = _dbContext.WF_CasualRequestSignature.Where(p => p.Approved == (int)Common.CommonEnum.Approved.Pending
                                                                          && p.Turn == 0
                                                                          && p.UserCode == userId) //By User
                                                                                       .Select(p => new NotificationRequestModel()
                                                                                       {
                                                                                           StepNumber = p.StepNumber,
                                                                                           RequestId = p.CasualRequestCode,
                                                                                           SignatureId = p.CasualRequestSignatureCode
                                                                                       })
                                                                          .ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.LoanRequest:
                    {
                        requestSigLst = _dbContext.WF_LoanRequestSignature.Where(p => p.Approved == (int)Common.CommonEnum.Approved.Pending
                                                                        && p.Turn == 0
                                                                        && p.UserId == userId) //By User
                                                                                  .Select(p => new NotificationRequestModel()
                                                                                  {
                                                                                      StepNumber = p.StepNumber,
                                                                                      RequestId = p.LoanRequestId,
                                                                                      SignatureId = p.LoanRequestSignatureId
                                                                                  }).ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.PromotionRequest:
                    {
                        requestSigLst = _dbContext.WF_PromotionRequestSignature.Where(p => p.Approved == (int)Common.CommonEnum.Approved.Pending
                                                                              && p.Turn == 0
                                                                              && p.UserCode == userId) //By User
                                                                              .Select(p => new NotificationRequestModel()
                                                                              {
                                                                                  StepNumber = p.StepNumber,
                                                                                  RequestId = p.PromotionRequestCode,
                                                                                  SignatureId = p.PromotionRequestSignatureCode
                                                                              })
                                                                              .ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.PenaltyRequest:
                    {
                        requestSigLst = _dbContext.WF_PenaltyRequestSignature.Where(p => p.Approved == (int)Common.CommonEnum.Approved.Pending
                                                                           && p.Turn == 0
                                                                           && p.UserCode == userId) //By User
                                                                                  .Select(p => new NotificationRequestModel()
                                                                                  {
                                                                                      StepNumber = p.StepNumber,
                                                                                      RequestId = p.PenaltyRequestCode,
                                                                                      SignatureId = p.PenaltyRequestSignatureCode
                                                                                  })
                                                                           .ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.NewEmployeesRequest:
                    {
                        requestSigLst = _dbContext.WF_NewEmployeesRequestSignature.Where(p => p.Approved == (int)Common.CommonEnum.Approved.Pending
                                                                                 && p.Turn == 0
                                                                                 && p.UserCode == userId) //By User
                                                                                         .Select(p => new NotificationRequestModel()
                                                                                         {
                                                                                             StepNumber = p.StepNumber,
                                                                                             RequestId = p.NewEmployeesRequestCode,
                                                                                             SignatureId = p.NewEmployeesRequestSignatureCode
                                                                                         })
                                                                                 .ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.DisclaimerForm:
                    {
                        // Unlike the other cases, this one copies RequestTypeId from each
                        // disclaimer row and leaves SignatureId unset.
                        requestSigLst = _dbContext.WF_DisclaimerRequestSignature.Where(p => p.Approved == (int)Common.CommonEnum.Approved.Pending
                                                                          && p.Turn == 0
                                                                          && p.UserCode == userId) //By User
                                                                                  .Select(p => new NotificationRequestModel()
                                                                                  {
                                                                                      StepNumber = p.StepNumber,
                                                                                      RequestId = p.RequestCode,
                                                                                      RequestTypeId = p.RequestTypeId
                                                                                  })
                                                                          .ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.ChangeOfWeekholiday:
                    {
                        requestSigLst = _dbContext.WF_ChangeDayoffRequestSignature.Where(p => p.Approved == (int)Common.CommonEnum.Approved.Pending
                                                                               && p.Turn == 0
                                                                               && p.UserId == userId) //By User
                                                                               .Select(p => new NotificationRequestModel()
                                                                               {
                                                                                   StepNumber = p.StepNumber,
                                                                                   RequestId = p.ChangeDayoffRequestId,
                                                                                   SignatureId = p.ChangeDayoffRequestSignatureId
                                                                               })
                                                                               .ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.OvertimeRequestFinal:
                    {
                        // The final-chain cases leave SignatureId unset. The reminder path reads
                        // only StepNumber and RequestId from these items.
                        requestSigLst =
                            _dbContext.WF_OverTimeRequestFinalSignature
                            .Where(p => p.Approved == (int)Common.CommonEnum.Approved.Pending
                            && p.Turn == 0
                            && p.UserId == userId) //By User
                            .Select(p => new NotificationRequestModel()
                            {
                                StepNumber = p.StepNumber,
                                RequestId = p.OverTimeRequestId,
                            })
                            .ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.CompensationForADayOfRest:
                    {
                        requestSigLst =
                            _dbContext.WF_CompensationRequestForADayOfRestSignature
                            .Where(p => p.Approved == (int)Common.CommonEnum.Approved.Pending
                            && p.Turn == 0
                            && p.UserId == userId) //By User
                            .Select(p => new NotificationRequestModel()
                            {
                                StepNumber = p.StepNumber,
                                RequestId = p.CompensationRequestForADayOfRestId,
                                SignatureId = p.CompensationRequestForADayOfRestSignatureId
                            })
                            .ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.CompensationForADayOfRestFinal:
                    {
                        requestSigLst =
                            _dbContext.WF_CompensationRequestFinalDayRestSignature
                            .Where(p => p.Approved == (int)Common.CommonEnum.Approved.Pending
                            && p.Turn == 0
                            && p.UserId == userId) //By User
                            .Select(p => new NotificationRequestModel()
                            {
                                StepNumber = p.StepNumber,
                                RequestId = p.CompensationRequestForADayOfRestId
                            })
                            .ToList();
                        break;
                    }
                // The type condition goes through the parent master request, so a variable type's
                // approvers see only signatures of that type.
                default:
                    {
                        //VariableRequest
                        requestSigLst = _dbContext.WF_MasterRequestsSignature.Where(p => p.Approved == (int)Common.CommonEnum.Approved.Pending
                                                                          && p.Turn == 0
                                                                          && p.UserCode == userId //By User
                                                                          && p.WF_MasterRequests.RequestTypeCode == requestTypeId) //By Request Id
                                                                          .Select(p => new NotificationRequestModel()
                                                                          {
                                                                              StepNumber = p.StepNumber,
                                                                              RequestId = p.MasterRequestCode,
                                                                              SignatureId = p.MasterRequestSignatureCode
                                                                          })
                                                                          .ToList();
                        break;
                    }
            }
            return requestSigLst;
        }

        /// <summary>
        /// Distinct approver ids with at least one pending Turn 0 signature of the type. Each id is
        /// listed once however many requests are waiting on that approver.
        /// </summary>
        private List<int> GetPendingRequestUserIdLst(int requestTypeId)
        {
            // Filters only on pending status and Turn 0. An approver whose signatures are all
            // outside the time window is still listed and then produces no row.
            var userIdList = new List<int>();
            switch (requestTypeId)
            {
                case (int)CommonEnum.RequestType.VacationRequest:
                    {
                        // Distinct is part of the database query, so the returned list holds each
                        // id once.
                        userIdList = (from row in _dbContext.WF_VacationRequestSignature
                                      where row.Approved == (int)Common.CommonEnum.Approved.Pending && row.Turn == 0
                                      select row.UserId).Distinct().ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.ShortageRequest:
                    {
                        userIdList = (from row in _dbContext.WF_PermissionRequestSignature
                                      where row.Approved == (int)Common.CommonEnum.Approved.Pending && row.Turn == 0
                                      select row.UserId).Distinct().ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.OvertimeRequest:
                    {
                        userIdList = (from row in _dbContext.WF_OverTimeRequestSignature
                                      where row.Approved == (int)Common.CommonEnum.Approved.Pending && row.Turn == 0
                                      select row.UserId).Distinct().ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.AirTicketRequest:
                    {
                        userIdList = (from row in _dbContext.WF_AirTicketRequestSignature
                                      where row.Approved == (int)Common.CommonEnum.Approved.Pending && row.Turn == 0
                                      select row.UserCode).Distinct().ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.NewHireRequest:
                    {
                        userIdList = (from row in _dbContext.WF_NewHireRequestSignature
                                      where row.Approved == (int)Common.CommonEnum.Approved.Pending && row.Turn == 0
                                      select row.UserCode).Distinct().ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.FingerPrintRequest:
                    {
                        userIdList = (from row in _dbContext.WF_FingerPrintRequestSignature
                                      where row.Approved == (int)Common.CommonEnum.Approved.Pending && row.Turn == 0
                                      select row.UserId).Distinct().ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.ResignationRequest:
                    {
                        userIdList = (from row in _dbContext.WF_ResignationRequestSignature
                                      where row.Approved == (int)Common.CommonEnum.Approved.Pending && row.Turn == 0
                                      select row.UserCode).Distinct().ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.CasualRequest:
                    {
                        userIdList = (from row in _dbContext.WF_CasualRequestSignature
                                      where row.Approved == (int)Common.CommonEnum.Approved.Pending && row.Turn == 0
                                      select row.UserCode).Distinct().ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.LoanRequest:
                    {
                        userIdList = (from row in _dbContext.WF_LoanRequestSignature
                                      where row.Approved == (int)Common.CommonEnum.Approved.Pending && row.Turn == 0
                                      select row.UserId).Distinct().ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.PromotionRequest:
                    {
                        userIdList = (from row in _dbContext.WF_PromotionRequestSignature
                                      where row.Approved == (int)Common.CommonEnum.Approved.Pending && row.Turn == 0
                                      select row.UserCode).Distinct().ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.PenaltyRequest:
                    {
                        userIdList = (from row in _dbContext.WF_PenaltyRequestSignature
                                      where row.Approved == (int)Common.CommonEnum.Approved.Pending && row.Turn == 0
                                      select row.UserCode).Distinct().ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.NewEmployeesRequest:
                    {
                        userIdList = (from row in _dbContext.WF_NewEmployeesRequestSignature
                                      where row.Approved == (int)Common.CommonEnum.Approved.Pending && row.Turn == 0
                                      select row.UserCode).Distinct().ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.DisclaimerForm:
                    {
                        // Disclaimer approvers are listed from the disclaimer table alone,
                        // whatever request type the disclaimer belongs to.
                        userIdList = (from row in _dbContext.WF_DisclaimerRequestSignature
                                      where row.Approved == (int)Common.CommonEnum.Approved.Pending && row.Turn == 0
                                      select row.UserCode).Distinct().ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.ChangeOfWeekholiday:
                    {
                        userIdList = (from row in _dbContext.WF_ChangeDayoffRequestSignature
                                      where row.Approved == (int)Common.CommonEnum.Approved.Pending && row.Turn == 0
                                      select row.UserId).Distinct().ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.OvertimeRequestFinal:
                    {
                        userIdList =
                            (from row in _dbContext.WF_OverTimeRequestFinalSignature
                             where row.Approved == (int)Common.CommonEnum.Approved.Pending && row.Turn == 0
                             select row.UserId).Distinct().ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.CompensationForADayOfRest:
                    {
                        userIdList =
                             (from row in _dbContext.WF_CompensationRequestForADayOfRestSignature
                              where row.Approved == (int)Common.CommonEnum.Approved.Pending && row.Turn == 0
                              select row.UserId).Distinct().ToList();
                        break;
                    }
                case (int)CommonEnum.RequestType.CompensationForADayOfRestFinal:
                    {
                        userIdList =
                            (from row in _dbContext.WF_CompensationRequestFinalDayRestSignature
                             where row.Approved == (int)Common.CommonEnum.Approved.Pending && row.Turn == 0
                             select row.UserId).Distinct().ToList();
                        break;
                    }
                // The join to the master request limits the ids to the one variable type passed
                // in.
                default:
                    {
                        //VariableRequest
                        userIdList = (from row in _dbContext.WF_MasterRequestsSignature
                                      where row.Approved == (int)Common.CommonEnum.Approved.Pending && row.Turn == 0 && row.WF_MasterRequests.RequestTypeCode == requestTypeId //By Request Id
                                      select row.UserCode).Distinct().ToList();
                        break;
                    }
            }
            return userIdList;
        }

        #region convert datetime to hijri

        /// <summary>
        /// Formats the date part only, shifted by hijriDateDifference days. Calendar "H" gives
        /// Hijri and "G" gives Gregorian; any other value returns an empty string.
        /// </summary>
        public string ConvertDateCalendar(DateTime dateTime, string calendar, string culture, string format, int hijriDateDifference = 0)
        {
            // Lower-casing makes the en- prefix check below case-insensitive. CultureInfo accepts
            // the lower-case name.
            culture = culture.ToLower();
            // Only the Hijri path can change the culture. A Gregorian request keeps the caller's
            // culture as given.
            if (calendar == "H")
            {
                // HijriCalendar is not an allowed calendar for en- cultures, and assigning it to
                // their DateTimeFormat throws ArgumentOutOfRangeException, so those cultures are
                // switched to ar-sa. Any other culture without Hijri among its optional calendars
                // still throws.
                if (culture.StartsWith("en-"))
                {
                    culture = "ar-sa";
                }
            }
            // Passing false ignores the machine's regional overrides, so the output does not
            // depend on the server's user settings.
            var dat = new CultureInfo(culture, false).DateTimeFormat;
            switch (calendar)
            {
                case "H":
                    dat.Calendar = new HijriCalendar();
                    break;
                case "G":
                    dat.Calendar = new GregorianCalendar();
                    break;
                // An unknown calendar value returns before any formatting. ConvertDateToHijri
                // always passes "H", so it never slices this empty string.
                default:
                    return "";
            }
            // The "d" format resolves to this pattern, which gives the fixed 10-character
            // day/month/year string that ConvertDateToHijri slices.
            dat.ShortDatePattern = "dd/MM/yyyy";
            // The date part is taken before the shift, so the time of day never moves the result.
            // Example: with hijriDateDifference -1, every time on a given day formats as the
            // previous day's date.
            return dateTime.Date.AddDays(hijriDateDifference).ToString(format, dat);
        }

        /// <summary>
        /// Always asks for the Hijri calendar in ar-sa with the "d" format, so the result has the
        /// fixed dd/MM/yyyy layout that the slicing below expects.
        /// </summary>
        public string ConvertDateToHijri(DateTime dateTime, int hijriDateDifference = 0)
        {
            var res = ConvertDateCalendar(dateTime, "H", "ar-sa", "d", hijriDateDifference);
            // Reorders dd/MM/yyyy into yyyy/MM/dd by position. Example: "05/09/1445" becomes
            // "1445/09/05". This depends on the pattern set in ConvertDateCalendar.
            return res.Substring(6, 4) + "/" + res.Substring(3, 2) + "/" + res.Substring(0, 2);
        }

        #endregion

        #endregion
    }
}
