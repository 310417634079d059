/*
 * Maintains report filter parameters, stored as ParameterModel records and edited through a Kendo
 * grid and dialog. Index puts the lookup tables and category types into ViewBag for the view. The
 * grid reads every record through ReportSettingFilterRepository, and each write uses a fresh
 * repository whose OperationResult decides the reply. Save and Delete require
 * PageReportParamSetup. When auditing is enabled, they capture the record before and after the
 * change and log it on a background thread through LogDataSave or LogDataDelete.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Common.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Controllers
{
    /// <summary>
    /// Controller of Report Parameter Setting Screen.
    /// </summary>
    public class ReportSettingFilterController : BaseController
    {
        #region Methods
        /// <summary>
        /// Initialize the data at the first loading of the screen.
        /// </summary>
        /// <returns>The page view based on permissions.</returns>
        [Audit]
        public ActionResult Index()
        {
            // The screen opens only for users with PageReportParamSetup.
            if (!CheckAuthorization((int)SecurityPrivilegeIDs.PageReportParamSetup))
            {
                return View(UnAuthorized);
            }
            ReportsRepository reportRepository = new ReportsRepository(ConnectionString, CurrentLanguage);

            // The lookup table list comes from ReportsRepository, not from the filter repository
            // used by the other actions.
            ViewBag.LookupTables = reportRepository.GetAllLookupTable();

            ViewBag.CategoryTypes = CommonHelper.GetCategoryType();
            return View();
        }

        /// <summary>
        /// Return data according to search and sort criterion for using it in grids.
        /// </summary>
        /// <param name="request">Search criterion.</param>
        /// <returns>List of data.</returns>
        public ActionResult ReportSettingFilter_Read([DataSourceRequest] DataSourceRequest request)
        {
            ReportSettingFilterRepository ReportSettingFilterRepository = new ReportSettingFilterRepository(ConnectionString, CurrentLanguage);
            // GetAll takes no filter, so the whole set is paged and sorted in memory by
            // ToDataSourceResult.
            return Json(ReportSettingFilterRepository.GetAll().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// initialize data before displaying a dialog for updating or inserting.
        /// </summary>
        /// <param name="id">Parameter code.</param>
        public ActionResult Save(int? id)
        {
            ParameterModel model;
            ReportSettingFilterRepository reportSettingFilterRepository = new ReportSettingFilterRepository(ConnectionString, CurrentLanguage);
            // An id loads the stored parameter for editing; without one an empty model opens the
            // add form.
            if (id.HasValue)
            {
                model = reportSettingFilterRepository.GetById(id.Value);
            }
            else
            {
                model = new ParameterModel();
            }
            // Ajax requests get the partial view for the dialog, and others get the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        /// <summary>
        /// Saving ParameterModel in database.
        /// </summary>
        [HttpPost]
        public ActionResult Save(ParameterModel model)
        {
            // A failed privilege check here returns a JSON failure with the general error text
            // rather than the UnAuthorized view.
            if (!CheckAuthorization((int)SecurityPrivilegeIDs.PageReportParamSetup))
            {
                return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));
            }
            if (!ModelState.IsValid)
            {
                return Json(new Tuple<bool, string>(false, GetModelError()));
            }
            bool isSuccess;
            string message;
            ReportSettingFilterRepository reportSettingFilterRepository = new ReportSettingFilterRepository(ConnectionString, CurrentLanguage);
            // A null ParameterCode means a new record, and any code means an edit.
            bool isAdd = model.ParameterCode is null;
            ParameterModel oldEntity = null;
            // The old record is loaded only for edits with auditing on, so insert audits carry a
            // null old entity.
            if (!isAdd)
            {
                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntity = reportSettingFilterRepository.GetById(model.ParameterCode.Value);
                }
            }
            try
            {
                if (isAdd)
                {
                    //add mode
                    model.ParameterCode = reportSettingFilterRepository.Add(model);
                }
                else
                {
                    reportSettingFilterRepository.Edit(model);
                }

                if (reportSettingFilterRepository.OperationResult > 0)
                {
                    isSuccess = true;
                    message = ValidationMessageRes.SaveSuccess;
                    if (AppSettings.AuditingDataEnabled)
                    {
                        // The record is reloaded after the write, so the audit holds what the
                        // database stored rather than the posted values.
                        ParameterModel newEntity = reportSettingFilterRepository.GetById(model.ParameterCode.Value);
                        LogDataSave(newEntity, oldEntity);
                    }
                }
                else
                {
                    isSuccess = false;
                    message = ValidationMessageRes.SaveFailed;
                }
            }
            catch (Exception ex)
            {
                // An exception sets the general error and falls through to the single return
                // below.
                isSuccess = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Add Work Setting Error", false);
            }
            return Json(new Tuple<bool, string>(isSuccess, message));
        }
        /// <summary>
        /// Writes an insert or update audit entry on a background thread, choosing between them by
        /// whether an old entity exists. Request-bound values are captured before the thread
        /// starts.
        /// </summary>
        private void LogDataSave(ParameterModel newEntity, ParameterModel oldEntity)
        {
            //add HttpContext parameters before creating the thread because getting it inside the thread method will throw exception.
            HttpRequestBase httpRequest = HttpContext.Request;
            int loggedUserCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;
            Thread logThread = new Thread((t) =>
            {

                var log = new LoggingModel
                {
                    OldEntity = oldEntity,
                    NewEntity = newEntity,
                    Remarks = oldEntity == null ? "Inserting Report Setting Filter " : "Updating Report Setting Filter",
                    RemarksAr = oldEntity == null ? "إضافة اعداد فلاتر التقرير " : "تعديل اعداد فلاتر التقرير",
                    AuditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.Update,
                };
                LogAsync(httpRequest, loggedUserCode, SystemMenus.ReportSettingFilter, new List<LoggingModel> { log }, connectionString, loggingConnectionString);

            })
            {
                IsBackground = true
            };
            logThread.Start();
        }
        /// <summary>
        /// Deleting a report setting filter record from database.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(int id)
        {
            // Delete uses the same privilege as the screen and answers a failure in JSON.
            if (!CheckAuthorization((int)SecurityPrivilegeIDs.PageReportParamSetup))
            {
                return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));
            }
            ReportSettingFilterRepository reportSettingFilterRepository = new ReportSettingFilterRepository(ConnectionString, CurrentLanguage);
            ParameterModel oldEntity = null;
            if (AppSettings.AuditingDataEnabled)
            {
                // The record is read before deletion so the audit can describe it; this read sits
                // outside the try below.
                oldEntity = reportSettingFilterRepository.GetById(id);
            }
            try
            {
                reportSettingFilterRepository.Delete(id);
                bool isSuccess;
                string message;
                // OperationResult -1 is shown as the parameter being related to other data, and
                // other non-positive values as a plain delete failure.
                if (reportSettingFilterRepository.OperationResult > 0)
                {
                    isSuccess = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else if (reportSettingFilterRepository.OperationResult == -1)
                {
                    isSuccess = false;
                    message = ReportSettingFilterRes.ThisParameterIsrelatedtoAnotherData;
                }
                else
                {
                    isSuccess = false;
                    message = ValidationMessageRes.DeleteFailed;
                }
                if (isSuccess && AppSettings.AuditingDataEnabled)
                {
                    LogDataDelete(oldEntity);
                }
                return Json(new Tuple<bool, string>(isSuccess, message));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Report Setting Filter", false);
            }
            return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// Logs the removal with only the old entity, on a background thread fed by values captured
        /// on the request thread.
        /// </summary>
        private void LogDataDelete(ParameterModel oldEntity)
        {
            //add HttpContext parameters before creating the thread because getting it inside the thread method will throw exception.
            HttpRequestBase httpRequest = HttpContext.Request;
            int loggedUserCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;
            Thread logThread = new Thread((t) =>
            {
                var remarks = "Removing  Report Setting Filter";
                var remarksAr = "حذف  اعداد فلاتر التقرير ";
                List<LoggingModel> logs = new List<LoggingModel>();
                logs.Add(new LoggingModel
                {
                    OldEntity = oldEntity,
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Delete
                });
                LogAsync(httpRequest, loggedUserCode, SystemMenus.ReportSettingFilter, logs, connectionString, loggingConnectionString);

            })
            {
                IsBackground = true
            };
            logThread.Start();
        }
        #endregion
    }
}
