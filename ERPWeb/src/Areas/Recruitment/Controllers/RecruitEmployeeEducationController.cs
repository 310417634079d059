/*
 * Serves the self-service screens where a signed-in foreign applicant lists, adds, edits and
 * deletes their own education records and attaches a certificate file. Every action first checks
 * the self-service module licence, and each record-level action compares the record's owner with
 * CurrentRecruitEmployeeCode, which is looked up from the signed-in foreigner user. Saving writes
 * the record and moves the uploaded certificate from the user's temp folder into a per-record
 * folder inside one transaction scope. When data auditing is on, successful saves and deletes hand
 * old and new snapshots to LogAsync on a background thread.
 */
using AutoMapper;
using BLL.Common;
using BLL.Personal.Services;
using BLL.Recruitment.Services;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Common;
using Models.Logging;
using Models.Recruitment;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Transactions;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Recruitment.Controllers
{
    /// <summary>
    /// Restricted to signed-in foreigner users; the applicant identity that every ownership check
    /// uses comes from CurrentUser.ForeignerUserCode.
    /// </summary>
    [MyAuthorizeForeigner]
    public class RecruitEmployeeEducationController : BaseForeignerController
    {
        private readonly IRecruitEmployeeEducationService _service;
        private readonly IRecruitEmployeeService _recruitEmployeeService;
        /// <summary>
        /// Both services are injected; the recruit employee service is used only to map the
        /// signed-in user to an applicant code.
        /// </summary>
        public RecruitEmployeeEducationController(IRecruitEmployeeEducationService service, IRecruitEmployeeService recruitEmployeeService)
        {
            _service = service;
            _recruitEmployeeService = recruitEmployeeService;
        }

        // The signed-in applicant's own recruit employee code: the only one whose qualifications this screen shows and changes.
        private int CurrentRecruitEmployeeCode => _recruitEmployeeService.GetRecruitEmployeeByForeignerUser(CurrentUser.ForeignerUserCode)?.RecruitEmployeeCode ?? 0;

        #region Master
        [ForeignerAudit]
        public ActionResult Index(int employeeCode)
        {
            // CurrentRecruitEmployeeCode is 0 when the user has no applicant record, so rejecting
            // 0 first keeps such a user from matching a request for code 0.
            if (!AppSettings.ModulesLicenses[SystemModules.SelfService] || employeeCode == 0 || employeeCode != CurrentRecruitEmployeeCode) return View("Security/UnAuthorizedForeigner");
            ViewBag.EmployeeCode = employeeCode;
            List<RecruitEmployeeEducationModel> modelRecruitEmployeeEducation = new List<RecruitEmployeeEducationModel>();
            // Records are loaded in the current language and also put in ViewBag, so the view can
            // render them without calling the grid's read action.
            modelRecruitEmployeeEducation = _service.GetAll(CurrentLanguage, employeeCode).Cast<RecruitEmployeeEducationModel>().ToList();
            ViewBag.modelRecruitEmployeeEducation = modelRecruitEmployeeEducation;
            // Ajax requests get only the partial so the screen can be loaded into a host page;
            // direct navigation gets the full layout.
            return Request.IsAjaxRequest() ? (ActionResult)PartialView() : View();
        }

        public ActionResult RecruitEmployeeEducation_Read([DataSourceRequest] DataSourceRequest request, int employeeCode)
        {
            // Rows always come from the signed-in applicant's code, so the grid only ever shows
            // that applicant's qualifications.
            var result = _service.GetAll(CurrentLanguage, CurrentRecruitEmployeeCode);
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion

        public ActionResult Save(int employeeCode, int? id)
        {
            if (!AppSettings.ModulesLicenses[SystemModules.SelfService]) return View("Security/UnAuthorizedForeigner");

            RecruitEmployeeEducationModel model;
            // Edit Mode
            if (id != null)
            {
                model = _service.GetById((int)id, CurrentLanguage);
                // A missing record gives a null owner, and null never equals an int, so unknown
                // ids are refused the same way as another applicant's records.
                if (model?.RecruitEmployeeCode != CurrentRecruitEmployeeCode) return View("Security/UnAuthorizedForeigner");
            }
            else
            {
                model = new RecruitEmployeeEducationModel();
                // New records are stamped with the session's applicant code here, not with the
                // employeeCode argument.
                model.RecruitEmployeeCode = CurrentRecruitEmployeeCode;
            }

            // Countries, education statuses and grades are loaded for the form's drop-downs on
            // both add and edit.
            CountryRepository _repositoryCountry = new CountryRepository(ConnectionString, CurrentLanguage);
            ViewBag.Countries = _repositoryCountry.GetCountries();

            LookupRepository _repositoryLookup = new LookupRepository(ConnectionString, CurrentLanguage);
            ViewBag.EducationStatuses = _repositoryLookup.GetEducationStatus();
            ViewBag.Grades = _repositoryLookup.GetGrades();
            return Request.IsAjaxRequest() ? (ActionResult)PartialView(model) : View(model);
        }


        [HttpPost]
        public ActionResult Save(RecruitEmployeeEducationModel model)
        {
            if (!AppSettings.ModulesLicenses[SystemModules.SelfService]) return View("Security/UnAuthorizedForeigner");

            if (!ModelState.IsValid)
            {
                return Json(new { message = false, msg = GetModelError() });
            }
            // A graduation date is required only when the qualification is not marked as still in
            // progress.
            if (!model.TillNow)
            {
                if (model.GraduationDate == null)
                {
                    string s = Models.Recruitment.Resources.RecruitEmployeeRes.GraduationDateRequired;
                    return Json(new { message = false, msg = s });
                }
            }

            bool isUpdateMode = model.RecruitEmployeeEducationCode != null;
            // On update, the stored row must belong to the current applicant; a posted id for
            // someone else's row fails before anything is written.
            if (isUpdateMode && _service.GetById((int)model.RecruitEmployeeEducationCode, CurrentLanguage)?.RecruitEmployeeCode != CurrentRecruitEmployeeCode)
                return Json(new { message = false, msg = Models.Base.Resources.ValidationMessageRes.SaveFailed });
            // Overwrites any owner code sent by the client, so a post can only create or keep
            // records under the signed-in applicant.
            model.RecruitEmployeeCode = CurrentRecruitEmployeeCode;
            RecruitEmployeeEducationModel oldModel = null;
            // The pre-save snapshot is read before Save so the audit entry can show what changed;
            // it stays null for inserts, which LogDataSave treats as an insert.
            if (isUpdateMode) if (AppSettings.AuditingDataEnabled) oldModel = _service.GetById((int)model.RecruitEmployeeEducationCode, CurrentLanguage);


            try
            {
                bool result = false;
                // If Complete is not reached, because OperationResult is not positive or the file
                // move throws, disposing the scope rolls the database save back.
                using (TransactionScope trans = new TransactionScope(TransactionScopeOption.Required))
                {
                    _service.Save(model);

                    if (_service.OperationResult > 0)
                    {
                        // Runs after Save because the target folder name comes from the record's
                        // code, which must hold the row's key at this point.
                        SaveCertificateFile(model);
                        result = true;
                        if (AppSettings.AuditingDataEnabled)
                        {
                            // Re-reads the stored row so the audit shows values as saved,
                            // including any set during Save, not just the posted model.
                            RecruitEmployeeEducationModel newModel = _service.GetById((int)model.RecruitEmployeeEducationCode, CurrentLanguage);
                            LogDataSave(newModel, oldModel);
                        }
                    }
                    if (result)
                        trans.Complete();
                }
                string message = result ? Models.Base.Resources.ValidationMessageRes.SaveSuccess : Models.Base.Resources.ValidationMessageRes.SaveFailed;
                return Json(new { message = result, msg = message });
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Employee Education Error");
                return Json(new { message = false, msg = Models.Base.Resources.ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        /// Captures the request, user code and branch connection strings on the request thread,
        /// then builds the audit entry and calls LogAsync on a background thread, so the response
        /// does not wait for logging.
        /// </summary>
        private void LogDataSave(RecruitEmployeeEducationModel newEntity, RecruitEmployeeEducationModel oldEntity)
        {
            var request = this.HttpContext.Request;
            int userCode = CurrentUser.ForeignerUserCode;

            string connectionString = CommonHelper.CurrentForeignerSelectedBranch.BranchAppConnection;
            string loggingConnectionString = CommonHelper.CurrentForeignerSelectedBranch.BranchLogConnection;

            Thread thread = new Thread(delegate ()
            {
                LoggingModel loggingModel = new LoggingModel();
                loggingModel.OldEntity = oldEntity;
                loggingModel.NewEntity = newEntity;
                loggingModel.Remarks = oldEntity == null ? "Inserting Recruit Employee Education" : "Updating Recruit Employee Education";
                loggingModel.RemarksAr = oldEntity == null ? "إضافة  الموهلات الدراسية للمتقدم الى الوظيفة " : "تعديل  الموهلات الدراسية  للمتقدم الى الوظيفة ";
                loggingModel.AuditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.Update;

                var loggingList = new List<LoggingModel>();
                loggingList.Add(loggingModel);

                LogAsync(request, userCode, loggingList, connectionString, loggingConnectionString);
            });
            // A background thread does not keep the process alive if the application shuts down.
            thread.IsBackground = true;
            thread.Start();

        }

        /// <summary>
        /// The upload is expected as a file name in the user's temp archive folder; it is moved
        /// into the record's folder, replacing a file of the same name.
        /// </summary>
        private void SaveCertificateFile(RecruitEmployeeEducationModel model)
        {
            // The folder name is the record code padded to seven digits, e.g. code 42 gives folder
            // 0000042.
            string dirPath = Path.Combine(Server.MapPath(CurrentBranchModel.RecruitmentFolder + "Education"), model.RecruitEmployeeEducationCode.GetValueOrDefault().ToString("0000000"));
            if (!string.IsNullOrEmpty(model.CertificateFilePath))
            {
                string tempDir = Server.MapPath(CurrentBranchModel.TempArchiveFolder + CurrentUserFolderName);
                string sourceFile = Path.Combine(tempDir, model.CertificateFilePath);
                string destFile = Path.Combine(dirPath, model.CertificateFilePath);
                // Both the source and the destination must resolve inside their folders, so a name
                // holding ".." or a rooted path is ignored rather than moved.
                if (IsInsideFolder(tempDir, sourceFile) && IsInsideFolder(dirPath, destFile) && System.IO.File.Exists(sourceFile))
                {
                    if (!Directory.Exists(dirPath))
                    {
                        Directory.CreateDirectory(dirPath);
                    }
                    if (System.IO.File.Exists(destFile))
                        System.IO.File.Delete(destFile);

                    System.IO.File.Move(sourceFile, destFile);
                }
            }
            // Deletes every file other than the current certificate, so an older certificate is
            // removed; with no certificate name, every file in the folder is deleted.
            if (Directory.Exists(dirPath))
            {
                DirectoryInfo dir = new DirectoryInfo(dirPath);

                foreach (FileInfo file in dir.GetFiles().Where(file => model.CertificateFilePath != file.Name))
                    file.Delete();
            }
        }

        private static bool IsInsideFolder(string baseDir, string path)
        {
            // The trailing separator is added after trimming any existing one, so the base folder
            // is matched as a whole name, not as a text prefix.
            string root = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        #region Delete

        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!AppSettings.ModulesLicenses[SystemModules.SelfService]) return View("Security/UnAuthorizedForeigner");

            // The same ownership rule as Save: an unknown id or another applicant's record fails
            // with DeleteFailed before Remove is called.
            if (_service.GetById(id, CurrentLanguage)?.RecruitEmployeeCode != CurrentRecruitEmployeeCode)
                return Json(new { message = false, msg = Models.Base.Resources.ValidationMessageRes.DeleteFailed });
            RecruitEmployeeEducationModel oldModel = null;
            // Snapshot taken before Remove, since the row no longer exists afterwards.
            if (AppSettings.AuditingDataEnabled) oldModel = _service.GetById(id, CurrentLanguage);
            try
            {
                _service.Remove(id);
                bool result;
                string message;
                if (_service.OperationResult > 0)
                {
                    result = true;
                    message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    result = false;
                    message = Models.Base.Resources.ValidationMessageRes.DeleteFailed;
                }

                // Only a confirmed removal is audited; a failed delete leaves no audit entry.
                if (result && AppSettings.AuditingDataEnabled) LogDataDelete(oldModel);

                return Json(new { message = result, msg = message });
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Employee Education Error");
                return Json(new { message = false, msg = Models.Base.Resources.ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        /// Same pattern as LogDataSave but logs only the removed entity with the Delete audit type.
        /// </summary>
        private void LogDataDelete(RecruitEmployeeEducationModel oldEntity)
        {
            var request = this.HttpContext.Request;
            int userCode = CurrentUser.ForeignerUserCode;

            string connectionString = CommonHelper.CurrentForeignerSelectedBranch.BranchAppConnection;
            string loggingConnectionString = CommonHelper.CurrentForeignerSelectedBranch.BranchLogConnection;

            Thread thread = new Thread(delegate ()
            {
                string remarks = "Removing Recruit Employee Education";
                string remarksAr = "حذف الموهلات الدراسية للمتقدم الى الوظيفة ";
                var loggingList = new List<LoggingModel>();
                loggingList.Add(new LoggingModel { OldEntity = oldEntity, Remarks = remarks, RemarksAr = remarksAr, AuditType = AuditTypes.Delete });

                LogAsync(request, userCode, loggingList, connectionString, loggingConnectionString);
            });
            thread.IsBackground = true;
            thread.Start();

        }

        #endregion

    }
}
