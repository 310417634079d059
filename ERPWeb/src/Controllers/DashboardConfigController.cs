/*
 * Lets IsDALTATO users view and edit the visible configuration parameters of the dashboard
 * category. Save receives key/value pairs and reads the affected parameters before and after
 * writing them. On success it passes both lists to a background thread, which pairs them by
 * ConfigKey and writes one audit entry per parameter.
 */
using BLL.Base;
using BLL.Common;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web.Mvc;

namespace ERPWeb.Controllers
{
    public class DashboardConfigController : BaseController
    {
        #region Views
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((Int32)CommonPrivileges.ViewDashboardConfig) || !CurrentUser.IsDALTATO)
                return View(UnAuthorized);

            var repository = new ConfigParameterRepository(ConnectionString, CurrentLanguage);

            // The null-conditional chain yields a null model if GetByCategory returns null;
            // otherwise only parameters with IsVisible set are shown.
            List<ConfigParameterModel> model = repository.GetByCategory((int)ConfigParameterCategory.DashboardConfig)?.Where(p => p.IsVisible)?.ToList();

            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        [HttpPost]
        public ActionResult Save(Dictionary<string, string> model)
        {
            if (!CheckAuthorization((Int32)CommonPrivileges.SaveDashboardConfig) || !CurrentUser.IsDALTATO)
                return View(UnAuthorized);

            using (ConfigParameterRepository repository = new ConfigParameterRepository(ConnectionString, CurrentLanguage))
            {
                bool result;
                string message;

                // The posted keys are config keys and drive both the before and after lookups, so
                // the audit covers exactly the submitted parameters.
                var ids = model.Keys.ToList();

                var oldEntityLst = repository.GetByIdz(ids);

                var currentUserCode = CurrentUser.UserCode;
                // The timestamp is converted from UTC to the client's time before it is stored
                // with the change.
                var currentDateTime = GetClientDateTime(DateTime.UtcNow);

                repository.Save(model, currentUserCode, currentDateTime);

                // Every successful save writes an audit entry; no auditing setting is checked
                // here.
                if (repository.OperationResult > 0)
                {
                    result = true;
                    message = ValidationMessageRes.SaveSuccess;
                    var newEntityLst = repository.GetByIdz(ids);

                    LogDataSave(newEntityLst, oldEntityLst);
                }
                else
                {
                    result = false;
                    message = ValidationMessageRes.SaveFailed;
                }

                return Json(new g<bool, string>(result, message));
            }
        }
        #endregion

        #region Intialize Audit Data Values

        private void LogDataSave(List<ConfigParameterModel> newEntityLst, List<ConfigParameterModel> oldEntityLst)
        {
            var request = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            var logs = new List<LoggingModel>();

            var threadDataLog = new Thread(t =>
            {
                foreach (var newEntity in newEntityLst)
                {
                    // Each new value is matched to its previous state by ConfigKey; a key with no
                    // earlier row gets a null OldEntity.
                    var oldEntity = oldEntityLst.FirstOrDefault(p => p.ConfigKey == newEntity.ConfigKey);

                    logs.Add(new LoggingModel()
                    {
                        NewEntity = newEntity,
                        OldEntity = oldEntity,
                        Remarks = "Updating Work Settings",
                        RemarksAr = "تعديل إعدادات العمل",
                        AuditType = AuditTypes.WorkingSettingsUpdate,
                    });
                }

                // The list is built and logged entirely on the background thread, so the JSON
                // result returns without waiting for it.
                LogAsync(request, userCode, SystemMenus.DashboardConfig, logs, connectionString, loggingConnectionString);

            })
            {
                IsBackground = true
            };

            threadDataLog.Start();

        }
        #endregion
    }
}
