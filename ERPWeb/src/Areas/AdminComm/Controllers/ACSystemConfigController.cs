/*
 * Shows and updates the AdminComm configuration parameters by using ConfigParameterRepository
 * directly instead of the API service. Both actions need the matching privilege and also
 * CurrentUser.IsDALTATO. Save reads the current values before it writes, so that when auditing is
 * on each new value can be logged next to its old one, and that logging runs on a background
 * thread.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.WebModels;
using Models.Base;
using Models.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.AdminComm.Controllers
{
    public class ACSystemConfigController : ERPWeb.Controllers.BaseController
    {

        [Audit]
        public ActionResult Index()
        {
            // Both conditions must hold; having the privilege without IsDALTATO is still refused.
            if (!CheckAuthorization((int)global::Models.Base.AdminCommPrivileges.ViewSystemSettings)
               || !CurrentUser.IsDALTATO)
            {
                return View(UnAuthorized);
            }

            var lstConfigParam = new ConfigParameterRepository(ConnectionString, CurrentLanguage).GetByCategory((int)ConfigParameterCategories.AdminComm);
            // Only parameters marked IsVisible are listed, and a null result from the repository
            // leaves the view model null.
            var viewModel = lstConfigParam?.Where(p => p.IsVisible).ToList();
            if (Request.IsAjaxRequest())
            {
                return PartialView(viewModel);
            }

            return View(viewModel);
        }

        [HttpPost]
        public ActionResult Save(Dictionary<string, string> model)
        {
            // The same two-part check as Index, this time with the update privilege.
            if (!CheckAuthorization((int)global::Models.Base.AdminCommPrivileges.UpdateSystemSettings)
              || !CurrentUser.IsDALTATO)
            {
                return View(UnAuthorized);
            }



            using (var repo = new ConfigParameterRepository(ConnectionString, CurrentLanguage))
            {
                var keysList = model.Keys.ToList();
                // The old values are read before Save so the audit log has the state before the
                // change.
                var oldConfParam = repo.GetByIdz(keysList);

                var userCode = CurrentUser.UserCode;
                // The saved timestamp is the client's local time converted from UTC.
                var now = GetClientDateTime(DateTime.UtcNow);
                repo.Save(model, userCode, now);

                bool succeded;
                string message;

                // An OperationResult above 0 counts as success; 0 or a negative value reports
                // SaveFailed.
                if (repo.OperationResult > 0)
                {
                    succeded = true;
                    message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess;
                    if (AppSettings.AuditingDataEnabled)
                    {
                        // The saved values are read again only when auditing is enabled, so they
                        // can be paired with the old ones.
                        var newParam = repo.GetByIdz(keysList);
                        LogDataSave(newParam, oldConfParam);
                    }
                }
                else
                {
                    succeded = false;
                    message = global::Models.Base.Resources.ValidationMessageRes.SaveFailed;

                }


                return Json(new { Success = succeded, Message = message });
            }

        }

        /// <summary>
        /// The request, user code and both connection strings are copied into locals before the
        /// thread starts, so the thread uses values read during this request.
        /// </summary>
        private void LogDataSave(List<ConfigParameterModel> newEntityLst, List<ConfigParameterModel> oldEntityLst)
        {
            var request = this.HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            var logs = new List<global::Models.Base.LoggingModel>();

            // Logging runs on a background thread so it does not delay the JSON response, and
            // IsBackground lets the process exit without waiting for it.
            new Thread(t =>
            {
                foreach (var newEntity in newEntityLst)
                {
                    // Each new parameter is matched to its old version by ConfigKey; if no match
                    // exists, OldEntity stays null.
                    var oldEntity = oldEntityLst.FirstOrDefault(p => p.ConfigKey == newEntity.ConfigKey);
                    logs.Add(new LoggingModel
                    {
                        NewEntity = newEntity,
                        OldEntity = oldEntity,
                        Remarks = "Updating Work Settings",
                        RemarksAr = "تعديل إعدادات العمل",
                        AuditType = global::Models.Base.AuditTypes.SystemSettingUpdated
                    });
                }

                LogAsync(request, userCode, SystemMenus.SystemSettings, logs, connectionString, loggingConnectionString,null);


            })
            { IsBackground = true }.Start();

        }




    }
}
