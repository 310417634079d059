/*
 * Serves the pages and JSON endpoints that create, route, send back, close and delete
 * EmpTransaction records and their history rows. Each action checks a privilege through
 * CheckAuthorization, builds its own EmpTransactionRepository, and treats a positive
 * OperationResult as success. Actions that route a transaction to another user write the history
 * row and an in-app notification inside one TransactionScope, and only after that scope is
 * disposed do they start an email to the same recipient. When AppSettings.AuditingDataEnabled is
 * on, the state before the change is read first, and after a successful change a background thread
 * writes an audit entry comparing old and new.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Threading;
using System.Transactions;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Helper;
using ERPWeb.WebModels;
using BLL.AdminComm;
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.AdminComm;
using Models.AdminComm.Resources;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Personal;
using ERPWeb.Controllers;
using DALTATOArchitectureBase.Paging;
using DALTATOWeb.Helper;

namespace ERPWeb.Areas.AdminComm.Controllers
{
    /// <summary>
    /// Holds no fields of its own. Every action reads the signed-in user, connection string and
    /// language afresh and creates new repositories, so nothing carries over between requests.
    /// </summary>
    public class xxEmpTransactionController : BaseController
    {
        #region Actions

        /// <summary>
        /// Landing page for the list. The Audit filter applies, and a user without
        /// ViewEmpTransaction gets the UnAuthorized view instead.
        /// </summary>
        [Audit]
        public ActionResult Index()
        {
            #region Authorization

            if (!CheckAuthorization((int)AdminCommPrivileges.ViewEmpTransaction)) return View(UnAuthorized);

            #endregion

            return View();
        }

        /// <summary>
        /// Grid data source. The Kendo request's paging is converted to a paging request, and the
        /// repository returns one page of items plus the full match count.
        /// </summary>
        public ActionResult EmpTransaction_Read([DataSourceRequest] DataSourceRequest request,
            EmpTransactionSearch search)
        {
            // A missing search still gets a fresh object, because the next two lines must write
            // the user scope into it.
            if (search == null)
                search = new EmpTransactionSearch();

            // User code and location always come from the signed-in user and overwrite any values
            // the client sent for them.
            search.SrchUserCode = CurrentUser.UserCode;
            search.SrchLocationCode = CurrentUser.LocationCode;

            EmpTransactionRepository repository = new EmpTransactionRepository(ConnectionString, CurrentLanguage);
            PagingResult<EmpTransactionModel> result =
                repository.GetEmpTransactions(search, ConvertDataSourceRequestToPagingRequest(request));

            // Data and Total are filled by hand instead of through ToDataSourceResult, because the
            // repository has already paged. Total is the full count, not the page size.
            DataSourceResult resultList = new DataSourceResult()
            {
                Data = result.Items,
                Total = result.Count
            };

            return Json(resultList);
        }

        /// <summary>
        /// Unlike the main grid, the whole history list for transCode is loaded. ToDataSourceResult
        /// then applies the request's paging, sorting and filtering in memory.
        /// </summary>
        public ActionResult EmpTransactionHistories_Read([DataSourceRequest] DataSourceRequest request, int transCode)
        {
            EmpTransactionRepository repository = new EmpTransactionRepository(ConnectionString, CurrentLanguage);
            List<EmpTransactionHistoryModel> result = repository.GetEmpTransactionHistory(transCode);

            return Json(result.ToDataSourceResult(request));
        }

        /// <summary>
        /// A null id means a new transaction and needs AddEmpTransaction; any id needs
        /// EditEmpTransaction. The form is the same for both.
        /// </summary>
        public ActionResult Save(int? id)
        {
            AdminCommPrivileges right = id == null
                ? AdminCommPrivileges.AddEmpTransaction
                : AdminCommPrivileges.EditEmpTransaction;

            #region Authorization

            if (!CheckAuthorization((int)right)) return View(UnAuthorized);

            #endregion

            EmpTransactionModel transModel;

            // The client-local time is taken once, so every date below, Gregorian and its Hijri
            // form from DateUtilities, carries the same instant.
            DateTime transDate = GetClientDateTime(DateTime.UtcNow);
            EmpTransactionRepository repository = new EmpTransactionRepository(ConnectionString, CurrentLanguage);

            if (id != null)
            {
                // Editing reloads the stored row and then restamps TransactionDate to now,
                // together with the modifier fields. The stored creation fields are left as they
                // are.
                transModel = repository.GetById(id.Value);
                transModel.TransactionDate = transDate;
                transModel.TransactionDateHijri = DateUtilities.ConvertDateToHijri(transDate);
                transModel.ModifiedBy = CurrentUser.UserCode;
                transModel.ModificationDate = transDate;
                transModel.ModificationDateHijri = DateUtilities.ConvertDateToHijri(transDate);
            }
            else
            {
                // A new model starts at the current user's location, with the creator and both
                // transaction and creation dates set to now.
                transModel = new EmpTransactionModel();
                transModel.LocationCode = CurrentUser.LocationCode;
                transModel.TransactionDate = transDate;
                transModel.TransactionDateHijri = DateUtilities.ConvertDateToHijri(transDate);
                transModel.CreatedBy = CurrentUser.UserCode;
                transModel.CreationDate = transDate;
                transModel.CreationDateHijri = DateUtilities.ConvertDateToHijri(transDate);
            }

            // Ajax callers get a partial view, for example for a popup window; a direct request
            // gets the full page.
            if (Request.IsAjaxRequest())
                return PartialView(transModel);

            return View(transModel);
        }

        /// <summary>
        /// Creates or edits a transaction. For Pending status it first finds the user to notify. It
        /// then writes the transaction with its first history row, the attachment files and a
        /// notification in one TransactionScope. Email and audit logging follow only when that
        /// scope succeeded.
        /// </summary>
        [HttpPost]
        public ActionResult Save(EmpTransactionModel model)
        {
            #region Authorization

            // Both adding and editing posts are checked against SaveEmpTransaction, not the Add
            // and Edit rights used by the GET.
            if (!CheckAuthorization((int)AdminCommPrivileges.SaveEmpTransaction)) return View(UnAuthorized);

            #endregion

            #region Model Validation

            // Validation errors come back as JSON with success false and the model error text, not
            // as a redisplayed view.
            if (!ModelState.IsValid)
                return Json(new {success = false, message = GetModelError()});

            #endregion

            try
            {
                // Starts as an empty model so it is never null. Only the Pending branches below
                // read its UserId.
                EmployeeModel notifiedEmpUser = new EmployeeModel();
                if (model.EmpTransactionStatusCode == (int)EmpTransactionStatus.Pending)
                {
                    int empUserTypeCode;
                    int empCode;
                    // Tracking routing takes the user type of the track's step 1 and looks for
                    // that type relative to the transaction's employee. Other routing uses the
                    // user type chosen on the form, relative to the current user's own employee
                    // record. A null TrackCode, UserTypeCode or EmployeeCode becomes 0 through
                    // GetValueOrDefault.
                    if (model.RoutingType == (int)EmpTransactionRoutingType.Tracking)
                    {
                        //Get detail users levels of selected Tracking
                        TrackRepository trackRepository = new TrackRepository(ConnectionString, CurrentLanguage);
                        empUserTypeCode= trackRepository.GetTrackDetail(model.TrackCode.GetValueOrDefault(), 1).UserTypeCode;
                        empCode = model.EmployeeCode;
                    }
                    else
                    {
                        empUserTypeCode = model.UserTypeCode.GetValueOrDefault();
                        empCode = CurrentUser.EmployeeCode.GetValueOrDefault();
                    }
                    EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
                    notifiedEmpUser = employeeRepository.GetEmployeeByUserType(empCode, empUserTypeCode);
                    // When no user holds that type, or the match has UserId 0, nothing is saved:
                    // the Pending history row and the notification both need a recipient.
                    if (notifiedEmpUser == null || notifiedEmpUser.UserId == 0)
                        return Json(new {success = false, message = EmpTransactionRes.MsgNotifiedUserNotExist});
                }

                bool success = false;

                EmailTemplateModel emailTemplate = new EmailTemplateModel();
                // One client-local timestamp serves the history row and the notification.
                DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
                EmpTransactionRepository repository = new EmpTransactionRepository(ConnectionString, CurrentLanguage);

                EmpTransactionModel oldEntity = null;
                // The pre-change snapshot is read only for edits with auditing on. A null snapshot
                // makes LogDataSave record an Insert.
                if (model.EmpTransactionCode != null && AppSettings.AuditingDataEnabled)
                {
                    oldEntity = repository.GetEmpTransactionForLog(model.EmpTransactionCode.GetValueOrDefault());
                }

                // The repository writes and the notification share one ambient transaction. If
                // Complete is not reached, including when an exception leaves the block, disposing
                // the scope rolls the enlisted work back.
                using (TransactionScope transaction = new TransactionScope(TransactionScopeOption.Required))
                {
                    //Add new transaction history header
                    if (model.EmpTransactionStatusCode == (int)EmpTransactionStatus.Pending)
                    {
                        // The first routing row is appended to TransactionHistories before Add or
                        // Edit, so it reaches the repository together with the transaction. It
                        // runs from the current user to the resolved recipient.
                        EmpTransactionHistoryModel historyModel = new EmpTransactionHistoryModel();
                        historyModel.EmpTransactionStatusCode = model.EmpTransactionStatusCode;
                        historyModel.FromUserCode = CurrentUser.UserCode;
                        historyModel.ChangeDate = clientDateTime;
                        historyModel.ChangeDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                        historyModel.Comment = model.Comment;
                        historyModel.ToUserCode = notifiedEmpUser.UserId;
                        // A RoutingType value of 1 records step 1; any other value records step 0.
                        historyModel.StepNumber = model.RoutingType == 1 ? 1 : 0;

                        model.TransactionHistories.Add(historyModel);
                    }


                    // A null code means insert. The code returned by Add is written back, because
                    // the file folder, email template, notification and audit log below all need
                    // it.
                    if (model.EmpTransactionCode != null)
                        repository.Edit(model);
                    else
                        model.EmpTransactionCode = repository.Add(model);

                    // Attachments are copied only when the repository reports a positive
                    // OperationResult, so a failed write leaves the folder untouched.
                    if (repository.OperationResult > 0)
                    {
                        SaveTransactionFiles(model);
                        success = true;
                    }

                    //Send Mail Notification 
                    if (success && model.EmpTransactionStatusCode == (int)EmpTransactionStatus.Pending)
                    {
                        // Only a successful Pending save sends a notification. The template is
                        // rendered from the saved transaction, so this must run after Add has
                        // assigned the code.
                        EmailTemplateCodes templateCode = EmailTemplateCodes.NotificationNewEmpTrans;
                        emailTemplate = GetEmailTemplate(model.EmpTransactionCode.GetValueOrDefault(), templateCode);

                        NotificationRepository notificationRep = new NotificationRepository(ConnectionString,
                            CurrentLanguage);
                        // The notification links to this area's EmpTransaction Index and lists the
                        // single resolved recipient as unread.
                        notificationRep.Add(new NotificationModel()
                        {
                            NotificationTypeCode = (int)templateCode,
                            EntityCode = model.EmpTransactionCode.GetValueOrDefault(),
                            Subject = emailTemplate.Subject,
                            Body = emailTemplate.Body,
                            CreatedBy = CurrentUser.UserCode,
                            CreationDate = clientDateTime,
                            NotificationUrl =
                                Url.Action(actionName: "Index", controllerName: "EmpTransaction", routeValues: new {Area = "AdminComm"}),
                            NotificationUsers = {new NotificationUserModel() {UserCode = notifiedEmpUser.UserId, IsReaded = false}}
                        });

                        // Success now also depends on the notification insert. If it fails, the
                        // transaction write is rolled back with it.
                        success = notificationRep.OperationResult > 0;
                    }

                    // This is the only place the ambient transaction is committed.
                    if (success)
                        transaction.Complete();
                }
                
                string message = success ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed;

                //Send Mail
                bool sentEmail = false;
                // Email is started only after the scope is disposed, so it is never sent for a
                // rolled-back save. Recipients come from the security record of the notified
                // UserId, filtered by GetToMailingList for the template's type code.
                if (success && model.EmpTransactionStatusCode == (int)EmpTransactionStatus.Pending)
                {
                    SecurityUserRepository userRepository = new SecurityUserRepository(ConnectionString , CurrentLanguage);
                    List<SecurityUserModel> toUsers = userRepository.GetUsersByIds(new List<int>() {notifiedEmpUser.UserId});
                    List<MailAddress> toMailingList = GetToMailingList(toUsers, emailTemplate.EmailTemplateTypeCode);

                    // A null or empty mailing list skips the send and leaves sentEmail false.
                    // sentEmail only records that the send call was made.
                    if (toMailingList != null && toMailingList.Any())
                    {
                        SendMailWithEmbeddedImagesAsync(ConnectionString, toMailingList, null, null, emailTemplate.Subject, emailTemplate.Body,
                            Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""),
                            AttachmentFileType.EmpTransaction,
                            model.EmpTransactionCode.GetValueOrDefault(),
                            (int)SendEmailType.Notification);
                        sentEmail = true;
                    }
                }


                // Audit runs last, after commit, and compares the row as it is now with the
                // snapshot taken before the write.
                if (success && AppSettings.AuditingDataEnabled)
                    LogDataSave(model.EmpTransactionCode.GetValueOrDefault(), oldEntity);

                // The client receives the saved status and the email flag together with the
                // outcome.
                return Json(new
                {
                    success = success,
                    message = message,
                    status = model.EmpTransactionStatusCode,
                    sentEmail = sentEmail
                });
            }
            catch (Exception ex)
            {
                #region Log Exception

                // Any exception is logged and reported as GeneralError by the return below. An
                // exception raised after the scope completed still gets that reply, even though
                // the data stays committed.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Employee Transaction Error");

                #endregion
            }

            return Json(new {success = false, message = ValidationMessageRes.GeneralError});
        }

        /// <summary>
        /// Reads the post-change row on the request thread, then builds and writes the audit entry
        /// on a background thread.
        /// </summary>
        private void LogDataSave(int empTransactionCode, EmpTransactionModel oldEntity)
        {
            // The request, user code and both connection strings are copied into locals before the
            // thread starts. The delegate then uses values captured from this request and does not
            // read controller members later.
            HttpRequestBase httpRequest = HttpContext.Request;
            int currentUserCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;

            EmpTransactionRepository repository = new EmpTransactionRepository(ConnectionString, CurrentLanguage);
            EmpTransactionModel newEntity = repository.GetEmpTransactionForLog(empTransactionCode);

            //Start Thread
            new Thread(delegate (object obj)
            {
                // A null oldEntity marks an insert, otherwise an update. Both remark strings carry
                // newEntity.EmployeeCode, and the second one goes to RemarksAr.
                string remarks = oldEntity == null
                    ? string.Format("Inserting new Transaction for Employee {0}", newEntity.EmployeeCode)
                    : string.Format("Updating Transaction for Employee {0}", newEntity.EmployeeCode);
                string remarksAr = oldEntity == null
                    ? string.Format("إضافة معاملة جديدة للموظف {0}", newEntity.EmployeeCode)
                    : string.Format("تعديل معاملة للموظف {0}", newEntity.EmployeeCode);

                LoggingModel logModel = new LoggingModel();
                logModel.NewEntity = newEntity;
                logModel.OldEntity = oldEntity;
                logModel.Remarks = remarks;
                logModel.RemarksAr = remarksAr;
                logModel.AuditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.Update;

                // The thread is started with IsBackground set, so it does not keep the process
                // alive on shutdown.
                LogAsync(httpRequest, currentUserCode, SystemMenus.EmpTransaction, new List<LoggingModel> { logModel },
                    connectionString, loggingConnectionString);

            }) { IsBackground = true }.Start();
            //End Thread
        }

        /// <summary>
        /// Builds the email and notification content for one transaction. It loads the template by
        /// code and renders its Body through RazorParse over EmpTransactionFields filled from the
        /// transaction's minimal detail. Subject is returned unrendered.
        /// </summary>
        private EmailTemplateModel GetEmailTemplate(int empTransactionCode, EmailTemplateCodes emailTemplateCode)
        {
            EmpTransactionRepository repository1 = new EmpTransactionRepository(ConnectionString, CurrentLanguage);
            EmpTransactionModel transactionModel = repository1.GetTransactionMinDetail(empTransactionCode);

            EmailTemplateRepository repository2 =
                new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            EmailTemplateModel emailTemplate = repository2.GetEmailTemplate((int)emailTemplateCode);

            EmpTransactionFields transFields = new EmpTransactionFields();
            transFields.TransactionType = transactionModel.TransactionTypeName;
            transFields.EmployeeName = transactionModel.EmployeeName;
            // The date is written in the fixed yyyy-MM-dd pattern; the time part is dropped.
            transFields.TransactionDate = transactionModel.TransactionDate.ToString("yyyy-MM-dd");
            transFields.PriorityDegree = transactionModel.PriorityDegreeName;
            transFields.Subject = transactionModel.Subject;

            emailTemplate.Body = emailTemplate.Body.RazorParse(transFields);

            return emailTemplate;
        }


        /// <summary>
        /// Copies each listed attachment from the user's temp archive folder into the transaction's
        /// own folder. It then deletes every file in that folder that is not in
        /// model.TransactionFiles, so the folder matches the list.
        /// </summary>
        private void SaveTransactionFiles(EmpTransactionModel model)
        {
            // The folder name is the transaction code padded to seven digits: code 42 gives
            // 0000042, and a null code gives 0000000.
            string destinationFolder = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.AdminCommEmpTransactionFolder ?? ""),
                model.EmpTransactionCode.GetValueOrDefault().ToString("0000000"));

            foreach (var file in model.TransactionFiles)
            {
                // Only the bare file name is taken from FilePath. The source file is looked up
                // under TempArchiveFolder plus CurrentUserFolderName.
                string fileName = Path.GetFileName(file.FilePath);
                string source = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName), fileName);

                AttachmentHelper.SaveRequestFile(destinationFolder, source, fileName);
            }

            // Runs after the copies, so newly added files are checked too. A file survives only if
            // some entry's FilePath equals its bare name exactly. For example, with the list a.pdf
            // and the folder holding a.pdf and b.pdf, b.pdf is deleted; an empty list deletes
            // every file.
            if (Directory.Exists(destinationFolder))
            {
                DirectoryInfo info = new DirectoryInfo(destinationFolder);
                FileInfo[] deletedFiles = info.GetFiles().Where(file =>
                    model.TransactionFiles.All(p => p.FilePath != file.Name)).ToArray();

                foreach (var deletedFile in deletedFiles)
                {
                    deletedFile.Delete();
                }
            }

        }



        /// <summary>
        /// Deletes a transaction and its attachment folder. The repository's negative
        /// OperationResult codes are turned into specific messages.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(int id)
        {
            #region Authorization

            if (!CheckAuthorization((int)AdminCommPrivileges.DeleteEmpTransaction)) return View(UnAuthorized);

            #endregion

            bool success = false;
            string message;

            try
            {
                //Audit
                EmpTransactionRepository repository = new EmpTransactionRepository(ConnectionString, CurrentLanguage);

                EmpTransactionModel oldEntity = null;
                // The snapshot is read before deletion, since the row cannot be read afterwards.
                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntity = repository.GetEmpTransactionForLog(id);
                }

                // The folder is removed inside the scope, and only after the row delete reports
                // success. Directory removal is a file-system step and is not enlisted in the
                // transaction.
                using (TransactionScope transaction = new TransactionScope(TransactionScopeOption.Required))
                {
                    repository.Delete(id);

                    if (repository.OperationResult > 0)
                    {
                        DeleteTransactionFiles(id);
                        success = true;
                    }


                    if (success)
                        transaction.Complete();
                }

                // OperationResult is read again after the scope to choose the message. Positive
                // means deleted. The values -1, -2 and -3 pick the messages named for an existing
                // referral, a running transaction and a closed one. Any other value, including 0,
                // gives DeleteFailed.
                if (repository.OperationResult > 0)
                {
                    success = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    success = false;

                    switch (repository.OperationResult)
                    {
                        case -1:
                            message = EmpTransactionRes.MsgTransactionAlreadyHasReferral;
                            break;
                        case -2:
                            message = EmpTransactionRes.MsgTransactionAlreadyRunning;
                            break;
                        case -3:
                            message = EmpTransactionRes.MsgTransactionAlreadyClosed;
                            break;
                        default:
                            message = ValidationMessageRes.DeleteFailed;
                            break;
                    }
                }

                // Audit is written only after a real delete. oldEntity was read under the same
                // AuditingDataEnabled setting.
                if (success && AppSettings.AuditingDataEnabled)
                    LogDataDelete(oldEntity);
            }
            catch (Exception ex)
            {
                #region Log Exception

                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Delete Employee Transaction Error");

                #endregion

                // An exception anywhere, including in the folder removal, reports GeneralError
                // with success false.
                success = false;
                message = ValidationMessageRes.GeneralError;
            }

            return Json(new { success = success, message = message });
        }

        /// <summary>
        /// Logs a Delete with only the old snapshot. There is no new state to read, so, unlike the
        /// save and close loggers, no repository call comes before the thread.
        /// </summary>
        private void LogDataDelete(EmpTransactionModel oldEntity)
        {
            HttpRequestBase httpRequest = HttpContext.Request;
            int currentUserCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;

            //Start Thread
            new Thread(delegate (object obj)
            {
                // Remarks use the deleted snapshot's EmployeeCode; the second string goes to
                // RemarksAr.
                string remarks = string.Format("Removing Transaction for Employee {0}", oldEntity.EmployeeCode);
                string remarksAr = string.Format("حذف معاملة للموظف {0}", oldEntity.EmployeeCode);

                LoggingModel logModel = new LoggingModel();
                logModel.OldEntity = oldEntity;
                logModel.Remarks = remarks;
                logModel.RemarksAr = remarksAr;
                logModel.AuditType = AuditTypes.Delete;

                LogAsync(httpRequest, currentUserCode, SystemMenus.EmpTransaction, new List<LoggingModel> { logModel },
                    connectionString, loggingConnectionString);

            }) { IsBackground = true }.Start();
            //End Thread
        }

        private void DeleteTransactionFiles(int transactionCode)
        {
            // Removes the whole padded-code folder recursively. A missing folder is skipped, so a
            // transaction without attachments deletes without error.
            string transactionFolder = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.AdminCommEmpTransactionFolder ?? ""), transactionCode.ToString("0000000"));

            if (Directory.Exists(transactionFolder))
                Directory.Delete(transactionFolder, true);
        }

        /// <summary>
        /// Returns one stored attachment for inline display and needs ViewEmpTransaction. The file
        /// is read fully into memory, and its MIME type comes from the extension of filePath.
        /// </summary>
        public ActionResult ShowTransactionFile(int code, string filePath)
        {
            #region Authorization

            if (!CheckAuthorization((int)AdminCommPrivileges.ViewEmpTransaction)) return View(UnAuthorized);

            #endregion

            #region File

            try
            {
                // Only the last segment of filePath selects the file, inside the folder of code.
                // For example, code 7 with filePath x/y.pdf reads 0000007/y.pdf.
                string path = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.AdminCommEmpTransactionFolder ?? ""),
                                                code.ToString("0000000"), Path.GetFileName(filePath));

                // The inline disposition asks the browser to display the file rather than download
                // it.
                Response.AppendHeader("content-disposition", "inline; filename=" + filePath);

                return new FileContentResult(System.IO.File.ReadAllBytes(path),
                    MimeMapping.GetMimeMapping(filePath));
            }
            catch (Exception ex)
            {
                #region Log Exception

                // A missing file or read error is logged and answered with empty content instead
                // of an error page.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Show Employee Transaction File Error");

                #endregion
            }

            return Content(string.Empty);
            #endregion
        }

        /// <summary>
        /// Closes a transaction with a comment through a single repository call. Unlike the routing
        /// actions, it opens no TransactionScope and sends no notification or email.
        /// </summary>
        [HttpPost]
        public ActionResult CloseTransaction(int id, string comment)
        {
            #region Authorization

            if (!CheckAuthorization((int)AdminCommPrivileges.CloseEmpTransaction)) return View(UnAuthorized);

            #endregion

            bool success;
            string message;

            try
            {
                //Audit
                DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
                
                
                EmpTransactionRepository repository = new EmpTransactionRepository(ConnectionString, CurrentLanguage);

                EmpTransactionModel oldEntity = null;
                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntity = repository.GetEmpTransactionForLog(id);
                }
                
                // The repository receives the closing user, the client-local time with its Hijri
                // form, and the comment. A non-positive OperationResult gives the close-failed
                // message.
                repository.CloseTransaction(id, CurrentUser.UserCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime), comment);

                if (repository.OperationResult > 0)
                {
                    success = true;
                    message = EmpTransactionRes.MsgTransactionCloseSuccess;
                }
                else
                {
                    success = false;
                    message = EmpTransactionRes.MsgTransactionCloseFailed;
                }

                // The close is audited only on success, using the snapshot read before the call.
                if (success && AppSettings.AuditingDataEnabled)
                    LogDataCloseTransaction(id, oldEntity);
            }
            catch (Exception ex)
            {
                #region Log Exception

                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Close Employee Transaction Error");

                #endregion

                success = false;
                message = ValidationMessageRes.GeneralError;
            }
            return Json(new {success = success, message = message});
        }

        /// <summary>
        /// Logged as an Update. The closed state is read back on the request thread before the
        /// thread starts.
        /// </summary>
        private void LogDataCloseTransaction(int empTransactionCode, EmpTransactionModel oldEntity)
        {
            HttpRequestBase httpRequest = HttpContext.Request;
            int currentUserCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;

            EmpTransactionRepository repository = new EmpTransactionRepository(ConnectionString, CurrentLanguage);
            EmpTransactionModel newEntity = repository.GetEmpTransactionForLog(empTransactionCode);

            //Start Thread
            new Thread(delegate (object obj)
            {
                string remarks = string.Format("Closing Transaction for Employee {0}", newEntity.EmployeeCode);
                string remarksAr = string.Format("إنهاء معاملة للموظف {0}", newEntity.EmployeeCode);

                LoggingModel logModel = new LoggingModel();
                logModel.NewEntity = newEntity;
                logModel.OldEntity = oldEntity;
                logModel.Remarks = remarks;
                logModel.RemarksAr = remarksAr;
                logModel.AuditType = AuditTypes.Update;

                LogAsync(httpRequest, currentUserCode, SystemMenus.EmpTransaction, new List<LoggingModel> { logModel },
                    connectionString, loggingConnectionString);

            }) { IsBackground = true }.Start();
            //End Thread
        }
        #endregion


        #region Authorize Functions


        /// <summary>
        /// Either ViewEmpTransaction or Authorize is enough. Opening the details first stamps the
        /// current user's incoming history as received, then loads the full detail, so the view
        /// shows that receipt.
        /// </summary>
        public ActionResult Details(int id, bool isReferral)
        {
            #region Authorization

            if (!CheckAuthorization((int)AdminCommPrivileges.ViewEmpTransaction) &&
                !CheckAuthorization((int)AdminCommPrivileges.Authorize)) return View(UnAuthorized);

            #endregion

            //Update Transaction History Receiving
            UpdateTransactionHistoryReceiving(id);

            //Get Transaction Detail
            EmpTransactionRepository repository = new EmpTransactionRepository(ConnectionString, CurrentLanguage);
            EmpTransactionModel transModel = repository.GetTransactionDetail(id);
            ViewBag.IsReferral = isReferral;
            // Only referral views get IsLastStepInTrack, computed from the loaded model and the
            // current user.
            if (isReferral)
                ViewBag.IsLastStepInTrack = repository.IsLastStepInTransaction(transModel, CurrentUser.UserCode);

            if (Request.IsAjaxRequest())
                return PartialView(transModel);

            return View(transModel);
        }


        /// <summary>
        /// Loads only the minimal detail needed by the accept form; needs Authorize.
        /// </summary>
        public ActionResult AcceptTransaction(int id)
        {
            #region Authorization

            if (!CheckAuthorization((int)AdminCommPrivileges.Authorize)) return View(UnAuthorized);

            #endregion

            //Get Transaction Detail
            EmpTransactionRepository repository = new EmpTransactionRepository(ConnectionString, CurrentLanguage);
            EmpTransactionModel transModel = repository.GetTransactionMinDetail(id);

            if (Request.IsAjaxRequest())
                return PartialView(transModel);

            return View(transModel);
        }

        /// <summary>
        /// Forwards a transaction to its next step. It finds the next user type after the current
        /// user and resolves who holds it. One scope then adds a Pending history row at that step
        /// and a notification, and afterwards the recipient is emailed.
        /// </summary>
        [HttpPost]
        public ActionResult AcceptTransaction(EmpTransactionModel model)
        {
            #region Authorization

            if (!CheckAuthorization((int)AdminCommPrivileges.Authorize)) return View(UnAuthorized);

            #endregion

            EmpTransactionRepository repository = new EmpTransactionRepository(ConnectionString, CurrentLanguage);

            //Get the No Of Step
            TrackDetailModel nextUserTypeCode = repository.GetNextUserTypeForTransaction(model, CurrentUser.UserCode);

            // As in Save, tracking routing resolves the recipient against the transaction's
            // employee, and other routing against the current user's employee.
            int empCode = model.RoutingType == (int) EmpTransactionRoutingType.Tracking
                            ? model.EmployeeCode
                            : CurrentUser.EmployeeCode.GetValueOrDefault();
            EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            EmployeeModel notifiedEmpUser = employeeRepository.GetEmployeeByUserType(empCode, nextUserTypeCode.UserTypeCode);
            // These lookups run before the try block, so an exception from them is not caught by
            // this action's handler.
            if (notifiedEmpUser == null || notifiedEmpUser.UserId == 0)
                return Json(new { success = false, message = EmpTransactionRes.MsgNotifiedUserNotExist });

            try
            {
                bool success = false;

                EmailTemplateModel emailTemplate = new EmailTemplateModel();
                DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);

                List<EmpTransactionHistoryModel> oldEntities = null;
                if (AppSettings.AuditingDataEnabled)
                {
                    // History rows, not the transaction row, are snapshotted, because accepting
                    // only adds history.
                    oldEntities = repository.GetEmpTransactionHistoryForLog(model.EmpTransactionCode.GetValueOrDefault());
                }

                using (TransactionScope transaction = new TransactionScope(TransactionScopeOption.Required))
                {
                    //Add new transaction history header
                    EmpTransactionHistoryModel historyModel = new EmpTransactionHistoryModel();
                    // The code is set on the row itself because, unlike in Save, the history is
                    // written on its own through ReferralTransaction.
                    historyModel.EmpTransactionCode = model.EmpTransactionCode.GetValueOrDefault();
                    historyModel.EmpTransactionStatusCode = (int)EmpTransactionStatus.Pending;
                    historyModel.FromUserCode = CurrentUser.UserCode;
                    historyModel.ChangeDate = clientDateTime;
                    historyModel.ChangeDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                    historyModel.Comment = model.Comment;
                    historyModel.ToUserCode = notifiedEmpUser.UserId;
                    historyModel.StepNumber = nextUserTypeCode.StepNumber;

                    repository.ReferralTransaction(historyModel);

                    if (repository.OperationResult > 0)
                    {
                        //Send Mail Notification 
                        EmailTemplateCodes notificationType = EmailTemplateCodes.NotificationNewEmpTrans;
                        // The same new-transaction template as Save is used, rendered after the
                        // referral row is written.
                        emailTemplate = GetEmailTemplate(model.EmpTransactionCode.GetValueOrDefault(), notificationType);

                        NotificationRepository notificationRep = new NotificationRepository(ConnectionString,
                            CurrentLanguage);

                        notificationRep.Add(new NotificationModel()
                        {
                            NotificationTypeCode = (int) notificationType,
                            EntityCode = model.EmpTransactionCode.GetValueOrDefault(),
                            Subject = emailTemplate.Subject,
                            Body = emailTemplate.Body,
                            CreatedBy = CurrentUser.UserCode,
                            CreationDate = clientDateTime,
                            NotificationUrl = Url.Action(actionName: "Index", controllerName: "EmpTransaction",
                                routeValues: new {Area = "AdminComm"}),
                            NotificationUsers =
                            {
                                new NotificationUserModel() {UserCode = notifiedEmpUser.UserId, IsReaded = false}
                            }
                        });

                        // The notification result decides whether the referral commits; a failed
                        // insert rolls back the history row.
                        success = notificationRep.OperationResult > 0;
                    }

                    if (success)
                        transaction.Complete();
                }

                
                
                string message = success ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed;

                //Send Mail
                bool sentEmail = false;
                if (success)
                {
                    SecurityUserRepository userRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);
                    List<SecurityUserModel> toUsers = userRepository.GetUsersByIds(new List<int>() { notifiedEmpUser.UserId });
                    List<MailAddress> toMailingList = GetToMailingList(toUsers, emailTemplate.EmailTemplateTypeCode);

                    if (toMailingList != null && toMailingList.Any())
                    {
                        SendMailWithEmbeddedImagesAsync(ConnectionString, toMailingList, null, null, emailTemplate.Subject, emailTemplate.Body,
                            Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""),
                            AttachmentFileType.EmpTransaction,
                            model.EmpTransactionCode.GetValueOrDefault(),
                            (int)SendEmailType.Notification);
                            sentEmail = true;
                    }
                }

                // Logged as Authorize by comparing the history lists from before and after.
                if (success && AppSettings.AuditingDataEnabled)
                    LogDataTransactionHistory(model.EmpTransactionCode.GetValueOrDefault(), oldEntities,
                        (int) OperationType.Authorize);

                // The mail flag key here is sentMail, while Save returns sentEmail.
                return Json(new {success = success, message = message, sentMail = sentEmail});
            }
            catch (Exception ex)
            {
                #region Log Exception

                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Accept Employee Transaction Error");

                #endregion
            }

            return Json(new {success = false, message = ValidationMessageRes.GeneralError});
        }



        /// <summary>
        /// Prepares the send-back form and needs Authorize. For tracking routing it builds
        /// UserLevels: each earlier step in the track with the name of the person holding it, then
        /// a final entry for the transaction's originator.
        /// </summary>
        public ActionResult UpdateTransaction(int id)
        {
            #region Authorization

            if (!CheckAuthorization((int)AdminCommPrivileges.Authorize)) return View(UnAuthorized);

            #endregion

            //Get Transaction Detail
            EmpTransactionRepository repository = new EmpTransactionRepository(ConnectionString, CurrentLanguage);
            EmpTransactionModel transModel = repository.GetTransactionMinDetail(id);

            if (transModel.RoutingType == (int) EmpTransactionRoutingType.Tracking)
            {
                bool showMessage = false;

                List<TrackDetailModel> models = new List<TrackDetailModel>();

                //Employee Rep
                EmployeeRepository empRep = new EmployeeRepository(ConnectionString, CurrentLanguage);
                // Each earlier user type is resolved against the transaction's employee. For
                // example, a type named X held by Y is labelled X (Y).
                foreach (var track in repository.GetPreviousUserTypesInTrack(transModel, CurrentUser.UserCode))
                {
                    var notifiedEmpUser = empRep.GetEmployeeByUserType(transModel.EmployeeCode, track.UserTypeCode);
                    // The first type with no holder stops the loop. The form is then replaced by
                    // the _ShowMessage popup for UpdateTransactionWindow.
                    if (notifiedEmpUser == null || notifiedEmpUser.UserId == 0)
                    {
                        showMessage = true;
                        break;
                    }

                    models.Add(new TrackDetailModel()
                    {
                        UserTypeCode = track.UserTypeCode,
                        UserTypeName = track.UserTypeName + " (" + notifiedEmpUser.Name + ")"
                    });
                }

                
                if (showMessage)
                {
                    return PartialView("_ShowMessage", new WindowMessage()
                    {
                        Message = EmpTransactionRes.MsgNotifiedUserNotExist,
                        WindowName = "UpdateTransactionWindow",
                        IsPopup = true
                    });
                }

                //Last One
                var historyModel = repository.GetFirstHistoryOfTransaction(transModel.EmpTransactionCode.GetValueOrDefault());
                // The originator is the FromUserCode of the first history row, looked up by user
                // code with type Employee. It is added with UserTypeCode 0.
                EmployeeModel empUser = empRep.GetEmployeeByUserType(0, (int) TrackDetailTypes.Employee,
                    historyModel.FromUserCode);
                models.Add(new TrackDetailModel()
                {
                    UserTypeCode = 0,
                    UserTypeName = EmpTransactionRes.EmployeeLabel + " (" + empUser.Name + ")"
                });

                // UserLevels is set only for tracking routing; other routing leaves it unset.
                ViewBag.UserLevels = models;
            }

            if (Request.IsAjaxRequest())
                return PartialView(transModel);

            return View(transModel);
        }

        /// <summary>
        /// Sends a transaction back for changes. It writes an UpdateRequired history row addressed
        /// to the chosen user, notifies them and emails them. A comment is required.
        /// </summary>
        [HttpPost]
        public ActionResult UpdateTransaction(EmpTransactionModel model)
        {
            #region Authorization

            if (!CheckAuthorization((int)AdminCommPrivileges.Authorize)) return View(UnAuthorized);

            #endregion

            if (string.IsNullOrEmpty(model.Comment))
            {
                return Json(new { success = false, message = EmpTransactionRes.CommentRequired });
            }


            int notifiedEmpUserCode;
            int stepNo = 0;

            EmpTransactionRepository repository = new EmpTransactionRepository(ConnectionString, CurrentLanguage);

            if (model.RoutingType == (int)EmpTransactionRoutingType.Tracking)
            {
                // A positive user type looks up its step number in the track. A code of 0, the
                // originator entry, skips that lookup and leaves stepNo at 0. The recipient is
                // then looked up with that type for the transaction's employee.
                int empUserTypeCode = model.UserTypeCode.GetValueOrDefault();
                //Get detail users levels of selected Tracking
                if (empUserTypeCode > 0)
                {
                    TrackRepository trackRepository = new TrackRepository(ConnectionString, CurrentLanguage);
                    stepNo = trackRepository.GetTrackDetail(model.TrackCode.GetValueOrDefault(), null, empUserTypeCode).StepNumber;
                }
                    

                EmployeeRepository empRep = new EmployeeRepository(ConnectionString, CurrentLanguage);
                EmployeeModel notifiedEmpUser = empRep.GetEmployeeByUserType(model.EmployeeCode, empUserTypeCode);
                if (notifiedEmpUser == null || notifiedEmpUser.UserId == 0)
                    return Json(new { success = false, message = EmpTransactionRes.MsgNotifiedUserNotExist });

                notifiedEmpUserCode = notifiedEmpUser.UserId;
            }

            else
            {
                // Without tracking, the request goes back to whoever sent the current user their
                // latest history row. No holder check is made on this branch.
                var lastHistory = repository.GetLastHistoryOfTransaction(model.EmpTransactionCode.GetValueOrDefault(), CurrentUser.UserCode);
                notifiedEmpUserCode = lastHistory.FromUserCode;
            }

            try
            {
                bool success = false;

                EmailTemplateModel emailTemplate = new EmailTemplateModel();
                DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);

                List<EmpTransactionHistoryModel> oldEntities = null;
                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntities = repository.GetEmpTransactionHistoryForLog(model.EmpTransactionCode.GetValueOrDefault());
                }

                using (TransactionScope transaction = new TransactionScope(TransactionScopeOption.Required))
                {
                    //Add new transaction history header
                    EmpTransactionHistoryModel historyModel = new EmpTransactionHistoryModel();
                    historyModel.EmpTransactionCode = model.EmpTransactionCode.GetValueOrDefault();
                    historyModel.EmpTransactionStatusCode = (int)EmpTransactionStatus.UpdateRequired;
                    historyModel.FromUserCode = CurrentUser.UserCode;
                    historyModel.ChangeDate = clientDateTime;
                    historyModel.ChangeDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                    historyModel.Comment = model.Comment;
                    historyModel.ToUserCode = notifiedEmpUserCode;
                    historyModel.StepNumber = stepNo;   //For Requirement History, Define which no of step, as to continue authoriztion after update 

                    // RequestUpdateTransaction receives the code and the new row. Its positive
                    // OperationResult gates the notification.
                    repository.RequestUpdateTransaction(model.EmpTransactionCode.GetValueOrDefault(), historyModel);

                    if (repository.OperationResult > 0)
                    {
                        //Send Mail Notification 
                        EmailTemplateCodes notificationType = EmailTemplateCodes.NotificationEmpTransUpdateRequired;
                        // The update-required template is used, so the recipient gets a different
                        // message than for a referral.
                        emailTemplate = GetEmailTemplate(model.EmpTransactionCode.GetValueOrDefault(), notificationType);

                        NotificationRepository notificationRep = new NotificationRepository(ConnectionString,
                            CurrentLanguage);

                        notificationRep.Add(new NotificationModel()
                        {
                            NotificationTypeCode = (int) notificationType,
                            EntityCode = model.EmpTransactionCode.GetValueOrDefault(),
                            Subject = emailTemplate.Subject,
                            Body = emailTemplate.Body,
                            CreatedBy = CurrentUser.UserCode,
                            CreationDate = clientDateTime,
                            NotificationUrl = Url.Action(actionName: "Index", controllerName: "EmpTransaction",
                                routeValues: new {Area = "AdminComm"}),
                            NotificationUsers =
                            {
                                new NotificationUserModel() {UserCode = notifiedEmpUserCode, IsReaded = false}
                            }
                        });

                        success = notificationRep.OperationResult > 0;
                    }

                    if (success)
                        transaction.Complete();
                }

                string message = success ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed;

                //Send Mail
                bool sentEmail = false;
                if (success)
                {
                    SecurityUserRepository userRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);
                    List<SecurityUserModel> toUsers = userRepository.GetUsersByIds(new List<int>() {notifiedEmpUserCode});
                    List<MailAddress> toMailingList = GetToMailingList(toUsers, emailTemplate.EmailTemplateTypeCode);
                    
                    if (toMailingList != null && toMailingList.Any())
                    {
                        // A literal attachment type name is passed here in place of
                        // AttachmentFileType.EmpTransaction.
                        string attachmentFileType = "EmpTransactionRequestUpdate";
                        SendMailWithEmbeddedImagesAsync(ConnectionString, toMailingList, null, null, emailTemplate.Subject, emailTemplate.Body,
                            Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""), attachmentFileType,
                            model.EmpTransactionCode.GetValueOrDefault(),
                            (int)SendEmailType.Notification);
                            sentEmail = true;
                    }
                }

                // The RequestUpdate audit also records the status moving from Pending to
                // UpdateRequired, alongside the history lists.
                if (success && AppSettings.AuditingDataEnabled)
                    LogDataTransactionHistory(model.EmpTransactionCode.GetValueOrDefault(), oldEntities,
                        (int) OperationType.RequestUpdate);

                return Json(new {success = success, message = message, sentMail = sentEmail});
            }
            catch (Exception ex)
            {
                #region Log Exception

                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Request Update Employee Transaction Error");

                #endregion
            }

            return Json(new {success = false, message = ValidationMessageRes.GeneralError});
        }



        /// <summary>
        /// Form for the user asked to make changes; needs SaveEmpTransaction. Like Details, it
        /// marks their incoming history as received before loading the full detail.
        /// </summary>
        public ActionResult RequestUpdate(int id)
        {
            #region Authorization

            if (!CheckAuthorization((int)AdminCommPrivileges.SaveEmpTransaction)) return View(UnAuthorized);

            #endregion

            //Update Transaction History Receiving
            UpdateTransactionHistoryReceiving(id);

            //Get Transaction Detail
            EmpTransactionRepository repository = new EmpTransactionRepository(ConnectionString, CurrentLanguage);

            EmpTransactionModel transModel = repository.GetTransactionDetail(id);

            if (Request.IsAjaxRequest())
                return PartialView(transModel);

            return View(transModel);
        }

        /// <summary>
        /// Submits the requested changes, a new body and/or files plus a comment. The transaction
        /// goes back to the user who asked for the update, at the step they were on, and that user
        /// is notified and emailed.
        /// </summary>
        [HttpPost]
        public ActionResult RequestUpdate(EmpTransactionModel model)
        {
            #region Authorization

            if (!CheckAuthorization((int)AdminCommPrivileges.SaveEmpTransaction)) return View(UnAuthorized);

            #endregion

            // At least one of Body or an attachment must be present. For example, an empty body
            // with one file passes.
            if (string.IsNullOrEmpty(model.Body) && !model.TransactionFiles.Any())
            {
                return Json(new { success = false, message = EmpTransactionRes.MsgSelectAtLeastAttachementOrTransactionContent });
            }

            if (string.IsNullOrEmpty(model.Comment))
            {
                return Json(new { success = false, message = EmpTransactionRes.CommentRequired });
            }

            try
            {
                bool success = false;

                int notifiedUser;

                EmailTemplateModel emailTemplate = new EmailTemplateModel();
                DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
                EmpTransactionRepository repository = new EmpTransactionRepository(ConnectionString, CurrentLanguage);

                EmpTransactionModel oldEntity = null;
                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntity = repository.GetEmpTransactionForLog(model.EmpTransactionCode.GetValueOrDefault());
                }

                using (TransactionScope transaction = new TransactionScope(TransactionScopeOption.Required))
                {
                    #region Get to Update User for Mail 

                    // The requester is the sender of the current user's latest history row. The
                    // requester's own latest row then gives the step number, so authorization
                    // continues from that step.
                    var lastHistory = repository.GetLastHistoryOfTransaction(model.EmpTransactionCode.GetValueOrDefault(), CurrentUser.UserCode);
                    notifiedUser = lastHistory.FromUserCode;

                    EmpTransactionHistoryModel lastTransaction = repository.GetLastHistoryOfTransaction(model.EmpTransactionCode.GetValueOrDefault(),
                                                                                                        notifiedUser);

                    EmpTransactionHistoryModel historyModel = new EmpTransactionHistoryModel();
                    // The status comes from the posted model, not from a fixed value as in the
                    // other routing actions.
                    historyModel.EmpTransactionStatusCode = model.EmpTransactionStatusCode;
                    historyModel.FromUserCode = CurrentUser.UserCode;
                    historyModel.ChangeDate = clientDateTime;
                    historyModel.ChangeDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                    historyModel.Comment = model.Comment;
                    historyModel.ToUserCode = notifiedUser;
                    historyModel.StepNumber = lastTransaction.StepNumber;
                    #endregion

                    // The body, the history row and the file list go to the repository in one
                    // call. Files are copied only after it reports success.
                    repository.UpdateTransaction(model.EmpTransactionCode.GetValueOrDefault(), model.Body, historyModel, model.TransactionFiles);

                    if (repository.OperationResult > 0)
                    {
                        SaveTransactionFiles(model);
                        success = true;
                    }

                    //Send Mail Notification 
                    if (success)
                    {
                        EmailTemplateCodes notificationType = EmailTemplateCodes.NotificationEmpTransUpdate;
                        emailTemplate = GetEmailTemplate(model.EmpTransactionCode.GetValueOrDefault(), notificationType);

                        NotificationRepository notificationRep = new NotificationRepository(ConnectionString, CurrentLanguage);
                        notificationRep.Add(new NotificationModel()
                        {
                            NotificationTypeCode = (int) notificationType,
                            EntityCode = model.EmpTransactionCode.GetValueOrDefault(),
                            Subject = emailTemplate.Subject,
                            Body = emailTemplate.Body,
                            CreatedBy = CurrentUser.UserCode,
                            CreationDate = clientDateTime,
                            NotificationUrl = Url.Action(actionName: "Index", controllerName: "EmpTransaction",
                                routeValues: new {Area = "AdminComm"}),
                            NotificationUsers =
                            {
                                new NotificationUserModel() {UserCode = notifiedUser, IsReaded = false}
                            }
                        });

                        // As elsewhere, a failed notification insert rolls back the update and the
                        // history row.
                        success = notificationRep.OperationResult > 0;
                    }

                    if (success)
                        transaction.Complete();
                }

                string message = success ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed;

                //Send Mail
                bool sentEmail = false;
                if (success)
                {
                    SecurityUserRepository userRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);
                    List<SecurityUserModel> toUsers = userRepository.GetUsersByIds(new List<int>() {notifiedUser});
                    List<MailAddress> toMailingList = GetToMailingList(toUsers, emailTemplate.EmailTemplateTypeCode);

                    if (toMailingList != null && toMailingList.Any())
                    {
                        string attachmentFileType = "EmpTransactionUpdate";
                        SendMailWithEmbeddedImagesAsync(ConnectionString, toMailingList, null, null, emailTemplate.Subject, emailTemplate.Body,
                            Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""), attachmentFileType, model.EmpTransactionCode.GetValueOrDefault(),
                            (int)SendEmailType.Notification);
                        sentEmail = true;
                    }
                }

                // Logged through LogDataSave. With a non-null snapshot the entry is recorded as an
                // Update.
                if (success && AppSettings.AuditingDataEnabled)
                    LogDataSave(model.EmpTransactionCode.GetValueOrDefault(), oldEntity);

                // Returns the posted status together with the outcome; the mail flag key is
                // sentMail.
                return Json(new {success = success, message = message, status = model.EmpTransactionStatusCode, sentMail = sentEmail});
            }
            catch (Exception ex)
            {
                #region Log Exception

                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Employee Transaction Error");

                #endregion
            }

            return Json(new {success = false, message = ValidationMessageRes.GeneralError});
        }

        /// <summary>
        /// Passes the transaction code with the current user as ToUserCode and sets the received
        /// flag and dates to client-local now. It runs on every Details and RequestUpdate GET.
        /// Audit is written only when the repository reports a change.
        /// </summary>
        private void UpdateTransactionHistoryReceiving(int id)
        {
            EmpTransactionRepository repository = new EmpTransactionRepository(ConnectionString, CurrentLanguage);

            List<EmpTransactionHistoryModel> oldEntities = null;
            if (AppSettings.AuditingDataEnabled)
            {
                // The history snapshot is taken before the receipt is stamped, so the log shows
                // the change.
                oldEntities = repository.GetEmpTransactionHistoryForLog(id);
            }

            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            EmpTransactionHistoryModel locationModel = new EmpTransactionHistoryModel()
            {
                EmpTransactionCode = id,
                ToUserCode = CurrentUser.UserCode,
                IsRecieved = true,
                ReceivingDate = clientDateTime,
                ReceivingDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime)
            };

            repository.UpdateTransactionHistoryReceiving(locationModel);

            if (repository.OperationResult > 0)
                if (AppSettings.AuditingDataEnabled)
                    LogDataTransactionHistory(id, oldEntities, (int) OperationType.Receiving);
        }

        /// <summary>
        /// History changes have no single entity of their own. The before and after history lists
        /// are therefore wrapped in bare EmpTransactionModel shells for LogAsync to compare. The
        /// after list is read on the request thread, and type chooses the remarks.
        /// </summary>
        private void LogDataTransactionHistory(int empTransactionCode, List<EmpTransactionHistoryModel> oldEntities, int type)
        {
            HttpRequestBase httpRequest = HttpContext.Request;
            int currentUserCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;

            EmpTransactionRepository repository = new EmpTransactionRepository(connectionString, CurrentLanguage);
            List<EmpTransactionHistoryModel> newEntities =
                repository.GetEmpTransactionHistoryForLog(empTransactionCode);

            //Start Thread
            new Thread(delegate (object obj)
            {
                EmpTransactionModel oldObj = new EmpTransactionModel() {TransactionHistories = oldEntities};
                EmpTransactionModel newObj = new EmpTransactionModel() {TransactionHistories = newEntities};

                string remarks = string.Empty;
                string remarksAr = string.Empty;

                // A type not listed here leaves both remarks empty but is still logged as an
                // Update.
                if (type == (int) OperationType.Receiving)
                {
                    remarks = "Receiving Employee Transaction";
                    remarksAr = "إستلام معاملة موظف";
                }
                else if (type == (int) OperationType.Authorize)
                {
                    remarks = "Accepting Employee Transaction";
                    remarksAr = "الموافقة على معاملة موظف";
                }
                else if (type == (int) OperationType.RequestUpdate)
                {
                    // For RequestUpdate the shells also carry the code and a status going from
                    // Pending to UpdateRequired. The log then shows the state change as well as
                    // the new row.
                    oldObj.EmpTransactionCode = empTransactionCode;
                    oldObj.EmpTransactionStatusCode = (int) EmpTransactionStatus.Pending;
                    newObj.EmpTransactionCode = empTransactionCode;
                    newObj.EmpTransactionStatusCode = (int) EmpTransactionStatus.UpdateRequired;

                    remarks = "Updating Employee Transaction";
                    remarksAr = "تعديل معاملة موظف";
                }

                LoggingModel logModel = new LoggingModel();
                logModel.Remarks = remarks;
                logModel.RemarksAr = remarksAr;
                logModel.AuditType = AuditTypes.Update;
                logModel.OldEntity = oldObj;
                logModel.NewEntity = newObj;
                LogAsync(httpRequest, currentUserCode, SystemMenus.EmpTransaction, new List<LoggingModel> { logModel },
                    connectionString, loggingConnectionString);
            })
            { IsBackground = true }.Start();
            //End Thread
        }

        #endregion
    }
}
