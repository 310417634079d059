/*
 * Serves the employee penalties screens: a paged grid, an add/edit partial form, save and delete
 * actions, a per-employee penalty list and two JSON lookups for an employee's penalty level and
 * penalty data. All data comes from the personal API service, and grid reads convert the Kendo
 * request to a paging request and rewrap the returned page. The GET Save works out the start date
 * of the current transaction period from a configured day and the next closing month and year,
 * then prefills the form. The POST Save chooses edit or add by whether EmployeePenaltyCode is set.
 */
using BLL.Base;
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using System.Web.Mvc;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData.Resources;
using Models.Personal;
using Models.Personal.PersonalApi;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ERPWeb.Areas.Personal.Controllers
{
	/// <summary>
	/// Controller for managing penalties
	/// </summary>
	public class PenaltiesController : BaseController
	{
		/// <summary>
		/// Personal API client for penalties, serials, closing periods and the penalty lookups.
		/// </summary>
		private readonly IApiPersonalService _apiPersonlaService;

		public PenaltiesController(IApiPersonalService apiPersonlaService)
		{
			_apiPersonlaService = apiPersonlaService;
		}

		[DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4316 })]
		[Audit]
		public async Task<ActionResult> Index()
		{
			// The view receives the year of the next closing period.
			ViewBag.Year = (await _apiPersonlaService.GetNextClosingMonthAndYear()).Response.ClosingYear.ToString();
			return View();
		}

		[DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4316 })]
		public async Task<ActionResult> Penalties_Read([DataSourceRequest] DataSourceRequest request, PenaltiesSearchModel searchModel)
		{
			// The grid request is attached to the search model so the API receives the paging
			// parameters; a null Response becomes an empty result.
			searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
			DALTATOArchitectureBase.Paging.PagingResult<PenaltiesGridModel> result = (await _apiPersonlaService.Penalties_Read(searchModel)).Response ?? new DALTATOArchitectureBase.Paging.PagingResult<PenaltiesGridModel>();
			return Json(ToDataSourceResultPaging(result, request), JsonRequestBehavior.AllowGet);
		}

		/// <summary>
		/// Method to convert the paging result to data source result
		/// </summary>
		/// <param name="pagingResult"></param>
		/// <param name="request"></param>
		/// <returns></returns>
		public DataSourceResult ToDataSourceResultPaging(DALTATOArchitectureBase.Paging.PagingResult<PenaltiesGridModel> pagingResult, DataSourceRequest request)
		{
			if (pagingResult.Items == null)
			{
				return new DataSourceResult();
			}
			List<PenaltiesGridModel> data = pagingResult.Items.ToList();
			// Reset to page 1 because Items hold only the requested page; Total then takes the
			// server's full count so the pager covers every page.
			request.Page = 1;
			DataSourceResult result = data.ToDataSourceResult(request);
			result.Total = pagingResult.Count;
			return result;
		}

		/// <summary>
		/// Save(insert/update) action :Add or Edit Penalties
		/// </summary>
		/// <param name="id">Key to differentiate if its Insert or Update mode</param>
		/// <returns></returns>
		[DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4318, 4317 })]
		public async Task<ActionResult> Save(int? id)
		{
			// Day of the month on which a transaction period starts, read from configuration; a
			// value that is not a valid day of the closing month makes the DateTime constructor
			// below throw.
			int startPeriodTransaction = Convert.ToInt32(CommonHelper.GetConfigParameter("WFStartPeriodTransaction").ConfigValue);
			WebApiResponse<ClosingYearandMonthModel> responseClosingYearandMonth = await _apiPersonlaService.GetNextClosingMonthAndYear();
			ClosingYearandMonthModel model = responseClosingYearandMonth.Response;
			// The period start is built in the next closing month on that day; when the day is
			// after 1 the period began a month earlier, e.g. closing month 5 with day 21 gives the
			// 21st of month 4, and closing month 1 goes back to month 12 of the previous year.
			DateTime dt = new DateTime(model.ClosingYear, (int)model.ClosingMonth, startPeriodTransaction);
			if (startPeriodTransaction > 1)
			{
				dt = dt.AddMonths(-1);
			}
			base.ViewBag.MonthStartDate = dt;
			GetClientDateTime(DateTime.UtcNow);
			// StartYear is the previous calendar year by the server clock, and it is set on both
			// new and loaded models.
			int startYear = DateTime.Today.Year - 1;
			if (!id.HasValue)
			{
				// A new penalty gets the next serial, the closing period as Period and PYear, the
				// current month as StartMonth and the current user's employee code.
				WebApiResponse<double> nextSerial = await _apiPersonlaService.GetNextSerialPenalties();
				return PartialView(new PenaltiesModel
				{
					Serial = nextSerial.Response,
					Period = (byte)responseClosingYearandMonth.Response.ClosingMonth,
					PYear = (short)responseClosingYearandMonth.Response.ClosingYear,
					StartMonth = (byte)DateTime.Today.Month,
					EmployeeCode = CurrentUser.EmployeeCode.GetValueOrDefault(),
					StartYear = startYear
				});
			}
			WebApiResponse<PenaltiesModel> penaltiesResponse = await _apiPersonlaService.GetPenalties(id.Value);
			// A failed load returns the API failure response instead of the form.
			if (!penaltiesResponse.IsSucceded)
			{
				return ResponseFailedMessage<CommonRes>(penaltiesResponse.Message, penaltiesResponse.StatusCode);
			}
			// StartYear and StartMonth are overwritten on loaded records too, so the form always
			// opens on the current month.
			penaltiesResponse.Response.StartYear = startYear;
			penaltiesResponse.Response.StartMonth = (byte)DateTime.Today.Month;
			return PartialView(penaltiesResponse.Response);
		}

		/// <summary>
		/// Post action for insert/update values in the database using web api
		/// </summary>
		/// <param name="model"></param>
		/// <returns></returns>
		[HttpPost]
		[DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4318, 4317 })]
		public async Task<ActionResult> Save(PenaltiesModel model)
		{
			try
			{
				if (!base.ModelState.IsValid)
				{
					return Json(new
					{
						Success = false,
						Message = GetModelError()
					});
				}
				// A present EmployeePenaltyCode marks an existing penalty, so edit is called with
				// that key; otherwise the model is added.
				WebApiResponse<PenaltiesModel> response = (model.EmployeePenaltyCode.HasValue ? (await _apiPersonlaService.EditPenalties(model, model.EmployeePenaltyCode)) : (await _apiPersonlaService.AddPenalties(model)));
				// The "priorityExist" message is used as a CommonRes resource key and returned
				// localized.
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
				LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Penalties Error");
			}
			return Json(new
			{
				Success = false,
				Message = Models.Base.Resources.ValidationMessageRes.GeneralError
			});
		}

		/// <summary>
		/// Post method for delete Penalties
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		[HttpPost]
		[DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4319 })]
		public async Task<ActionResult> Delete(int id)
		{
			try
			{
				WebApiResponse<bool> response = await _apiPersonlaService.RemovePenalties(id);
				// Failure messages are looked up in the OrganizationCategoryRes resources.
				return response.IsSucceded ? ((ActionResult)Json(new
				{
					Success = true,
					Message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess
				})) : ResponseFailedMessage<OrganizationCategoryRes>(response.Message, response.StatusCode);
			}
			catch (Exception ex)
			{
				LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Penalties Error");
			}
			return Json(new
			{
				Success = false,
				Message = Models.Base.Resources.ValidationMessageRes.GeneralError
			});
		}

		public async Task<ActionResult> GetPenaltiesByEmployeeCode_Read([DataSourceRequest] DataSourceRequest request, int? employeeCode)
		{
			// No employee means an empty list and no API call.
			if (!employeeCode.HasValue)
			{
				return Json(new List<PenaltiesGridModel>(), JsonRequestBehavior.AllowGet);
			}
			return GetJsonResultFromResponseList(await _apiPersonlaService.GetPenaltiesByEmployeeCode(employeeCode.Value));
		}

		[HttpGet]
		public async Task<JsonResult> GetEmployeePenaltyLevel(int employeeCode, int penaltyCode)
		{
			// A null response wrapper or a null Response gives an empty PenaltyLevelResultModel,
			// so the client always receives an object.
			PenaltyLevelResultModel result = (await _apiPersonlaService.GetEmployeePenaltyLevel(employeeCode, penaltyCode))?.Response ?? new PenaltyLevelResultModel();
			return Json(result, JsonRequestBehavior.AllowGet);
		}

		[HttpGet]
		public async Task<JsonResult> GetEmployeePenaltyComprehensiveData(int employeeCode)
		{
			// Null handling matches the penalty level lookup: the client gets an empty model
			// rather than null.
			EmployeePenaltyComprehensiveModel result = (await _apiPersonlaService.GetEmployeePenaltyComprehensiveData(employeeCode))?.Response ?? new EmployeePenaltyComprehensiveModel();
			return Json(result, JsonRequestBehavior.AllowGet);
		}
	}
}
