/*
 * Serves the configuration-settings admin screens: it lists categories, shows the visible settings
 * of one category or request type, saves edited values, restarts the application and returns
 * lookup values. Each action builds a new ConfigParameterRepository from the connection string and
 * current language. The two workflow request-type categories instead get their data from the
 * injected workflow service. Saving posts a key-to-value dictionary; when data auditing is on, the
 * entries are read before and after the save, and both lists go to a background thread that writes
 * the audit log.
 */
namespace ERPWeb.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Web.Mvc;
    using BLL.Common;
    using Models.Base;
    using Models.Base.Resources;
    using Models.Common;
    using ERPWeb.Areas.WorkFlow;
    using ConfigCategories = Models.Common.ConfigParameterCategories;

    /// <summary>
    /// Admin screen for configuration settings grouped by category; every action except the lookup
    /// endpoint needs a screen permission and the IsDALTATO flag on the current user.
    /// </summary>
    public class ConfigParameterController : BaseController
    {
        #region Constructor
        /// <summary>
        /// Workflow API client supplied by constructor injection; in this controller only Settings
        /// calls it.
        /// </summary>
        public IApiWorkFlowService _apiWorkFlowService { get; }
        public ConfigParameterController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
        }
        #endregion
        #region Action
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)Screens.ConfigParameters))
                return View(UnAuthorized);

            if (!CurrentUser.IsDALTATO)
                return View(UnAuthorized);

            var categories = new BLL.Common.ConfigParameterRepository(ConnectionString, CurrentLanguage).GetAllConfigCategoriesByIdz();
            // Ajax requests get the partial markup so it can be loaded into an existing page;
            // direct navigation gets the full view.
            if (Request.IsAjaxRequest())
                return PartialView(categories);

            return View(categories);          
        }



        public ActionResult SettingsReqest(int id)
        {
            if (!CheckAuthorization((int)Screens.ConfigParameterRequestType))
                return View(UnAuthorized);

            if (!CurrentUser.IsDALTATO)
                return View(UnAuthorized);
            // Only settings flagged IsVisible are shown. The null-conditional operators leave the
            // list null when the repository returns null, and the Settings view then receives
            // null.
            List<ConfigParameterModel> configParameterModels = new ConfigParameterRepository(ConnectionString, CurrentLanguage).GetByRequestType(id)?.Where(p => p.IsVisible)?.ToList();
            if (Request.IsAjaxRequest())
                return PartialView("Settings", configParameterModels);

            return View("Settings", configParameterModels);

        }
        public async Task<ActionResult> Settings(int id)
        {
            if (!CheckAuthorization((int)Screens.ConfigParameters))
                return View(UnAuthorized);

            if (!CurrentUser.IsDALTATO)
                return View(UnAuthorized);

  
            ConfigParameterRepository configParameterRepository = new ConfigParameterRepository(ConnectionString, CurrentLanguage);
            // The two request-type categories are not plain settings. Their ids are resolved
            // through the repository, the matching requests are fetched from the workflow service,
            // and the tab-strip partial is returned for both Ajax and normal requests.
            if (id == (int)ConfigCategories.RequestType)
            {
                var configCategoryIdsAsNullable = configParameterRepository.GetAllConfigCategoriesByIdz();
                var requestTypeId = configParameterRepository.GetRequestTypeIdz();
                var Request = await _apiWorkFlowService.GetAllRequestsForConfig(requestTypeId);
                ViewBag.ConfigParameterRequestType = Request.Response;
                return PartialView("_TabstripWorkFlow", Request.Response);

            }
            if (id == (int)ConfigCategories.AcaRequestType)
            {
                var requestTypeId = configParameterRepository.GetAcademicRequestTypeIdz();
                var Request = await _apiWorkFlowService.GetAcademicRequestsForConfig(requestTypeId);
                ViewBag.ConfigParameterRequestType = Request.Response;
                return PartialView("_TabstripWorkFlow", Request.Response);


            }
            List<ConfigParameterModel> configParameterModel = configParameterRepository.GetByCategory(id)?.Where(p => p.IsVisible)?.ToList();
            if (Request.IsAjaxRequest())
                return PartialView("Settings", configParameterModel);

            return View("Settings", configParameterModel);
        }

        [HttpPost]
        public ActionResult Index(Dictionary<string, string> model)
        {
            if (!CheckAuthorization(1022))
                return View(UnAuthorized);

            if (!CurrentUser.IsDALTATO)
                return View(UnAuthorized);


            using (var repo = new ConfigParameterRepository(ConnectionString, CurrentLanguage))
            {
                bool isValid;
                string message;
                List<string> keys = model.Keys.ToList();
                List<ConfigParameterModel> oldEntityLst = null;
                // The old snapshot must be taken before Save runs; read afterwards, it would
                // record the new values as the old ones.
                if (AppSettings.AuditingDataEnabled)
                    oldEntityLst = repo.GetByIdz(keys);
                int currentUser = CurrentUser.UserCode;
                DateTime clientTime = GetClientDateTime(DateTime.UtcNow);
                repo.Save(model, currentUser, clientTime);
                // An OperationResult above zero counts as success; zero or a negative value
                // returns SaveFailed and skips the audit log.
                if (repo.OperationResult > 0)
                {
                    isValid = true;
                    message = ValidationMessageRes.SaveSuccess;
                    if (AppSettings.AuditingDataEnabled)
                    {
                        var newEntityLst = repo.GetByIdz(keys);
                        LogDataSave(newEntityLst, oldEntityLst);
                    }
                }
                else
                {
                    isValid = false;
                    message = ValidationMessageRes.SaveFailed;
                }
                return Json(new { isValid, message });
            }
        }


        public ActionResult RestartApp()
        {
            if (!CheckAuthorization((int)Screens.ConfigParameters))
                return View(UnAuthorized);

            if (!CurrentUser.IsDALTATO)
                return View(UnAuthorized);

            // Touching Web.config's last-write time makes ASP.NET see a configuration change and
            // recycle the application, which reloads the saved settings.
            System.IO.File.SetLastWriteTimeUtc(Server.MapPath("~/Web.config"), DateTime.UtcNow);
            return View();
        }

        #endregion

        #region Log

        /// <summary>
        /// Builds one Edit audit entry per saved setting and pairs it with the old entry by
        /// ConfigKey, using a null old entity when the key had none. It is called only when
        /// auditing is on, so the old list was loaded.
        /// </summary>
        private void LogDataSave(List<ConfigParameterModel> newEntityLst, List<ConfigParameterModel> oldEntityLst)
        {
            // The request, user code and connection strings are copied into locals before the
            // thread starts, so the thread reads them instead of the controller's properties.
            var request = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;
            List<LoggingModel> logs = new List<LoggingModel>();
            Thread thread = new Thread(a =>
            {
                foreach (var newEntity in newEntityLst)
                {
                    var oldEntity = oldEntityLst.FirstOrDefault(p => p.ConfigKey == newEntity.ConfigKey);
                    logs.Add(new LoggingModel { NewEntity = newEntity, OldEntity = oldEntity, Remarks = "Updating Work Settings", RemarksAr = "تعديل إعدادات العمل", AuditType = AuditTypes.Edit });
                }
                LogAsync(request, userCode, SystemMenus.ConfigurationSettings, logs, connectionString, loggingConnectionString);

            }) { IsBackground = true };
            thread.Start();
        }


        #endregion
        public JsonResult GetConfigLookups(string configValue)
        {
            // configValue goes straight to the repository. AllowGet is needed because MVC refuses
            // to return JSON to GET requests by default.
            var result = new BLL.Common.ConfigParameterRepository(ConnectionString, CurrentLanguage).GetConfigLookups(configValue);
            return Json(result, JsonRequestBehavior.AllowGet);
        }
    }



}
