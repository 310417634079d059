/*
 * Serves the country screens: the list page, the Kendo grid read, the add/edit form and its save,
 * delete, and two client-cached JSON lookups. Each action builds a CountryRepository from the
 * connection string and current language. Save and Delete check the privilege for their action,
 * then judge success by the repository's OperationResult being positive. When data auditing is on,
 * the entity is read before the change. After a successful save or delete, the old and new states
 * are logged on a background thread, so the response does not wait.
 */
using BLL.Base;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Common.Resources;
using Models.WorkFlow;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Transactions;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.BasicData.Controllers
{
    public partial class CountryController : BaseController
    {
        #region Main

        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)CommonPrivileges.CountryList))
                return View(UnAuthorized);

            return View();
        }

        #endregion

        #region Common

        public ActionResult Country_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel quickSearch)
        {
            var repository = new BLL.Common.CountryRepository(ConnectionString, CurrentLanguage);
            // The grid request is converted to the repository's paging request, and the paged
            // result back into a DataSourceResult. GET is allowed so the grid can read this way.
            var countries = repository.GetAll(quickSearch, ConvertDataSourceRequestToPagingRequest(request));
            return Json(ConvertPagingResultToDataSourceResult(countries), JsonRequestBehavior.AllowGet);
        }

        public ActionResult Save(int? id)
        {
            // Save(5) checks CountryEdit and loads country 5, while Save() checks CountryAdd and
            // opens an empty model.
            var privileges = id.HasValue ? CommonPrivileges.CountryEdit : CommonPrivileges.CountryAdd;
            if (!CheckAuthorization((int)privileges))
                return View(UnAuthorized);

            CountryModel model;
            var repository = new BLL.Common.CountryRepository(ConnectionString, CurrentLanguage);
            if (id.HasValue)
                model = repository.GetById(id.Value);
            else
                model = new CountryModel();

            // An AJAX caller gets only the partial view, and a direct request gets the full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        [HttpPost]
        public ActionResult Save(CountryModel model)
        {
            // Both adds and edits post here and are checked against the one save privilege, not
            // the add or edit privilege used to open the form.
            if (!CheckAuthorization((int)CommonPrivileges.CountrySave))
                return View(UnAuthorized);
            if (!ModelState.IsValid)
                return Json(new { IsSucceeded = false, Message = GetModelError() });

            var repository = new BLL.Common.CountryRepository(ConnectionString, CurrentLanguage);

            // CountryCode decides between edit and add. The old entity is read before the edit, so
            // the log can show the values being replaced.
            bool isEditing = model.CountryCode.HasValue;
            CountryModel oldEntity = null;
            if (isEditing && AppSettings.AuditingDataEnabled)
            {
                oldEntity = repository.GetById(model.CountryCode.Value);
            }

            try
            {
                if (model.CountryCode.HasValue)
                    repository.Edit(model);
                else
                {
                    // Add returns the new code, and it is kept on the model so the audit read
                    // below loads the inserted row.
                    model.CountryCode = repository.Add(model);
                }

                bool isSucceeded;
                string msg;
                // The repository reports its outcome through OperationResult rather than by
                // throwing; only a value above zero counts as success.
                if (repository.OperationResult > 0)
                {
                    #region Save in Logging

                    isSucceeded = true;
                    msg = ValidationMessageRes.SaveSuccess;
                    if (AppSettings.AuditingDataEnabled)
                    {
                        // The saved row is read back so the log holds what the database now has,
                        // not just the posted model.
                        var newCountry = repository.GetById(model.CountryCode.GetValueOrDefault());
                        LogDataSave(newCountry, oldEntity);
                    }
                    #endregion
                }
                else
                {
                    isSucceeded = false;
                    msg = ValidationMessageRes.SaveFailed;
                }

                return Json(new
                {
                    isSucceeded = isSucceeded,
                    message = msg
                });
            }
            catch (Exception ex)
            {
                // The exception is logged, and control falls through to the general-error JSON
                // below, so the client still gets a JSON answer.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Country Error");
            }
            return Json(new { isSucceeded = false, message = ValidationMessageRes.GeneralError });
        }

        private void LogDataSave(CountryModel newEntity, CountryModel oldEntity)
        {
            // These are read on the request thread and captured by the delegate, so the background
            // thread never reads the controller's properties.
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            Thread loggingThread = new Thread(delegate ()
            {
                #region Save in Logging

                LoggingModel logModel = new LoggingModel();
                logModel.OldEntity = oldEntity;
                logModel.NewEntity = newEntity;
                // A null old entity means an insert and selects the insert wording and audit type;
                // otherwise the entry is an update.
                logModel.Remarks = oldEntity == null ? "Inserting Country" : "Updating Country";
                logModel.RemarksAr = oldEntity == null ? "إضافة بيانات الدولة "  : "تعديل بيانات الدولة";
                logModel.AuditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.Update;

                LogAsync(request, userCode, SystemMenus.Country, new List<LoggingModel>() { logModel }, connectionString, loggingConnectionString);
                #endregion
            });

            loggingThread.IsBackground = true;
            // The action returns without waiting for the log write. As a background thread, it
            // does not keep the process alive.
            loggingThread.Start();
        }

        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CheckAuthorization((int)CommonPrivileges.CountryDelete))
                return View(UnAuthorized);

            var repository = new BLL.Common.CountryRepository(ConnectionString, CurrentLanguage);
            CountryModel oldEntity = null;
            if (AppSettings.AuditingDataEnabled)
            {
                // The row must be read before it is deleted, because afterwards it is gone.
                oldEntity = repository.GetById(id);
            }

            try
            {
                repository.Delete(id);
                bool isSucceeded;
                string msg;
                if (repository.OperationResult > 0)
                {
                    isSucceeded = true;
                    msg = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    isSucceeded = false;
                    // Minus one is the repository's code for a country still linked to cities and
                    // gets its own message; zero and other results give the generic failure.
                    msg = repository.OperationResult == -1 ? CountryRes.MsgCountryRelatedToCities : ValidationMessageRes.DeleteFailed;
                }

                // Only a successful delete is logged, and only while auditing is enabled.
                if (isSucceeded  && AppSettings.AuditingDataEnabled)
                {
                    LogDataDelete(oldEntity);
                }

                return Json(new { isSucceeded = isSucceeded, message = msg });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Country Error");
            }
            return Json(new { isSucceeded = false, message = ValidationMessageRes.GeneralError });
        }

        private void LogDataDelete(CountryModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            Thread loggingThread = new Thread(delegate ()
            {
                #region Save in Logging
                String remarks_En = "Removing Country";
                String remarks_Ar = "حذف بيانات الدولة ";

                List<LoggingModel> logRequests = new List<LoggingModel>();
                LoggingModel logRequest = new LoggingModel();
                logRequest.OldEntity = oldEntity;
                logRequest.Remarks = remarks_En;
                logRequest.RemarksAr = remarks_Ar;
                logRequest.AuditType = AuditTypes.Delete;
                logRequests.Add(logRequest);
                LogAsync(request, userCode, SystemMenus.Country, logRequests, connectionString, loggingConnectionString);
                #endregion
            });

            loggingThread.IsBackground = true;
            loggingThread.Start();
        }

        /// <summary>
        /// The browser may reuse this list for 60 seconds, so a country saved in that time can be
        /// missing until the cache expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetCountries()
        {
            var repository = new BLL.Common.CountryRepository(ConnectionString, CurrentLanguage);
            var countries = repository.GetCountries();
            return Json(countries, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetCountriesKeys()
        {
            var repository = new BLL.Common.CountryRepository(ConnectionString, CurrentLanguage);
            var countries = repository.GetCountriesKeys();
            return Json(countries, JsonRequestBehavior.AllowGet);
        }



        #endregion
    }
}
