/*
 * Serves the pages and JSON endpoints for viewing and saving application modules. Each endpoint is
 * gated by a privilege check and, for the pages and saves, the current user's IsDALTATO flag.
 * Reads and writes go through a fresh AppModuleRepository built per call from the connection
 * string and current language. A save runs Edit or Add and judges success by the repository's
 * OperationResult. When data auditing is on, it captures the entity before and after the write and
 * hands both to a background thread that writes the audit record.
 */
using BLL.Base;
using BLL.Common;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using System;
using System.Threading;
using System.Web.Mvc;

namespace ERPWeb.Controllers
{
	public class AppModuleController : BaseController
	{
		#region Views
		[Audit]
		public ActionResult Index()
		{
			// Both the ViewAppModule privilege and IsDALTATO are required; failing either renders
			// the UnAuthorized view rather than returning an HTTP error status.
			if (!CheckAuthorization((Int32)CommonPrivileges.ViewAppModule) || !CurrentUser.IsDALTATO)
				return View(UnAuthorized);
			else
				return View();
		}
		#endregion

		#region Json
		public ActionResult AppModule_Read([DataSourceRequest]DataSourceRequest request)
		{
			AppModuleRepository repository = new AppModuleRepository(ConnectionString, CurrentLanguage);
			// ToDataSourceResult applies the grid's paging, sorting and filtering from the request
			// to the full list returned by GetAll.
			return Json(repository.GetAll().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
		} 
		#endregion

		public ActionResult Save(int? id)
		{
			var currentPrivilege = CommonPrivileges.EditAppModule;

			if (!CheckAuthorization((int)currentPrivilege) || !CurrentUser.IsDALTATO)
				return View(UnAuthorized);

			var repository = new AppModuleRepository(ConnectionString, CurrentLanguage);
			// A null id becomes 0 through GetValueOrDefault before the lookup.
			AppModuleModel model = repository.GetById(id.GetValueOrDefault());

			// Ajax callers get the form as a partial view for embedding; direct navigation gets
			// the full page.
			if (Request.IsAjaxRequest())
				return PartialView(model);

			return View(model);
		}

		[HttpPost]
		public ActionResult Save(AppModuleModel model)
		{

			if (!CheckAuthorization((Int32)CommonPrivileges.SaveAppModule) || !CurrentUser.IsDALTATO)
				return View(UnAuthorized);


			if (!ModelState.IsValid)
				return Json(new g<bool, string>(false, GetModelError()));

			AppModuleRepository repository = new AppModuleRepository(ConnectionString, CurrentLanguage);

			// A positive AppModuleCode marks an existing row; zero or less means a new row is
			// inserted.
			var isEdit = model.AppModuleCode > 0;

			AppModuleModel oldEntity = null;

			// The old state must be read before Edit runs, or the audit would compare the new row
			// with itself. It stays null for inserts, which LogDataSave uses to tell an insert
			// from an update.
			if (isEdit && AppSettings.AuditingDataEnabled)
				oldEntity = repository.GetById(model.AppModuleCode);


			try
			{
				if (model.AppModuleCode > 0)
					repository.Edit(model);
				else
					repository.Add(model);

				bool result;
				string message;

				// An OperationResult above zero counts as success; zero or negative yields
				// SaveFailed without any exception.
				if (repository.OperationResult > 0)
				{
					result = true;
					message = ValidationMessageRes.SaveSuccess;

					if (AppSettings.AuditingDataEnabled)
					{
						var newEntity = repository.GetById(model.AppModuleCode);
						LogDataSave(newEntity, oldEntity);
					}
				}
				else
				{
					result = false;
					message = ValidationMessageRes.SaveFailed;
				}

				return Json(new g<bool, string>(result, message));
			}
			catch (Exception ex)
			{

				// The exception is only logged, so control falls through to the GeneralError
				// response below.
				LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save  App Module Error", false);
			}

			return Json(new g<bool, string>(false, ValidationMessageRes.GeneralError));
		}

		#region Intialize Audit Data Values

		private void LogDataSave(AppModuleModel newEntity, AppModuleModel oldEntity)
		{
			// The request, user code and both connection strings are read here on the request
			// thread and captured by the lambda, so the background thread works from these values.
			var request = HttpContext.Request;
			int userCode = CurrentUser.UserCode;
			var connectionString = ConnectionString;
			var loggingConnectionString = LoggingConnectionString;

			var threadDataLog = new Thread(t =>
			{
				LoggingModel loggingModel = new LoggingModel();

				loggingModel.OldEntity = oldEntity;
				loggingModel.NewEntity = newEntity;
				// With auditing on, oldEntity is null only for an insert. A new module therefore
				// logs the inserting remarks and an edited one the updating remarks.
				loggingModel.Remarks = oldEntity == null ? "Inserting App Module " : "Updating App Module";
				loggingModel.RemarksAr = oldEntity == null ? "إضافة وحدة التطبيق " : "تعديل وحدة التطبيق";
				loggingModel.AuditType = oldEntity == null ? AuditTypes.AppModuleInsert : AuditTypes.WorkingSettingsUpdate;

				LogAsync(request, userCode, SystemMenus.AppModule, new System.Collections.Generic.List<LoggingModel> { loggingModel }, connectionString, loggingConnectionString);

			})
			{ IsBackground = true };

			// The thread is started without being joined, so the JSON response returns while the
			// audit is still being written; as a background thread it does not keep the process
			// alive.
			threadDataLog.Start();
		}

		#endregion

		#region Helper Functions
		/// <summary>
		/// The JSON is cached in the browser for 60 seconds, so module changes may not show there
		/// until the cache expires.
		/// </summary>
		[OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
		public JsonResult GetAppModules()
		{
			var model = new AppModuleRepository(ConnectionString, CurrentLanguage).GetAppModules();

			return Json(model, JsonRequestBehavior.AllowGet);
		} 
		#endregion
	}
}
