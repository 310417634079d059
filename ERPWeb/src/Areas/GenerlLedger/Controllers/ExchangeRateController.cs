/*
 * Serves the exchange-rate screens: grid read, add/edit form, save, delete, and a lookup of the
 * last rate date for a currency. It follows the same repository-per-action pattern as the currency
 * screens. Write outcomes are judged by the repository's OperationResult, where -1 carries a
 * specific meaning. Unlike currencies, whether a save is an edit is decided by the presence of
 * ExchangeRateId. With auditing enabled, save and delete record before and after states through
 * LogDataSave and LogDataDelete, which write the audit entries on background threads.
 */
using BLL.Common;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using Models.Base;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using Models.Common;
using Models.Base.Resources;
using DALTATOArchitectureBase.Paging;
using BLL.Base;

namespace ERPWeb.Areas.GenerlLedger.Controllers
{
    public class ExchangeRateController : BaseController
    {
        #region ExchangeRate

        [Models.Common.Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityPrivileges.ExchangeRate })]
        public ActionResult Index()
        {
            return View();
        }
        /// <summary>
        /// Pages the data in the repository using the converted Kendo request, and returns the
        /// items together with the total count so the grid's pager works.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityPrivileges.ExchangeRate })]
        public ActionResult ExchangeRate_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            ExchangeRateRepository repo = new ExchangeRateRepository(ConnectionString, CurrentLanguage);
            PagingResult<ExchangeRateModel> exchangeRates = repo.GetAll(search, ConvertDataSourceRequestToPagingRequest(request));
            var result = new DataSourceResult()
            {
                Data = exchangeRates.Items,
                Total = exchangeRates.Count
            };

            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// An existing rate gets its modification stamp set to the current server time and user
        /// before the form is shown. A new one gets creation stamps, and its RateDate defaults to
        /// today with the time part cut off by .Date, for example 14:30 becomes 00:00 of the same
        /// day.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityPrivileges.ExchangeRateAdd, SecurityPrivileges.ExchangeRateEdit })]
        public ActionResult Save(int? id)
        {
            ExchangeRateModel exchangeRateModel;
            ExchangeRateRepository repo = new ExchangeRateRepository(ConnectionString, CurrentLanguage);
            if (id.HasValue)
            {
                exchangeRateModel = repo.GetById(id.Value);
                exchangeRateModel.ModificationDate = DateTime.Now;
                exchangeRateModel.ModifiedBy = CurrentUser.UserCode;
            }
            else
            {
                exchangeRateModel = new ExchangeRateModel();
                exchangeRateModel.CreationDate = DateTime.Now;
                exchangeRateModel.RateDate = DateTime.Now.Date;
                exchangeRateModel.CreatedBy = CurrentUser.UserCode;
            }
            if (Request.IsAjaxRequest()) return PartialView(exchangeRateModel);

            return View(exchangeRateModel);

        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityPrivileges.ExchangeRateAdd, SecurityPrivileges.ExchangeRateEdit, SecurityPrivileges.ExchangeRateSave })]
        [HttpPost]
        public ActionResult Save(ExchangeRateModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, Message = GetModelError() });
            }

            ExchangeRateRepository repo = new ExchangeRateRepository(ConnectionString, CurrentLanguage);

            // A posted ExchangeRateId means edit and its absence means add; the repository is not
            // asked whether the record exists.
            bool isEdit = model.ExchangeRateId.HasValue;
            ExchangeRateModel oldEntity = null;
            // The previous state is read before Edit so that the audit entry can show what
            // changed.
            if (isEdit && AppSettings.AuditingDataEnabled)
            {
                oldEntity = repo.GetById(model.ExchangeRateId.Value);
            }

            try
            {
                if (model.ExchangeRateId.HasValue)
                {
                    repo.Edit(model);
                }
                else
                {
                    repo.Add(model);
                }
                var success = false;
                var message = string.Empty;

                // A positive OperationResult means the write succeeded. Zero or negative values
                // are mapped to messages in the else branch.
                if (repo.OperationResult > 0)
                {
                    success = true;
                    message = ValidationMessageRes.SaveSuccess;

                    if (AppSettings.AuditingDataEnabled)
                    {
                        // When the rate is new, ExchangeRateId has no value here, so the posted
                        // model is logged as the new entity.
                        var newEntity = model.ExchangeRateId.HasValue ? repo.GetById(model.ExchangeRateId.Value) : model;

                        LogDataSave(newEntity, oldEntity);
                    }
                }
                else
                {
                    success = false;
                    // A result of -1 is reported as a duplicate currency rate. Every other
                    // non-positive value gives the generic save-failed message.
                    if (repo.OperationResult == -1)
                    {
                        message = ValidationMessageRes.CurrencyRateDuplicationMsg;
                    }
                    else
                    {
                        message = ValidationMessageRes.SaveFailed;
                    }
                }


                return Json(new { success = success, Message = message });
            }
            catch (Exception ex)
            {
                // Errors are logged, and execution falls through to the generic error JSON after
                // the catch.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save ExchangeRate Error", false);

            }
            return Json(new { success = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Captures the request, user code and connection strings on the request thread, then logs
        /// on a background thread. A null oldEntity marks an insert; anything else is an update.
        /// The posted model may be the new entity for inserts, as set in Save.
        /// </summary>
        private void LogDataSave(ExchangeRateModel newEntity, ExchangeRateModel oldEntity)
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
                log.Remarks = oldEntity == null ? "Inserting ExchangeRate" : "Updating ExchangeRate";
                log.RemarksAr = oldEntity == null ? "إضافة بيانات سعر الصرف " : "تعديل بيانات سعر الصرف";
                log.AuditType = (oldEntity == null ? AuditTypes.Add : AuditTypes.Modify);


                LogAsync(httpRequest, userCode, SystemMenus.Currency, new List<LoggingModel> { log }, conStr, loggingConStr);
            }))
            { IsBackground = true };

            logThread.Start();
        }

        /// <summary>
        /// Requires the delete privilege and a POST, so a plain link or GET request cannot remove a
        /// rate.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityPrivileges.ExchangeRateDelete })]
        [HttpPost]
        public ActionResult Delete(int id)
        {
            ExchangeRateRepository repo = new ExchangeRateRepository(ConnectionString, CurrentLanguage);

            ExchangeRateModel oldEntity = null;
            if (AppSettings.AuditingDataEnabled)
            {
                // The record is loaded before the delete because it cannot be read for the audit
                // once it is gone.
                oldEntity = repo.GetById(id);
            }

            try
            {
                repo.Delete(id);

                var success = false;
                var message = string.Empty;

                // Here any non-positive result, including -1, gives the same delete-failed
                // message.
                if (repo.OperationResult > 0)
                {
                    success = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    success = false;
                    message = ValidationMessageRes.DeleteFailed;
                }

                // Only successful deletes are audited.
                if (success && AppSettings.AuditingDataEnabled)
                {
                    LogDataDelete(oldEntity);
                }

                return Json(new { success = success, Message = message });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete ExchangeRate Error", false);

            }
            return Json(new { success = false, Message = ValidationMessageRes.GeneralError });
        }


        /// <summary>
        /// Writes one removal entry holding the deleted record. The request data is captured first,
        /// and the entry is written from a background thread.
        /// </summary>
        private void LogDataDelete(ExchangeRateModel oldEntity)
        {
            var httpRequest = HttpContext.Request;
            var userCode = CurrentUser.UserCode;

            var conStr = ConnectionString;
            var loggingConStr = LoggingConnectionString;
            Thread logThread = new Thread(new ParameterizedThreadStart((t) =>
            {
                string remarks = "Removing ExchangeRate";
                string remarksAr = "حذف بيانات سعر الصرف ";

                var logs = new List<LoggingModel>();
                logs.Add(new LoggingModel
                {
                    OldEntity = oldEntity,
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Remove
                });


                LogAsync(httpRequest, userCode, SystemMenus.ExchangeRate, logs, conStr, loggingConStr);
            }))
            { IsBackground = true };

            logThread.Start();
        }
        /// <summary>
        /// Asks the repository for the latest rate date of the given currency. The out flag it
        /// fills is passed back to the client as currentDateTimeError next to that date.
        /// </summary>
        public JsonResult GetLastDate(int currencyCode)
        {
            ExchangeRateRepository repo = new ExchangeRateRepository(ConnectionString, CurrentLanguage);
            bool currentTimeError;
            DateTime result = repo.GetLastDate(currencyCode, out currentTimeError);
            return Json(new { lastDate = result, currentDateTimeError = currentTimeError }, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
