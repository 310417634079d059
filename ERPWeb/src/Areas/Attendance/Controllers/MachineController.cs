/*
 * Serves the attendance machine screen: a Kendo grid read, an add/edit form, a save post, a delete
 * post and a plain machine list for Ajax callers. Every data call goes through a MachineRepository
 * built from the controller's connection string and current language. Save and Delete report their
 * outcome as a Generic<bool, string> pair of a success flag and a localized message, judged from
 * the repository's OperationResult. When data auditing is enabled, the prior record is read before
 * the change. After a successful operation it is handed to a background thread that writes the
 * audit entry.
 */
#region Using
using BLL.Base;
using BLL.Personal;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Microsoft.AspNet.SignalR.Owin.Infrastructure;
using Models.Attendance;
using Models.Base;
using Models.Base.Resources;
using Models.Payroll;
using Models.Personal;
using DALTATOWeb.Helper;
using DALTATOWebClients;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Web.Mvc;
using System.Web.UI;
using System.Web.UI.WebControls;
using static System.Net.WebRequestMethods;
#endregion

namespace ERPWeb.Areas.Attendance.Controllers
{
    public class MachineController : BaseController
    {
        #region Machine

        [Audit,DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13087 })]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Loads every machine, then lets Kendo apply the grid's paging, sorting and filtering in
        /// memory through ToDataSourceResult.
        /// </summary>
        public ActionResult Machine_Read([DataSourceRequest] DataSourceRequest request)
        {
            var _repo = new MachineRepository(ConnectionString, CurrentLanguage);
            var machines = _repo.GetAll();
            return Json(machines.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13088, 13089 })]
        public ActionResult Save(int? id)
        {
            MachineModel machine;
            var _repo = new MachineRepository(ConnectionString, CurrentLanguage);
            // Audit stamps use the client's local time converted from UTC, so the form shows the
            // user's date rather than the server's.
            DateTime today = GetClientDateTime(DateTime.UtcNow);
            if (id.HasValue)
            {
                // An id means edit, so the stored record is loaded and stamped as modified by the
                // current user; without an id a fresh model carries the creation stamps instead.
                machine = _repo.GetById(id.Value);
                machine.Audit_ModifiedBy = CurrentUser.UserCode;
                machine.Audit_ModificationDate = today;
            }
            else
            {
                machine = new MachineModel()
                {
                    Audit_CreatedBy = CurrentUser.UserCode,
                    Audit_CreationDate = today,
                };
            }

            // Ajax callers, such as a popup window, get only the partial form; direct navigation
            // gets the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(machine);
            }
            return View(machine);
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13091 })]
        public ActionResult Save(MachineModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new Generic<bool, string>(false, GetModelError()));
            }
            MachineModel oldEntity = null;
            // The old copy is read before saving only when auditing is enabled, because it is the
            // before state for the audit entry; a missing MachineCode means an insert, so there is
            // nothing to compare.
            if (model.MachineCode.HasValue && AppSettings.AuditingDataEnabled)
            {
                oldEntity = new MachineRepository(ConnectionString, CurrentLanguage).GetById(model.MachineCode.Value);
            }
            try
            {
                using (var _repo = new MachineRepository(ConnectionString, CurrentLanguage))
                {
                    if (model.MachineCode.HasValue)
                    {
                        _repo.Edit(model);
                    }
                    else
                    {
                        // Add returns the new key, which is written back to the model so the audit
                        // step can reload the saved row by its code.
                        model.MachineCode = _repo.Add(model);
                    }

                    bool success;
                    string message;
                    // Any non-negative OperationResult counts as success here; only a negative
                    // value marks failure.
                    if (_repo.OperationResult >= 0)
                    {
                        success = true;
                        message = ValidationMessageRes.SaveSuccess;                        
                    }
                    else
                    {
                        success = false;
                        message = ValidationMessageRes.SaveFailed;
                    }

                    // Auditing runs only after a successful save, so failed attempts leave no
                    // audit entry.
                    if (success && AppSettings.AuditingDataEnabled)
                    {
                        LogDataSave(model.MachineCode.Value, oldEntity);
                    }
                    return Json(new Generic<bool, string>(success, message));
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and then fall through to the general error response below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.System, "Save Machine Error");
            }
            return Json(new Generic<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// Writes the audit entry off the request thread. The request, user code and both
        /// connection strings are copied into locals before the thread starts, and the lambda uses
        /// those locals. Inside the thread the machine is reloaded by code to record the after
        /// state. A null oldEntity marks the entry as an Add; otherwise it is recorded as an Edit.
        /// </summary>
        private void LogDataSave(int machineCode, MachineModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var LoggingConnectionString = this.LoggingConnectionString;
            var thread = new System.Threading.Thread(new ParameterizedThreadStart((object t) =>
            {
                var _repo = new MachineRepository(connectionString, CurrentLanguage);
                var newEntity = _repo.GetById(machineCode);
                var model = new LoggingModel()
                {
                    NewEntity = newEntity,
                    OldEntity = oldEntity,
                    Remarks = oldEntity == null ? "Inserting new Machine " : "Updating Machine ",
                    RemarksAr = oldEntity == null ? "إضافة ماكينة" : "تعديل ماكينة",
                    AuditType= oldEntity == null ? AuditTypes.Add: AuditTypes.Edit
                };
                LogAsync(request, userCode, SystemMenus.MachineScreen, new List<LoggingModel>() { model }, connectionString, LoggingConnectionString);
            }));
            // As a background thread it does not keep the process alive if the application shuts
            // down before logging finishes.
            thread.IsBackground = true;
            thread.Start();
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13090 })]
        public ActionResult Delete(int id)
        {
            try
            {
                var _repo = new MachineRepository(ConnectionString, CurrentLanguage);
                MachineModel oldEntity = null;
                if (AppSettings.AuditingDataEnabled)
                {
                    // The record must be read before deletion, because afterwards there is nothing
                    // left to capture for the audit trail.
                    oldEntity = _repo.GetById(id);
                }

                _repo.Delete(id);
                bool success;
                string message;
                // Unlike Save, which also accepts zero, Delete treats only a positive
                // OperationResult as success.
                if (_repo.OperationResult > 0)
                {
                    success = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    success = false;
                    message = ValidationMessageRes.DeleteFailed;
                }

                if (success && AppSettings.AuditingDataEnabled)
                {
                    LogDataDelete(oldEntity);
                }
                return Json(new Generic<bool, string>(success, message));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.System, "Delete Machine Error");
            }
            return Json(new Generic<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// Records a Delete audit entry on a background thread. Only the old entity is set, because
        /// a deleted record has no after state.
        /// </summary>
        private void LogDataDelete(MachineModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var LoggingConnectionString = this.LoggingConnectionString;
            var thread = new System.Threading.Thread(new ParameterizedThreadStart((object t) =>
            {
                var model = new LoggingModel
                {
                    OldEntity = (MachineModel)oldEntity,
                    Remarks = "Removing Machine",
                    RemarksAr = "حذف ماكينة",
                    AuditType = AuditTypes.Delete
                };
                LogAsync(request, userCode, SystemMenus.MachineScreen, new List<LoggingModel>() { model }, connectionString, LoggingConnectionString);
            }));
            thread.IsBackground = true;
            thread.Start();
        }

        #endregion

        #region Ajax Methods
        /// <summary>
        /// Returns all machines as a plain JSON array, without Kendo's grid envelope, for Ajax
        /// callers.
        /// </summary>
        public JsonResult GetMachines()
        {
            var machines = new MachineRepository(ConnectionString, CurrentLanguage).GetAll();
            return Json(machines, JsonRequestBehavior.AllowGet);
        }
        #endregion

    }
}
