/*
 * Provides the screens and JSON endpoints for defining reports: listing, adding, editing and
 * deleting report records, plus the lookup lists the report editor and report filter views load.
 * Every action builds a fresh repository with the current connection string and language, so no
 * state is kept between calls. The POST Save action checks the privilege and validation, rejects
 * duplicates, inserts or edits, then on success moves the uploaded report files from the user's
 * temp folder into the branch report folders and, if auditing is on, logs old and new records on a
 * background thread. Delete follows the same order. GetReportFilters lists alternate style files
 * for a report, and GetFixedFormula fills date placeholders into a stored formula.
 */
#region Using Directives

using BLL.Base;
using BLL.Common;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Common.Resources;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using OperationResponse = System.Tuple<bool, string>;

#endregion

namespace ERPWeb.Controllers
{
    public class ReportsSettingController : BaseController
    {
        #region Reports

        /// <summary>
        /// Entry page for the report grid; it needs the Browse privilege and puts the security
        /// privileges and system menus into ViewBag for the view.
        /// </summary>
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)CommonPrivileges.Browse))
                return View(UnAuthorized);

            SecurityRepository _repoSecurity = new SecurityRepository(ConnectionString, CurrentLanguage);
            ViewBag.SecurityPrivilegesList = _repoSecurity.GetAllSecurityPrivileges();

            SystemMenuRepository _repositorySystemMenu = new SystemMenuRepository(ConnectionString, CurrentLanguage);
            ViewBag.SystemMenus = _repositorySystemMenu.GetAll();

            return View();
        }

        /// <summary>
        /// Kendo grid read: every report is loaded from the repository, then ToDataSourceResult
        /// applies the grid's paging, sorting and filtering to that list in memory.
        /// </summary>
        public ActionResult Report_Read([DataSourceRequest] DataSourceRequest request)
        {
            ReportsRepository _repository = new ReportsRepository(ConnectionString, CurrentLanguage);
            return Json(_repository.GetAll().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Supplies the parameter rows of one report to a child grid, keyed by reportCode.
        /// </summary>
        public ActionResult ReportParameters_Read([DataSourceRequest] DataSourceRequest request, int reportCode)
        {
            ReportsRepository _repository = new ReportsRepository(ConnectionString, CurrentLanguage);
            return Json(_repository.GetAllReportParameters(reportCode).ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Opens the editor, which needs the Edit privilege when an id is given and Add when it is
        /// not; groups, users and lookup tables go into ViewBag for the form's pickers.
        /// </summary>
        public ActionResult Save(int? id)
        {
            CommonPrivileges _commonPrivilege = (id.HasValue) ? CommonPrivileges.Edit : CommonPrivileges.Add;
            if (!CheckAuthorization((int)_commonPrivilege))
                return View(UnAuthorized);

            SecurityGroupRepository _repoSecurity = new SecurityGroupRepository(ConnectionString, CurrentLanguage);
            ViewBag.Groups = _repoSecurity.GetAll(CurrentUser.UserCode);

            SecurityUserRepository _repoSecurityUser = new SecurityUserRepository(ConnectionString, CurrentLanguage);
            ViewBag.Users = _repoSecurityUser.GetAll();

            ReportsModel model;
            ReportsRepository _repository = new ReportsRepository(ConnectionString, CurrentLanguage);

            if (id.HasValue)
                model = _repository.GetById(id.Value);
            else
            {
                model = new ReportsModel();
                // A new report starts with AllClient set to true.
                model.AllClient = true;
            }
            // Lists the placeholder names that GetFixedFormula later replaces, so the editor can
            // show which tokens a fixed formula may use.
            model.FixedFormulaKey = "1-FixStartDate \n 2-FixEndDate \n 3-FixMonth \n 4-FixYear \n 5-FixCalcNo";


            List<LookupTableModel> _selectionTables = new ReportsRepository(ConnectionString, CurrentLanguage).GetAllLookupTable();
            ViewBag.SelectionTables = _selectionTables;

            // Ajax calls get just the form as a partial view, for example inside a popup; other
            // calls get the full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            else
                return View(model);
        }

        /// <summary>
        /// The save sequence is: privilege, model validation, duplicate check, insert or update,
        /// then files and audit only when the database reports success.
        /// </summary>
        [HttpPost]
        public ActionResult Save(ReportsModel model)
        {
            if (!CheckAuthorization((int)CommonPrivileges.Save))
                return View(UnAuthorized);

            if (!ModelState.IsValid)
                return Json(new OperationResponse(false, GetModelError()));

            ReportsRepository _repository = new ReportsRepository(ConnectionString, CurrentLanguage);
            // A ReportCode present on the posted model means edit; without one the record is
            // inserted and its new code is written back onto the model.
            bool _isEdit = model.ReportCode.HasValue;
            ReportsModel _oldEntity = null;
            // The stored record is read before the edit, because afterwards only the new values
            // exist; the audit entry needs both.
            if (_isEdit && AppSettings.AuditingDataEnabled)
                _oldEntity = _repository.GetById(model.ReportCode.Value);

            try
            {
                //Check For Duplication
                if (_repository.CheckValidate(model) == -1)
                    return Json(new OperationResponse(false, ReportsRes.ReportNameAlReadyExist));

                // Insert or Update
                if (model.ReportCode.HasValue)
                    _repository.Edit(model);
                else
                    model.ReportCode = _repository.Add(model);

                // The operation result must be > 0 if succeeded

                bool _operationResult;
                // CheckValidate returning -1 means the name is already used, and the save stops
                // before any write.
                string _operationMessage;
                // The repository leaves OperationResult above zero when the write succeeded.
                if (_repository.OperationResult > 0)
                {
                    // Files are moved only after a successful write; its boolean result is not
                    // checked, so a file that fails to copy does not change the response.
                    SaveAttachment(model);

                    _operationResult = true;
                    _operationMessage = ValidationMessageRes.SaveSuccess;
                    // Audit Data
                    if (AppSettings.AuditingDataEnabled)
                        LogDataSave(model.ReportCode.Value, _oldEntity);
                }
                else
                {
                    _operationResult = false;
                    _operationMessage = ValidationMessageRes.SaveFailed;
                }
                return Json(new OperationResponse(_operationResult, _operationMessage));
            }
            catch (Exception ex)
            {
                // The exception is only written to the log, and control falls through to the
                // general error response.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.DataAccess, "Save Reports Error");
            }

            return Json(new OperationResponse(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// Moves the uploaded Arabic and English report files into the branch report folders. The
        /// upload sits in the TempArchiveFolder plus the user's folder under a suffixed name: for
        /// ReportName "Salary.rpt" it looks for "Salary_1.rpt", and the English file uses "_2". The
        /// copy is saved under the plain name in ReportsArabicFolder or ReportsEnglishFolder. When
        /// both names are set, the result only reflects whether the English file exists.
        /// </summary>
        private bool SaveAttachment(ReportsModel model)
        {
            bool result = false;

            if (!string.IsNullOrEmpty(model.ReportName))
            {
                string Name = Path.GetFileNameWithoutExtension(model.ReportName);
                string extension = Path.GetExtension(model.ReportName);
                string name = Name + "_1" + extension;
                // A null target folder becomes "", so MapPath resolves it against the
                // application's base path.
                string copyTo = CommonHelper.SelectedBranch.ReportsArabicFolder;
                string copyFrom = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName), name);
                string toAddress = Server.MapPath(copyTo ?? "");
                // The file is copied only if its name stays inside the target folder, so a name
                // such as "..\x.rpt" writes nothing.
                if (IsInsideFolder(toAddress, model.ReportName))
                {
                    AttachmentHelper.SaveRequestFile(toAddress, copyFrom, model.ReportName, false, false);
                    result = System.IO.File.Exists(Path.Combine(toAddress, model.ReportName));
                }
                // The temp upload is deleted whether or not the copy ran, so a rejected name
                // leaves no file behind.
                if (System.IO.File.Exists(copyFrom))
                {
                    System.IO.File.Delete(copyFrom);
                }
            }

            if (!string.IsNullOrEmpty(model.ReportNameEn))
            {
                string Name = Path.GetFileNameWithoutExtension(model.ReportNameEn);
                string extension = Path.GetExtension(model.ReportNameEn);
                string name = Name + "_2" + extension;
                string copyTo = CommonHelper.SelectedBranch.ReportsEnglishFolder;
                string copyFrom = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName), name);
                string toAddress = Server.MapPath(copyTo ?? "");
                if (IsInsideFolder(toAddress, model.ReportNameEn))
                {
                    AttachmentHelper.SaveRequestFile(toAddress, copyFrom, model.ReportNameEn, false, false);
                    result = System.IO.File.Exists(Path.Combine(toAddress, model.ReportNameEn));
                }
                if (System.IO.File.Exists(copyFrom))
                {
                    System.IO.File.Delete(copyFrom);
                }
            }
            return result;
        }

        /// <summary>
        /// Tells whether fileName, joined to folder, still resolves inside folder. Folder "C:\R"
        /// gives the base "C:\R\". "a.rpt" resolves to "C:\R\a.rpt" and passes, while "..\a.rpt"
        /// resolves to "C:\a.rpt" and fails.
        /// </summary>
        private static bool IsInsideFolder(string folder, string fileName)
        {
            // The trailing separator is added so that a sibling such as "C:\R2\a.rpt" does not
            // count as being inside "C:\R".
            string basePath = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // Path.Combine returns fileName as it is when that name is rooted, so an absolute path
            // elsewhere also fails the prefix test.
            string targetPath = Path.GetFullPath(Path.Combine(folder, fileName));
            return targetPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Writes the insert or update audit entry after the response, on a background thread.
        /// </summary>
        private void LogDataSave(int reportCode, ReportsModel oldEntity)
        {
            // The request, user code and connection strings are copied into locals first, because
            // the thread runs after the request has moved on.
            HttpRequestBase httpRequest = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string operatingCompaniesConnectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;
            System.Threading.Thread thread = new System.Threading.Thread(delegate (object t)
            {
                // The saved record is read again on the thread so the audit entry holds the values
                // the database actually stored; a null oldEntity marks an insert.
                ReportsModel newEntity = new ReportsRepository(operatingCompaniesConnectionString , CurrentLanguage).GetById(reportCode);
                List<Models.Base.LoggingModel> logDataModel = new List<Models.Base.LoggingModel>();
                logDataModel.Add(new Models.Base.LoggingModel
                {
                    OldEntity = oldEntity,
                    NewEntity = newEntity,
                    Remarks = oldEntity == null ? "Inserting Reports " : "Updating Reports ",
                    RemarksAr = oldEntity == null ? "إضافة التقارير " : "تعديل التقارير ",
                    AuditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.Update
                });
                LogAsync(httpRequest, userCode, Models.Base.SystemMenus.ReportsSettingData, logDataModel, operatingCompaniesConnectionString, loggingConnectionString);
            });
            // As a background thread it does not keep the process alive at shutdown, so an
            // unfinished audit entry may be lost.
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Deletion needs the Delete privilege; the audit entry is written only when the repository
        /// reports success.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CheckAuthorization((int)CommonPrivileges.Delete))
                return View(UnAuthorized);

            ReportsRepository _repository = new ReportsRepository(ConnectionString, CurrentLanguage);
            ReportsModel _oldEntity = null;
            // The record must be read before it is deleted, since it cannot be loaded afterwards
            // for the audit entry.
            if (AppSettings.AuditingDataEnabled)
                _oldEntity = _repository.GetById(id);
            try
            {
                _repository.Delete(id);
                bool _operationResult;
                string _operationMessage;
                if (_repository.OperationResult > 0)
                {
                    _operationResult = true;
                    _operationMessage = ValidationMessageRes.DeleteSuccess;


                }
                else
                {
                    _operationResult = false;
                    _operationMessage = ValidationMessageRes.DeleteFailed;
                }
                if (_operationResult && AppSettings.AuditingDataEnabled)
                    LogDataDelete(_oldEntity);
                return Json(new OperationResponse(_operationResult, _operationMessage));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.DataAccess, "Delete Reports Error");
            }
            return Json(new OperationResponse(false, ValidationMessageRes.GeneralError));
        }
        /// <summary>
        /// Same background pattern as LogDataSave, but only the removed record is logged, with no
        /// new entity.
        /// </summary>
        private void LogDataDelete(ReportsModel oldEntity)
        {
            HttpRequestBase httpRequest = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string operatingCompaniesConnectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;
            System.Threading.Thread thread = new System.Threading.Thread(delegate (object t)
            {
                string remarks = "Removing Reports";
                string remarksAr = "حذف التقارير  ";
                List<Models.Base.LoggingModel> logDataModel = new List<Models.Base.LoggingModel>();
                logDataModel.Add(new Models.Base.LoggingModel
                {
                    OldEntity = oldEntity,
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Delete
                });
                LogAsync(httpRequest, userCode, Models.Base.SystemMenus.ReportsSettingData, logDataModel, operatingCompaniesConnectionString, loggingConnectionString);
            });
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// The browser caches responses for 60 seconds, so a report edited in that time may not
        /// show up in the list until the cache expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetReports(int appModuleCode)
        {
            ReportsRepository _repository = new ReportsRepository(ConnectionString, CurrentLanguage);
            List<ReportsModel> reports = _repository.GetReports(appModuleCode);
            // Only the Personal, Recruitment, Appraisal and Assessment modules are filtered per
            // user; reports for other modules are returned as they are.
            if (appModuleCode == (int)AppModules.Personal || appModuleCode == (int)AppModules.Recruitment || appModuleCode == (int)AppModules.Appraisal || appModuleCode == (int)AppModules.Assessment)
            {

                // Users flagged IsDALTATO see every report in these modules.
                if (!CurrentUser.IsDALTATO)
                {
                    // Other users keep a report only if their user code is in its security users
                    // or their group code is in its security groups; a report with neither list
                    // set is hidden from them.
                    reports = reports.Where(x => x.ReportSecurityUsers.Select(p => p.SecurityUserCode).Contains(CurrentUser.UserCode) || x.ReportSecurityGroups.Select(p => p.SecurityGroupCode).Contains(CurrentUser.GroupCode)).ToList();

                }
            }

            return Json(reports, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Modules come from the repository's licensed module list and are cached in the browser
        /// for 60 seconds.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetLicensedAppModules()
        {
            AppModuleRepository _repository = new AppModuleRepository(ConnectionString, CurrentLanguage);
            List<AppModuleModel> results = _repository.GetLicensedAppModules();

            return Json(results, JsonRequestBehavior.AllowGet);
        }

        // retrun all Clients 
        [OutputCache(Duration = 60)]
        public JsonResult GetAllClients()
        {
            // Clients are read from the basic database with the Arabic language, whatever the
            // user's language, and with no Location given the cache uses the framework's default
            // location.
            CustomerLicenseRepository _repository = new CustomerLicenseRepository(CommonHelper.BasicDbConnection, Languages.Arabic);
            var clients = _repository.GetAllClients();

            return Json(clients, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Lookup list for the editor, read through the current connection and language and cached
        /// in the browser for 60 seconds; the endpoints below follow the same pattern for their own
        /// lists.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetReportCountry()
        {
            ReportsRepository _repository = new ReportsRepository(ConnectionString, CurrentLanguage);
            List<ReportCountryModel> results = _repository.GetReportCountry();

            return Json(results, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetReportVariableFormula()
        {
            ReportsRepository _repository = new ReportsRepository(ConnectionString, CurrentLanguage);
            List<ReportVariableFormulaModel> results = _repository.GetReportVariableFormula();

            return Json(results, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetReportSortTable()
        {
            ReportsRepository _repository = new ReportsRepository(ConnectionString, CurrentLanguage);
            List<ReportSortTableModel> results = _repository.GetReportSortTable();

            return Json(results, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetLookupTables()
        {
            ReportsRepository _repository = new ReportsRepository(ConnectionString, CurrentLanguage);
            List<LookupTableModel> results = _repository.GetAllLookupTable();

            return Json(results, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns only the lookup tables in the given category; each categoryCode is cached
        /// separately.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetLookupTableByCategory(int categoryCode)
        {
            ReportsRepository _repository = new ReportsRepository(ConnectionString, CurrentLanguage);
            List<LookupTableModel> results = _repository.GetLookupTableByCategory(categoryCode);

            return Json(results, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult LookupTableGroup()
        {
            ReportsRepository _repository = new ReportsRepository(ConnectionString, CurrentLanguage);
            List<ReportGroupTableModel> results = _repository.GetLookupGroupTable();

            return Json(results, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult LookupGroupColumn()
        {
            ReportsRepository _repository = new ReportsRepository(ConnectionString, CurrentLanguage);
            List<ReportGroupColumnModel> results = _repository.GetLookupGroupColumn();

            return Json(results, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Renders the filter panel; a languageId of 1 selects Arabic, and any other value, null
        /// included, selects English. A null reportCode becomes 0.
        /// </summary>
        public ActionResult GetReportFilters(int? reportCode, int? languageId)
        {
            var lang = languageId == 1 ? Languages.Arabic : Languages.English;
            ReportsModel model = new ReportsRepository(ConnectionString, lang).GetReportFilters(reportCode.GetValueOrDefault());
            // The alternate layouts are searched in the folder for the chosen language, not the
            // user's interface language.
            model.OtherReportStyles = GetOtherReports(reportCode, lang);
            return PartialView("_ReportFilter", model);
        }
        /// <summary>
        /// Lists alternate layout files for a report. The report is loaded with CurrentLanguage,
        /// while currentLanguage only chooses the Arabic or English folder under Reports/Rpt.
        /// </summary>
        public List<LookupModel> GetOtherReports(int? reportCode, Languages currentLanguage)
        {
            List<LookupModel> results = new List<LookupModel>();
            ReportsModel data = new ReportsRepository(ConnectionString, CurrentLanguage).GetById(reportCode.GetValueOrDefault());
            var language = "Arabic";
            if (currentLanguage == Languages.English)
            {
                language = "English";
            }

            var reportsPath = System.IO.Path.Combine(Server.MapPath("~/"), "Reports/Rpt/" + language + "/");
            // The last four characters are dropped and "--" is appended: "Salary.rpt" becomes
            // "Salary--".
            var fileName = data.ReportName.Remove(data.ReportName.Length - 4) + "--";

            DirectoryInfo dirInfo = new DirectoryInfo(reportsPath);
            // Any file whose name contains that prefix matches, for example
            // "Salary--Detailed.rpt".
            System.IO.FileInfo[] files = dirInfo.GetFiles("*" + fileName + "*.*");
            // With no match the list stays empty and the default entry is not added.
            if (files.Length == 0)
            {
                return results;
            }
            // A leading entry with an empty code stands for the report's default layout.
            results.Add(new LookupModel()
            {
                LookUpCodeStr = "",
                LookupName = CommonRes.MsgDefault
            });
            foreach (var item in files)
            {

                // The display name drops the four-character extension and the prefix, so
                // "Salary--Detailed.rpt" is shown as "Detailed".
                results.Add(new LookupModel()
                {
                    LookUpCodeStr = item.Name,
                    LookupName = item.Name.Remove(item.Name.Length - 4).Replace(fileName, "")
                });

            }
            return results;
        }
        /// <summary>
        /// Builds the report's fixed formula for one period, using the placeholders listed in
        /// FixedFormulaKey.
        /// </summary>
        public JsonResult GetFixedFormula(int reportCode, int srchYear, int srchMonth, string calcNo)
        {

            ReportsModel model = new ReportsRepository(ConnectionString, CurrentLanguage).GetById(reportCode);
            // The WFStartPeriodTransaction setting is the day of the month on which a period
            // starts.
            var rcode = Convert.ToInt32(AppBranchProperties.GetConfigParameter("WFStartPeriodTransaction").ConfigValue);
            // A formula is returned only if the report has one and ShowMonthAndYear is set;
            // otherwise the response is a JSON null.
            if (!string.IsNullOrEmpty(model.FixedFormula)
                && model.ShowMonthAndYear)
            {


                // The period first starts on the configured day of the searched month.
                var startDate = new DateTime(srchYear, srchMonth, rcode);
                // With a start day other than 1, the period starts in the month before. With day
                // 26 and month M, the period runs from the 26th of M-1 to the 25th of M.
                if (rcode != 1)
                {
                    startDate = new DateTime(srchYear, srchMonth, rcode).AddMonths(-1);

                }
                // The end is one day before the next period starts; with start day 1 that is the
                // last day of the searched month.
                var endDate = startDate.AddMonths(1).AddDays(-1);
                // The dates are written as "cdate (year,month,day)" text, without zero padding,
                // for use inside the formula.
                var fixstartDateFormat = string.Format("cdate ({0},{1},{2})", startDate.Year, startDate.Month, startDate.Day);
                var fixendDateFormat = string.Format("cdate ({0},{1},{2})", endDate.Year, endDate.Month, endDate.Day);
                // FixStartDate is replaced before FixEndDate, then the month, the year and calcNo
                // are substituted as plain text.
                var formula = model.FixedFormula.Replace("FixStartDate", fixstartDateFormat).Replace("FixEndDate", fixendDateFormat).Replace("FixMonth", srchMonth.ToString()).Replace("FixYear", srchYear.ToString()).Replace("FixCalcNo", calcNo);

                return Json(formula, JsonRequestBehavior.AllowGet);
            }
            return Json(null, JsonRequestBehavior.AllowGet);

        }
        #endregion

    }
}
