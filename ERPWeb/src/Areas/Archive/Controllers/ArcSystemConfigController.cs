/*
 * Lets an authorized DALTATO user view and edit the visible configuration parameters of category
 * 9. A save reads the old values first, writes the new ones, and on success reads them again. The
 * before and after values are then paired by key and written to the audit log on a background
 * thread.
 */
using System.Collections.Generic;
using System.Threading;
using System.Web.Mvc;
using BLL.Common;
using BLL.Base;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using System.Linq;
using System;
using ERPWeb.Controllers;
using ERPWeb.Helper;

namespace ERPWeb.Areas.Archive.Controllers
{
    public class ArcSystemConfigController : BaseController
    {
        #region ***Config param***

        [Audit]
        public ActionResult Index()
        {
            // Requires both privilege 1126 and a DALTATO user. A null category result gives a null
            // model, because of the null-conditional operator.
            if (!CheckAuthorization(1126) || !CurrentUser.IsDALTATO)
                return View(UnAuthorized);

            List<ConfigParameterModel> result = new ConfigParameterRepository
            (ConnectionString, CurrentLanguage).GetByCategory(9)?.Where(p => p.IsVisible).ToList();

            return Request.IsAjaxRequest() ? (ActionResult)PartialView(result) : View(result);
        }

        [HttpPost]
        public ActionResult Save(Dictionary<string, string> model)
        {
            // Keys of the posted dictionary are the config keys and values are their new settings.
            // Old values are read before the save so the audit log can show what changed. Only an
            // OperationResult above zero counts as success and triggers logging.
            if (!CheckAuthorization(1127) || !CurrentUser.IsDALTATO)
                return View(UnAuthorized);

            using (var repository = new ConfigParameterRepository(ConnectionString, CurrentLanguage))
            {
                bool success;
                string resultMessage;
                List<string> ids = model.Keys.ToList();
                List<ConfigParameterModel> oldEntityLst = repository.GetByIdz(ids);
                var currentUserCode = CurrentUser.UserCode;
                var currentDateTime = GetClientDateTime(DateTime.UtcNow);
                repository.Save(model, currentUserCode, currentDateTime);
                if (repository.OperationResult > 0)
                {
                    success = true;
                    resultMessage = ValidationMessageRes.SaveSuccess;
                    var newEntity = repository.GetByIdz(ids);
                    LogDataSave(newEntity, oldEntityLst);
                }
                else
                {
                    success = false;
                    resultMessage = ValidationMessageRes.SaveFailed;
                }
                return Json(new { success, message = resultMessage });
            }
        }

        /// <summary>
        /// Request, user code and both connection strings are copied into locals before the thread
        /// starts, so the background work uses values captured during the request. Each new entity
        /// is paired with the old one of the same ConfigKey, and the old one is null when none
        /// matches. IsBackground keeps the thread from holding the process open.
        /// </summary>
        private void LogDataSave(List<ConfigParameterModel> newEntityLst, List<ConfigParameterModel> oldEntityLst)
        {
            var request = HttpContext.Request;
            var loggedInUserCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            var logs = new List<LoggingModel>();
            var thread = new Thread((t) =>
            {
                foreach (var newEntity in newEntityLst)
                {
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
                LogAsync(request, loggedInUserCode, SystemMenus.Setting, logs, connectionString, loggingConnectionString, null);
            })
            { IsBackground = true };
            thread.Start();
        }

        #endregion

    }
}
