/*
 * An MVC controller for expense-due records: a Kendo grid list, a create/edit form, a read-only
 * details view and delete, with JSON lookups for other screens. Every action passes work to the
 * injected general-ledger API service and turns failed results into ResponseFailedMessage. The
 * form and details actions both rebuild the display serial from YearMonth and ExpenseDueSerial,
 * and fill ViewBag with the same four lookup lists before rendering. On save, attachment bytes are
 * loaded from local storage, but only for files under the attachment folder.
 */
using ERPWeb.Areas.GenerlLedger.IServices;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using Models.ERP.GL;
using Models.ERP.Resources.GL;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.GenerlLedger.Controllers
{


	public class ExpenseDueController : BaseController
	{
		private readonly IApiGenerlLedgerService _apiService;
		public ExpenseDueController(IApiGenerlLedgerService apiGenerlLedgerService)
		{
			_apiService = apiGenerlLedgerService;
		}

		[Audit]
		[DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23181 })]
		public async Task<ActionResult> Index()
		{
			return View();
		}

		[DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23181 })]
		public async Task<ActionResult> ExpenseDue_Read([DataSourceRequest] DataSourceRequest request, SearchExpenseDueModel searchCashTransaction)
		{
			// The grid shows serial as one combined column, so a sort on it is swapped for two
			// sorts: YearMonth first, then ExpenseDueSerial, both in the direction requested.
			if (request.Sorts != null)
			{
				var sortSerial = request.Sorts.FirstOrDefault(p => p.Member == nameof(searchCashTransaction.ExpenseDueSerialGridStr));
				if (sortSerial != null)
				{
					var sortSerialMembers = new System.Collections.Generic.List<SortDescriptor>
					{
						new SortDescriptor
						{
							Member = nameof(searchCashTransaction.YearMonth),
							SortDirection = sortSerial.SortDirection
						},
						new SortDescriptor
						{
							Member = nameof(searchCashTransaction.ExpenseDueSerial),
							SortDirection = sortSerial.SortDirection
						}
					};

					// The combined member is removed before the two parts are added, so the
					// service never gets a sort on the display-only column.
					request.Sorts.Remove(sortSerial);
					request.Sorts.AddRange(sortSerialMembers);
				}
			}
			// The paging request is built after the sorts are rewritten, so it carries the
			// replacement sorts.
			searchCashTransaction.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
			var result = await _apiService.SearchExpenseDuesPaged(searchCashTransaction);
			if (!result.IsSucceded)
			{
				return ResponseFailedMessage<GenerlLedgerCommonRes>(result.Message, result.StatusCode);
			}
			return Json(ConvertPagingResultToDataSourceResult(result.Response), JsonRequestBehavior.AllowGet);
		}


		[DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23182, 23183 })]
		public async Task<ActionResult> Save(string strId)
		{
			// The decrypted id stays 0 when no id is given; both 0 and null then mean "create new"
			// below.
			int? DecryptedId = 0;
			ExpenseDueModel model;
			if (!string.IsNullOrEmpty(strId))
			{
				DecryptedId = GetDecryptedParam(strId);
			}

			var clientDateTime = GetClientDateTime(DateTime.UtcNow);


			DecryptedId = DecryptedId == 0 ? null : DecryptedId;
			if (DecryptedId != null)
			{

				var response = await _apiService.GetExpenseDue(DecryptedId);
				if (!response.IsSucceded)
				{
					return ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
				}

				model = response.Response;
				// Display serial is "YearMonth-Serial", or just the serial when YearMonth is null;
				// for example YearMonth 3 and serial 12 give "3-12".
				model.ExpenseDueSerialStr = model.YearMonth == null ? model.ExpenseDueSerial.ToString() : model.YearMonth.ToString() + "-" + model.ExpenseDueSerial.ToString();

			}
			else
			{
				model = new ExpenseDueModel();

				// The service returns the next serial string for the client's date; it is split on
				// '-' with the left part as YearMonth and the right as the serial, so "3-12" gives
				// YearMonth 3 and serial 12. A string with no '-' or a non-numeric part makes
				// int.Parse throw.
				var response = await _apiService.GetExpenseDueSerial(clientDateTime);
				model.ExpenseDueSerialStr = response.Response;
				model.ExpenseDueSerial = int.Parse(response.Response.Split('-')[1]);
				model.YearMonth = int.Parse(response.Response.Split('-')[0]);
				model.ExpenseDueDate = clientDateTime;
				var responseFin = await _apiService.getFinancialYearByDate(clientDateTime);
				model.FinancialYear = responseFin.Response;

			}

			// The form's dropdowns read these four ViewBag lists; the results' IsSucceded flags
			// are not checked here.
			var expensesCategoriesResponse = await _apiService.GetExpensesCategoryList();
			ViewBag.ExpensesCategory = expensesCategoriesResponse.Response;

			var expenses = await _apiService.GetExpenseList();
			ViewBag.Expenses = expenses.Response;

			var taxTypes = await _apiService.GetTaxesTypeList();
			ViewBag.TaxTypes = taxTypes.Response;

			var accountsChartResponse = await _apiService.GetAccountsChartNotMainByCategoryCode(null);
			ViewBag.accountsChart = accountsChartResponse.Response;

			return View(model);

		}

		[HttpPost]
		[DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23182, 23183, 23185 })]


		public async Task<ActionResult> Save(ExpenseDueModel model)
		{
			try
			{


				// Validation errors return JSON with success false instead of a status code, so
				// the client reads the message from the body.
				if (!ModelState.IsValid)
				{
					return Json(new { success = false, message = GetModelError() });
				}

				if (model.AttachmentRows != null && model.AttachmentRows.Any())
				{
					var localStorage = new LocalStorageManagement();
					// Passing an empty name gives the attachment root that each file path is
					// checked against.
					var attachmentFolder = GetgenerlledgerSourceFileAttachment(string.Empty);
					model.AttachmentRows.ForEach(p =>
					{
						var fullPath = GetgenerlledgerSourceFileAttachment(p.FrontFileName);

						// A file is read only when its resolved path stays inside the attachment
						// root and the file exists; otherwise that row's FileContent is left
						// unchanged.
						if (IsWithinFolder(attachmentFolder, fullPath) && System.IO.File.Exists(fullPath))
						{
							byte[] targetBytes = localStorage.ReadFile(fullPath);
							p.FileContent = targetBytes;
						}
					});

				}


				// A non-null ExpenseDueCode means an existing record and leads to an edit;
				// otherwise the model is added as new.
				if (model.ExpenseDueCode != null)
				{
					var resultt = await _apiService.EditExpenseDue(model, model.ExpenseDueCode);
					// On success, the service's response is put into the save message as the
					// journal serial.
					return resultt.IsSucceded
						 ? Json(new { success = true, message = string.Format(GenerlLedgerCommonRes.MsgSaveSuccessWithJournalSerial, resultt.Response) })
						 : ResponseFailedMessage<GenerlLedgerCommonRes>(resultt.Message, resultt.StatusCode);
				}
				var result = await _apiService.AddExpenseDue(model);

				return result.IsSucceded
					 ? Json(new { success = true, message = string.Format(GenerlLedgerCommonRes.MsgSaveSuccessWithJournalSerial, result.Response) })
					 : ResponseFailedMessage<GenerlLedgerCommonRes>(result.Message, result.StatusCode);



			}
			catch (Exception ex)
			{
				// Any exception is logged, and control falls through to the general error JSON
				// below.
				BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Receipt Voucher  Error", false);
			}
			return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
		}

		[HttpPost]
		[DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23184 })]
		public async Task<ActionResult> Delete(int id)
		{
			try
			{
				// The id arrives as a plain integer here, unlike the encrypted string taken by the
				// form and details actions.
				var result = await _apiService.RemoveExpenseDue(id);

				return result.IsSucceded
					 ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess })
					 : ResponseFailedMessage<GenerlLedgerCommonRes>(result.Message, result.StatusCode);
			}
			catch (Exception ex)
			{
				BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Receipt Voucher Error", false);
			}
			return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });

		}

		public async Task<ActionResult> Details(string strId)
		{
			int? id = 0;
			if (!string.IsNullOrEmpty(strId))
			{
				id = GetDecryptedParam(strId);
			}

			// An empty or zero id becomes null before it is sent to GetExpenseDue.
			id = id == 0 ? null : id;

			var response = await _apiService.GetExpenseDue((object)id);

			var model = response.Response;

			var expensesCategoriesResponse = await _apiService.GetExpensesCategoryList();
			ViewBag.ExpensesCategory = expensesCategoriesResponse.Response;

			var expenses = await _apiService.GetExpenseList();
			ViewBag.Expenses = expenses.Response;

			var taxTypes = await _apiService.GetTaxesTypeList();
			ViewBag.TaxTypes = taxTypes.Response;

			var accountsChartResponse = await _apiService.GetAccountsChartNotMainByCategoryCode(null);
			ViewBag.accountsChart = accountsChartResponse.Response;

			model.ExpenseDueSerialStr = model.YearMonth == null ? model.ExpenseDueSerial.ToString() : model.YearMonth.ToString() + "-" + model.ExpenseDueSerial.ToString();


			// Ajax calls get the partial view, for example for a popup; normal requests get the
			// full page.
			if (Request.IsAjaxRequest())
				return PartialView(model);

			return View(model);
		}

		/// <summary>
		/// Loads the whole expense due but returns only its detail lines as JSON.
		/// </summary>
		public async Task<ActionResult> GetExpenseDueDetails(int expenseCode)
		{
			int? id = expenseCode;
			var response = await _apiService.GetExpenseDue((object)id);
			var model = response.Response.ExpenseDueDetails;

			return Json(model, JsonRequestBehavior.AllowGet);
		}
		public async Task<ActionResult> GetExpenseDueList()
		{
			var response = await _apiService.GetExpenseDueList();
			return Json(response.Response, JsonRequestBehavior.AllowGet);
		}

		/// <summary>
		/// Calls a different service method from GetExpenseDueList; the difference between the two
		/// is decided by the service.
		/// </summary>
		public async Task<ActionResult> GetExpenseDueListAll()
		{
			var response = await _apiService.GetExpenseDueListAll();
			return Json(response.Response, JsonRequestBehavior.AllowGet);
		}

		/// <summary>
		/// Tells whether path resolves to a location under folder, after both are turned into full
		/// paths.
		/// </summary>
		private static bool IsWithinFolder(string folder, string path)
		{
			if (string.IsNullOrEmpty(path))
				return false;
			// An empty folder is treated as the current directory.
			var root = System.IO.Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
			// The trailing separator keeps a sibling such as "C:\att2\x" from matching the root
			// "C:\att".
			if (!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
				root += System.IO.Path.DirectorySeparatorChar;
			var full = System.IO.Path.GetFullPath(path);
			// The comparison ignores case, so "C:\ATT\x" counts as inside "C:\att\".
			return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
		}





	}
}
