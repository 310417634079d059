/*
 * MVC controller for the transaction flow screens: the page showing one transaction with its
 * replies, the Kendo grid read endpoints, the add and edit forms for ordinary, referral and AC
 * replies, display of stored reply files, and notification navigation. Most actions build a
 * TransactionFlowSearch from the signed-in user through GetTransactionFlowSearch, or take a plain
 * code, and pass it to the injected IApiAdminCommService. Where the API returns a null Response,
 * the action usually swaps in an empty model, then renders a view, a partial view or JSON. Form
 * actions come in GET/POST pairs: GET checks privileges and whether a reply may be added, then
 * pre-fills audit fields; POST validates, loads attached file bytes from the user's temp folder,
 * stamps user and location data plus a notification link, calls add or edit, and asks AdminCommHub
 * to refresh active transactions. The only field is the service; everything else is read per
 * request from CurrentUser, AppSettings and config parameters.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Areas.AdminComm.IServices;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using ERPWeb.WebModels;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.AdminComm;
using Models.AdminComm.Resources;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.AdminComm.Controllers
{
	public class TransactionFlowController : BaseController
	{
		/// <summary>
		/// API client set once by the constructor; every back-end read and write here goes through
		/// it, apart from the repositories in GoToIndex and GetTemplate and the local file access.
		/// </summary>
		private readonly IApiAdminCommService _apiService;
		public TransactionFlowController(IApiAdminCommService adminCommService)
		{
			_apiService = adminCommService;
		}

		/// <summary>
		/// Builds the filter that most actions share: the user's location (0 when unset), the
		/// configured AC mode, the primary authority code, and every authority code as a nullable
		/// int. transactionCode may be null, as it is in Index when no code was posted.
		/// CurrentUser.UserAuthorities must not be null here, since Select on a null sequence
		/// throws.
		/// </summary>
		private TransactionFlowSearch GetTransactionFlowSearch(int? transactionCode)
		{
			TransactionFlowSearch search = new TransactionFlowSearch()
			{
				LocationCode = CurrentUser.LocationCode.GetValueOrDefault(),
				TransactionCode = transactionCode,
				SrchACMode = AppSettings.ACMode,
				UserAuthorityCode = CurrentUser.UserAuthorityCode,
				UserAuthorities = CurrentUser.UserAuthorities.Select(p => (int?)p.AuthorityCode).ToList()
			};

			return search;
		}

		/// <summary>
		/// صفحة معاملة والرد
		/// </summary>
		/// <param name="search"></param>
		/// <returns></returns>
		[Audit]
		[DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommPrivileges.TransactionFlowIndexPage })]
		public async Task<ActionResult> Index(TransactionSearch search)
		{
			// A user with no authority list gets a message page instead. The list must also be
			// non-empty, because First() below throws on an empty sequence.
			if (CurrentUser.UserAuthorities == null)
				return View("_ShowMessage", new WindowMessage { Message = ValidationMessageRes.MsgUserAuthorityUndefined });

			// Only the first authority's code becomes the single authority code; the full set goes
			// to AuthoritiesIdz.
			ViewBag.UserAuthorityCode = CurrentUser.UserAuthorities.First().AuthorityCode;

			ViewBag.ACMode = AppSettings.ACMode;
			ViewBag.IsMainLocation = CurrentUser.IsMainLocation;
			ViewBag.AuthoritiesIdz = CurrentUser.UserAuthorities.Select(p => p.AuthorityCode).ToList();
			// AuthorityKind 1 sets the CEO flag and 2 sets the AC flag. Save, by contrast, counts
			// any kind other than 3 as CEO-or-AC.
			ViewBag.IsCeoAuthority = CurrentUser.UserAuthorities.Any(p => p.AuthorityKind == 1);
			ViewBag.IsAcAuthority = CurrentUser.UserAuthorities.Any(p => p.AuthorityKind == 2);
			ViewBag.ConfidentialityDegrees = CommonHelper.GetConfidentialityDegrees();
			// The config value reaches the view as its raw string, with no conversion to bool.
			ViewBag.ViewRepliesOfOtherAuthorities = CommonHelper.GetConfigParameter("ACViewRepliesOfOtherAuthorities").ConfigValue;

			// The transaction and notification codes arrive encrypted in the query string, in the
			// same form the POST actions build with EncryptUrl for NotificationUrl.
			// Convert.ToInt32 throws FormatException if the decrypted text is not a number.
			if (!string.IsNullOrEmpty(search.SrchTransactionCode))
			{
				string decyptedId = EncryptionManager.DecryptUrl(search.SrchTransactionCode);
				search.TransactionCode = Convert.ToInt32(decyptedId);
			}

			if (!string.IsNullOrEmpty(search.SrchNotificationCode))
			{
				string decyptedId = EncryptionManager.DecryptUrl(search.SrchNotificationCode);
				search.notificationCode = Convert.ToInt32(decyptedId);
			}

			// The notification code is not part of the shared builder, so it is copied onto the
			// search separately.
			TransactionFlowSearch transactionSearch = GetTransactionFlowSearch(search.TransactionCode);
			transactionSearch.NotificationCode = search.notificationCode;
			var response = (await _apiService.TransactionFlowPrepareIndex(transactionSearch)).Response;
			// A null API response becomes an empty model so the ViewBag assignments below can read
			// its properties; TransactionDetailDto may then be null, and the view receives null.
			if (response == null) response = new TransactionFlowPrepareIndexModel();
			var transactionDetailDto = response.TransactionDetailDto;

			ViewBag.IsHaveOpenEnquiry = response.IsHaveOpenEnquiry;
			ViewBag.IsHaveEnquiry = response.IsHaveEnquiry;
			ViewBag.OpenEnquiryTab = response.OpenEnquiryTab;
			ViewBag.IsThereTransactionRelated = response.IsThereTransactionRelated;
			ViewBag.IsHaveTransactionImage = response.IsHaveTransactionImage;
			ViewBag.CanExportTransaction = response.CanExportTransaction;
			// Both code fields are cleared before serialising. The query string kept in
			// ViewBag.TransactionSearch then carries only the other search criteria and not the
			// current transaction, in either encrypted or plain form.
			search.SrchTransactionCode = null;
			search.TransactionCode = null;
			ViewBag.TransactionSearch = search.ToQueryString();

			ViewBag.Departments = response.Departments;
			return View(transactionDetailDto);
		}


		/// <summary>
		/// Returns the list itself rather than an ActionResult; it is empty when the API gives
		/// null.
		/// </summary>
		public async Task<List<TransactionModel>> GetIncomingTransactionRelated(int transactionCode)
		{
			TransactionFlowSearch search = GetTransactionFlowSearch(transactionCode);
			var response = (await _apiService.GetIncomingTransactionRelated(search)).Response;
			if (response == null) response = new List<TransactionModel>();
			return response;
		}

		/// <summary>
		/// Load grid data of read Grid for Transaction Flow
		/// </summary>
		/// <returns></returns>
		public async Task<ActionResult> TransactionReply_Read([DataSourceRequest]DataSourceRequest request, int transactionCode, string viewRepliesOfOtherAuthorities)
		{
			// The Kendo grid's paging and sort request is converted to the back-end paging form,
			// so the API pages the replies. The history and authority reads below instead page in
			// memory.
			TransactionFlowSearch search = GetTransactionFlowSearch(transactionCode);
			search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
			var response = (await _apiService.GetPagingTransactionReplies(search)).Response;
			// An empty paging result gives the grid zero rows rather than a null payload.
			if (response == null) response = new DALTATOArchitectureBase.Paging.PagingResult<TransactionReplyModel>();
			return Json(ConvertPagingResultToDataSourceResult(response), JsonRequestBehavior.AllowGet);
		}

		/// <summary>
		/// Load grid data of read Grid for Transaction History
		/// </summary>
		/// <returns></returns>
		public async Task<ActionResult> TransactionHistory_Read([DataSourceRequest]DataSourceRequest request, int transactionCode)
		{
			// All histories for the code are fetched, then ToDataSourceResult filters, sorts and
			// pages them in memory to match the grid request. The three reads below follow the
			// same pattern with their own API calls.
			var response = (await _apiService.GetTransactionHistories(transactionCode)).Response;
			if (response == null) response = new List<TransactionHistoryModel>();
			return Json(response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
		}

		/// <summary>
		/// Load grid data of read Grid for Transaction History
		/// </summary>
		/// <returns></returns>
		public async Task<ActionResult> EmpTransactionHistory_Read([DataSourceRequest]DataSourceRequest request, int empTransactionCode)
		{
			var response = (await _apiService.GetEmpTransactionComments(empTransactionCode)).Response;
			if (response == null) response = new List<EmpTransactionHistoryModel>();
			return Json(response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
		}

		public async Task<ActionResult> TransactionAuthorities_Read([DataSourceRequest]DataSourceRequest request, int transactionCode)
		{
			var response = (await _apiService.GetTransactionAuthorities(transactionCode)).Response;
			if (response == null) response = new List<TransactionAuthorityModel>();
			return Json(response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
		}

		public async Task<ActionResult> TransactionAuthorityImages_Read([DataSourceRequest]DataSourceRequest request, int transactionCode)
		{
			var response = (await _apiService.GetTransactionAuthorityImageForTransactionFlow(transactionCode)).Response;
			if (response == null) response = new List<TransactionAuthorityImageModel>();
			return Json(response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
		}

		/// <summary>
		/// صفحة إعداد الرد
		/// </summary>
		/// <param name="transactionCode"></param>
		/// <param name="isExternal"></param>
		/// <returns></returns>
		public async Task<ActionResult> Save(int transactionCode, bool isExternal, int? id)
		{
			// No id means a new reply and an id means editing one; each case needs its own
			// privilege.
			var context = id == null ? AdminCommPrivileges.AddTransactionReply : AdminCommPrivileges.EditTransactionReply;
			if (!CheckAuthorization((int)context)) return View(UnAuthorized);

			if (CurrentUser.UserAuthorities == null)
				return View("_ShowMessage", new WindowMessage { Message = ValidationMessageRes.MsgUserAuthorityUndefined });

			bool IsAcPendingOnOneAuthorityEnabled = System.Convert.ToBoolean(CommonHelper.GetConfigParameter("ACPendingOnOneAuthority").ConfigValue);
			var userAuthorities = CurrentUser.UserAuthorities.Select(p => (int?)p.AuthorityCode).ToList();

			var search = GetTransactionFlowSearch(transactionCode);
			// IsEdit tells the API whether to check adding a new reply or editing an existing one.
			// A refusal returns a popup message bound to the SaveTransactionReplyWindow window.
			search.IsEdit = id != null;
			var canAddReply = await _apiService.TransactionFlowCheckCanAddReply(search);
			if (!canAddReply.Response)
			{
				return PartialView("_ShowMessage", new WindowMessage { Message = TransactionReplyRes.MsgCannotAddReply, WindowName = "SaveTransactionReplyWindow", IsPopup = true });
			}

			// The location goes as 0 when the user has none.
			var preareSaveResponse = (await _apiService.GetTransactionFlowPrepareForSave(transactionCode, id, CurrentUser.LocationCode.GetValueOrDefault())).Response;
			if (preareSaveResponse == null) preareSaveResponse = new TransactionFlowPrepareSaveModel();
			ViewBag.PendingAuthorities = preareSaveResponse.PendingAuthorities;


			var replyDto = preareSaveResponse.TransactionReplyDto;

			// Form timestamps use the time from GetClientDateTime, with its Hijri form from
			// DateUtilities. They are only defaults shown in the form; the POST action sends
			// whatever the posted model holds.
			var currentDate = GetClientDateTime(DateTime.UtcNow);

			// Edit stamps the modifier fields. Add instead binds the reply to the transaction and
			// stamps the creator fields.
			if (id != null)
			{
				replyDto.ModifiedBy = CurrentUser.UserCode;
				replyDto.ModificationDate = currentDate;
				replyDto.ModificationDateHijri = DateUtilities.ConvertDateToHijri(currentDate);
			}
			else
			{
				replyDto.TransactionCode = transactionCode;
				replyDto.CreatedBy = CurrentUser.UserCode;
				replyDto.CreationDate = currentDate;
				replyDto.CreationDateHijri = DateUtilities.ConvertDateToHijri(currentDate);

			}

			ViewBag.IsExternal = isExternal;
			ViewBag.ReplyAuthorities = preareSaveResponse.ReplyAuthorities;
			// True when any authority's kind differs from 3. A user holding kinds 3 and 1, for
			// example, gets true.
			ViewBag.IsCeoOrAcAuthority = CurrentUser.UserAuthorities.Any(p => p.AuthorityKind != 3);

			// Ajax requests, such as popup windows, get the partial view; direct navigation gets
			// the full layout.
			if (Request.IsAjaxRequest())
				return PartialView(replyDto);
			return View(replyDto);
		}

		[HttpPost]
		public async Task<ActionResult> Save(TransactionReplyModel model)
		{
			// The POST checks one fixed numeric privilege whether it adds or edits, unlike the
			// GET, which picks the add or edit privilege.
			if (!CheckAuthorization(2031))
				return View(UnAuthorized);

			// A missing AC authority code blocks saving only when the configured AC mode equals
			// 26.
			if (CurrentUser.ACAuthorityCode == 0 && AppSettings.ACMode == 26)
				return View("_ShowMessage", new WindowMessage { Message = ValidationMessageRes.MsgACAuthorityUndefinedForLocation });

			if (!ModelState.IsValid)
				return Json(new { isSucceed = false, message = GetModelError() });

			// A file name containing a comma, plus sign, at sign or question mark rejects the
			// whole request before any file is read. For example, "report,v2.pdf" fails here.
			foreach (var item in model.TransactionReplyFiles)
			{
				char[] charToCheck = { ',', '+', '@', '?' };
				for (int index = 0; index < charToCheck.Length; index++)
				{
					if (item.FilePath.Contains(charToCheck[index]))
						return Json(new { isSucceed = false, message = ValidationMessageRes.FileContainSymboleNotValid });
				}
			}
			// Each name is resolved inside the user's temp archive folder. A name that resolves
			// outside it yields null, File.Exists(null) returns false, and that file keeps no
			// Content; the others carry their bytes to the API inside the model.
			if (model.TransactionReplyFiles?.Any() == true)
			{
				var localStorageManagement = new LocalStorageManagement();
				model.TransactionReplyFiles.ForEach(p =>
				{
					var srouceFilePath = GetSourceFileAttachment(p.FilePath);
					if (System.IO.File.Exists(srouceFilePath))
					{
						p.Content = localStorageManagement.ReadFile(srouceFilePath);
					}
				});

			}
			try
			{
				// Location and authority fields are set on the server, replacing any values the
				// client posted.
				model.IsMainLocation = CurrentUser.IsMainLocation;
				model.LocationCode = CurrentUser.LocationCode.GetValueOrDefault();
				model.MainLocationCode = AppSettings.MainLocationCode;
				model.AuthorityExportCode = CurrentUser.ACAuthorityCode;
				model.UserAuthorityCode = CurrentUser.UserAuthorityCode;
				model.IsCeoAuthority = CurrentUser.UserAuthorities.Any(p => p.AuthorityKind == 1);
				// The notification link points back to Index with the transaction code encrypted,
				// which is the form Index decrypts from SrchTransactionCode.
				model.NotificationUrl = Url.Action("Index", "TransactionFlow", new { area = AreaNames.AdminComm }) + "?SrchTransactionCode=" + EncryptionManager.EncryptUrl(model.TransactionCode.ToString());

				DALTATO.Integration.Dto.WebApiResponse<bool> response = new DALTATO.Integration.Dto.WebApiResponse<bool>();
				// A posted reply code selects edit; otherwise the code is set to 0 before the add
				// call.
				if (model.TransactionReplyCode != null)
				{
					int replyCode = model.TransactionReplyCode.Value;
					response = await _apiService.EditTransactionFlow(model, replyCode);
				}
				else
				{
					model.TransactionReplyCode = 0;
					response = await _apiService.AddTransactionFlow(model);
				}

				// Here the hub refresh runs only on success; SaveAC and the referral POST refresh
				// even when the save fails.
				if (response.IsSucceded)
					Hubs.AdminCommHub.GetActiveInOutTransactions(true);

				// The status returned to the page is worked out as follows: Finished stays
				// Finished; any other status becomes Revert when IsUpdateRequest is set and Open
				// otherwise. For example, a posted Open status with IsUpdateRequest true reports
				// Revert.
				var generateReportStatus = (model.ReplyStatusCode == (int)TransactionStatusCode.Finished) ? (int)TransactionStatusCode.Finished : (model.IsUpdateRequest ? (int)TransactionStatusCode.Revert : (int)TransactionStatusCode.Open);
				if (response.IsSucceded)
					return Json(new
					{
						isSucceed = true,
						message = ValidationMessageRes.SaveSuccess,
						generateReportStatus = generateReportStatus,
						allowUpdateRepliesOnOtherAcs = response.Response
					});
				// API failures pass the service message and status code through
				// ResponseFailedMessage. Exceptions are logged, then fall through to the general
				// error below.
				return ResponseFailedMessage(response.Message, response.StatusCode);
			}
			catch (Exception ex)
			{
				LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Reply Error");
			}
			return Json(new { isSucceed = false, message = ValidationMessageRes.GeneralError });

		}

		/// <summary>
		/// Maps a file name into the current user's temp archive folder under the branch. It
		/// returns null when the combined path leaves that folder, for example "..\\x.txt", or a
		/// rooted name, which Path.Combine returns unchanged.
		/// </summary>
		protected string GetSourceFileAttachment(string fileName)
		{
			string folder = Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName);
			string path = Path.Combine(folder, fileName);
			return IsUnderFolder(folder, path) ? path : null;
		}

		private static bool IsUnderFolder(string folder, string path)
		{
			// GetFullPath collapses ".." segments, and the root gets exactly one trailing
			// separator. Without that separator, C:\Temp\User would wrongly match
			// C:\Temp\UserOther\f.txt. The folder itself does not count as under itself, and the
			// comparison ignores case.
			string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Copies each listed file from the temp folder into the reply folder named by the reply
		/// code padded to seven digits (reply 42 gives 0000042). It then deletes folder files whose
		/// names are not in the list, and returns true only if the folder ends up holding exactly
		/// as many files as were listed. Any exception is written to the console and gives false.
		/// </summary>
		private bool SaveTransactionReplyFiles(TransactionReplyModel model)
		{
			try
			{
				string directory = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.AdminCommTransactionReplyFolder ?? ""), model.TransactionReplyCode.GetValueOrDefault().ToString("0000000"));

				foreach (var item in model.TransactionReplyFiles)
				{
					string sourceFileName = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName), item.FilePath);
					AttachmentHelper.SaveRequestFile(directory, sourceFileName, item.FilePath, false);
				}

				if (Directory.Exists(directory))
				{
					DirectoryInfo dir = new DirectoryInfo(directory);

					// A file is deleted when no posted FilePath equals its name exactly, so a
					// rename in the list removes the old copy.
					var deleteFiles = dir.GetFiles().Where(file => model.TransactionReplyFiles.All(p => p.FilePath != file.Name));
					foreach (var file in deleteFiles)
					{
						file.Delete();
					}
				}
				else
				{
					// No folder after copying while files were expected means none were stored; an
					// empty list with no folder counts as success.
					if (model.TransactionReplyFiles.Count > 0)
						return false;
				}

				// Example: three files listed, but the folder holds two after cleanup, gives
				// false.
				if (model.TransactionReplyFiles.Count > 0 && (new DirectoryInfo(directory)).GetFiles().Length != model.TransactionReplyFiles.Count)
					return false;

				return true;
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
				return false;
			}
		}


		/// <summary>
		/// Delete a specific grid row (depends on the passed id)
		/// </summary>
		/// <returns></returns>
		[HttpPost]
		[DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommPrivileges.DeleteTransactionReply })]
		public async Task<ActionResult> Delete(int id)
		{
			try
			{
				// The permission attribute guards deletion. API failures pass the service message
				// through, and exceptions are logged and answered with the general error.
				var response = await _apiService.DeleteTransactionFlow(id);
				if (response.IsSucceded)
					return Json(new { isSucceed = true, message = ValidationMessageRes.DeleteSuccess });
				return ResponseFailedMessage(response.Message, response.StatusCode);
			}
			catch (Exception ex)
			{
				LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Reply Error");
			}
			return Json(new { isSucceed = false, message = ValidationMessageRes.GeneralError });
		}

		/// <summary>
		/// Show Current Reply and Previous Replies of Authority
		/// </summary>
		/// <param name="transactionCode"></param>
		/// <returns></returns>
		public async Task<ActionResult> ContentReplies(int transactionCode)
		{
			TransactionFlowSearch search = GetTransactionFlowSearch(transactionCode);
			// The API gets the shared search for the transaction, and a null result becomes an
			// empty TransactionModel for the view.
			var response = (await _apiService.GetFlowContentReplies(search)).Response;
			if (response == null) response = new TransactionModel();

			ViewBag.IsCeoAuthority = CurrentUser.UserAuthorities.Any(p => p.AuthorityKind == 1);
			ViewBag.AuthoritiesIdz = CurrentUser.UserAuthorities.Select(p => p.AuthorityCode).ToList();
			if (Request.IsAjaxRequest())
				return PartialView(response);
			return View(response);
		}

		/// <summary>
		/// Print Transaction details with Replies
		/// </summary>
		/// <param name="transactionCode"></param>
		/// <returns></returns>
		public async Task<ActionResult> PrintTransactionHistories(int transactionCode)
		{
			// Unlike the other reads, a null response here goes to the view as it is.
			var response = (await _apiService.GetTransactionDetails(transactionCode)).Response;
			ViewBag.IsCeoAuthority = CurrentUser.UserAuthorities.Any(p => p.AuthorityKind == 1);
			ViewBag.AuthoritiesIdz = CurrentUser.UserAuthorities.Select(p => p.AuthorityCode).ToList();
			if (Request.IsAjaxRequest())
				return PartialView(response);
			return View(response);
		}

		/// <summary>
		/// Add Referral Reply
		/// </summary>
		/// <param name="id"></param>
		/// <param name="isExternal"></param>
		/// <returns></returns>
		public async Task<ActionResult> ReferralReply(int id, bool isExternal)
		{
			// Users without an authority list get a message page, since the ViewBag lines below
			// enumerate it.
			if (CurrentUser.UserAuthorities == null)
				return View("_ShowMessage", new WindowMessage { Message = ValidationMessageRes.MsgUserAuthorityUndefined });

			// The id, the user's location (0 when unset) and the main-location flag go to the API;
			// a null reply becomes an empty preparation model.
			var preareSaveResponse = (await _apiService.GetTransactionFlowPrepareReferralReply(id, CurrentUser.LocationCode.GetValueOrDefault(), CurrentUser.IsMainLocation)).Response;
			if (preareSaveResponse == null) preareSaveResponse = new TransFlowPrepareReferralReplyModel();

			var repleyDto = preareSaveResponse.TransactionReplyDto;

			ViewBag.IsExternal = isExternal;
			ViewBag.ACMode = AppSettings.ACMode;

			ViewBag.AuthoritiesIdz = CurrentUser.UserAuthorities.Select(p => p.AuthorityCode).ToList();
			ViewBag.IsCeoAuthority = CurrentUser.UserAuthorities.Any(p => p.AuthorityKind == 1);
			ViewBag.IsAcAuthority = CurrentUser.UserAuthorities.Any(p => p.AuthorityKind == 2);
			ViewBag.Authorities = preareSaveResponse.Authorities;

			bool IsAcPendingOnOneAuthorityEnabled = System.Convert.ToBoolean(CommonHelper.GetConfigParameter("ACPendingOnOneAuthority").ConfigValue);


			// The reply authorities, the pending-on-one-authority flag and the referral-from-AC
			// permission all come from the API response.
			ViewBag.ReplyAuthorities = preareSaveResponse.ReplyAuthorities;
			ViewBag.IsPendingOnOneAuthority = preareSaveResponse.IsPendingOnOneAuthority;
			ViewBag.CanReferralFromAC = preareSaveResponse.CanReferralFromAC;

			if (Request.IsAjaxRequest())
				return PartialView(repleyDto);
			return View(repleyDto);
		}

		[HttpPost]
		public async Task<ActionResult> ReferralReply(TransactionReplyModel model)
		{
			// Holding either the referral privilege or the CEO referral privilege is enough.
			if (!CheckAuthorization((int)AdminCommPrivileges.ReferralReply) && !CheckAuthorization((int)AdminCommPrivileges.CEOReferralReply))
				return View(UnAuthorized);

			if (CurrentUser.UserAuthorities == null)
				return View("_ShowMessage", new WindowMessage { Message = ValidationMessageRes.MsgUserAuthorityUndefined });

			if (CurrentUser.ACAuthorityCode == 0 && AppSettings.ACMode == 26)
				return View("_ShowMessage", new WindowMessage { Message = ValidationMessageRes.MsgACAuthorityUndefinedForLocation });

			if (!ModelState.IsValid)
				return Json(new { isSucceed = false, message = GetModelError() });

			// A Revert status must carry a comment; other statuses may leave it empty.
			if (model.ReplyStatusCode == (int)TransactionStatusCode.Revert && string.IsNullOrEmpty(model.Comment))
				return Json(new { isSucceed = false, message = TransactionRes.CommentRequired });

			try
			{
				model.ACAuthorityCode = CurrentUser.ACAuthorityCode;
				model.UserAuthorityCode = CurrentUser.UserAuthorityCode;
				model.NotificationUrl = Url.Action("Index", "TransactionFlow", new { area = AreaNames.AdminComm }) + "?SrchTransactionCode=" + EncryptionManager.EncryptUrl(model.TransactionCode.ToString());

				// Only the AC and user authority codes and the notification link are stamped here,
				// not the location fields that Save sets.
				var response = await _apiService.SaveReferralReply(model);

				var allowUpdateRepliesOnOtherAcs = response.Response;

				// The hub refresh runs before the success check, so it fires even when the save
				// fails.
				Hubs.AdminCommHub.GetActiveInOutTransactions(true);

				if (response.IsSucceded)
					return Json(new
					{
						isSucceed = true,
						message = ValidationMessageRes.SaveSuccess,
						generateReportStatus = model.ReplyStatusCode,
						allowUpdateRepliesOnOtherAcs = response.Response
					});
				return ResponseFailedMessage(response.Message, response.StatusCode);
			}
			catch (Exception ex)
			{
				LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Referral Reply Error");
			}
			return Json(new { isSucceed = false, message = ValidationMessageRes.GeneralError });
		}

		/// <summary>
		/// Get Content of specific Reply file
		/// </summary>
		/// <param name="code"></param>
		/// <param name="filePath"></param>
		/// <returns></returns>
		public ActionResult ShowReplyFile(int code, string filePath)
		{
			try
			{
				// Reply files sit under the branch reply folder in a subfolder named by the code
				// padded to seven digits, for example code 42 gives 0000042. A path that resolves
				// outside it returns empty content.
				string replyFolder = Path.Combine(Server.MapPath((CommonHelper.SelectedBranch.AdminCommTransactionReplyFolder ?? "")), code.ToString("0000000"));
				string fullPath = Path.Combine(replyFolder, filePath);
				if (!IsUnderFolder(replyFolder, fullPath))
					return Content(string.Empty);

				// An inline disposition lets the browser display the file; MimeMapping picks the
				// content type from the file extension.
				Response.AppendHeader("content-disposition", "inline; filename=" + filePath);

				return new FileContentResult(System.IO.File.ReadAllBytes(fullPath), MimeMapping.GetMimeMapping(filePath));
			}
			catch (Exception ex)
			{
				// Read errors such as a missing file are logged, and the action then returns empty
				// content.
				LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Show Reply File Error");
			}

			return Content(string.Empty);
		}

		/// <summary>
		/// صفحة إعداد الرد
		/// </summary>
		/// <param name="transactionCode"></param>
		/// <param name="isExternal"></param>
		/// <returns></returns>
		public async Task<ActionResult> SaveAC(int transactionCode, bool isExternal, int? id)
		{
			// Mirrors the GET Save but uses the AC preparation call, which also gets the user's
			// authority code. On edit it also copies the reply histories onto the form model.
			var context = id == null ? AdminCommPrivileges.AddTransactionReply : AdminCommPrivileges.EditTransactionReply;
			if (!CheckAuthorization((int)context))
				return View(UnAuthorized);

			if (CurrentUser.UserAuthorities == null)
				return View("_ShowMessage", new WindowMessage { Message = ValidationMessageRes.MsgUserAuthorityUndefined });

			var search = GetTransactionFlowSearch(transactionCode);
			search.IsEdit = id != null;
			var canAddReply = await _apiService.TransactionFlowCheckCanAddReply(search);
			if (!canAddReply.Response)
			{
				return PartialView("_ShowMessage", new WindowMessage { Message = TransactionReplyRes.MsgCannotAddReply, WindowName = "SaveTransactionReplyWindow", IsPopup = true });
			}

			var preareSaveResponse = (await _apiService.GetTransactionFlowPrepareSaveAC(transactionCode, id, CurrentUser.LocationCode.GetValueOrDefault(), CurrentUser.UserAuthorityCode)).Response;
			if (preareSaveResponse == null) preareSaveResponse = new TransactionFlowPrepareSaveModel();
			ViewBag.PendingAuthorities = preareSaveResponse.PendingAuthorities;


			var replyDto = preareSaveResponse.TransactionReplyDto;

			var currentDate = GetClientDateTime(DateTime.UtcNow);

			if (id != null)
			{
				replyDto.ModifiedBy = CurrentUser.UserCode;
				replyDto.ModificationDate = currentDate;
				replyDto.ModificationDateHijri = DateUtilities.ConvertDateToHijri(currentDate);
				replyDto.TransactionReplyHistories = preareSaveResponse.TransactionReplyHistories;
			}
			else
			{
				replyDto.TransactionCode = transactionCode;
				replyDto.CreatedBy = CurrentUser.UserCode;
				replyDto.CreationDate = currentDate;
				replyDto.CreationDateHijri = DateUtilities.ConvertDateToHijri(currentDate);

			}

			ViewBag.IsExternal = isExternal;
			ViewBag.ACMode = AppSettings.ACMode;
			ViewBag.ReplyAuthorities = preareSaveResponse.ReplyAuthorities;

			if (Request.IsAjaxRequest())
				return PartialView(replyDto);
			return View(replyDto);
		}

		[HttpPost]
		public async Task<ActionResult> SaveAC(TransactionReplyModel model)
		{

			// Compared with Save, this POST skips the AC-mode check but adds a null check on the
			// authority list. It stamps ACAuthorityCode instead of AuthorityExportCode, and passes
			// the whole model to the AC edit call.
			if (!CheckAuthorization(2031))
				return View(UnAuthorized);

			if (CurrentUser.UserAuthorities == null)
				return View("_ShowMessage", new WindowMessage { Message = ValidationMessageRes.MsgUserAuthorityUndefined });

			if (!ModelState.IsValid)
				return Json(new { isSucceed = false, message = GetModelError() });

			// The same file-name character check and temp-folder loading as Save apply before
			// anything is sent.
			foreach (var item in model.TransactionReplyFiles)
			{
				char[] charToCheck = { ',', '+', '@', '?' };
				for (int index = 0; index < charToCheck.Length; index++)
				{
					if (item.FilePath.Contains(charToCheck[index]))
						return Json(new { isSucceed = false, message = ValidationMessageRes.FileContainSymboleNotValid });
				}
			}
			if (model.TransactionReplyFiles?.Any() == true)
			{
				var localStorageManagement = new LocalStorageManagement();
				model.TransactionReplyFiles.ForEach(p =>
				{
					var srouceFilePath = GetSourceFileAttachment(p.FilePath);
					if (System.IO.File.Exists(srouceFilePath))
					{
						p.Content = localStorageManagement.ReadFile(srouceFilePath);
					}
				});

			}
			try
			{
				model.ACAuthorityCode = CurrentUser.ACAuthorityCode;
				model.IsMainLocation = CurrentUser.IsMainLocation;
				model.LocationCode = CurrentUser.LocationCode.GetValueOrDefault();
				model.NotificationUrl = Url.Action("Index", "TransactionFlow", new { area = AreaNames.AdminComm }) + "?SrchTransactionCode=" + EncryptionManager.EncryptUrl(model.TransactionCode.ToString());

				DALTATO.Integration.Dto.WebApiResponse<bool> response = new DALTATO.Integration.Dto.WebApiResponse<bool>();
				if (model.TransactionReplyCode != null)
				{
					int replyCode = model.TransactionReplyCode.Value;
					response = await _apiService.TransactionFlowEditAC(model);
				}
				else
				{
					response = await _apiService.TransactionFlowAddAC(model);
				}

				// The hub refresh fires before the success check; generateReportStatus echoes the
				// posted status unchanged.
				Hubs.AdminCommHub.GetActiveInOutTransactions(true);

				if (response.IsSucceded)
					return Json(new
					{
						isSucceed = true,
						message = ValidationMessageRes.SaveSuccess,
						generateReportStatus = model.ReplyStatusCode,
						allowUpdateRepliesOnOtherAcs = response.Response
					});
				return ResponseFailedMessage(response.Message, response.StatusCode);
			}
			catch (Exception ex)
			{
				LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Reply Error");
			}
			return Json(new { isSucceed = false, message = ValidationMessageRes.GeneralError });

		}

		[DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommPrivileges.TransactionFlowIndexPage })]
		public ActionResult GoToIndex(TransactionSearch search)
		{
			// Looks up the notification tied to this transaction for any of the four listed types
			// and marks it read for the current user at client time. It then returns the Index URL
			// as JSON rather than redirecting.
			var currentDate = GetClientDateTime(DateTime.UtcNow);
			var notificationRepository = new NotificationRepository(ConnectionString, CurrentLanguage);

			var functionFlowActions = new int[]
			{
					(int)NotificationType.CreationTransaction,
					(int)NotificationType.AddReplyOnTransaction,
					(int)NotificationType.HasTransactionReply,
					(int)NotificationType.CreationTransactionEnquiry
			};

			// A missing transaction code is looked up as 0.
			var notificationCode = notificationRepository.GetNotificationCodeByEntityCodeAndType(search.TransactionCode ?? 0, functionFlowActions);
			notificationRepository.MarkAsRead(notificationCode, CurrentUser.UserCode, currentDate);

			// The search is serialised as it is, so the transaction code stays in the URL, unlike
			// in Index, which clears both codes before keeping its query string.
			var url = Url.Action("Index", "TransactionFlow", new { area = AreaNames.AdminComm }) + search.ToQueryString();
			return Json(new { URL = url }, JsonRequestBehavior.AllowGet);
		}

		public ActionResult GetTemplate(int emailtemplateTypeCode)
		{
			// Returns the body of the email template looked up by the given code as JSON, and
			// allows GET.
			var emailTemplateRepository = new BLL.Common.EmailTemplateRepository(ConnectionString, CurrentLanguage);

			var templateBody = emailTemplateRepository.GetEmailTemplateBodyById(emailtemplateTypeCode);

			return Json(templateBody, JsonRequestBehavior.AllowGet);
		}

	}
}
