/*
 * Shows and saves the notification service's configuration parameters. Both actions require a
 * privilege check and the current user's IsDALTATO flag. Index lists only the visible parameters
 * of the NotificationService category. Save writes the posted key/value pairs in one repository
 * call. When data auditing is enabled, Save reads the affected parameters before and after the
 * write and passes both snapshots to LogDataSave, which builds the audit entries on a background
 * thread.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using BLL.NotificationService;
using ERPWeb.Controllers;
using Models.Common;
using Models.Base;
using System.Linq;
using Models.Authentication;
using Models.Base.Resources;
using BLL.Common;
using System.Threading;
#endregion

namespace ERPWeb.Areas.NotificationService.Controllers
{
    public class SystemConfigController : BaseController
    {
        #region Actions

        [Audit]
        public ActionResult Index()
        {
            // Access needs both the SystemConfig privilege and the IsDALTATO flag on the current
            // user.
            if (!CheckAuthorization((int)PrivilegeIDsNotificationService.SystemConfig) || !CurrentUser.IsDALTATO)
            {
                return View(UnAuthorized);
            }

            List<ConfigParameterModel> model = new ConfigParameterRepository(ConnectionString, CurrentLanguage).GetByCategory((int)ConfigParameterCategories.NotificationService);
            // The null-conditional hands the view null if GetByCategory returns null. Parameters
            // with IsVisible false are left out of the page.
            var modelToShow = model?.Where(p => p.IsVisible).ToList();

            if (Request.IsAjaxRequest())
            {
                return PartialView(modelToShow);
            }
            else
            {
                return View(modelToShow);
            }
        }


        [HttpPost]
        public ActionResult Save(Dictionary<string, string> model)
        {
            // Saving checks the WorkSettingsEdit privilege plus IsDALTATO, not the SystemConfig
            // privilege used by Index.
            if (!CheckAuthorization((int)Models.Authentication.PrivilegeIDs.WorkSettingsEdit) || !CurrentUser.IsDALTATO)
            {
                return View(UnAuthorized);
            }
            // The using block disposes the repository once the JSON result has been built.
            using (var repo = new ConfigParameterRepository(ConnectionString, CurrentLanguage))
            {
                bool result;
                string message;

                // The posted dictionary's keys select which parameters are read for both audit
                // snapshots.
                List<string> keysList = model.Keys.ToList();
                List<ConfigParameterModel> oldEntity = new List<ConfigParameterModel>();
                // The old values must be read before repo.Save runs; otherwise both snapshots
                // would hold the new values.
                if (AppSettings.AuditingDataEnabled)
                    oldEntity = repo.GetByIdz(keysList);

                int userId = CurrentUser.UserCode;
                // The stored timestamp is the current UTC time converted by GetClientDateTime.
                DateTime date = GetClientDateTime(DateTime.UtcNow);
                repo.Save(model, userId, date);
                if (repo.OperationResult > 0)
                {
                    result = true;
                    message = Models.Base.Resources.ValidationMessageRes.SaveSuccess;
                    // New values are re-read only after a successful save, so a failed save writes
                    // no audit entries.
                    if (AppSettings.AuditingDataEnabled)
                    {
                        List<ConfigParameterModel> newEntity = repo.GetByIdz(keysList);
                        LogDataSave(newEntity, oldEntity);
                    }
                }
                else
                {
                    result = false;
                    message = Models.Base.Resources.ValidationMessageRes.SaveFailed;
                }

                return Json(new { success = result, message = message });
            }
        }
        #endregion

        /// <summary>
        /// Request, user code and both connection strings are copied into locals on the request
        /// thread, and the thread's closure uses these copies.
        /// </summary>
        private void LogDataSave(List<ConfigParameterModel> newEntityLst, List<ConfigParameterModel> oldEntityLst)
        {
            var request = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;
            List<LoggingModel> logs = new List<LoggingModel>();
            var t1 = new Thread(new ParameterizedThreadStart((object t) =>
            {
                foreach (var newEntity in newEntityLst)
                {
                    // Each new parameter is paired with its old snapshot by ConfigKey. If no
                    // snapshot has that key, OldEntity is logged as null.
                    var oldEntity = oldEntityLst.FirstOrDefault(p => p.ConfigKey == newEntity.ConfigKey);
                    logs.Add(new LoggingModel
                    {
                        NewEntity = newEntity,
                        OldEntity = oldEntity,
                        Remarks = "Updating Work Settings",
                        RemarksAr = "تعديل إعدادات العمل",
                        AuditType = AuditTypes.Update
                    });
                }
                LogAsync(request, userCode, SystemMenus.SystemConfig, logs, connectionString, loggingConnectionString);
            }))
            { IsBackground = true };
            // The thread is a background thread, and this method returns without waiting for the
            // logging to finish.
            t1.Start();
        }
    }
}
