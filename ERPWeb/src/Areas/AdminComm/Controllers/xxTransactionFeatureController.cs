/*
 * Serves the administrative-communication screens that route a transaction between authorities.
 * These screens read the authorities of a transaction for Kendo grids and send a transaction, or
 * only its image, to authorities. They also close a transaction, refer it to the main location,
 * revoke a referral, send a comment email and wipe all transactions. The write actions share one
 * sequence: check a privilege, write through repositories inside a TransactionScope, store in-app
 * notifications in that same scope, and call Complete only when every step reports success. After
 * the scope they queue emails to the affected users and, when auditing is on, start a background
 * thread that writes an old/new audit entry.
 */
using BLL.AdminComm;
using BLL.Base;
using BLL.Common;
using ERPWeb.Helper;
using ERPWeb.WebModels;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.AdminComm;
using Models.AdminComm.Resources;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Threading;
using System.Transactions;
using System.Web.Mvc;
using static ERPWeb.Helper.CommonHelper;

namespace ERPWeb.Areas.AdminComm.Controllers
{
	/// <summary>
	/// Members used here but not declared in this class, such as CurrentUser, ConnectionString,
	/// AppSettings and CheckAuthorization, come from the base controller or from the statically
	/// imported CommonHelper; nothing in this class keeps state between requests.
	/// </summary>
	public class xxTransactionFeatureController : ERPWeb.Controllers.BaseController
	{
		/// <summary>
		/// Returns the authorities of one transaction for a grid. The repository filters by the
		/// user's location, the AC mode and the user's own authorities, and also by the optional
		/// serial and name text typed into the grid.
		/// </summary>
		public ActionResult TransactionAuthorities_Read([DataSourceRequest] DataSourceRequest request, int transactionCode, string authoritySerial, string authorityName)
		{
			TransactionAuthorityRepository _Repo = new TransactionAuthorityRepository(ConnectionString, CurrentLanguage);
			bool pendingOnOneAuthority = Convert.ToBoolean(CommonHelper.GetConfigParameter("ACPendingOnOneAuthority").ConfigValue);
			var result = _Repo.GetTransactionAuthorities((int)CurrentUser.LocationCode, transactionCode, authoritySerial, authorityName, AppSettings.ACMode, CurrentUser.UserAuthorities);

			// When the ACPendingOnOneAuthority setting is true, NeedReply is cleared on every row
			// before it is returned, so the grid never shows any authority as needing to reply in
			// that mode.
			if(pendingOnOneAuthority)
			{
				foreach(var authority in result)
				{
					authority.NeedReply = false;
				}
			}

			// ToDataSourceResult applies the grid's paging, sorting and filtering to the list in
			// memory; AllowGet is needed because MVC otherwise refuses to return JSON to a GET
			// request.
			return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
		}

		#region Send Image Transaction
		public ActionResult SendImageTransactionToAuthorities_Read([DataSourceRequest] DataSourceRequest request, int transactionCode, int? authorityCode, List<byte?> locationCode)
		{
			// A null or empty list falls back to a single entry holding the user's own location,
			// so the repository always gets at least one location.
			if(locationCode == null || locationCode.Count == 0)
			{
				locationCode = new List<byte?>(); //use it if the admin is sending the image on behalf of the users (sp_GetAuthoritiesForSendTransactionImage)
				locationCode.Add(CurrentUser.LocationCode);
			}

			TransactionAuthorityRepository _Repo = new TransactionAuthorityRepository(ConnectionString, CurrentLanguage);
			List<TransactionAuthorityImageModel> result = _Repo.GetAuthoritiesForSendTransactionImage(locationCode, transactionCode, authorityCode);
			return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
		}

		/// <summary>
		/// Opens the dialog for sending a transaction image. It refuses users without the privilege
		/// or with no authorities, then passes the transaction code, the location, the action-type
		/// flag and the action-type lookup to the view.
		/// </summary>
		public ActionResult SendImageTransactionToAuthorities(int transactionCode)
		{
			var resource = AdminCommPrivileges.SendImageTransactionToAuthorities;

			if(!CheckAuthorization((int)resource))
			{
				return View(UnAuthorized);
			}

			if(CurrentUser.UserAuthorities == null)
			{
				return View("_ShowMessage", new WindowMessage { Message = ValidationMessageRes.MsgUserAuthorityUndefined });
			}

			ViewBag.TransactionCode = transactionCode;
			ViewBag.LocationCode = CurrentUser.LocationCode;
			AdminCommPrivileges cannotShowActionTypePrivilageCode = AdminCommPrivileges.SendImageTransactionToAuthorities;
			ViewBag.CanShowActionType = CheckAuthorization((int)cannotShowActionTypePrivilageCode);

			LookupRepository lookupRepo = new LookupRepository(ConnectionString, CurrentLanguage);
			ViewBag.ActionTypes = lookupRepo.GetActionTypes();

			// Ajax callers get a partial view for a popup; a normal navigation gets the full page.
			// The same pattern recurs in the other dialog actions below.
			if(HttpContext.Request.IsAjaxRequest())
			{
				return PartialView();
			}

			return View();
		}
		#endregion

		#region Send/Revoke Transaction
		/// <summary>
		/// Opens the send-to-authorities dialog. Only TransSources.Inbox maps to the inbox
		/// privileges; any other transSource value is treated as the review source, both for the
		/// entry check and for the action-type flag.
		/// </summary>
		public ActionResult SendToAuthorities(int transactionCode, int transSource)
		{
			var resource = transSource == (int)TransSources.Inbox
				? AdminCommPrivileges.SendTransToAuthorities
				: AdminCommPrivileges.SendTransToAuthoritiesForReview;

			if(!CheckAuthorization((int)resource))
			{
				return View(UnAuthorized);
			}

			if(CurrentUser.UserAuthorities == null)
			{
				return View("_ShowMessage", new WindowMessage { Message = ValidationMessageRes.MsgUserAuthorityUndefined });
			}

			ViewBag.TransactionCode = transactionCode;
			ViewBag.TransSource = transSource;
			var showActionTypePrivilageCode = transSource == (int)TransSources.Inbox
				? AdminCommPrivileges.SendTransToAuthoritiesWithActionType : AdminCommPrivileges.SendTransToAuthoritiesWithActionTypeForReview ;

			ViewBag.CanShowActionType = CheckAuthorization((int)showActionTypePrivilageCode);

			LookupRepository lookupRepo = new LookupRepository(ConnectionString, CurrentLanguage);
			ViewBag.ActionTypes = lookupRepo.GetActionTypes();

			if(HttpContext.Request.IsAjaxRequest())
			{
				return PartialView();
			}
			return View();
		}

