/*
 * Serves the cost-center screens: an index page, a paged Kendo grid feed, add and edit forms,
 * delete, and three browser-cached JSON lists. Every action hands the work to the injected
 * workflow API service and turns its WebApiResponse into Json or a view. The GET Save prepares a
 * model stamped with the current user and client-local time. The POST Save sends the model back to
 * the API, choosing edit or add by whether CostCenterCode is set. Exceptions in Save and Delete
 * are logged and answered with a generic error JSON.
 */
using System;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using DALTATO.Integration.Dto;
using BLL.Base;
using Models.WorkFlow;
using Models.Base.Resources;
using Models.Base;
using DALTATOArchitectureBase.Paging;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
	public class CostCenterController : BaseController
	{
		private readonly IApiWorkFlowService _apiWorkFlowService;

		public CostCenterController(IApiWorkFlowService apiWorkFlowService)
		{
			_apiWorkFlowService = apiWorkFlowService;
		}

		[Audit]
		[DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeId.CostCenter })]
		public ActionResult Index()
		{
			return View();
		}
		/// <summary>
		/// The grid's paging and sort request is converted into the search model's PagingRequest,
		/// so paging happens in the API. A null Response is replaced by an empty PagingResult, so
		/// the grid receives an empty page.
		/// </summary>
		public async Task<ActionResult> CostCenter_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
		{
			search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
			var degreeType = (await _apiWorkFlowService.CostCenter_Read(search)).Response;
			if (degreeType == null)
				degreeType = new PagingResult<WFCostCenterModel>();
			return Json(this.ConvertPagingResultToDataSourceResult(degreeType), JsonRequestBehavior.AllowGet);
		}

		[DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeId.CostCenterAdd, (int)SecurityPrivilegeId.CostCenterEdit })]
		public async Task<ActionResult> Save(int? id)
		{
			// Read once, so the creation or modification stamp uses the base controller's
			// client-local conversion of the current UTC time rather than raw UTC.
			var clientDateTime = GetClientDateTime(DateTime.UtcNow);
			WFCostCenterModel model;
			// A non-null id loads the stored record and stamps it as modified. A null id gives a
			// blank model stamped as created.
			if (id != null)
			{
				model = (await _apiWorkFlowService.GetCostCenter(id)).Response;
				model.ModifiedBy = CurrentUser.UserCode;
				model.ModificationDate = clientDateTime;
			}
			else
			{
				model = new WFCostCenterModel();
				model.CreatedBy = CurrentUser.UserCode;
				model.CreationDate = clientDateTime;

			}

			// Ajax requests get only the partial markup, while direct navigation gets the full
			// view with the same model.
			if (Request.IsAjaxRequest())
			{
				return PartialView(model);
			}

			return View(model);

		}
		[HttpPost]
		[DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3600 })]
		public async Task<ActionResult> Save(WFCostCenterModel model)
		{
			try
			{
				if (!ModelState.IsValid)
				{
					return Json(new RetJson(false, GetModelError()));
				}

				WebApiResponse<WFCostCenterModel> result;
				// CostCenterCode picks the path: a posted code edits that existing record, and a
				// null code adds a new one.
				if (model.CostCenterCode != null)
				{
					result = await _apiWorkFlowService.EditCostCenter(model, model.CostCenterCode);
				}
				else
				{
					result = await _apiWorkFlowService.AddCostCenter(model);
				}

				// The API's "priorityExist" message is looked up in CommonRes and returned as a
				// plain failed RetJson. Other failures go through ResponseFailedMessage together
				// with the status code.
				if (!result.IsSucceded && result.Message == "priorityExist")
				{
					return Json(new RetJson(false, this.ResourceMessage<CommonRes>(result.Message)), JsonRequestBehavior.AllowGet);

				}

				return result.IsSucceded ? Json(new RetJson(true, ValidationMessageRes.SaveSuccess)) : this.ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
			}
			catch (Exception EX)
			{
				// Any exception, whether from the API call or from reading result, is logged under
				// the DB category and then falls through to the general error reply below.
				LogInterface.WriteLog(EX.ToString(), LogInterface.LogCategory.DB, "Save CostCenter Type  Error");
			}
			return Json(new RetJson(false, ValidationMessageRes.GeneralError));

		}
		[HttpPost]
		[DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeId.CostCenterDelete })]
		public async Task<ActionResult> Delete(int id)
		{
			try
			{
				var result = await _apiWorkFlowService.RemoveCostCenter(id);
				return result.IsSucceded ? Json(new RetJson(true, ValidationMessageRes.DeleteSuccess)) : this.ResponseFailedMessage<Models.BasicData.Resources.OrganizationCategoryRes>(result.Message, result.StatusCode);
			}
			catch (Exception EX)
			{
				LogInterface.WriteLog(EX.ToString(), LogInterface.LogCategory.DB, "Delete CostCenter Type   Error");
			}
			return Json(new RetJson(false, ValidationMessageRes.GeneralError));

		}
		/// <summary>
		/// Cached in the browser for 60 seconds, so a cost center saved or deleted in that window
		/// may not appear in this list until the cache expires.
		/// </summary>
		[OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
		public async Task<JsonResult> GetCostCenters()
		{

			var Models = (await _apiWorkFlowService.GetCostCenterList()).Response;

			return Json(Models, JsonRequestBehavior.AllowGet);


		}



        /// <summary>
        /// Same 60-second client cache as the other lists, so changes can show up late here too.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]

        public async Task<JsonResult> GetCostCenterEmployee()
        {

            var Models = (await _apiWorkFlowService.GetCostCenterEmployee()).Response;

            return Json(Models, JsonRequestBehavior.AllowGet);


        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetCostCenterHr()
        {

            var Models = (await _apiWorkFlowService.GetCostCenterHr()).Response;

            return Json(Models, JsonRequestBehavior.AllowGet);

        }
    }
}
