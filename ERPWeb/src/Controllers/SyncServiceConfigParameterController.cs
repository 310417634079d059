/*
 * Shows and saves the visible configuration parameters of the sync service category as key and
 * value pairs. Index keeps only the category's parameters whose IsVisible is set. Save takes a
 * dictionary of key to new value and reads the affected rows before and after
 * ConfigParameterRepository.Save. On success it logs one update audit entry per key on a
 * background thread.
 */
using ERPWeb.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using DALTATOWebClients;
using Models.Common;
using BLL.Common;
using BLL.Base;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using Models.Common.Resources;
using Models.Base.Resources;
using Models.Base;
using Categories = Models.Common.ConfigParameterCategories;

namespace ERPWeb.Controllers
{
	public class SyncServiceConfigParameterController : BaseController
	{
        #region Methods
		[Audit]
		public ActionResult Index()
		{
			// Viewing needs PageSyncServiceConfigParameter, and editing needs
			// EditSyncServiceConfigParameter.
			if (!CheckAuthorization((int)SecurityPrivilegeIDs.PageSyncServiceConfigParameter))
                return View(UnAuthorized);
            ConfigParameterRepository repoConfigParam = new ConfigParameterRepository(ConnectionString, CurrentLanguage);
            
            // If the category lookup returns null, the null-conditional passes null to the view
            // instead of throwing.
            var listModel = repoConfigParam.GetByCategory((int)Categories.SyncServiceConfig)?.Where(p => p.IsVisible).ToList();

            if (Request.IsAjaxRequest())
			{
				return PartialView(listModel);
			}
			return View(listModel);
		}

        [HttpPost]
        public ActionResult Save(Dictionary<string, string> model)
        {
            if (!CheckAuthorization((int)SecurityPrivilegeIDs.EditSyncServiceConfigParameter))
                return View(UnAuthorized);

            // The repository is disposed when the block ends, and every read and the save happen
            // inside it.
            using (var repoCofigParam = new ConfigParameterRepository(ConnectionString, CurrentLanguage))
            {
                var updatedKeys = model.Keys.ToList();

                // Rows for the posted keys are read before saving to serve as the old values in
                // the audit.
                var oldEntityLst = repoCofigParam.GetByIdz(updatedKeys);
                var userCode = CurrentUser.UserCode;
                var clientDateTime = GetClientDateTime(DateTime.UtcNow);

                // Each posted value is saved with the current user and the user's local time.
                repoCofigParam.Save(model, userCode, clientDateTime);

                bool isSuccess;
                string message;
                if (repoCofigParam.OperationResult > 0)
                {
                    isSuccess = true;
                    message = ValidationMessageRes.SaveSuccess;

                    var newEntityLst = repoCofigParam.GetByIdz(updatedKeys);

                    // This audit is written on every successful save, without checking
                    // AuditingDataEnabled.
                    LogDataSave(newEntityLst, oldEntityLst);
                }
                else
                {
                    isSuccess = false;
                    message = ValidationMessageRes.SaveFailed;
                }

                return Json(new Tuple<bool, string>(isSuccess, message));
            }
        }

        /// <summary>
        /// Pairs each new row with the old row that has the same ConfigKey, and a key with no
        /// earlier row gets a null old entity. The pairing and list building run inside the worker
        /// thread on values captured beforehand.
        /// </summary>
        private void LogDataSave(List<ConfigParameterModel> newEntityLst, List<ConfigParameterModel> oldEntityLst)
        {
            System.Web.HttpRequestBase httpRequest = HttpContext.Request;
            int loggedUserCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;

            List<LoggingModel> logs = new List<LoggingModel>();

            new System.Threading.Thread((t) =>
            {
                foreach (var newEntity in newEntityLst)
                {
                    var oldEntity = oldEntityLst.FirstOrDefault(p => p.ConfigKey == newEntity.ConfigKey);
                    var remarks = "Updating Work Settings For Client";
                    var remarksAr = " تعديل إعدادات العمل للعميل";
                    logs.Add(new LoggingModel
                    {
                        NewEntity = newEntity,
                        OldEntity = oldEntity,
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = AuditTypes.Update
                    });
                }

                // All entries go in one LogAsync call under the WorkParameterSetup menu.
                LogAsync(httpRequest, loggedUserCode, SystemMenus.WorkParameterSetup, logs, connectionString, loggingConnectionString);
            })
            {
                IsBackground = true
            }.Start();
        }
        #endregion
    }
}