		/// <summary>
		/// Saves the set of authorities that receive a transaction image, then notifies and emails
		/// the added and the removed ones. JsonFilter binds the list from the JSON request body.
		/// </summary>
		[HttpPost]
		[JsonFilter(Param = "transactionAuthorities", JsonDataType = typeof(List<TransactionAuthorityImageModel>))]
		public ActionResult SendTransactionImageToAuthorities(List<TransactionAuthorityImageModel> transactionAuthorities)
		{
			var resource = AdminCommPrivileges.SendImageTransactionToAuthorities;

			if(!CheckAuthorization((int)resource))
			{
				return View(UnAuthorized);
			}

			try
			{
				bool result;
				var mainCompanyTemplate = new EmailTemplateModel();
				var companyTemplate = new EmailTemplateModel();
				// The transaction code and the location list are taken from the first row, so all
				// rows are expected to share them. An empty list throws here, which the catch
				// turns into the GeneralError response.
				int transactionCode = transactionAuthorities[0].TransactionCode;
				List<byte?> locationCodes = transactionAuthorities[0].locationCode;
				var loggedDateTime = GetClientDateTime(DateTime.UtcNow);//Local Client DateTime (value return as UTC +2)
				// Every row gets the same send time and sender, so one save carries a single
				// timestamp for all authorities.
				transactionAuthorities.ForEach(p =>
				{
					p.SendImageDate = loggedDateTime;
					p.SendImageBy = CurrentUser.UserCode;
				});

				TransactionAuthorityRepository _TransactionAuthoritiesRepo = new TransactionAuthorityRepository(ConnectionString, CurrentLanguage);

				// The current image authorities are read before saving. They serve both as the
				// base for the diff below and as the old entity in the audit log.
				var oldTransactionAuthorities = _TransactionAuthoritiesRepo.GetImageTransactionAuthoritiesForLog(transactionCode, locationCodes);
				var newAuthoritiesNotExist = transactionAuthorities.Select(p => p.AuthorityCode).ToList();//not exist before
				// Example: saved authorities {5, 7} and posted {7, 9} give deletedAuthorities {5},
				// and the loop below gives actionCloseTransaction {9}; authority 7 is unchanged
				// and is neither notified nor emailed.
				var deletedAuthorities = oldTransactionAuthorities.Select(p => p.AuthorityCode).Except(newAuthoritiesNotExist).ToList();//exist before and deleted
				var actionCloseTransaction = new List<int>();

				foreach(var transactionAuthorityModel in transactionAuthorities)
				{
					if(oldTransactionAuthorities.FirstOrDefault(p => p.AuthorityCode == transactionAuthorityModel.AuthorityCode) == null)
					{
						actionCloseTransaction.Add(transactionAuthorityModel.AuthorityCode);
					}
				}

				// The save and both notification writes run inside one scope. If any step returns
				// false, Complete is skipped and disposing the scope rolls back the ambient
				// transaction.
				using(var scope = new TransactionScope())
				{
					_TransactionAuthoritiesRepo.SaveSendTransactionImageAuthorities(transactionAuthorities, CurrentUser.LocationCode);
					result = _TransactionAuthoritiesRepo.OperationResult > 0;

					if(result)
					{
						// The template is only filled here, after a successful save. The email
						// code below uses it only when result is still true, so it never sends the
						// empty model created earlier.
						mainCompanyTemplate = GetEmailTemplate(transactionCode, EmailTemplateCodes.TransactionToReceipent);
						result = SendNotificationToUsers(transactionCode, mainCompanyTemplate, actionCloseTransaction, EmailTemplateCodes.TransactionToReceipent);
					}

					// The revoke notice is built only when at least one authority was removed;
					// otherwise result keeps the outcome of the earlier steps.
					if(result && deletedAuthorities.Count > 0)
					{
						companyTemplate = GetEmailTemplate(transactionCode, EmailTemplateCodes.RevokeTransactionWillNot);
						result = SendNotificationToUsers(transactionCode, companyTemplate, deletedAuthorities, EmailTemplateCodes.RevokeTransactionWillNot);
					}

					if(result)
					{
						scope.Complete();
					}
				}


				var message = (result ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed);
				var sendEmailWarning = false;

				// Emails are queued only after the scope has been disposed, so nothing is mailed
				// for a rolled-back save. The return value of the send call is not used, so a mail
				// failure does not change Success.
				if(result)
				{
					SecurityUserAuthorityRepository _SecurityUserAuthorityRepo = new SecurityUserAuthorityRepository(ConnectionString, CurrentLanguage);

					// Only users of newly added authorities get the send email; the mailing-list
					// helper is given the template type code along with the users.
					var mainCompanyUsers = _SecurityUserAuthorityRepo.GetAuthoritiesUsers(actionCloseTransaction);
					var mainCompanyToList = GetToMailingList(mainCompanyUsers, mainCompanyTemplate.EmailTemplateTypeCode);

					if(mainCompanyToList != null && mainCompanyToList.Any())
					{
						SendMailWithEmbeddedImagesAsync(this.ConnectionString, mainCompanyToList, null, null, mainCompanyTemplate.Subject, mainCompanyTemplate.Body, Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""), "SendTransactionImage", transactionCode, (int)BatchSizes.Small, null, false, true);
					}

					if(deletedAuthorities.Count > 0)
					{
						var usersToCloseTransaction = _SecurityUserAuthorityRepo.GetAuthoritiesUsers(deletedAuthorities);
						var usersToCloseTransactionToList = GetToMailingList(usersToCloseTransaction, companyTemplate.EmailTemplateTypeCode);

						if(usersToCloseTransactionToList != null && usersToCloseTransactionToList.Any())
						{
							// SendEmailWarning becomes true only when revoke emails are queued to
							// removed authorities; the emails to added authorities do not set it.
							sendEmailWarning = true;
							SendMailWithEmbeddedImagesAsync(this.ConnectionString, usersToCloseTransactionToList, null, null, companyTemplate.Subject, companyTemplate.Body, Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""), "RevokeTransactionImage", transactionCode, (int)BatchSizes.Small, null, false, true);
						}
					}
				}

				// The audit log is written only for a committed change and only when auditing is
				// enabled.
				if(result && AppSettings.AuditingDataEnabled)
				{
					LogDataSendTransImageToAuthorities(transactionCode, oldTransactionAuthorities, locationCodes);
				}

				return Json(new { Success = result, Message = message, SendEmailWarning = sendEmailWarning });

			}
			catch(Exception ex)
			{
				LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Send To Authorities Error");
			}

