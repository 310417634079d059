/*
 * Manages password policy records through a screen, a Kendo grid feed, an add/edit dialog, save,
 * delete and a plain JSON list of every policy. Each action checks a privilege through
 * CommonHelper.CheckAuthorization and builds its own PasswordPolicyRepository from the current
 * connection string and language. After each write, the repository's OperationResult decides
 * success. When AppSettings.AuditingDataEnabled is set, Save and Delete capture the stored record
 * around the change and pass it to LogDataSave or LogDataDelete, which write the audit entry on a
 * background thread. Write replies are a JSON Tuple of success flag and localized message.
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
    /// Controller of Password Policy Screen.
    /// </summary>
    public class PasswordPolicyController : BaseController
    {
        #region Methods

        /// <summary>
        /// Initialize the data at the first loading of the screen.
        /// </summary>
        /// <returns>The page view based on permissions.</returns>
        [Audit]
        public ActionResult Index()
        {
            // Only users holding ViewPassword see the screen; others get the UnAuthorized view.
            if (!CommonHelper.CheckAuthorization((int)SecurityPrivilegeIDs.ViewPassword))
            {
                return View(UnAuthorized);
            }
            return View();
        }

        /// <summary>
        /// Return data according to search and sort criterion for using it in grids.
        /// </summary>
        /// <param name="request">Search criterion.</param>
        /// <returns>List of data.</returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs =
            new int[] { (int)SecurityPrivilegeIDs.ViewPassword })]

        public ActionResult PasswordPolicy_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The search model narrows the rows in the repository, and Kendo then applies the
            // grid's paging and sorting in memory.
            PasswordPolicyRepository passwordPolicyRepository = new PasswordPolicyRepository(ConnectionString, CurrentLanguage);
            return Json(passwordPolicyRepository.GetAll(search).ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// initialize data before displaying a dialog for updating or inserting.
        /// </summary>
        /// <param name="id">Password policy code.</param>
        [DALTATOPermissionAction(SecurityPrivilegeIDs =
            new int[] { (int)SecurityPrivilegeIDs.AddPassword, (int)SecurityPrivilegeIDs.EditPassword })]
        public ActionResult Save(int? id)
        {
            // A missing id means add and needs AddPassword; an id means edit and needs
            // EditPassword. The attribute above admits either privilege, and this check narrows it
            // to the one the mode requires.
            if (!CommonHelper.CheckAuthorization((!id.HasValue) ? (int)SecurityPrivilegeIDs.AddPassword : (int)SecurityPrivilegeIDs.EditPassword))
            {
                return View(UnAuthorized);
            }

            PasswordPolicyModel model;
            // The stamp is the user's local time, derived from UTC by GetClientDateTime rather
            // than taken from the server clock.
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            PasswordPolicyRepository passwordPolicyRepository = new PasswordPolicyRepository(ConnectionString, CurrentLanguage);
            if (id.HasValue)
            {
                // In edit mode the stored record is loaded and only the modification fields are
                // stamped, so the creation fields keep their stored values.
                model = passwordPolicyRepository.GetById(id.Value);
                model.ModificationDate = clientDateTime;
                model.ModifiedBy = CurrentUser.UserCode;
                model.ModifiedBy = CurrentUser.UserCode;
                model.ModificationDate = clientDateTime;
            }
            else
            {
                // In add mode a blank model carries only the creation stamp and creator.
                model = new PasswordPolicyModel();
                model.CreationDate = clientDateTime;
                model.CreatedBy = CurrentUser.UserCode;
            }
            // Ajax requests, such as opening the dialog, get the partial view without layout; a
            // direct request gets the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        /// <summary>
        /// Saving PasswordPolicyModel in database.
        /// </summary>
        [HttpPost]
        public ActionResult Save(PasswordPolicyModel model)
        {
            // Saving is gated by SavePassword, independent of the add and edit privileges checked
            // when the dialog opens.
            if (!CommonHelper.CheckAuthorization((int)SecurityPrivilegeIDs.SavePassword))
            {
                return View(UnAuthorized);
            }
            // With invalid input, nothing is written and the reply carries the text from
            // GetModelError.
            if (!ModelState.IsValid)
            {
                return Json(new Tuple<bool, string>(false, GetModelError()));
            }
            // isAdd is true when the posted model already carries a PasswordPolicyCode; only then,
            // and only with auditing on, is the stored record read as the old entity.
            bool isAdd = model.PasswordPolicyCode.HasValue;
            PasswordPolicyModel oldEntity = null;
            PasswordPolicyRepository passwordPolicyRepository = new PasswordPolicyRepository(ConnectionString, CurrentLanguage);

            if (isAdd)
            {
                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntity = passwordPolicyRepository.GetById(model.PasswordPolicyCode.Value);
                }
            }
            try
            {
                // A present code means Edit; otherwise Add returns the new code, which is kept on
                // the model so the audit step can reload the saved record.
                if (model.PasswordPolicyCode.HasValue)
                {
                    passwordPolicyRepository.Edit(model);
                }
                else
                {
                    model.PasswordPolicyCode = passwordPolicyRepository.Add(model);
                }
                bool isSuccess;
                string message;
                // OperationResult is set by the repository during the write, and any positive
                // value counts as success.
                if (passwordPolicyRepository.OperationResult > 0)
                {
                    isSuccess = true;
                    message = ValidationMessageRes.SaveSuccess;
                    if (AppSettings.AuditingDataEnabled)
                    {
                        // oldEntity is still null unless it was loaded above, and LogDataSave
                        // treats null as an insert.
                        LogDataSave(model.PasswordPolicyCode.Value, oldEntity);
                    }
                }
                else
                {
                    isSuccess = false;
                    message = ValidationMessageRes.SaveFailed;
                }
                return Json(new Tuple<bool, string>(isSuccess, message));

            }
            catch (Exception ex)
            {
                // The exception is logged, and the general error reply after the catch is
                // returned.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Password Policy  Error");
            }
            return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// Deleting a password policy record from database.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(int id)
        {
            // Deleting needs the DeletePassword privilege.
            if (!CommonHelper.CheckAuthorization((int)SecurityPrivilegeIDs.DeletePassword))
            {
                return View(UnAuthorized);
            }
            try
            {
                PasswordPolicyRepository passwordPolicyRepository = new PasswordPolicyRepository(ConnectionString, CurrentLanguage);
                PasswordPolicyModel oldEntity = null;
                if (AppSettings.AuditingDataEnabled)
                {
                    // The record is read before deletion because afterwards nothing is left to
                    // describe in the audit entry.
                    oldEntity = passwordPolicyRepository.GetById(id);
                }

                //// Deleting PasswordPolicyModel record
                passwordPolicyRepository.Delete(id);
                bool isSuccess;
                string message;
                if (passwordPolicyRepository.OperationResult > 0)
                {
                    isSuccess = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    isSuccess = false;
                    message = ValidationMessageRes.DeleteFailed;
                }
                // Only a successful delete is audited, and only with auditing enabled.
                if (isSuccess && AppSettings.AuditingDataEnabled)
                {
                    LogDataDelete(oldEntity);
                }
                return Json(new Tuple<bool, string>(isSuccess, message));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Password Policy Error");
            }
            return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));
        }
        /// <summary>
        /// Reloads the saved record on the request thread as the new entity, then writes an insert
        /// or update audit entry on a background thread. HttpContext values are copied into locals
        /// first because they cannot be read from the worker thread.
        /// </summary>
        private void LogDataSave(int newsCode, PasswordPolicyModel oldEntity)
        {
            //add HttpContext parameters before creating the thread because getting it inside the thread method will throw exception.
            HttpRequestBase httpRequest = HttpContext.Request;
            int loggedUserCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;
            PasswordPolicyRepository passwordPolicyRepository = new PasswordPolicyRepository(connectionString, CurrentLanguage);
            // This read runs before the thread starts, so it uses the request's connection and
            // language.
            PasswordPolicyModel newEntity = passwordPolicyRepository.GetById(newsCode);
            Thread logThread = new Thread((t) =>
            {
                // A null old entity marks the entry as an insert and otherwise as an update, and
                // both the English and the Arabic remarks follow the same choice.
                var log = new LoggingModel
                {
                    OldEntity = oldEntity,
                    NewEntity = newEntity,
                    Remarks = oldEntity == null ? "Inserting Password Policy  " : "Updating Password Policy",
                    RemarksAr = oldEntity == null ? " اضافة سياسة كلمة المرور " : "تعديل سياسة كلمة المرور",
                    AuditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.Update
                };
                LogAsync(httpRequest, loggedUserCode, SystemMenus.PasswordPolicy, new List<LoggingModel> { log }, connectionString, loggingConnectionString);

            })
            {
                // As a background thread it does not hold up process shutdown, and the action
                // returns without waiting for it.
                IsBackground = true
            };
            logThread.Start();
        }

        /// <summary>
        /// Writes a delete audit entry that holds only the old entity, on a background thread,
        /// using request values captured up front as in LogDataSave.
        /// </summary>
        private void LogDataDelete(PasswordPolicyModel oldEntity)
        {
            //add HttpContext parameters before creating the thread because getting it inside the thread method will throw exception.
            HttpRequestBase httpRequest = HttpContext.Request;
            int loggedUserCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;
            Thread logThread = new Thread((t) =>
            {
                const string remarks = "Removing Password Policy";
                const string remarksAr = "حذف  سياسة كلمة المرور";
                List<LoggingModel> logs = new List<LoggingModel>()
                {
                    new LoggingModel
                    {
                        OldEntity = oldEntity,
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = AuditTypes.Delete
                    }
                };
                LogAsync(httpRequest, loggedUserCode, SystemMenus.PasswordPolicy, logs, connectionString, loggingConnectionString);

            })
            {
                IsBackground = true
            };
            logThread.Start();
        }

        /// <summary>
        /// Returns every policy from the repository's parameterless GetAll as JSON over GET, with
        /// no search filter or grid shaping.
        /// </summary>
        public JsonResult GetPasswordPolicies()
        {
            PasswordPolicyRepository passwordPolicyRepository = new PasswordPolicyRepository(ConnectionString, CurrentLanguage);
            var allPolicies = passwordPolicyRepository.GetAll();

            return Json(allPolicies, JsonRequestBehavior.AllowGet);


        }
        #endregion
    }
}
