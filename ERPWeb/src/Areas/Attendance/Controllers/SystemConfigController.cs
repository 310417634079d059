/*
 * Shows and saves the visible work-settings configuration parameters. Index reads the
 * work-settings category and keeps only visible entries. Save writes the posted key/value pairs
 * through the repository; when data auditing is enabled, it reads the entries before and after the
 * save so LogDataSave can record old and new values on a background thread. Both actions need a
 * privilege check plus a flag on CurrentUser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BLL.Common;
using Models.Base;
using Models.Base.Resources;
using Models.Common;

namespace ERPWeb.Areas.Attendance.Controllers
{
    public class SystemConfigController : ERPWeb.Controllers.BaseController
    {
        #region work settings
        [Audit]
        public ActionResult Index()
        {
            // Access requires both the privilege check and the CurrentUser flag; failing either
            // returns the UnAuthorized view.
            if (!CheckAuthorization(1264) || !CurrentUser.IsDALTATO)
                return View(UnAuthorized);

            var repository = new ConfigParameterRepository(ConnectionString, CurrentLanguage);
            var allSetting = repository.GetByCategory((int)ConfigParameterCategory.WORKSETTINGS);
            // The null-conditional leaves lst null when the repository returns null, and the view
            // then receives null.
            List<ConfigParameterModel> lst = allSetting?.Where(p => p.IsVisible).ToList();

            if (Request.IsAjaxRequest())
                return PartialView(lst);
            return View(lst);
        }

        [HttpPost]
        public ActionResult Save(Dictionary<string, string> model)
        {
            if (!CheckAuthorization(1130) || !CurrentUser.IsDALTATO)
                return View(UnAuthorized);

            using (var repository = new ConfigParameterRepository(ConnectionString, CurrentLanguage))
            {
                // The posted keys are config keys, used to read the same entries before and after
                // the save.
                var keys = model.Keys.ToList();

                List<ConfigParameterModel> oldEntityLst = new List<ConfigParameterModel>();
                // Old values are read only when auditing is on, and before the save overwrites
                // them; otherwise oldEntityLst stays empty.
                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntityLst = repository.GetByIdz(keys);
                }

                var userCode = CurrentUser.UserCode;
                var clientDateTime = GetClientDateTime(DateTime.UtcNow);
                repository.Save(model, userCode, clientDateTime);
                bool success;
                string message;
                // An OperationResult above zero counts as success; zero or less reports SaveFailed
                // and skips the audit log.
                if (repository.OperationResult > 0)
                {
                    success = true;
                    message = ValidationMessageRes.SaveSuccess;

                    if (AppSettings.AuditingDataEnabled)
                    {
                        var entityLst = repository.GetByIdz(keys);
                        LogDataSave(entityLst, oldEntityLst);
                    }
                }
                else
                {
                    success = false;
                    message = ValidationMessageRes.SaveFailed;
                }

                return Json(new { success, message });
            }
        }

        void LogDataSave(List<ConfigParameterModel> newEntityLst, List<ConfigParameterModel> oldEntityLst)
        {
            // The request, user code and connection strings are copied into locals on the request
            // thread, and the background thread uses these copies.
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var sqlConnection = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            List<LoggingModel> logs = new List<LoggingModel>();
            var logThread = new System.Threading.Thread(t =>
            {
                foreach (var newEntity in newEntityLst)
                {
                    // Each new entry is paired with the old entry that has the same ConfigKey;
                    // when there is no match, OldEntity is null.
                    var oldEntity = oldEntityLst.FirstOrDefault(p => p.ConfigKey == newEntity.ConfigKey);

                    logs.Add(new LoggingModel
                    {
                        NewEntity = newEntity,
                        OldEntity = oldEntity,
                        Remarks = "Updating Work Settings",
                        RemarksAr = "تعديل إعدادات العمل",
                        AuditType = AuditTypes.OtherOperation,
                    });
                }

                LogAsync(request, userCode, SystemMenus.UpdateWorkSettings, logs, sqlConnection, loggingConnectionString);
            })
            {
                // As a background thread it does not keep the process alive, and the action
                // returns without waiting for it.
                IsBackground = true
            };

            logThread.Start();
        }
        #endregion
    }
}
