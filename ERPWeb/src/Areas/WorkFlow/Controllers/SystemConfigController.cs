/*
 * Lets users edit workflow configuration parameters. Each action requires both a privilege check
 * and the IsDALTATO flag on the current user. Index sends the request-type ids from the database
 * to the workflow API to build the list of configurable requests. Settings shows the visible
 * parameters for one request type. Save writes a key-to-value dictionary and, when auditing is on,
 * snapshots the rows before and after and logs the differences on a background thread.
 */
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using BLL.Common;
using Models.Common;
using System.Collections.Generic;
using Models.Base;
using System.Linq;
using System.Web;
using Models.WorkFlow.ApiDto;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class SystemConfigController : BaseController
    {
        private readonly IApiWorkFlowService _apiWorkFlowService;
        #region -- Contractor --

        public SystemConfigController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
        }

        #endregion
        #region--Index---

        [Audit]
        public async Task<ActionResult> Index()
        {
            // Both conditions are needed; failing either returns the unauthorized view.
            if (!CheckAuthorization((int)Privileges.WorkSettings) || !CurrentUser.IsDALTATO)
                return View(UnAuthorized);
            var config = new ConfigParameterRepository(ConnectionString, CurrentLanguage);

            var requestLst = config.GetRequestTypeIdz();

            // The API receives the request-type ids read locally and returns the request
            // descriptions shown on the page.
            var response = await _apiWorkFlowService.GetAllRequestsForConfig(requestLst);
            var lstData = response.Response;


            if (Request.IsAjaxRequest())
                return PartialView(lstData);
            else
                return View(lstData);
        }

        #endregion
        #region --Settings--

        public ActionResult Settings(int id)
        {
            if (!CheckAuthorization((int)Privileges.WorkSettings) || !CurrentUser.IsDALTATO)
                return View(UnAuthorized);
            var config = new ConfigParameterRepository(ConnectionString, CurrentLanguage);

            // Only parameters marked IsVisible are shown. If GetByRequestType returns null,
            // lstData is null as well.
            List<ConfigParameterModel> lstData = config.GetByRequestType(id)?.Where(p => p.IsVisible).ToList();

            if (Request.IsAjaxRequest())
                return PartialView(lstData);
            else
                return View(lstData);
        }
        #endregion
        #region--Save Data---
        [HttpPost]
        public ActionResult Save(Dictionary<string, string> model)
        {
            if (!CheckAuthorization((int)Privileges.EditWorkSettings) || !CurrentUser.IsDALTATO)
                return View(UnAuthorized);

            using (var repo = new ConfigParameterRepository(ConnectionString, CurrentLanguage))
            {
                // The dictionary keys double as the ids of the parameters being saved, and the
                // values are the new settings.
                var idz = model.Keys.ToList();
                List<ConfigParameterModel> oldEntity = new List<ConfigParameterModel>();

                // The old values are read before saving, because afterwards they would already be
                // overwritten. When auditing is off, the list stays empty.
                if (AppSettings.AuditingDataEnabled)
                    oldEntity = repo.GetByIdz(idz);

                var userCode = CurrentUser.UserCode;
                var currentDateTime = GetClientDateTime(DateTime.UtcNow);
                repo.Save(model, userCode, currentDateTime);
                bool res;
                string message;
                // Success is decided by a positive OperationResult from the repository, not by an
                // exception.
                if (repo.OperationResult > 0)
                {
                    res = true;
                    message = ValidationMessageRes.SaveSuccess;
                    if (AppSettings.AuditingDataEnabled)
                    {
                        var newEntity = repo.GetByIdz(idz);
                        LogDataSave(newEntity, oldEntity);
                    }
                }
                else
                {
                    res = false;
                    message = ValidationMessageRes.SaveFailed;
                }

                return Json(new { res = res, message = message });
            }



        }

        /// <summary>
        /// Pairs each new row with the old row that has the same ConfigKey, or null when there is
        /// none, and sends one edit log per row.
        /// </summary>
        private void LogDataSave(List<ConfigParameterModel> newEntityLst, List<ConfigParameterModel> oldEntityLst)
        {
            // The request, user code and connection strings are read here on the request thread,
            // so the background thread only uses captured values.
            var currRequest = HttpContext.Request;
            var userCode = CurrentUser.UserCode;

            List<LoggingModel> logs = new List<LoggingModel>();

            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            new Thread((t) =>
            {
                foreach (var newEntity in newEntityLst)
                {
                    var oldEntity = oldEntityLst.FirstOrDefault(p => p.ConfigKey == newEntity.ConfigKey);

                    logs.Add(new LoggingModel
                    {
                        NewEntity = newEntity,
                        OldEntity = oldEntity,
                        Remarks = $"Updating Work Settings",
                        RemarksAr = $"تعديل إعدادات العمل",
                        AuditType = AuditTypes.Edit
                    });
                };

                LogAsync(currRequest, userCode, SystemMenus.WorkFlowAdmin_WorkSettings, logs, connectionString, loggingConnectionString);

            })
            { IsBackground = true }.Start();
        }
        #endregion
    }
}