			// Reached only when an exception was caught above; every successful or failed save
			// returns earlier from inside the try.
			return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
		}

		/// <summary>
		/// Writes the audit entry for an image send on a background thread. The request, user code
		/// and connection strings are read into locals before the thread starts, so the thread uses
		/// values taken while the request was running. The new state is read again from the
		/// database after the commit and paired with the old state passed in.
		/// </summary>
		private void LogDataSendTransImageToAuthorities(int transCode, List<TransactionAuthorityImageModel> oldAuthorities, List<byte?> locationCode)
		{
			var request = HttpContext.Request;
			var userCode = CurrentUser.UserCode;


			var connectionString = ConnectionString;
			var loggingConnectionString = LoggingConnectionString;
			var thread = new Thread(new ParameterizedThreadStart((object t) =>
			{
				var _TransactionAuthorityRepo = new TransactionAuthorityRepository(connectionString, CurrentLanguage);
				var newAuthorities = _TransactionAuthorityRepo.GetImageTransactionAuthoritiesForLog(transCode, locationCode);

				var log = new LoggingModel();
				log.OldEntity = new TransactionModel
				{
					TransactionCode = transCode,
					TransactionImageAuthorities = oldAuthorities
				};

				log.NewEntity = new TransactionModel
				{
					TransactionCode = transCode,
					TransactionImageAuthorities = newAuthorities
				};

				log.Remarks = "Send Transaction Image to Authorities";
				// The Arabic remark is stored next to the English one for the same log entry.
				log.RemarksAr = "إرسال المعاملة للجهات";
				log.AuditType = AuditTypes.FormAuditing;

				var menu = SystemMenus.TransactionInbox;

				LogAsync(request, userCode, menu, new List<LoggingModel> { log }, connectionString, loggingConnectionString);

			}));

			// A background thread does not keep the process alive at shutdown, so an unfinished
			// audit write can be lost then.
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>
		/// Saves the authorities that receive a transaction, writes one history row for each added
		/// authority or authority with a changed reply flag, notifies added and removed
		/// authorities, then emails them and writes the audit log. transSource selects the inbox or
		/// the review privilege.
		/// </summary>
		[HttpPost]
		[JsonFilter(Param = "transactionAuthorities", JsonDataType = typeof(List<TransactionAuthorityModel>))]
		public ActionResult SendToAuthoritiesSave(List<TransactionAuthorityModel> transactionAuthorities, int transSource)
		{
			var resource = transSource == (int)TransSources.Inbox
				? AdminCommPrivileges.SendTransToAuthorities
				: AdminCommPrivileges.SendTransToAuthoritiesForReview;

			if(!CheckAuthorization((int)resource))
			{
				return View(UnAuthorized);
			}

			try
			{
				bool result;
				var mainCompanyTemplate = new EmailTemplateModel();
				var companyTemplate = new EmailTemplateModel();
				int transactionCode = transactionAuthorities[0].TransactionCode;

				TransactionRepository _TransactionRepo = new TransactionRepository(ConnectionString, CurrentLanguage);

				// Old history is read only when auditing is on; otherwise it stays null, and the
				// audit method that uses it is never called.
				List<TransactionHistoryModel> oldHistory = null;
				if(AppSettings.AuditingDataEnabled)
				{
					oldHistory = _TransactionRepo.GetTransactionHistoryForLog(transactionCode);
				}

				TransactionAuthorityRepository _TransactionAuthoritiesRepo = new TransactionAuthorityRepository(ConnectionString, CurrentLanguage);

				var oldTransactionAuthorities = _TransactionAuthoritiesRepo.GetTransactionAuthoritiesForLog(transactionCode);
				var newAuthoritiesNotExist = transactionAuthorities.Select(p => p.AuthorityCode).ToList();//not exist before
				var deletedAuthorities = oldTransactionAuthorities.Select(p => p.AuthorityCode).Except(newAuthoritiesNotExist).ToList();//exist before and deleted
				var actionCloseTransaction = new List<int>();

				// Example: authority 7 was saved with NeedReply false and is posted with NeedReply
				// true, so it joins actionCloseTransaction; it then gets a history row, a
				// notification and an email just like a new authority.
				foreach(var transactionAuthorityModel in transactionAuthorities)
				{
					var oldAuthority = oldTransactionAuthorities.FirstOrDefault(p => p.AuthorityCode == transactionAuthorityModel.AuthorityCode);

					if(oldAuthority == null || oldAuthority.NeedReply != transactionAuthorityModel.NeedReply)
					{
						//if new add to the list or update need reply value
						actionCloseTransaction.Add(transactionAuthorityModel.AuthorityCode);
					}
				}

				using(var scope = new TransactionScope())
				{
					_TransactionAuthoritiesRepo.SaveTransactionAuthorities(transactionAuthorities, (int)CurrentUser.LocationCode);
					result = _TransactionAuthoritiesRepo.OperationResult > 0;

					// With no added or changed authority, no history is written and result stays
					// the outcome of the authorities save.
					if(result && actionCloseTransaction.Any())//Add status History Only When there is a new transaction authority
					{
						var currentTransactionStatus = _TransactionRepo.GetTransactionStatus(transactionCode);
						var clientDateTime = GetClientDateTime(DateTime.UtcNow);//Local Client DateTime (value return as UTC +2)
						var histories = new List<TransactionHistoryModel>();
						int actionAuthorityCode;

						// The acting authority is chosen in three steps: the user's only
						// authority; for Inbox, the authority on the transaction record; otherwise
						// the first of the user's authorities that is also assigned to the
						// transaction. If no authority is shared, First throws, the scope is not
						// completed and the catch returns GeneralError.
						if(CurrentUser.UserAuthorities.Count == 1)
						{
							//Take MyAuthorityCode When only one authority
							actionAuthorityCode = CurrentUser.UserAuthorities.First().AuthorityCode;
						}
						else if(transSource == (int)TransSources.Inbox)
						{
							//Action Authority is the Transaction last Decision Authority
							var transactionDetailModel = _TransactionRepo.GetTransactionMinDetail(transactionCode);
							actionAuthorityCode = transactionDetailModel.AuthorityCode;
						}
						else
						{
							//Action authority is one of user authorities where Transaction is assigned
							var transactionAuthoritiesIds = new TransactionAuthorityRepository(ConnectionString, CurrentLanguage).GetTransactionAuthoritiesIdz(transactionCode);
							var myAuthorities = CurrentUser.UserAuthorities.Select(p => p.AuthorityCode);
							actionAuthorityCode = transactionAuthoritiesIds.Intersect(myAuthorities).First();
						}

						// Each row records the transaction moving from the acting authority
						// (release) to one target authority (export). The status is left as it is;
						// a null current status is stored as 0 because of GetValueOrDefault.
						foreach(var authorityCode in actionCloseTransaction)
						{
							histories.Add(new TransactionHistoryModel
							{
								TransactionCode = transactionCode,
								ChangeDate = clientDateTime,
								AuthorityExportCode = authorityCode,
								AuthorityReleaseCode = actionAuthorityCode,
								ChangeDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime, (int)CalendarModes.ArabicForAll),
								ChangedBy = CurrentUser.UserCode,
								TransactionStatusCode = currentTransactionStatus.GetValueOrDefault()
							});
						}

						// All history rows are saved in one call, and its result replaces result,
						// so a failed history save stops the notifications and skips Complete.
						_TransactionRepo.SaveTransactionHistories(histories);

						result = _TransactionRepo.OperationResult > 0;
					}

					if(result)
					{
						mainCompanyTemplate = GetEmailTemplate(transactionCode, EmailTemplateCodes.TransactionToReceipent);
						result = SendNotificationToUsers(transactionCode, mainCompanyTemplate, actionCloseTransaction, EmailTemplateCodes.TransactionToReceipent);
					}

					if(result && deletedAuthorities.Count > 0)
					{
						companyTemplate = GetEmailTemplate(transactionCode, EmailTemplateCodes.RevokeTransactionWillNot);
						result = SendNotificationToUsers(transactionCode, companyTemplate, deletedAuthorities, EmailTemplateCodes.RevokeTransactionWillNot);
					}

					if(result)
					{
						scope.Complete();
					}
				}


				var message = (result ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed);
				var sendEmailWarning = false;

				if(result)
				{
					var _SecurityUserAuthorityRepository = new SecurityUserAuthorityRepository(ConnectionString, CurrentLanguage);

					var mainCompanyUsers = _SecurityUserAuthorityRepository.GetAuthoritiesUsers(actionCloseTransaction);
					var mainCompanyToList = GetToMailingList(mainCompanyUsers, mainCompanyTemplate.EmailTemplateTypeCode);

					if(mainCompanyToList != null && mainCompanyToList.Any())
					{
						SendMailWithEmbeddedImagesAsync(this.ConnectionString, mainCompanyToList, null, null, mainCompanyTemplate.Subject, mainCompanyTemplate.Body, Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""), "SendTransactionImage", transactionCode, (int)BatchSizes.Small, null, false, true);
					}

					if(deletedAuthorities.Count > 0)
					{
						var usersToCloseTransaction = _SecurityUserAuthorityRepository.GetAuthoritiesUsers(deletedAuthorities);
						var usersToCloseTransactionToList = GetToMailingList(usersToCloseTransaction, companyTemplate.EmailTemplateTypeCode);

						if(usersToCloseTransactionToList != null && usersToCloseTransactionToList.Any())
						{
							sendEmailWarning = true;
							SendMailWithEmbeddedImagesAsync(this.ConnectionString, usersToCloseTransactionToList, null, null, companyTemplate.Subject, companyTemplate.Body, Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""), "RevokeTransactionImage", transactionCode, (int)BatchSizes.Small, null, false, true);
						}
					}
				}

				if(result && AppSettings.AuditingDataEnabled)
				{
					// The audit gets both the saved authority list and the history snapshot,
					// because this action changes both.
					LogDataSendToAuthorities(transactionCode, oldTransactionAuthorities, oldHistory, transSource);
				}

				return Json(new { Success = result, Message = message, SendEmailWarning = sendEmailWarning });

			}
			catch(Exception ex)
			{
				LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Send To Authorities Error");
			}

			return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
		}

		/// <summary>
		/// Logs a send-to-authorities change on a background thread. Authorities and history are
		/// re-read after the commit as the new state, and the menu is set to inbox or outbox by
		/// transSource.
		/// </summary>
		private void LogDataSendToAuthorities(int transCode, List<TransactionAuthorityModel> oldAuthorities, List<TransactionHistoryModel> oldHistory, int transSource)
		{
			var request = HttpContext.Request;
			var userCode = CurrentUser.UserCode;

			var connectionString = ConnectionString;
			var loggingConnectionString = LoggingConnectionString;
			var thread = new Thread(new ParameterizedThreadStart((object t) =>
			{
				var _TransactionAuthorityRepo = new TransactionAuthorityRepository(connectionString, CurrentLanguage);
				var newAuthorities = _TransactionAuthorityRepo.GetTransactionAuthoritiesForLog(transCode);

				var _TransactionRepo = new TransactionRepository(connectionString, CurrentLanguage);
				var newHistory = _TransactionRepo.GetTransactionHistoryForLog(transCode);

				var log = new LoggingModel();
				log.OldEntity = new TransactionModel
				{
					TransactionCode = transCode,
					TransactionAuthorities = oldAuthorities,
					TransactionHistories = oldHistory
				};

				log.NewEntity = new TransactionModel
				{
					TransactionCode = transCode,
					TransactionAuthorities = newAuthorities,
					TransactionHistories = newHistory
				};

				log.Remarks = "Send Transaction to Authorities";
				log.RemarksAr = "إرسال المعاملة للجهات";
				log.AuditType = AuditTypes.FormAuditing;

				var menu = transSource == (int)TransSources.Inbox ? SystemMenus.TransactionInbox : SystemMenus.TransactionOutbox;

				LogAsync(request, userCode, menu, new List<LoggingModel> { log }, connectionString, loggingConnectionString);

			}));

			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>
		/// Builds the email for a reply: it loads the reply summary, copies its fields into
		/// TransactionReplyFields and renders the template body against them. A missing creation
		/// date leaves ReplyDate null; otherwise it is formatted as year-month-day with a 24-hour
		/// time.
		/// </summary>
		private EmailTemplateModel GetReplyEmailTemplate(int transactionReplyCode, EmailTemplateCodes emailTemplateCode)
		{
			var _TransactionReplyRepo = new TransactionReplyRepository(ConnectionString, CurrentLanguage);
			var reply = _TransactionReplyRepo.GetReplyMinDetail(transactionReplyCode);

			var replyModel = new TransactionReplyFields
			{
				TransactionEncode = reply.TransactionEncode,
				AuthorityName = reply.AuthorityName,
				CreatedByName = reply.CreatedByName,
				ReplyDate = reply.CreationDate?.ToString("yyyy-MM-dd HH:mm:ss"),
				Comment = reply.ReplyBody
			};

			var _EmailTemplateRepository = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
			var emailTemplate = _EmailTemplateRepository.GetEmailTemplate((int)emailTemplateCode);

			// Only the body is rendered; the subject is returned exactly as stored in the
			// template.
			emailTemplate.Body = emailTemplate.Body.RazorParse(replyModel);

			return emailTemplate;
		}

		/// <summary>
		/// Builds a transaction email from a stored template. The body is rendered against the
		/// transaction's code, issuing authority, date (year-month-day), priority, subject and
		/// body, and the internal or external kind text comes from resources in the current
		/// language.
		/// </summary>
		private EmailTemplateModel GetEmailTemplate(int transactionCode, EmailTemplateCodes emailTemplateCode)
		{
			var _TransactionRepo = new TransactionRepository(ConnectionString, CurrentLanguage);
			var transaction = _TransactionRepo.GetTransactionMinDetail(transactionCode);

			var _EmailTemplateRepository = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
			var emailTemplate = _EmailTemplateRepository.GetEmailTemplate((int)emailTemplateCode);

			var transactionModel = new TransactionFields
			{
				TransactionEncode = transaction.TransactionEncode,
				ReleaseAuthority = transaction.AuthorityName,
				TransactionDate = transaction.TransactionDate.ToString("yyyy-MM-dd"),
				PriorityDegree = transaction.PriorityDegreeName,
				TransactionKind = transaction.IsExternal ? CommonRes.MsgExternal : CommonRes.MsgInternal,
				Subject = transaction.Subject,
				Body = transaction.Body
			};

			emailTemplate.Body = emailTemplate.Body.RazorParse(transactionModel);

			return emailTemplate;
		}

		/// <summary>
		/// Stores one in-app notification with one unread row per user of the given authorities; no
		/// email is sent here. It returns the repository result, and it returns true without saving
		/// anything when the user list is null.
		/// </summary>
		private bool SendNotificationToUsers(int transactionCode, EmailTemplateModel emailTemplate, List<int> authoritiesIdz, EmailTemplateCodes emailTemplateCode)
		{
			var currentTime = GetClientDateTime(DateTime.UtcNow);//Local Client DateTime (value return as UTC +2)
			var notifiedUsers = GetNotifiedUsers(authoritiesIdz);

			if(notifiedUsers != null)
			{
				// The notification type is the template code, and the link opens the
				// TransactionFlow index with the transaction code encrypted in the query string.
				var notification = new NotificationModel
				{
					NotificationTypeCode = (int)emailTemplateCode,
					EntityCode = transactionCode,
					Subject = emailTemplate.Subject,
					Body = emailTemplate.Body,
					CreatedBy = CurrentUser.UserCode,
					CreationDate = currentTime,
					NotificationUrl = $"{Url.Action("Index", "TransactionFlow", new { transType = "AdminComm" })}?SrchTransactionCode={EncryptionManager.EncryptUrl(transactionCode.ToString())}"
				};

				foreach(var userCode in notifiedUsers)
				{
					notification.NotificationUsers.Add(new NotificationUserModel
					{
						UserCode = userCode,
						IsReaded = false
					});
				}

				var _NotificationRepo = new NotificationRepository(ConnectionString, CurrentLanguage);
				_NotificationRepo.Add(notification);
				return _NotificationRepo.OperationResult > 0;
			}
			return true;
		}

		private IEnumerable<int> GetNotifiedUsers(List<int> authoritiesIds)
		{
			var _SecurityUserAuthRepository = new SecurityUserAuthorityRepository(ConnectionString, CurrentLanguage);
			// A user row with no SecurityUserCode becomes 0 here, because GetValueOrDefault is
			// used instead of skipping the row.
			var notifiedUsers = _SecurityUserAuthRepository.GetAuthoritiesUsers(authoritiesIds).Select(p => p.SecurityUserCode.GetValueOrDefault());
			return notifiedUsers;
		}

		/// <summary>
		/// Closes a transaction for the acting authority, then marks its notifications as closed
		/// and writes the audit log. transSource selects the inbox or the review privilege.
		/// </summary>
		[HttpPost]
		public ActionResult CloseTransaction(int id, string comment, int transSource)
		{
			var resource = transSource == (int)TransSources.Inbox
				? AdminCommPrivileges.CloseTransaction
				: AdminCommPrivileges.CloseTransactionForReview;

			if(!CheckAuthorization((int)resource))
			{
				return View(UnAuthorized);
			}

			if(CurrentUser.UserAuthorities == null)
			{
				return View("_ShowMessage", new WindowMessage { Message = ValidationMessageRes.MsgUserAuthorityUndefined });
			}

			//Validation to ensure that that the last decision authority is the chand - No multi tabs
			var _TransRepo = new TransactionRepository(ConnectionString, CurrentLanguage);
			bool pendingOnOneAuthority = Convert.ToBoolean(CommonHelper.GetConfigParameter("ACPendingOnOneAuthority").ConfigValue);
			// Only CurrentUser.UserAuthorityCode is compared with the authorities the transaction
			// is pending on; the user's other authorities do not count, and the request is refused
			// with the pending-on-another-authority message.
			var pendingOn = _TransRepo.GetPendingAuthorities(id, pendingOnOneAuthority).Select(a => a.AuthorityCode.Value).ToList();

			if(!pendingOn.Contains(CurrentUser.UserAuthorityCode))
			{
				return Json(new { Success = false, Message = ValidationMessageRes.MsgTransactionPendingOnAnotherAuthority });
			}
			//---------------------------------------//

			var success = false;
			string message;
			try
			{
				//Used in Logging
				List <TransactionHistoryModel> oldHistory = null;
				// The history snapshot is taken before the close so the audit can show the status
				// change.
				if(AppSettings.AuditingDataEnabled)
				{
					oldHistory = _TransRepo.GetTransactionHistoryForLog(id);
				}
				//----------------------------------------------//

				var action = CurrentUser.UserAuthorities.Count == 1
					? CurrentUser.UserAuthorities.First().AuthorityCode
					: transSource == (int)TransSources.Inbox
					? _TransRepo.GetTransactionMinDetail(id).AuthorityCode
					: new TransactionAuthorityRepository(ConnectionString, CurrentLanguage).GetTransactionAuthoritiesIdz(id)
					  	.Intersect(CurrentUser.UserAuthorities.Select(p => p.AuthorityCode))
						.First();

				// The action authority above is chosen by the same three-step rule as in
				// SendToAuthoritiesSave. The close is stored with that authority, the client time
				// and its Hijri date; there is no TransactionScope in this action.
				var clientDateTime = GetClientDateTime(DateTime.UtcNow);//Local Client DateTime (value return as UTC +2)
				_TransRepo.CloseTransaction(id, CurrentUser.UserCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime, (int)CalendarModes.ArabicForAll), comment, action);

				if(_TransRepo.OperationResult > 0)
				{
					success = true;
					message = TransactionRes.MsgTransactionCloseSuccess;
				}
				else
				{
					success = false;
					message = TransactionRes.MsgTransactionCloseFailed;
				}

				// After a successful close, the notifications for the transaction and for all of
				// its replies are marked closed so they leave the notification page.
				if(success)
				{
					//To Remove Notification from the notification page
					var _NotificationRepo = new NotificationRepository(ConnectionString, CurrentLanguage);
					var allReplyCode = new BLL.AdminComm.TransactionReplyRepository(ConnectionString, CurrentLanguage).GetAllReplyByTransCode(id);
					_NotificationRepo.UpdateNotificationClosed(id, allReplyCode);
				}

				if(success && AppSettings.AuditingDataEnabled)
				{
					LogDataCloseTransaction(id, oldHistory, transSource);
				}

			}
			catch(Exception ex)
			{
				success = false;
				message = ValidationMessageRes.GeneralError;
				LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Close Transaction Error");
			}
			return Json(new { Success = success, Message = message });
		}

		/// <summary>
		/// Logs a close on a background thread. The old and new status codes come from the last row
		/// of each history list. oldHistory is filled whenever this is called, because the caller
		/// checks the same auditing flag that loaded it.
		/// </summary>
		private void LogDataCloseTransaction(int transCode, List<TransactionHistoryModel> oldHistory, int transSource)
		{
			var request = HttpContext.Request;
			var userCode = CurrentUser.UserCode;

			var connectionString = ConnectionString;
			var loggingConnectionString = LoggingConnectionString;
			var thread = new Thread(new ParameterizedThreadStart((object t) =>
			{
				var _TransRepo = new TransactionRepository(connectionString, CurrentLanguage);
				var newHistory = _TransRepo.GetTransactionHistoryForLog(transCode);

				var log = new LoggingModel();
				log.OldEntity = new TransactionModel
				{
					TransactionCode = transCode,
					TransactionStatusCode = oldHistory.Last().TransactionStatusCode,
					TransactionHistories = oldHistory
				};

				log.NewEntity = new TransactionModel
				{
					TransactionCode = transCode,
					TransactionStatusCode = newHistory.Last().TransactionStatusCode,
					TransactionHistories = newHistory
				};

				log.Remarks = "Close Transaction";
				log.RemarksAr = "إنهاء المعاملة";
				log.AuditType = AuditTypes.FormAuditing;

				var menu = transSource == (int)TransSources.Inbox ? SystemMenus.TransactionInbox : SystemMenus.TransactionOutbox;

				LogAsync(request, userCode, menu, new List<LoggingModel> { log }, connectionString, loggingConnectionString);

			}));

			thread.IsBackground = true;
			thread.Start();
		}
		#endregion

		#region Clear Transactions
		/// <summary>
		/// Shows the page for wiping every transaction; users without the IsDALTATO flag get the
		/// UnAuthorized view.
		/// </summary>
		public ActionResult ClearTransactions()
		{
			if(!CurrentUser.IsDALTATO)//used by DALTATO Admin only
			{
				return View(UnAuthorized);
			}

			return View();
		}

		[HttpPost]
		public ActionResult ClearTransactions(int id)
		{
			if(!CurrentUser.IsDALTATO)//used by DALTATO Admin only
			{
				return View(UnAuthorized);
			}

			var recordCount = 0;
			try
			{
				using(var scope = new TransactionScope())
				{
					var transactionRepo = new TransactionRepository(ConnectionString, CurrentLanguage);
					// Deletes every transaction in the database. Only when that reports rows does
					// it recursively delete the temporary archive folder and the archive folder.
					transactionRepo.DeleteAllTransactions();

					if(transactionRepo.OperationResult > 0)
					{
						var directoryPath = Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder ?? "");

						// These folder deletions run inside the scope, but they are file-system
						// work that a TransactionScope does not roll back.
						if(System.IO.Directory.Exists(directoryPath))
						{
							System.IO.Directory.Delete(directoryPath, true);
						}

						directoryPath = Server.MapPath(CommonHelper.SelectedBranch.ArchiveFolder ?? "");

						if(System.IO.Directory.Exists(directoryPath))
						{
							System.IO.Directory.Delete(directoryPath, true);
						}

						// recordCount only acts as a 0-or-1 success flag; it gates Complete and
						// the Success value in the response.
						recordCount++;
					}

					if(recordCount > 0)
					{
						scope.Complete();
					}

				}
			}
			catch(Exception ex)
			{
				LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Clear Transactions Error");
			}
			return Json(new { Success = (recordCount > 0) });
		}
		#endregion

		#region Send Email
		/// <summary>
		/// Opens the comment-email dialog. Beyond the privilege and user-authority checks, it needs
		/// a CEO authority for the location, and an AC authority only in ManyLocations mode; each
		/// missing piece has its own message.
		/// </summary>
		[HttpGet]
		public ActionResult SendEmail(int transactionCode, int transSource)
		{
			var resource = transSource == (int)TransSources.Inbox
				? AdminCommPrivileges.SendCommentTransaction
				: AdminCommPrivileges.SendCommentTransactionForReview;

			if(!CheckAuthorization((int)resource))
			{
				return View(UnAuthorized);
			}

			if(CurrentUser.UserAuthorities == null)
			{
				return View("_ShowMessage", new WindowMessage { Message = ValidationMessageRes.MsgUserAuthorityUndefined });
			}

			if(CurrentUser.CEOAuthorityCode == 0)
			{
				return View("_ShowMessage", new WindowMessage { Message = ValidationMessageRes.MsgCEOAuthorityUndefinedForLocation });
			}

			if(CurrentUser.ACAuthorityCode == 0 && this.AppSettings.ACMode == (int)AcModes.ManyLocations)
			{
				return View("_ShowMessage", new WindowMessage { Message = ValidationMessageRes.MsgACAuthorityUndefinedForLocation });
			}

			ViewBag.TransactionCode = transactionCode;

			ViewBag.Authorities = GetAuthorities(transactionCode, transSource); //GetComments only to one authority, while sent to many


			EmailTemplateRepository _EmailTemplateRepository = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
			// The stored comment template is passed to the view as its model.
			var emailTemplate = _EmailTemplateRepository.GetById((int)EmailTemplateCodes.SendTransactionCommentsDALTATO);

			if(HttpContext.Request.IsAjaxRequest())
			{
				return PartialView(emailTemplate);
			}

			return View(emailTemplate);
		}

		/// <summary>
		/// Lists the authorities a comment email can go to. Inbox adds all transaction authorities
		/// only when the transaction is closed. Other sources always start with the transaction's
		/// own authority and, when closed, add the other authorities except the user's own. For a
		/// multi-location transaction the list is then narrowed to the user's location, and the
		/// location's AC authority may be appended.
		/// </summary>
		private List<AuthorityModel> GetAuthorities(int transactionCode, int transSource)
		{
			//-- Decide if the action need see the authority with the original authority --//
			TransactionRepository _TransactionRepo = new TransactionRepository(ConnectionString, CurrentLanguage);
			var transaction = _TransactionRepo.GetTransactionDetail(transactionCode);

			var authorities = new List<AuthorityModel>();

			// Example: an Inbox call on an open transaction leaves this list empty. In
			// ManyLocations mode, for a user without an Account-kind authority, the result is then
			// only the location's AC authority.
			if(transSource == (int)TransSources.Inbox)
			{
				//if Transaction Closed: the transaction authorities see each other
				if(transaction.TransactionStatusCode == (byte)TransactionStatuses.Closed)
				{
					var transactionAuthorities = new TransactionAuthorityRepository(ConnectionString, CurrentLanguage).GetTransactionAuthoritiesInfo(transaction.TransactionCode.GetValueOrDefault());
					authorities.AddRange(transactionAuthorities);
				}
			}
			else
			{
				var transactionAuthority = new AuthorityRepository(ConnectionString, CurrentLanguage).GetById(transaction.AuthorityCode);

				authorities.Add(new AuthorityModel
				{
					AuthorityCode = transaction.AuthorityCode,
					Name = transaction.AuthorityName,
					LocationCode = transactionAuthority.LocationCode,
					AuthorityKind = transactionAuthority.AuthorityKind
				});

				if(transaction.TransactionStatusCode == (byte)TransactionStatuses.Closed)
				{
					// AuthorityCode is cast to int? so Contains can compare it with the nullable
					// code on each transaction authority.
					var transactionAuthorities = new TransactionAuthorityRepository(ConnectionString, CurrentLanguage)
						.GetTransactionAuthoritiesInfo(transaction.TransactionCode.GetValueOrDefault())
						.Where(p => !CurrentUser.UserAuthorities.Select(s => (int?)s.AuthorityCode).Contains(p.AuthorityCode));

					authorities.AddRange(transactionAuthorities);
				}
			}

			// Users holding an Authority-kind authority also keep Authority-kind entries from
			// other locations; everyone else sees only entries from their own location.
			if(transaction.IsTransactionHasMultiLocation.GetValueOrDefault())
			{
				authorities = CurrentUser.UserAuthorities.Any(p => p.AuthorityKind == (int)AuthorityKinds.Authority)
					? authorities.Where(p => p.LocationCode == CurrentUser.LocationCode || p.AuthorityKind == (int)AuthorityKinds.Authority ).ToList()
					: authorities.Where(p => p.LocationCode == CurrentUser.LocationCode).ToList();
			}

			var isAC = CurrentUser.UserAuthorities.Any(p => p.AuthorityKind == (int)AuthorityKinds.Account);
			//if the option is many locations: the AC authority of the location is always in the list to send comments

			if(this.AppSettings.ACMode == (int)AcModes.ManyLocations && !isAC && !IsAcExistInAuthorities(authorities))
			{
				//-- to send email the AC authority has to be in the list --//
				var AcAuthorityModel = new AuthorityRepository(ConnectionString, CurrentLanguage).GetById(CurrentUser.ACAuthorityCode);
				// The appended AC entry carries only a code and a name in the current language;
				// its location and kind stay unset, so a second call to IsAcExistInAuthorities
				// would not find it.
				authorities.Add(new AuthorityModel { AuthorityCode = CurrentUser.ACAuthorityCode, Name = CurrentLanguage == Languages.Arabic ? AcAuthorityModel.Arabic_Name : AcAuthorityModel.Name });
			} 
			return authorities;
		}

		/// <summary>
		/// True only when the list holds an Account-kind authority at the user's current location.
		/// </summary>
		private bool IsAcExistInAuthorities(IEnumerable<AuthorityModel> lstAuthorities)
		{
			return lstAuthorities.Any(a => a.AuthorityKind == (int)AuthorityKinds.Account && a.LocationCode == CurrentUser.LocationCode);
		}

		/// <summary>
		/// Sends a typed comment to one authority. ValidateInput(false) lets HTML in the subject
		/// and body pass MVC request validation. Either the inbox or the review privilege is
		/// enough. The body is rendered with transaction fields, stored as a notification for the
		/// authority's users, then mailed, with no TransactionScope around it.
		/// </summary>
		[HttpPost]
		[ValidateInput(false)]
		public ActionResult SendEmail(int authorityCode, string subject, string body, int transactionCode)
		{
			if(!CheckAuthorization((int)AdminCommPrivileges.SendCommentTransaction) &&
				!CheckAuthorization((int)AdminCommPrivileges.SendCommentTransactionForReview))
			{
				return View(UnAuthorized);
			}

			var template = new EmailTemplateModel
			{
				Subject = subject,
				Body = GetEmailTemplate(transactionCode, body),
				EmailTemplateTypeCode = (int)EmailTemplateCodes.SendTransactionCommentsDALTATO
			};

			// emailed reflects the saved in-app notification, not mail delivery; mail is queued
			// only after it succeeds.
			var emailed = SendNotificationToUsers(transactionCode, template, new List<int> { authorityCode }, EmailTemplateCodes.SendTransactionCommentsDALTATO);
			var message = emailed ? TransactionRes.MsgSentEmailSuccessfully : TransactionRes.MsgFailedToSentEmail;
			var sendEmailWarning = false;

			if(emailed)
			{
				var usersToSendEmail = new SecurityUserAuthorityRepository(ConnectionString, CurrentLanguage).GetAuthorityUsers(authorityCode);
				var toList = GetToMailingList(usersToSendEmail, template.EmailTemplateTypeCode);

				if(toList != null && toList.Any())
				{
					SendMailWithEmbeddedImagesAsync(this.ConnectionString, toList, null, null, template.Subject, template.Body, Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""), "ReminderTransaction", transactionCode, (int)BatchSizes.Small, null, false, true);
					// SendEmailWarning is true only when there was at least one address to queue
					// mail for.
					sendEmailWarning = true;
				}
			}

			return Json(new { Success = emailed, Message = message, SendEmailWarning = sendEmailWarning });
		}

		/// <summary>
		/// Contains Common Parameters used in Templates
		/// </summary>
		private string GetEmailTemplate(int transactionCode, string body)
		{
			// The user's text is escaped first, so only the transaction field placeholders are
			// evaluated when the body is rendered.
			var _TransactionRepo = new TransactionRepository(ConnectionString, CurrentLanguage);
			var transaction = _TransactionRepo.GetTransactionMinDetail(transactionCode);
			var transactionModel = new TransactionFields
			{
				TransactionEncode = transaction.TransactionEncode,
				ReleaseAuthority = transaction.AuthorityName,
				TransactionDate = transaction.TransactionDate.ToString("yyyy-MM-dd"),
				PriorityDegree = transaction.PriorityDegreeName,
				TransactionKind = transaction.IsExternal ? CommonRes.MsgExternal : CommonRes.MsgInternal,
				Subject = transaction.Subject,
				Body = transaction.Body
			};

			body = EscapeTemplateBody(body).RazorParse(transactionModel);

			return body;
		}

		/// <summary>
		/// Keeps the text literal, allowing only the template fields
		/// </summary>
		private static string EscapeTemplateBody(string body)
		{
			// Doubling every @ turns it into a literal @ under Razor syntax. For example, a@b
			// @Model.Subject becomes a@@b @@Model.Subject and then, after the loop, a@@b
			// @(Model.Subject).
			var escaped = body.Replace("@", "@@");
			// Longer property names are replaced first, so a name that is a prefix of a longer one
			// cannot break the longer match. The parenthesised form keeps the text right after a
			// placeholder out of the expression.
			foreach(var property in typeof(TransactionFields).GetProperties().OrderByDescending(p => p.Name.Length))
			{
				escaped = escaped.Replace("@@Model." + property.Name, "@(Model." + property.Name + ")");
			}
			return escaped;
		}
		#endregion

		#region Incoming
		#region Trasaction Export Authorities
		/// <summary>
		/// Returns, for a grid, the authorities the user can send from at the user's location,
		/// optionally narrowed by authority and transaction; isDelegate is passed through to the
		/// repository.
		/// </summary>
		public ActionResult TransactionExportAuthorities_Read([DataSourceRequest] DataSourceRequest request, int? authorityCode, int? transactionCode, bool isDelegate)
		{
			TransactionAuthorityRepository _Repo = new TransactionAuthorityRepository(ConnectionString, CurrentLanguage);
			var result = _Repo.GetUserExportAuthorities(CurrentUser.LocationCode, CurrentUser.UserCode, authorityCode, transactionCode, isDelegate);
			return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
		}
		#endregion

		#region Transaction Referral
		/// <summary>
		/// Opens the dialog for referring a transaction to the main location. The view gets the
		/// main location's Seal authority, all main-location authorities and the user's authorities
		/// at the current location.
		/// </summary>
		public ActionResult ReferralToMainCompany(int id, bool isTransactionFlow = false)
		{
			if(!CheckAuthorization((int)AdminCommPrivileges.ReferralTransactionToMainCompany) &&
				!CheckAuthorization((int)AdminCommPrivileges.ReferralTransactionToMainCompanyForReview))
			{
				return View(UnAuthorized);
			}

			ViewBag.TransactionCode = id;
			ViewBag.IsTransactionFlow = isTransactionFlow;
			var authorityRepo = new AuthorityRepository(ConnectionString, CurrentLanguage);
			ViewBag.AuthorityCode = authorityRepo.GetAuthorityByLocationAndKind(AppSettings.MainLocationCode, (int)AuthorityKinds.Seal);
			ViewBag.Authorities = authorityRepo.GetAuthoritiesByLocation(AppSettings.MainLocationCode);
			ViewBag.MyAuthorities = authorityRepo.GetUserAuthorities(CurrentUser.UserCode, CurrentUser.LocationCode);

			if(HttpContext.Request.IsAjaxRequest())
			{
				return PartialView();
			}
			return View();
		}

		[HttpPost]
		public ActionResult ReferralToMainCompany(int transactionCode, int releaseAuthorityCode, int exportAuthorityCode, string comment)
		{
			if(!CheckAuthorization((int)AdminCommPrivileges.ReferralTransactionToMainCompany) &&
				!CheckAuthorization((int)AdminCommPrivileges.ReferralTransactionToMainCompanyForReview))
			{
				return View(UnAuthorized);
			}

			if(CurrentUser.UserAuthorities == null)
			{
				return View("_ShowMessage", new WindowMessage { Message = ValidationMessageRes.MsgUserAuthorityUndefined });
			}

			try
			{
				bool success = false;
				var clientDateTime = GetClientDateTime(DateTime.UtcNow);//Local Client DateTime (value return as UTC +2)
				var mainCompanyTemplate = new EmailTemplateModel();
				var companyTemplate = new EmailTemplateModel();
				var reply = new TransactionReplyModel();
				var authorityRepo = new AuthorityRepository(ConnectionString, CurrentLanguage);
				// The target authority is the main location's Account authority in ManyLocations
				// mode and its Seal authority otherwise; it receives the history export code, both
				// notifications and both emails.
				var mainCompanyCeoCode = authorityRepo.GetAuthorityByLocationAndKind(AppSettings.MainLocationCode, (int)AppSettings.ACMode == (int)AcModes.ManyLocations ? (int)AuthorityKinds.Account : (int)AuthorityKinds.Seal);

				using(var scope = new TransactionScope())
				{
					reply.TransactionCode = transactionCode;

					// The reply status is Sent in ManyLocations mode and ReturnedToAsker
					// otherwise. That one value also selects the reply template, the email label
					// and the TransStatus returned to the client.
					reply.ReplyStatusCode = (AppSettings.ACMode == (int)AcModes.ManyLocations)
						? (byte)TransactionStatuses.Sent
						: (byte)TransactionStatuses.ReturnedToAsker;

					reply.AuthorityCode = releaseAuthorityCode;
					reply.ExportAuthorityCode = exportAuthorityCode;
					reply.ReplyBody = comment;
					reply.CreatedBy = CurrentUser.UserCode;
					reply.CreationDate = clientDateTime;
					reply.CreationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime, (int)CalendarModes.ArabicForAll);
					reply.ConfidentialityDegree = 1;//Normal By Default, Because Transaction not assigned to Authority Yet
					reply.BodyConfidentialityDegree = 1;//Normal By Default, Because Transaction not assigned to Authority Yet

					var _TransactionReplyRepo = new TransactionReplyRepository(ConnectionString, CurrentLanguage);
					// Add returns the new reply code; it is kept on the reply so the history row
					// and the reply template can refer to it.
					reply.TransactionReplyCode = _TransactionReplyRepo.Add(reply);

					if(_TransactionReplyRepo.OperationResult > 0)
					{
						// The history row uses the Outgoing status and links the new reply, with
						// the user-chosen release authority and the main-location target as
						// export.
						var history = new TransactionHistoryModel
						{
							TransactionStatusCode = (byte)TransactionStatuses.Outgoing,//Will Display in the history a row with replied by
							ChangedBy = CurrentUser.UserCode,
							ChangeDate = clientDateTime,
							ChangeDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime, (int)CalendarModes.ArabicForAll),
							AuthorityReleaseCode = releaseAuthorityCode,
							AuthorityExportCode = mainCompanyCeoCode,
							TransactionCode = transactionCode,
							TransactionReplyCode = reply.TransactionReplyCode
						};

						var _TransactionRepo = new TransactionRepository(ConnectionString, CurrentLanguage);
						_TransactionRepo.ReferralTransactionToMainCompany(history, AppSettings.MainLocationCode, exportAuthorityCode);

						success = _TransactionRepo.OperationResult > 0;
					}

					if(success)
					{
						// Two notifications go to the same target, the incoming transaction first
						// and the reply second, and each must succeed before the scope completes.
						mainCompanyTemplate = GetEmailTemplate(transactionCode, EmailTemplateCodes.IncomingTransaction);
						success = SendNotificationToUsers(transactionCode, mainCompanyTemplate, new List<int> { mainCompanyCeoCode }, EmailTemplateCodes.IncomingTransaction);
					}

					if(success)
					{
						var templateCode = reply.ReplyStatusCode == (byte)TransactionStatuses.Sent
							? EmailTemplateCodes.NewReply
							: EmailTemplateCodes.IncomingReply;

						companyTemplate = GetReplyEmailTemplate(reply.TransactionReplyCode.GetValueOrDefault(), (templateCode));
						success = SendNotificationToUsers(transactionCode, companyTemplate, new List<int> { mainCompanyCeoCode }, templateCode);
					}

					if(success)
					{
						scope.Complete();
					}
				}

				var message = (success ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed);
				var sendEmailWarning = false;

				if(success)
				{
					// Both emails use the same recipient list, so an empty list skips both of
					// them.
					var users = new SecurityUserAuthorityRepository(ConnectionString, CurrentLanguage).GetAuthoritiesUsers(new List<int> { mainCompanyCeoCode });
					var toList = GetToMailingList(users, mainCompanyTemplate.EmailTemplateTypeCode);

					if(toList != null && toList.Any())
					{
						SendMailWithEmbeddedImagesAsync(this.ConnectionString, toList, null, null, mainCompanyTemplate.Subject, mainCompanyTemplate.Body, Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""), "IncomingTransaction", transactionCode, (int)BatchSizes.Small, null, false, true);

						var type = reply.ReplyStatusCode == (byte)TransactionStatuses.Sent ? "NewReply" : "IncomingReply";
						SendMailWithEmbeddedImagesAsync(this.ConnectionString, toList, null, null, companyTemplate.Subject, companyTemplate.Body, Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""), type, transactionCode, (int)BatchSizes.Small, null, false, true);
						sendEmailWarning = true;
					}
				}

				// TransStatus is the status chosen before the save, so it is also present when the
				// save failed; the exception path below returns no TransStatus.
				return Json(new { Success = success, Message = message, TransStatus = reply.ReplyStatusCode, SendEmailWarning = sendEmailWarning });

			}
			catch(Exception ex)
			{
				LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Referral Transaction to main Company Error");
			}

			return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
		}
		#endregion

		#region PendingAuthority
		/// <summary>
		/// Shows the authorities a transaction is pending on; either decision privilege is enough,
		/// and ACPendingOnOneAuthority is passed through to the repository.
		/// </summary>
		public ActionResult PendingAuthorities(int id)
		{
			if(!CheckAuthorization((int)AdminCommPrivileges.DefineDecisionForReview) &&
				!CheckAuthorization((int)AdminCommPrivileges.DefineDecision))
			{
				return View(UnAuthorized);
			}

			bool pendingOnOneAuthority = Convert.ToBoolean(CommonHelper.GetConfigParameter("ACPendingOnOneAuthority").ConfigValue);
			var pendingOn = new TransactionRepository(ConnectionString, CurrentLanguage).GetPendingAuthorities(id, pendingOnOneAuthority);

			if(HttpContext.Request.IsAjaxRequest())
			{
				return PartialView(pendingOn);
			}
			return View(pendingOn);
		}
		#endregion

		#region Revoke Away - Referral With options
		/// <summary>
		/// Revokes a referral. Besides the send privilege, the user must be in ManyLocations mode,
		/// hold an Account-kind authority, or have the AcCanExportTransaction setting enabled.
		/// </summary>
		[HttpPost]
		public ActionResult RevokeTransactionReferral(int id, int transSource)
		{
			var resource = transSource == (int)TransSources.Inbox
				? AdminCommPrivileges.SendTransToAuthorities
				: AdminCommPrivileges.SendTransToAuthoritiesForReview;
			var showSkippedPrivilage = CurrentUser.UserAuthorities.Any(p => p.AuthorityKind == (int)AuthorityKinds.Account);
			var acCanExportTransaction = Convert.ToBoolean(CommonHelper.GetConfigParameter("AcCanExportTransaction").ConfigValue);

			if(!CheckAuthorization((int)resource) || !(this.AppSettings.ACMode == (int)AcModes.ManyLocations || showSkippedPrivilage || acCanExportTransaction))
			{
				return View(UnAuthorized);
			}

			try
			{
				bool success;
				var templateRevoke = new EmailTemplateModel();
				List<int> pendingOn;
				var repo = new TransactionRepository(ConnectionString, CurrentLanguage);

				//Used in Logging
				TransactionModel oldEntity = null;
				if(AppSettings.AuditingDataEnabled)
				{
					// The full transaction is read before the revoke, to serve as the old entity
					// in the audit log.
					oldEntity = repo.GetTransactionForLog(id);
				}
				//----------------------------------------------//

				using(var scope = new TransactionScope())
				{
					var pendingOnOneAuthority = Convert.ToBoolean(CommonHelper.GetConfigParameter("ACPendingOnOneAuthority").ConfigValue);
					// The pending authorities are read inside the scope and before the revoke, so
					// the notices and emails reach the authorities it was pending on, not those
					// after the change.
					pendingOn = repo.GetPendingAuthorities(id, pendingOnOneAuthority).Select(a => a.AuthorityCode.Value).ToList();
					var revokeDate = GetClientDateTime(DateTime.UtcNow);//Local Client DateTime (value return as UTC +2)
					var revokeDateHijri = DateUtilities.ConvertDateToHijri(revokeDate, (int)CalendarModes.ArabicForAll);

					// With AcCanExportTransaction on, the skipped-transaction revoke is used, and
					// it also receives the user's current authority code; both variants use the
					// user's AC authority code.
					if(acCanExportTransaction)
					{
						repo.RevokeSkippedTransaction(id, CurrentUser.ACAuthorityCode, revokeDate, revokeDateHijri, CurrentUser.UserCode, CurrentUser.UserAuthorityCode);
					}
					else
					{
						repo.RevokeTransaction(id, CurrentUser.ACAuthorityCode, revokeDate, revokeDateHijri, CurrentUser.UserCode);
					}

					success = repo.OperationResult > 0;

					if(success)
					{
						templateRevoke = GetEmailTemplate(id, EmailTemplateCodes.RevokeTransactionWillNot);
						success = SendNotificationToUsers(id, templateRevoke, pendingOn, EmailTemplateCodes.RevokeTransactionWillNot);
					}

					if(success)
					{
						scope.Complete();
					}
				}

				var message = (success ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed);
				var sendEmailWarning = false;

				if(success)
				{
					var users = new SecurityUserAuthorityRepository(ConnectionString, CurrentLanguage).GetAuthoritiesUsers(pendingOn);
					var toList = GetToMailingList(users, templateRevoke.EmailTemplateTypeCode);

					if(toList != null && toList.Any())
					{
						sendEmailWarning = true;
						// The revoke email reuses the RevokeTransactionImage label that the send
						// actions use for removed authorities.
						SendMailWithEmbeddedImagesAsync(this.ConnectionString, toList, null, null, templateRevoke.Subject, templateRevoke.Body, Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? ""), "RevokeTransactionImage", id, (int)BatchSizes.Small, null, false, true);
					}
				}

				if(success && AppSettings.AuditingDataEnabled)
				{
					LogDataRevokeTransactionReferral(id, oldEntity, transSource);
				}

				return Json(new { Success = success, Message = message, SendEmailWarning = sendEmailWarning });

			}
			catch(Exception ex)
			{
				LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Revoke Transaction Referral Error");
			}

			return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
		}

		/// <summary>
		/// Logs a revoke on a background thread; the whole transaction re-read after the commit is
		/// paired with the snapshot taken before the change.
		/// </summary>
		private void LogDataRevokeTransactionReferral(int transCode, TransactionModel oldEntity, int transSource)
		{
			var request = HttpContext.Request;
			var userCode = CurrentUser.UserCode;


			var connectionString = ConnectionString;
			var loggingConnectionString = LoggingConnectionString;
			var thread = new Thread(new ParameterizedThreadStart((object t) =>
			{
				var _TransactionRepo = new TransactionRepository(connectionString, CurrentLanguage);
				var newEntity = _TransactionRepo.GetTransactionForLog(transCode);

				var log = new LoggingModel();
				log.OldEntity = oldEntity;

				log.NewEntity = newEntity;

				log.Remarks = "Revoke Transaction Referral";
				log.RemarksAr = "سحب إحالة المعاملة";
				log.AuditType = AuditTypes.FormAuditing;

				var menu = transSource == (int)TransSources.Inbox ? SystemMenus.TransactionInbox : SystemMenus.TransactionOutbox;

				LogAsync(request, userCode, menu, new List<LoggingModel> { log }, connectionString, loggingConnectionString);

			}));

			thread.IsBackground = true;
			thread.Start();
		}
		#endregion

		#region Incoming - Pending Transaction for other Locations
		/// <summary>
		/// Opens the page listing transactions pending at other locations; only the DefineDecision
		/// privilege is accepted here.
		/// </summary>
		public ActionResult PendingTransactionLocation()
		{
			if(!CheckAuthorization((int)AdminCommPrivileges.DefineDecision))
			{
				return View(UnAuthorized);
			}

			if(HttpContext.Request.IsAjaxRequest())
			{
				return PartialView();
			}
			return View();
		}

		/// <summary>
		/// Builds the search from the user's authority codes (as nullable ints), user code and AC
		/// mode, and passes the user's locations separately to the repository.
		/// </summary>
		public ActionResult PendingTransactionLocation_Read([DataSourceRequest] DataSourceRequest request)
		{
			var transactionSearchModel = new TransactionSearch
			{
				MyAuthoritiesIdz = CurrentUser.UserAuthorities.Select(p => (int?)(p.AuthorityCode)),
				SrchSecurityUserCode = CurrentUser.UserCode,
				SrchACMode = AppSettings.ACMode
			};

			var _TransRepo = new TransactionRepository(ConnectionString, CurrentLanguage);
			var result = _TransRepo.GetPendingTransactionLocation(CurrentUser.UserLocations, transactionSearchModel);
			return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
		}
		#endregion
		#endregion
	}
}
