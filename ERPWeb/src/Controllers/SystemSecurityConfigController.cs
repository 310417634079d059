/*
 * Shows and saves configuration parameters, and both actions are open only to IsDALTATO users who
 * hold the matching privilege code. Save writes a dictionary of posted keys and values in one
 * repository call. When data auditing is on, it reads the affected rows before and after the save
 * and passes both lists to a background thread that writes audit log entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web.Mvc;
using BLL.Base;
using BLL.Common;
using ERPWeb.Helper;
using Models.Base;
using Models.Base.Resources;
using Models.Common;

namespace ERPWeb.Controllers
{
    public class SystemSecurityConfigController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization(1114) || !CurrentUser.IsDALTATO)
                return View(UnAuthorized);

            // Only category 7 parameters marked IsVisible are listed; if the repository returns
            // null, the view receives a null model.
            List<ConfigParameterModel> configParameterModels =
                new ConfigParameterRepository(ConnectionString, CurrentLanguage).GetByCategory(7)?.Where(p => p.IsVisible)
                    .ToList();

            if (Request.IsAjaxRequest())
                return PartialView(configParameterModels);
            return View(configParameterModels);
        }

        [HttpPost]
        public ActionResult Save(Dictionary<string, string> model)
        {
            if (!CheckAuthorization(1115) || !CurrentUser.IsDALTATO)
                return View(UnAuthorized);

            using (ConfigParameterRepository repository = new ConfigParameterRepository(ConnectionString, CurrentLanguage))
            {
                // The posted keys also serve as the ids used to reload the same parameters for
                // auditing.
                var idz = model.Keys.ToList();
                List<ConfigParameterModel> oldEntityLst = null;
                if (AppSettings.AuditingDataEnabled)
                {
                    // The old values must be read before Save overwrites them.
                    oldEntityLst = repository.GetByIdz(idz);
                }

                int currentUserCode = CurrentUser.UserCode;
                DateTime clientTime = GetClientDateTime(DateTime.UtcNow);
                repository.Save(model, currentUserCode, clientTime);
                bool operationSuccess;
                string msg;

                // Success is judged solely by OperationResult being positive.
                if (repository.OperationResult > 0)
                {
                    operationSuccess = true;
                    msg = ValidationMessageRes.SaveSuccess;
                    if (AppSettings.AuditingDataEnabled)
                    {
                        // The reload happens inside the using block, before the repository is
                        // disposed.
                        var newEntityLst = repository.GetByIdz(idz);
                        LogDataSave(newEntityLst, oldEntityLst);
                    }
                }
                else
                {
                    operationSuccess = false;
                    msg = ValidationMessageRes.SaveFailed;
                }

                return Json(new { success = operationSuccess, message = msg });
            }
        }
        private void LogDataSave(List<ConfigParameterModel> newEntityLst, List<ConfigParameterModel> oldEntityLst)
        {
            // The request, user code and connection strings are copied on the request thread
            // because the thread below can run after the request has ended.
            var currentRequest = HttpContext.Request;

            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            List<LoggingModel> logs = new List<LoggingModel>();
            Thread backgroundThread = new Thread(new ParameterizedThreadStart((t) =>
            {
                foreach (var newEntity in newEntityLst)
                {
                    // Old and new rows are paired by ConfigKey; a key missing from the old list
                    // gives a null OldEntity.
                    var oldEntity = oldEntityLst.FirstOrDefault(p => p.ConfigKey == newEntity.ConfigKey);
                    logs.Add(new LoggingModel
                    {
                        NewEntity = newEntity,
                        OldEntity = oldEntity,
                        Remarks = "Updating Work Settings",
                        RemarksAr = "تعديل إعدادات العمل",
                        AuditType = AuditTypes.XSO
                    });
                }

                LogAsync(currentRequest, userCode, SystemMenus.WorkSettings, logs,
                    connectionString, loggingConnectionString);
            }));
            // A background thread does not keep the process alive, so logging that has not
            // finished can be lost at shutdown.
            backgroundThread.IsBackground = true;
            backgroundThread.Start();
        }

    }
}
