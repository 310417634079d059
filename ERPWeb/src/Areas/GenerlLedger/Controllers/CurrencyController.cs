/*
 * Serves the currency maintenance screens: a grid read, an add/edit form, save and delete
 * endpoints, and two lookup lists returned as JSON. Each action builds its own CurrencyRepository
 * from the connection string and current language, and reads success or failure from the
 * repository's OperationResult after a write. When AppSettings.AuditingDataEnabled is on, save and
 * delete read the stored record before the write. After a successful write they hand the before
 * and after records to LogDataSave or LogDataDelete. Those methods send the audit entry from a
 * background thread so the JSON response does not wait for it.
 */
using BLL.Common;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Web;
using BLL.Base;
using System.Web.Mvc;
using System.Threading;
using Kendo.Mvc.Extensions;
using ERPWeb.Controllers;

namespace ERPWeb.Areas.GenerlLedger.Controllers
{
    public class CurrencyController : BaseController
    {
        [Models.Common.Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityPrivileges.Currency })]
        public ActionResult Index()
        {
            return View();
        }
        /// <summary>
        /// Turns the Kendo grid request into a paging request so the repository pages the data, and
        /// returns that page with the total count the grid needs for its pager.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityPrivileges.Currency })]
        public ActionResult Currency_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            CurrencyRepository repo = new CurrencyRepository(ConnectionString, CurrentLanguage);
            PagingResult<CurrencyModel> currencies = repo.GetAll(search, ConvertDataSourceRequestToPagingRequest(request));
            var result = new DataSourceResult()
            {
                Data = currencies.Items,
                Total = currencies.Count
            };

            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// With an id, loads that currency for editing. Without one, starts a blank model whose
        /// CurrencyCode is prefilled from GetMaxCurrencyCode so the form opens with a code already
        /// set.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityPrivileges.CurrencyAdd, SecurityPrivileges.CurrencyEdit })]
        public ActionResult Save(int? id)
        {
            CurrencyModel currencyModel;
            CurrencyRepository repo = new CurrencyRepository(ConnectionString, CurrentLanguage);
            if (id.HasValue)
            {
                currencyModel = repo.GetById(id.Value);
            }
            else
            {
                currencyModel = new CurrencyModel();
                currencyModel.CurrencyCode = repo.GetMaxCurrencyCode();

            }
            // An AJAX call gets only the partial view, for example to fill a dialog, while a
            // normal navigation gets the full page.
            if (Request.IsAjaxRequest()) return PartialView(currencyModel);

            return View(currencyModel);

        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityPrivileges.CurrencyAdd, SecurityPrivileges.CurrencyEdit, SecurityPrivileges.CurrencySave })]
        public ActionResult Save(CurrencyModel model)
        {
            // Validation errors go back as JSON with success false, so the client handles them the
            // same way as a failed save.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, Message = GetModelError() });
            }

            CurrencyRepository repo = new CurrencyRepository(ConnectionString, CurrentLanguage);

            // Edit or add is chosen by whether the posted code already exists in the store, not by
            // whether a code was posted. A null code becomes 0 through GetValueOrDefault, so for
            // example posting code 5 when currency 5 exists edits it, and posting an unknown code
            // adds a new one.
            var isEdit = repo.CurrencyCodeIsExist((int)model.CurrencyCode.GetValueOrDefault());
            CurrencyModel oldEntity = null;
            // The old record must be read before Edit runs, otherwise the audit entry would hold
            // the changed values instead of the previous ones.
            if (isEdit && AppSettings.AuditingDataEnabled)
            {
                oldEntity = repo.GetById((int)model.CurrencyCode.GetValueOrDefault());
            }
            try
            {
                // Requiring HasValue as well means a null code always takes the add path, even if
                // a record with code 0 exists.
                if (model.CurrencyCode.HasValue && isEdit != false)
                {
                    repo.Edit(model);
                }
                else
                {
                    // Add returns the new code, which is stored back on the model so the audit
                    // step below can reload the saved record by it.
                    model.CurrencyCode = (byte)repo.Add(model);
                }
                var success = false;
                var message = string.Empty;

                // Only a positive OperationResult counts as success. Zero or a negative value
                // gives the generic save-failed message.
                if (repo.OperationResult > 0)
                {
                    success = true;
                    message = ValidationMessageRes.SaveSuccess;

                    if (AppSettings.AuditingDataEnabled)
                    {
                        // The record is reloaded after the write so the audit entry holds what was
                        // actually stored, not just what was posted.
                        var newEntity = repo.GetById((int)model.CurrencyCode);
                        LogDataSave(newEntity, oldEntity);
                    }
                }
                else
                {
                    success = false;
                    message = ValidationMessageRes.SaveFailed;
                }

                return Json(new { success = success, Message = message });
            }
            catch (Exception ex)
            {
                // The exception is written to the error log, and control falls through to the
                // generic error response below instead of rethrowing.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Currency Error", false);

            }
            return Json(new { success = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Reads the request, user code and both connection strings on the request thread into
        /// locals, so the background thread uses values taken while the request is still live. A
        /// null oldEntity marks an insert and anything else an update, which picks the remarks and
        /// AuditType. Because the thread is a background thread, it does not keep the process
        /// alive, and a log still pending at shutdown is not written.
        /// </summary>
        private void LogDataSave(CurrencyModel newEntity, CurrencyModel oldEntity)
        {
            var httpRequest = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var conStr = ConnectionString;
            var loggingConStr = LoggingConnectionString;
            Thread logThread = new Thread(new ParameterizedThreadStart((t) =>
            {
                var log = new LoggingModel();
                log.OldEntity = oldEntity;
                log.NewEntity = newEntity;
                log.Remarks = oldEntity == null ? "Inserting Currency" : "Updating Currency";
                log.RemarksAr = oldEntity == null ? "إضافة بيانات العملة " : "تعديل بيانات العملة";
                log.AuditType = (oldEntity == null ? AuditTypes.Add : AuditTypes.Modify);


                LogAsync(httpRequest, userCode, SystemMenus.Currency, new List<LoggingModel> { log }, conStr, loggingConStr);
            }))
            { IsBackground = true };

            logThread.Start();
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityPrivileges.CurrencyDelete })]
        public ActionResult Delete(int id)
        {
            CurrencyRepository repo = new CurrencyRepository(ConnectionString, CurrentLanguage);
            CurrencyModel oldEntity = null;
            if (AppSettings.AuditingDataEnabled)
            {
                // The record is captured before deletion because it cannot be read once the delete
                // succeeds.
                oldEntity = repo.GetById(id);
            }
            try
            {
                repo.Delete(id);

                var success = false;
                var message = string.Empty;

                if (repo.OperationResult > 0)
                {
                    success = true;
                    message = ValidationMessageRes.DeleteSuccess;


                }
                else
                {
                    success = false;
                    // An OperationResult of -1 is shown as the currency being linked to a currency
                    // rate. Any other non-positive result gives the generic delete-failed message.
                    if (repo.OperationResult == -1)
                    {
                        message = Models.ERP.Resources.GL.GenerlLedgerCommonRes.MsgCurrencyRelatedToCurrencyRate;
                    }
                    else
                    {
                        message = ValidationMessageRes.DeleteFailed;
                    }

                }

                // The audit entry is written only when the delete succeeded, so failed attempts
                // leave no removal record.
                if (success && AppSettings.AuditingDataEnabled)
                {
                    LogDataDelete(oldEntity);
                }
                return Json(new { success = success, Message = message });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Currency Error", false);

            }
            return Json(new { success = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Builds a single removal entry that carries only the old record. As in LogDataSave,
        /// request data is captured first and the logging runs on a background thread.
        /// </summary>
        private void LogDataDelete(CurrencyModel oldEntity)
        {
            var httpRequest = HttpContext.Request;
            var userCode = CurrentUser.UserCode;

            var conStr = ConnectionString;
            var loggingConStr = LoggingConnectionString;
            Thread logThread = new Thread(new ParameterizedThreadStart((t) =>
            {
                string remarks = "Removing Currency";
                string remarksAr = "حذف بيانات العملة ";

                var logs = new List<LoggingModel>();
                logs.Add(new LoggingModel
                {
                    OldEntity = oldEntity,
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Remove
                });


                LogAsync(httpRequest, userCode, SystemMenus.Currencies, logs, conStr, loggingConStr);
            }))
            { IsBackground = true };

            logThread.Start();
        }
        public JsonResult GetCurrencies()
        {
            CurrencyRepository repo = new CurrencyRepository(ConnectionString, CurrentLanguage);
            List<CurrencyModel> currencies = repo.GetCurrencies();

            return Json(currencies, JsonRequestBehavior.AllowGet);
        }
        public JsonResult GetCurrenciesWithOutDefault()
        {
            CurrencyRepository repo = new CurrencyRepository(ConnectionString, CurrentLanguage);
            var currencies = repo.GetCurrenciesWithOutDefault();

            return Json(currencies, JsonRequestBehavior.AllowGet);
        }
    }
}
