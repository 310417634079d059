/*
 * Shows and saves system configuration parameters directly through ConfigParameterRepository
 * rather than the recruitment API service. Each action except GetConfigLookups requires both a
 * privilege check and CurrentUser.IsDALTATO, and returns the UnAuthorized view otherwise. Index
 * lists categories 4 and 14, Settings lists the visible parameters of one category, and the POST
 * Index saves a key/value dictionary. When data auditing is enabled, the POST reads the affected
 * parameters before and after saving and hands both lists to LogDataSave, which writes the audit
 * entries on a background thread.
 */
using BLL.Common;
using BLL.Logging;
using ERPWeb.Controllers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web.Mvc;
using Models.Base;
using Models.Common;
using Models.Common.Resources;
using Models.Logging;

namespace ERPWeb.Areas.Recruitment.Controllers
{
    public class SystemConfigController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization(1234) || !CurrentUser.IsDALTATO)
            {
                return View(UnAuthorized);
            }
            List<int> cats = new List<int>();
            cats.Add(4);
            cats.Add(14);
            var list = new ConfigParameterRepository(ConnectionString, CurrentLanguage).GetAllConfigCategoriesByIdz(cats);

            // Ajax requests get only the partial view, for loading into an existing page; other
            // requests get the full view.
            if (Request.IsAjaxRequest())
                return PartialView(list);

            return View(list);
        }

        public ActionResult Settings(int id)
        {
            if (!CheckAuthorization(1234) || !CurrentUser.IsDALTATO)
            {
                return View(UnAuthorized);
            }

            // The null-conditional leaves the model null if the repository returns null; otherwise
            // only parameters flagged IsVisible are kept.
            var model = new ConfigParameterRepository(ConnectionString, CurrentLanguage).GetByCategory(id)?.Where(p => p.IsVisible).ToList();

            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        [HttpPost]
        public ActionResult Index(Dictionary<string, string> model)
        {
            if (!CheckAuthorization(1235) || !CurrentUser.IsDALTATO)
            {
                return View(UnAuthorized);
            }

            using (var cm = new ConfigParameterRepository(ConnectionString, CurrentLanguage))
            {
                // The posted keys are the config keys, and the same key list is used for the
                // before and after reads so the audit entries line up.
                var entityKeys = model.Keys.ToList();
                List<ConfigParameterModel> oldEntityLst = null;
                // Old values have to be read before Save overwrites them; the read is skipped
                // entirely when auditing is off.
                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntityLst = cm.GetByIdz(entityKeys);
                }

                cm.Save(model, CurrentUser.UserCode, GetClientDateTime(DateTime.UtcNow));

                bool operationResult;
                string operationMessage;
                // An OperationResult above zero counts as success; zero or less reports SaveFailed
                // and writes no audit entries.
                if (cm.OperationResult > 0)
                {
                    operationResult = true;
                    operationMessage = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess;
                    if (AppSettings.AuditingDataEnabled)
                    {
                        var newEntityLst = cm.GetByIdz(entityKeys);
                        LogDataSave(newEntityLst, oldEntityLst);
                    }
                }
                else
                {
                    operationResult = false;
                    operationMessage = global::Models.Base.Resources.ValidationMessageRes.SaveFailed;
                }

                return Json(new { isSuccess = operationResult, message = operationMessage });
            }

        }

        void LogDataSave(List<ConfigParameterModel> newEntityLst, List<ConfigParameterModel> oldEntityLst)
        {

            // The request, user code and connection strings are copied into locals on the request
            // thread, so the background thread works from these values rather than controller
            // properties.
            var request = HttpContext.Request;
            int actionUserCode = CurrentUser.UserCode;

            var cs = ConnectionString;
            var lcs = LoggingConnectionString;


            var logs = new List<LoggingModel>();
            // Logging runs on its own thread so the response is not held up; IsBackground lets the
            // process exit without waiting for it.
            var thread = new Thread(t =>
            {
                foreach (var newEntity in newEntityLst)
                {
                    // Each new value is paired with its old one by ConfigKey, and a key with no
                    // earlier record gets a null OldEntity.
                    var oldEntity = oldEntityLst.FirstOrDefault(p => p.ConfigKey == newEntity.ConfigKey);
                    logs.Add(new LoggingModel
                    {
                        NewEntity = newEntity,
                        OldEntity = oldEntity,
                        Remarks = $"Updating Work Settings",
                        RemarksAr = $"تعديل إعدادات العمل",
                        AuditType = AuditTypes.Edit
                    });
                }

                LogAsync(request, actionUserCode, global::Models.Base.SystemMenus.SYSTEM_CONFIGURATION, logs, cs, lcs);
            })
            { IsBackground = true };
            thread.Start();
        }

        public JsonResult GetConfigLookups(string configValue)
        {
            var list = new ConfigParameterRepository(ConnectionString, CurrentLanguage).GetConfigLookups(configValue);

            return Json(list, JsonRequestBehavior.AllowGet);
        }
    }
}
