/*
 * Manages test type records for grid-based pages, getting all data through the injected workflow
 * API service. The grid reads the list, a form loads or creates a record, and posts save it as an
 * add or an edit. Delete removes records, and a client-cached endpoint returns the raw list. Each
 * API failure is returned through ResponseFailedMessage with the service's message and status
 * code.
 */
using BLL.Base;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.WorkFlow.AcademicResources;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using static BLL.Base.LogInterface;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
	public class TestTypeController : BaseController
	{
		/// <summary>
		/// Set once by the constructor and used by every data action in this controller.
		/// </summary>
		private readonly IApiWorkFlowService apiWorkFlowService;

		public TestTypeController(IApiWorkFlowService apiWorkFlowService)
		{
			this.apiWorkFlowService = apiWorkFlowService;
		}

		[DALTATOAuthorizationActionFilterBefore]
		[Audit]
		public ActionResult Index()
		{
			return View();
		}

		public async Task<ActionResult> TestType_Read([DataSourceRequest] DataSourceRequest request)
		{
			var response = await apiWorkFlowService.GetAllTestType();
			var model = response.Response;
			// A null Response becomes an empty list before the success check, so
			// ToDataSourceResult never receives null.
			if (response.Response == null)
			{
				model = new List<Models.WorkFlow.TestTypeModel>();
			}
			if (response.IsSucceded)
			{
				// AllowGet is needed because MVC refuses to return JSON to GET requests by
				// default.
				return Json(model.ToDataSourceResult(request),
					JsonRequestBehavior.AllowGet);
			}
			return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
		}

		[DALTATOAuthorizationActionFilterBefore]
		public async Task<ActionResult> Save(int? id)
		{
			Models.WorkFlow.TestTypeModel model;
			// A null id opens an empty model for a new record, and any other value loads the
			// existing one from the API.
			if (id != null)
			{
				var response = await apiWorkFlowService.GEtTestType(id);
				if (!response.IsSucceded)
				{
					return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
				}
				model = response.Response;
			}
			else
			{
				model = new Models.WorkFlow.TestTypeModel();
			}

			// Ajax callers get the form without the layout, while direct navigation gets the full
			// page.
			if (Request.IsAjaxRequest())
			{
				return PartialView(model);
			}
			return View(model);
		}

		[HttpPost]
		[DALTATOAuthorizationActionFilterBefore]
		public async Task<ActionResult> Save(Models.WorkFlow.TestTypeModel model)
		{
			// Validation errors come back as JSON with Success false, so the client handles them
			// like any other failed save.
			if (!ModelState.IsValid)
				return Json(new { Success = false, Message = GetModelError() });
			try
			{
				// A non-null TestTypeCode chooses edit and a null one chooses add.
				if (model.TestTypeCode != null)
				{
					var response = await apiWorkFlowService.EditTestType(model, model.TestTypeCode);
					if (response.IsSucceded)
					{
						return Json(new { Success = true, Message = ValidationMessageRes.SaveSuccess });
					}
					return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
				}
				else
				{
					var response = await apiWorkFlowService.AddTestType(model);
					if (response.IsSucceded)
					{
						return Json(new { Success = true, Message = ValidationMessageRes.SaveSuccess });
					}
					return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
				}
			}
			catch (Exception ex)
			{
				// The exception is logged and not rethrown, so control falls through to the
				// general error response below.
				WriteLog(ex.ToString(), LogCategory.Exception, "Save Agency Type Error");
			}
			return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
		}
		[HttpPost]
		[DALTATOAuthorizationActionFilterBefore]
		public async Task<ActionResult> Delete(int id)
		{
			try
			{
				var response = await apiWorkFlowService.RemoveTestType(id);
				if (response.IsSucceded)
				{
					return Json(new { Success = true, Message = ValidationMessageRes.DeleteSuccess });
				}
				return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
			}
			catch (Exception ex)
			{
				// Logged like a save error, then the general error message is returned.
				WriteLog(ex.ToString(), LogCategory.Exception, "Delete test Type Error");
			}
			return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
		}


		/// <summary>
		/// The browser caches this response for 60 seconds, so repeated calls in that window may
		/// not reach the server.
		/// </summary>
		[OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
		public async Task<ActionResult> GetAcademicAgencyType()
		{
			var response = await apiWorkFlowService.GetAllTestType();
			if (response.IsSucceded)
			{
				// Unlike TestType_Read, this returns the list unpaged and without a null
				// replacement.
				return Json(response.Response, JsonRequestBehavior.AllowGet);
			}
			return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
		}
	}
}
