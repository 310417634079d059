/*
 * Serves the city screens of the basic-data area: an index view, a Kendo grid read endpoint, a
 * create/edit form and its post, a delete, and two JSON lookups. Each action builds a fresh
 * CityRepository from the base controller's connection string and current language, so no
 * repository state carries over between requests. Saves and deletes report success as JSON, based
 * on the repository's OperationResult after the call. When AppSettings.AuditingDataEnabled is set,
 * they snapshot the entity before the change and hand the before and after copies to a background
 * thread that writes the audit log.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Web.Mvc;
using BLL.Common;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using DALTATOArchitectureBase.Paging;

namespace ERPWeb.Areas.BasicData.Controllers
{
    /// <summary>
    /// City Controller
    /// </summary>
    public class CityController : BaseController
    {
        /// <summary>
        /// City view
        /// </summary>
        /// <returns></returns>
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)CommonPrivileges.Search })]
        public ActionResult Index()
        {
            // Access is gated only by the permission attribute above, which lists the Search
            // privilege; the action itself renders the view with no model.
            return View();
        }

        /// <summary>
        /// Get Cities as per search criteria
        /// </summary>
        /// <param name="request">Data Source Request</param>
        /// <param name="quickSearch">Common Quick Search Model</param>
        /// <returns>Action result</returns>
        public ActionResult City_Read([DataSourceRequest] DataSourceRequest request
          , CommonQuickSearchModel quickSearch)
        {
            // The grid request is converted to the repository's paging request, and the paging
            // result is converted back into a DataSourceResult; AllowGet lets MVC return this JSON
            // to a GET request, which it otherwise refuses.
            var repository = new CityRepository(ConnectionString, CurrentLanguage);
            PagingResult<CityModel> result = repository.GetCitiesquickSearch(quickSearch, ConvertDataSourceRequestToPagingRequest(request));
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Add/Update City data
        /// </summary>
        /// <param name="id">City code</param>
        /// <returns></returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)CommonPrivileges.Edit, (int)CommonPrivileges.Add })]
        public ActionResult Save(int? id)
        {
            CityModel model;
            var repository = new CityRepository(ConnectionString, CurrentLanguage);
            // A null id means a new city, so an empty model is shown; otherwise the stored city is
            // loaded, e.g. id 7 loads city 7 for editing.
            if (id != null)
            {
                model = repository.GetById((int)id);
            }
            else
            {
                model = new CityModel();
            }
            // Ajax requests get only the partial view; a normal navigation gets the full view.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        /// <summary>
        /// Add/Update City model data
        /// </summary>
        /// <param name="model">City Model</param>
        /// <returns>Action result</returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)CommonPrivileges.Save })]
        public ActionResult Save(CityModel model)
        {
            // Validation runs before any repository work, so an invalid post returns the model
            // errors without touching the database.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, error = GetModelError() });
            }
            var repository = new CityRepository(ConnectionString, CurrentLanguage);

            // A present CityCode marks an edit and a null one an insert. The pre-edit copy is read
            // only for an audited edit; on insert it stays null, which LogDataSave later records
            // as an Insert.
            bool isEdit = model.CityCode != null;
            CityModel oldEntity = null;
            if (isEdit && AppSettings.AuditingDataEnabled)
            {
                // This read sits before the try block, so an exception here is not turned into the
                // GeneralError JSON below.
                oldEntity = repository.GetById((int)model.CityCode);
            }
            try
            {
                if (model.CityCode != null)
                {
                    repository.Edit(model);
                }
                else
                {
                    // Add returns the new key, which is written back into the model so the audit
                    // step can reload the stored row by code.
                    model.CityCode = repository.Add(model);
                }

                bool result;
                string message;

                // The OperationResult set by the last repository call decides the outcome: any
                // value above zero counts as success, zero or below as failure.
                if (repository.OperationResult > 0)
                {
                    result = true;
                    message = ValidationMessageRes.SaveSuccess;

                    if (AppSettings.AuditingDataEnabled)
                    {
                        // The city is reloaded after saving so the audit record holds the stored
                        // values rather than the posted form.
                        var city = repository.GetById((int)model.CityCode);
                        LogDataSave(city, oldEntity);
                    }
                }
                else
                {
                    result = false;
                    message = ValidationMessageRes.SaveFailed;
                }
                return Json(new { success = result, message });
            }
            catch (Exception exp)
            {
                BLL.Base.LogInterface.WriteLog(exp.ToString(), BLL.Base.LogInterface.LogCategory.Exception, "Save City Error");
            }
            return Json(new { success = false, error = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Writes one Insert or Update audit entry on a background thread, and the action returns
        /// without waiting for it. The request, user code and both connection strings are copied
        /// into locals on the request thread, and the lambda uses only those copies.
        /// </summary>
        private void LogDataSave(CityModel newEntity, CityModel oldEntity)
        {
            var httpRequest = HttpContext.Request;
            var id = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            var thread = new Thread(new ParameterizedThreadStart(t =>
            {
                var loggingModel = new LoggingModel();
                loggingModel.OldEntity = oldEntity;
                loggingModel.NewEntity = newEntity;
                // A null old entity means the save was an insert. For example, an audited edit of
                // city 7 supplies the pre-edit copy, which gives the Updating remarks and
                // AuditTypes.Update.
                loggingModel.Remarks = oldEntity == null ? "Inserting City" : "Updating City";
                loggingModel.RemarksAr = oldEntity == null ? "إضافة بيانات مدينة " : "تعديل بيانات المدينة";
                loggingModel.AuditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.Update;
                LogAsync(httpRequest, id, SystemMenus.City, new List<LoggingModel> { loggingModel }
                   , connectionString, loggingConnectionString);

            }))
            {
                // A background thread does not keep the process alive, so a pending log write can
                // be lost if the process shuts down.
                IsBackground = true
            };
            thread.Start();
        }

        /// <summary>
        /// Delete City data
        /// </summary>
        /// <param name="id">City code</param>
        /// <returns>Action result</returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)CommonPrivileges.Delete })]
        public ActionResult Delete(int id)
        {
            // The row is read before deletion because afterwards there is nothing left to
            // snapshot; the read is skipped when auditing is off, since only the audit entry uses
            // it.
            var repository = new CityRepository(ConnectionString, CurrentLanguage);

            CityModel oldEntity = null;
            if (AppSettings.AuditingDataEnabled)
            {
                oldEntity = repository.GetById(id);
            }
            try
            {
                repository.Delete(id);
                bool result;
                string message;
                if (repository.OperationResult > 0)
                {
                    result = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    result = false;
                    message = ValidationMessageRes.DeleteFailed;
                }
                if (result && AppSettings.AuditingDataEnabled)
                {
                    LogDataDelete(oldEntity);
                }
                return Json(new { success = result, message });
            }
            catch (Exception exp)
            {
                BLL.Base.LogInterface.WriteLog(exp.ToString(), BLL.Base.LogInterface.LogCategory.Exception, "Delete City Error");
            }
            return Json(new { success = false, error = ValidationMessageRes.GeneralError });

        }

        /// <summary>
        /// Uses the same background-thread pattern as LogDataSave, with a single Delete entry that
        /// carries only the old entity.
        /// </summary>
        private void LogDataDelete(CityModel oldEntity)
        {
            var httpRequest = HttpContext.Request;
            var id = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            var thread = new Thread(new ParameterizedThreadStart(t =>
            {
                var remarks = "Removing City";
                var remarksAr = "حذف بيانات المدينة ";
                var logs = new List<LoggingModel>();
                logs.Add(new LoggingModel() { OldEntity = oldEntity, Remarks = remarks, RemarksAr = remarksAr, AuditType = AuditTypes.Delete });
                LogAsync(httpRequest, id, SystemMenus.City, logs
                   , connectionString, loggingConnectionString);

            }))
            {
                IsBackground = true
            };
            thread.Start();
        }

        /// <summary>
        /// Get List of City 
        /// </summary>
        /// <returns>Json with City model</returns>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetCities()
        {
            // The attribute lets the browser cache this list for 60 seconds, so a city that was
            // just added or edited may not appear in a client's lookup until the cached copy
            // expires.
            var repository = new CityRepository(ConnectionString, CurrentLanguage);
            var result = repository.GetCities();
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The nullable countryId is passed to the repository unchanged, so what a null id returns
        /// is decided there.
        /// </summary>
        public JsonResult GetCitiesByCountry(int? countryId)
        {
            var repository = new CityRepository(ConnectionString, CurrentLanguage);
            var result = repository.GetCitiesByCountry(countryId);
            return Json(result, JsonRequestBehavior.AllowGet);
        }
    }
}
