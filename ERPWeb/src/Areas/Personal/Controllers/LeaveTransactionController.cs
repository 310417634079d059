/*
 * Serves the leave transaction screens: a paged grid, an add/edit form, save and delete actions,
 * and two history grids for an employee, with all data work handed to the personal and workflow
 * API services. Grid reads attach the Kendo request to the search model as a paging request, call
 * the API, and rewrap the returned page so the grid keeps server-side paging and a full total. The
 * GET Save fills ViewBag with workflow vacation settings and the closing year, then returns either
 * a prefilled new model or the stored record. The POST Save chooses edit or add by whether
 * LeaveTransactionCode is set.
 */
using BLL.Base;
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using System.Web.Mvc;
using Models.Base;
using Models.Base.Resources;
using Models.HR;
using Models.Personal;
using Models.WorkFlow;
using DALTATO.Integration.Dto;
using DALTATO.Utilities;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ERPWeb.Areas.Personal.Controllers
{
	/// <summary>
	/// Controller for managing leave transactions
	/// </summary>
	public class LeaveTransactionController : BaseController
	{
		/// <summary>
		/// Personal API client used for leave records, serials, the closing year and the history
		/// lookups.
		/// </summary>
		private readonly IApiPersonalService _apiPersonlaService;

		/// <summary>
		/// Workflow API client, used here only by the GET Save to read vacation request settings.
		/// </summary>
		private readonly IApiWorkFlowService _apiWFService;

		public LeaveTransactionController(IApiPersonalService apiPersonlaService, IApiWorkFlowService apiWFService)
		{
			_apiPersonlaService = apiPersonlaService;
			_apiWFService = apiWFService;
		}

		[DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4319 })]
		[Audit]
		public ActionResult Index()
		{
			return View();
		}

		[DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4319 })]
		public async Task<ActionResult> LeaveTransaction_Read([DataSourceRequest] DataSourceRequest request, SearchLeaveTransactionApiModel searchModel)
		{
			// The grid request is converted and attached to the search model, so the API call
			// receives the paging parameters.
			searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
			// A null Response is replaced by an empty PagingResult, so ToDataSourceResultPaging is
			// never handed null.
			PagingResult<LeaveTransactionApiGridModel> result = (await _apiPersonlaService.LeaveTransaction_Read(searchModel)).Response ?? new PagingResult<LeaveTransactionApiGridModel>();
			return Json(ToDataSourceResultPaging(result, request), JsonRequestBehavior.AllowGet);
		}

		/// <summary>
		/// Method to convert the paging result to data source result
		/// </summary>
		/// <param name="pagingResult"></param>
		/// <param name="request"></param>
		/// <returns></returns>
		public DataSourceResult ToDataSourceResultPaging(PagingResult<LeaveTransactionApiGridModel> pagingResult, DataSourceRequest request)
		{
			// Without items an empty DataSourceResult is returned rather than failing on ToList.
			if (pagingResult.Items == null)
			{
				return new DataSourceResult();
			}
			List<LeaveTransactionApiGridModel> data = pagingResult.Items.ToList();
			// The items are already one server page, so Kendo must page from 1; left at page 3
			// with size 10 it would skip 20 of the only 10 rows held and show none.
			request.Page = 1;
			DataSourceResult result = data.ToDataSourceResult(request);
			// Total is replaced by the server's full count so the pager shows every page, e.g. 10
			// rows held but Count 95 gives 10 pages.
			result.Total = pagingResult.Count;
			return result;
		}

		/// <summary>
		/// Save(insert/update) action :Add or Edit Leave Transaction
		/// </summary>
		/// <param name="strId">Encrypted key to differentiate if its Insert or Update mode</param>
		/// <returns></returns>
		[DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4321, 4320 })]
		public async Task<ActionResult> Save(string strId)
		{
			// An empty strId means insert mode; otherwise it is decrypted to the key of the record
			// to edit.
			int? id = ((!string.IsNullOrEmpty(strId)) ? new int?(BaseController.GetDecryptedParam(strId)) : ((int?)null));
			// Workflow vacation settings and the closing year are put into ViewBag before the
			// insert/edit branch, so both modes receive them.
			PrepareVacationRequestModel preparateVacationResponse = (await _apiWFService.PrepareVacationRequest()).Response;
			base.ViewBag.WFDayOffDependOn = preparateVacationResponse.WFDayOffDependOn;
			base.ViewBag.WFOtherVacDependOn = preparateVacationResponse.WFOtherVacDependOn;
			base.ViewBag.WfHolidayBalanceVacDependOn = preparateVacationResponse.WfHolidayBalanceVacDependOn;
			base.ViewBag.WfVacBalanceCalcDependOn = preparateVacationResponse.WfVacBalanceCalcDependOn;
			base.ViewBag.AllowCombiendVacationSplit = preparateVacationResponse.AllowCombiendVacationSplit;
			base.ViewBag.Year = (await _apiPersonlaService.GetClosingMonthAndYear()).Response.ClosingYear.ToString();
			if (!id.HasValue)
			{
				WebApiResponse<double> nextSerial = await _apiPersonlaService.GetNextSerialLeaveTransaction();
				// A new record defaults to a one-day leave starting and ending today, with
				// Gregorian and Hijri dates filled and the current user's employee code, or its
				// default value when the user has none.
				DateTime today = DateTime.Now.Date;
				return View(new LeaveTransactionApiModel
				{
					Serial = nextSerial.Response,
					EmployeeCode = CurrentUser.EmployeeCode.GetValueOrDefault(),
					FromDate = today,
					FromDateHijri = DateTimeUtilities.ConvertDateToHijri(today),
					ToDate = today,
					DaysCount = 1.0,
					ToDateHijri = DateTimeUtilities.ConvertDateToHijri(today)
				});
			}
			// Edit mode loads the stored record by the decrypted key.
			return View((await _apiPersonlaService.GetLeaveTransaction(id.Value)).Response);
		}

		/// <summary>
		/// Post action for insert/update values in the database using web api
		/// حفظ حركة الاجازه  
		/// </summary>
		/// <param name="model"></param>
		/// <returns></returns>
		[HttpPost]
		[DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4321, 4320 })]
		public async Task<ActionResult> Save(LeaveTransactionApiModel model)
		{
			try
			{
				// Validation errors are returned as JSON before any API call is made.
				if (!base.ModelState.IsValid)
				{
					return Json(new
					{
						Success = false,
						Message = GetModelError()
					});
				}
				// A present LeaveTransactionCode marks an existing record, so edit is called with
				// that key; otherwise the model is added.
				WebApiResponse<LeaveTransactionApiModel> response = (model.LeaveTransactionCode.HasValue ? (await _apiPersonlaService.EditLeaveTransaction(model, model.LeaveTransactionCode)) : (await _apiPersonlaService.AddLeaveTransaction(model)));
				// The "priorityExist" failure message is used as a resource key and returned
				// localized from CommonRes instead of going through the generic failure handling.
				if (!response.IsSucceded && response.Message == "priorityExist")
				{
					return Json(new
					{
						Success = false,
						Message = this.ResourceMessage<CommonRes>(response.Message)
					}, JsonRequestBehavior.AllowGet);
				}
				return response.IsSucceded ? ((ActionResult)Json(new
				{
					Success = true,
					Message = Models.Base.Resources.ValidationMessageRes.SaveSuccess
				})) : ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);
			}
			catch (Exception ex)
			{
				// Exceptions are logged and fall through to the general error JSON below.
				LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Leave Transaction Error");
			}
			return Json(new
			{
				Success = false,
				Message = Models.Base.Resources.ValidationMessageRes.GeneralError
			});
		}

		/// <summary>
		/// Post method for delete Leave Transaction
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		[HttpPost]
		[DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4322 })]
		public async Task<ActionResult> Delete(int id)
		{
			try
			{
				WebApiResponse<bool> response = await _apiPersonlaService.RemoveLeaveTransaction(id);
				// Failure messages are looked up in the OrganizationCategoryRes resources.
				return response.IsSucceded ? ((ActionResult)Json(new
				{
					Success = true,
					Message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess
				})) : ResponseFailedMessage<Models.BasicData.Resources.OrganizationCategoryRes>(response.Message, response.StatusCode);
			}
			catch (Exception ex)
			{
				LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Leave Transaction Error");
			}
			return Json(new
			{
				Success = false,
				Message = Models.Base.Resources.ValidationMessageRes.GeneralError
			});
		}

		public async Task<ActionResult> GetPreviousLeaveTransaction_Read([DataSourceRequest] DataSourceRequest request, int? employeeCode, int? year, int? vacationCode)
		{
			// Without an employee the grid gets an empty list and no API call is made; year and
			// vacationCode are passed on as given, possibly null.
			if (!employeeCode.HasValue)
			{
				return Json(new List<LeaveTransactionApiGridModel>(), JsonRequestBehavior.AllowGet);
			}
			return GetJsonResultFromResponseList(await _apiPersonlaService.GetPreviousLeaveTransaction(employeeCode.Value, year, vacationCode));
		}

		public async Task<ActionResult> GetPreviousVacationSpecialBalance_Read([DataSourceRequest] DataSourceRequest request, int? employeeCode, int? year, int? vacationCode)
		{
			// Same guard as the leave history read: no employee means an empty list and no API
			// call.
			if (!employeeCode.HasValue)
			{
				return Json(new List<VacationSpecialBalanceModel>(), JsonRequestBehavior.AllowGet);
			}
			return GetJsonResultFromResponseList(await _apiPersonlaService.GetPreviousVacationSpecialBalance(employeeCode.Value, year, vacationCode));
		}
	}
}
