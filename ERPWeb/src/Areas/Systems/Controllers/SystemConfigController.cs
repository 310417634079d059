/*
 * Lets users who hold the needed privilege and pass CurrentUser.IsDALTATO view and save system
 * configuration parameters. Index loads the visible parameters of category 11. Save writes a
 * posted key-to-value dictionary through ConfigParameterRepository. When auditing is on, Save
 * reads the stored parameters before and after writing and logs one entry per parameter on a
 * background thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web.Mvc;
using ERPWeb.Controllers;
using BLL.Base;
using BLL.Common;
using Models.Base;
using Models.Common;

namespace ERPWeb.Areas.Systems.Controllers
{
    public class SystemConfigController : BaseController
    {
        #region Views

        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization(1226))
            {
                return View(UnAuthorized);
            }
            // Privilege 1226 alone is not enough; the IsDALTATO flag on the current user is also
            // required.
            if (!CurrentUser.IsDALTATO)
            {
                return View(UnAuthorized);
            }
            var systemConfigRepository = new ConfigParameterRepository(ConnectionString, CurrentLanguage);
            // Hidden parameters are filtered out. If GetByCategory returns null, the view receives
            // a null list.
            var dataList = systemConfigRepository.GetByCategory(11)?.Where(p => p.IsVisible).ToList();
            return Request.IsAjaxRequest() ? (ActionResult)PartialView(dataList) : View(dataList);
        }

        #endregion

        #region Actions

        [HttpPost]
        public ActionResult Save(Dictionary<string, string> model)
        {
            if (!CheckAuthorization(1227))
            {
                return View(UnAuthorized);
            }
            if (!CurrentUser.IsDALTATO)
            {
                return View(UnAuthorized);
            }

            using (var systemConfigRepository = new ConfigParameterRepository(ConnectionString, CurrentLanguage))
            {
                // The dictionary keys are the config keys, and the same key list is used to read
                // the stored values before and after Save.
                var keys = model.Keys.ToList();
                var oldEntityLst = new List<ConfigParameterModel>();
                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntityLst = systemConfigRepository.GetByIdz(keys);
                }

                // The saving user's code and the client-adjusted current time are passed along
                // with the values.
                systemConfigRepository.Save(model, CurrentUser.UserCode, GetClientDateTime(DateTime.UtcNow));
                bool result;
                string message;
                if (systemConfigRepository.OperationResult > 0)
                {
                    result = true;
                    message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess;
                    // New values are re-read and logged only after a successful save, so a failed
                    // save writes no audit entries.
                    if (AppSettings.AuditingDataEnabled)
                    {
                        var newEntityLst = systemConfigRepository.GetByIdz(keys);
                        LogDataSave(newEntityLst, oldEntityLst);
                    }
                }
                else
                {
                    result = false;
                    message = global::Models.Base.Resources.ValidationMessageRes.SaveFailed;
                }

                return Json(new Pair<bool, string>(result, message));
            }
        }

        /// <summary>
        /// The request, user code and connections are copied to locals before the thread starts.
        /// Each new entity is paired with the old one by ConfigKey, and a key with no earlier
        /// record gets a null OldEntity. All entries share the same remarks and go out in one
        /// LogAsync call.
        /// </summary>
        private void LogDataSave(List<ConfigParameterModel> newEntityLst, List<ConfigParameterModel> oldEntityLst)
        {
            var request = HttpContext.Request;
            var currentUser = CurrentUser.UserCode;
            var connection = ConnectionString;
            var loggingConnection = LoggingConnectionString;
            var logs = new List<LoggingModel>();
            var thread = new Thread(t =>
            {
                foreach (var newEntity in newEntityLst)
                {
                    var oldEntity = oldEntityLst.FirstOrDefault(p => p.ConfigKey == newEntity.ConfigKey);
                    logs.Add(new LoggingModel()
                    {
                        NewEntity = newEntity,
                        OldEntity = oldEntity,
                        Remarks = "Updating Work Settings",
                        RemarksAr = "تعديل إعدادات العمل",
                        AuditType = AuditTypes.Update
                    });
                }
                LogAsync(request, currentUser, SystemMenus.General, logs, connection, loggingConnection);
            })
            { IsBackground = true };
            thread.Start();
        }
        #endregion
    }
}
