/*
 * Manages which email template each level uses for each application module. Levels_Read feeds the
 * level grid, and the GET Save lists the modules licensed to the user for a chosen level.
 * ModuleTemplates builds one row per template type of a module, holding the level's current
 * template. The posted Save writes the dictionary through EmailTemplateRepository and reads the
 * level's assignments before and after. Both lists then go to a background thread that logs
 * additions, edits and removals.
 */
namespace ERPWeb.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Web;
    using System.Web.Mvc;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.Extensions;
    using Models.Common;
    using Models.Base.Resources;
    using BLL.Common;
    using Models.Common.Resources;
    using Models.Base;

    public class EmailTemplateLevelController : BaseController
    {
        #region Actions

        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)Screens.EmailTemplateLevels))
                return View(UnAuthorized);

            return View();
        }

        public ActionResult Levels_Read([DataSourceRequest] DataSourceRequest request)
        {
            var repo = new LookupRepository(ConnectionString, CurrentLanguage);
            // Levels come with Arabic-and-English display names and are shaped by Kendo's
            // ToDataSourceResult, so the grid's paging, sorting and filtering in the request are
            // applied.
            return Json(repo.GetLevels(CurrentLanguage, Models.Base.DropDownTextKinds.ArabicEnglishName).ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult Save(byte id)
        {
            if (!CheckAuthorization(1031))
                return View(UnAuthorized);

            var repo = new AppModuleRepository(ConnectionString, CurrentLanguage);
            ViewBag.AppModules = repo.GetLicensedAppModulesForEmailTemplate(CurrentUser.UserCode);
            // The level code travels to the view in ViewBag; the posted Save reads the level from
            // a LevelCode key in the form data.
            ViewBag.LevelCode = id;


            if (Request.IsAjaxRequest())
                return PartialView();

            return View();
        }
        public ActionResult ModuleTemplates(int id, byte levelCode)
        {
            if (!CheckAuthorization(1031))
                return View(UnAuthorized);

            var repo = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            var lst = repo.GetEmailTemplatesByLevel(levelCode, id);
            List<EmailTemplateLevelModel> lstApp = new List<EmailTemplateLevelModel>();
            // Every template type of the module gets a row even without an assignment;
            // EmailTemplateCode is 0 when the level has none for that type. SingleOrDefault throws
            // if the level holds two assignments for the same type.
            foreach (EmailTemplateTypeModel emailTemplateType in repo.GetEmailTemplateTypes(id, CurrentUser.UserCode))
            {
                var appModule = lst.SingleOrDefault(p => p.EmailTemplateTypeCode == emailTemplateType.EmailTemplateTypeCode);
                // The type name follows the UI language: the English name when the current
                // language is English, the Arabic name otherwise.
                lstApp.Add(new EmailTemplateLevelModel
                {
                    EmailTemplateTypeName = CurrentLanguage == Languages.English ? emailTemplateType.Name : emailTemplateType.Arabic_Name,
                    EmailTemplateTypeCode = emailTemplateType.EmailTemplateTypeCode,
                    EmailTemplateCode = appModule != null ? appModule.EmailTemplateCode : 0
                });
            }
            ViewBag.EmailTemplates = repo.GetEmailTemplatesDropDown();

            if (Request.IsAjaxRequest())
                return PartialView(lstApp);

            return View(lstApp);
        }

        [HttpPost]
        public ActionResult Save(Dictionary<string, string> model)
        {
            if (!CheckAuthorization(1032))
                return View(UnAuthorized);

            try
            {
                using (var repo = new EmailTemplateRepository(ConnectionString, CurrentLanguage))
                {
                    // LevelCode must be present and fit in a byte. A missing key or a value above
                    // 255 throws, and the catch answers with GeneralError.
                    byte levelCode = Convert.ToByte(model["LevelCode"]);
                    // The level's assignments are read before Save so the log can tell additions
                    // and edits from removals.
                    var oldEntityLst = repo.GetEmailTemplateLevels(levelCode);
                    repo.Save(model);
                    bool isValid;
                    string message;
                    if (repo.OperationResult > 0)
                    {
                        isValid = true;
                        message = ValidationMessageRes.SaveSuccess;
                        // Unlike the settings screen, this audit runs on every successful save,
                        // with no AuditingDataEnabled check.
                        var newEntityLst = repo.GetEmailTemplateLevels(levelCode);
                        LogDataSave(newEntityLst, oldEntityLst);
                    }
                    else
                    {
                        isValid = false;
                        message = ValidationMessageRes.SaveFailed;
                    }
                    return Json(new { isValid, message });
                }
            }
            catch (System.Exception ex)
            {
                bool isValid = false;
                string message = ValidationMessageRes.GeneralError;
                // The full exception text goes to the error log, while the client receives only
                // the generic message.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Email Templates of Level Error", false);
                return Json(new { isValid, message });
            }
        }
        #endregion

        #region Log
        /// <summary>
        /// Classifies entries by EmailTemplateLevelCode: codes in both lists are edits, codes only
        /// in the new list are additions, and codes only in the old list are removals. For example,
        /// old codes {4, 7} and new codes {7, 9} give an edit for 7, an add for 9 and a delete for
        /// 4.
        /// </summary>
        private void LogDataSave(List<EmailTemplateLevelModel> newEntityLst, List<EmailTemplateLevelModel> oldEntityLst)
        {
            var request = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;
            List<LoggingModel> logs = new List<LoggingModel>();
            List<int> oldTemplateLevelCodelst = oldEntityLst.Select(p => p.EmailTemplateLevelCode).ToList();
            List<int> newTemplateLevelCodelst = newEntityLst.Select(p => p.EmailTemplateLevelCode).ToList();

            // The log entries are built and written on a background thread, so the JSON response
            // does not wait for auditing.
            Thread thread = new Thread(a =>
            {
                // Edit/Update
                var updateLst = newEntityLst.Where(p => oldTemplateLevelCodelst.Contains(p.EmailTemplateLevelCode)).ToList();
                foreach (var updateEntity in updateLst)
                {
                    var oldEntity = oldEntityLst.FirstOrDefault(p => p.EmailTemplateLevelCode == updateEntity.EmailTemplateLevelCode);
                    logs.Add(new LoggingModel { NewEntity = updateEntity, OldEntity = oldEntity, Remarks = "Updating Email Template Level", RemarksAr = "تعديل نماذج البريد الإلكتروني للمستويات ", AuditType = AuditTypes.Edit });
                }

                // Add
                var addLst = newEntityLst.Where(p => !oldTemplateLevelCodelst.Contains(p.EmailTemplateLevelCode)).ToList();
                foreach (var newEntity in addLst)
                {
                    logs.Add(new LoggingModel { NewEntity = newEntity, OldEntity = null, Remarks = "Add Email Template Level", RemarksAr = "إضافة نماذج البريد الإلكتروني للمستويات ", AuditType = AuditTypes.Add });
                }

                // Delete
                var removeLst = oldEntityLst.Where(p => !newTemplateLevelCodelst.Contains(p.EmailTemplateLevelCode)).ToList();
                foreach (var oldEntity in removeLst)
                {
                    logs.Add(new LoggingModel { OldEntity = oldEntity, Remarks = "Removing Email Template Level", RemarksAr = "حذف نماذج البريد الإلكتروني للمستويات ", AuditType = AuditTypes.Delete });
                }
                LogAsync(request, userCode, SystemMenus.EmailTemplateLevels, logs, connectionString, loggingConnectionString);

            }) { IsBackground = true };
            thread.Start();
        }
        #endregion
    }
}
