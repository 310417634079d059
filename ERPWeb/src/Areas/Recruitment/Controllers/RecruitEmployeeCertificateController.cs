/*
 * Serves the signed-in job applicant's own certificate records to a Kendo grid and edit form, and
 * handles inserts, updates and deletes. Index, both Save actions and Delete first check the
 * RecruitCv module license. Every read or change of certificate rows is limited to the recruit
 * employee code found for the signed-in foreigner user, which is looked up again on each use. A
 * successful save runs inside a transaction scope, moves the uploaded file from the user's temp
 * archive folder into a folder for that certificate, and removes older files there. With data
 * auditing enabled, the prior record is read before the change and an insert, update or delete
 * entry is logged on a background thread.
 */
using BLL.Base;
using BLL.Recruitment.Services;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using ERPWeb.WebModels;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Recruitment;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Transactions;
using System.Web.Mvc;

namespace ERPWeb.Areas.Recruitment.Controllers
{
    [MyAuthorizeForeigner]
    public class RecruitEmployeeCertificateController : BaseForeignerController
    {
        #region CTOR

        /// <summary>
        /// Certificate data access. After Save or Remove, its OperationResult decides the outcome:
        /// a value above zero counts as success.
        /// </summary>
        private readonly IRecruitEmployeeCertificateService _service = null;
        /// <summary>
        /// Used only to map the signed-in foreigner user to a recruit employee code.
        /// </summary>
        private readonly IRecruitEmployeeService _recruitEmployeeService = null;

        public RecruitEmployeeCertificateController(IRecruitEmployeeCertificateService service, IRecruitEmployeeService recruitEmployeeService)
        {
            _service = service;
            _recruitEmployeeService = recruitEmployeeService;
        }

        // The signed-in applicant's own recruit employee code: the only one whose certificates this screen shows and changes.
        private int CurrentRecruitEmployeeCode => _recruitEmployeeService.GetRecruitEmployeeByForeignerUser(CurrentUser.ForeignerUserCode)?.RecruitEmployeeCode ?? 0;

        #endregion

        #region Index

        [ForeignerAudit]
        public ActionResult Index(int employeeCode)
        {
            // The employeeCode in the request must equal the caller's own code. A value of 0 is
            // refused outright, which also covers a user with no recruit employee record, because
            // the lookup then yields 0.
            if (!AppSettings.ModulesLicenses[SystemModules.RecruitCv] || employeeCode == 0 || employeeCode != CurrentRecruitEmployeeCode)
            {
                return View("Security/UnAuthorizedForeigner");
            }

            ViewBag.EmployeeCode = employeeCode;
            var modelRecruitEmployeeCertificate = new List<RecruitEmployeeCertificateModel>();

            // The list reaches the view through ViewBag. An ajax request gets only the partial
            // markup, to be loaded into a page that is already open.
            modelRecruitEmployeeCertificate = _service.GetAll(CurrentLanguage, employeeCode).Cast<RecruitEmployeeCertificateModel>().ToList();
            ViewBag.modelRecruitEmployeeCertificate = modelRecruitEmployeeCertificate;
            if (Request.IsAjaxRequest())
                return PartialView();
            return View();
        }

        /// <summary>
        /// Grid data source. The employeeCode argument is not used in the query: rows always come
        /// from the caller's own code, and Kendo applies the grid's paging, sorting and filtering
        /// to that list.
        /// </summary>
        public ActionResult RecruitEmployeeCertificate_Read([DataSourceRequest] DataSourceRequest request, int employeeCode)
        {
            var results = _service.GetAll(CurrentLanguage, CurrentRecruitEmployeeCode);
            return Json(results.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region SaveUpdate
        /// <summary>
        /// Opens the edit form. For an existing id, the record must belong to the caller; a missing
        /// record also fails, because a null code never equals an int. Without an id, a blank model
        /// is pre-filled with the caller's code.
        /// </summary>
        public ActionResult Save(int employeeCode, int? id)
        {
            if (!AppSettings.ModulesLicenses[SystemModules.RecruitCv])
            {
                return View("Security/UnAuthorizedForeigner");
            }

            RecruitEmployeeCertificateModel model;
            if (id != null)
            {
                model = _service.GetById(id.Value, CurrentLanguage);
                if (model?.RecruitEmployeeCode != CurrentRecruitEmployeeCode)
                {
                    return View("Security/UnAuthorizedForeigner");
                }
            }
            else
            {
                model = new RecruitEmployeeCertificateModel();
                model.RecruitEmployeeCode = CurrentRecruitEmployeeCode;
            }
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        [HttpPost]
        public ActionResult Save(RecruitEmployeeCertificateModel model)
        {
            if (!AppSettings.ModulesLicenses[SystemModules.RecruitCv])
            {
                return View("Security/UnAuthorizedForeigner");
            }
            // Validation errors go back as JSON rather than a view, because the form posts by
            // ajax.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, d = GetModelError() });
            }

            // A certificate code on the posted model means update. The stored row must belong to
            // the caller, and this is checked before anything is written.
            bool isUpdate = model.RecruitEmployeeCertificateCode.HasValue;
            if (isUpdate && _service.GetById(model.RecruitEmployeeCertificateCode.GetValueOrDefault(), CurrentLanguage)?.RecruitEmployeeCode != CurrentRecruitEmployeeCode)
            {
                return Json(new { success = false, d = ValidationMessageRes.SaveFailed });
            }
            // Overwrites any posted code, so a record can only be saved under the caller's own
            // recruit employee code.
            model.RecruitEmployeeCode = CurrentRecruitEmployeeCode;
            RecruitEmployeeCertificateModel oldEntity = null;

            // The old copy is read before saving so the audit log can hold both the before and
            // after values.
            if (isUpdate && AppSettings.AuditingDataEnabled)
            {
                oldEntity = _service.GetById(model.RecruitEmployeeCertificateCode.GetValueOrDefault(), CurrentLanguage);
            }

            try
            {
                var success = false;
                // Resources that enlist in this scope commit only if Complete runs. A failed save,
                // or an exception from SaveCertificateFile, leaves the scope uncompleted. The file
                // move and deletes are file-system changes and are not undone with it.
                using (var transaction = new TransactionScope(TransactionScopeOption.Required))
                {
                    _service.Save(model);

                    if (_service.OperationResult > 0)
                    {
                        SaveCertificateFile(model);
                        success = true;
                        if (AppSettings.AuditingDataEnabled)
                        {
                            // Re-read after the save so the log records the values as stored.
                            var newEntity = _service.GetById(model.RecruitEmployeeCertificateCode.GetValueOrDefault(), CurrentLanguage);
                            LogDataSave(newEntity, oldEntity);
                        }
                    }

                    if (success)
                    {
                        transaction.Complete();
                    }
                }

                var message = success ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed;
                return Json(new { success, d = message });
            }
            catch (Exception exp)
            {
                // Any exception is logged here, and the action then returns the general error
                // response below.
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Debug, "Save Employee Certificate Error", true);
            }

            return Json(new { success = false, d = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Queues one audit entry for an insert or an update. A null oldEntity marks an insert.
        /// </summary>
        void LogDataSave(RecruitEmployeeCertificateModel newEntity, RecruitEmployeeCertificateModel oldEntity)
        {
            // The request, user code and both branch connection strings are captured here on the
            // request thread. The background thread then works from these copies instead of
            // reaching into the request.
            var request = HttpContext.Request;
            var userCode = CurrentUser.ForeignerUserCode;
            var connectionString = CommonHelper.CurrentForeignerSelectedBranch.BranchAppConnection;
            var loggingConnectionString = CommonHelper.CurrentForeignerSelectedBranch.BranchLogConnection;


            // IsBackground means the thread does not keep the process alive, and the response does
            // not wait for logging to finish.
            var thread = new Thread(t =>
            {
                var model = new LoggingModel();
                model.OldEntity = oldEntity;
                model.NewEntity = newEntity;
                model.Remarks = oldEntity == null ? "Inserting Recruit Employee Certificate" : "Updating Recruit Employee Certificate";
                model.RemarksAr = oldEntity == null ? "إضافة  شهادات المتقدم الى الوظيفة " : "تعديل شهادات  المتقدم الى الوظيفة";
                model.AuditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.Update;

                LogAsync(request, userCode, new List<LoggingModel> { model }, connectionString, loggingConnectionString);
            })
            { IsBackground = true };
            thread.Start();
        }

        /// <summary>
        /// Stores the file in a folder named after the certificate code padded to seven digits; for
        /// example, code 42 gives Certificate\0000042. CertificateFilePath is treated as a file
        /// name inside the user's temp archive folder. A code of 0 on the model gives the folder
        /// 0000000.
        /// </summary>
        private void SaveCertificateFile(RecruitEmployeeCertificateModel model)
        {
            var directoryPath = Path.Combine(Server.MapPath(CurrentBranchModel.RecruitmentFolder + "Certificate"), model.RecruitEmployeeCertificateCode.GetValueOrDefault().ToString("0000000"));

            // An empty file name skips the move. The cleanup below then deletes every file in the
            // folder, since none of them matches.
            if (!string.IsNullOrEmpty(model.CertificateFilePath))
            {
                var tempFolderPath = Server.MapPath(CurrentBranchModel.TempArchiveFolder + CurrentUserFolderName);
                var oldFilePath = Path.Combine(tempFolderPath, model.CertificateFilePath);
                var newFilePath = Path.Combine(directoryPath, model.CertificateFilePath);

                // Both paths must resolve inside their folders. A name containing .. segments, or
                // a rooted name (which Path.Combine returns unchanged), fails this check and
                // nothing moves. A missing temp file also skips the move.
                if (IsInsideFolder(oldFilePath, tempFolderPath) && IsInsideFolder(newFilePath, directoryPath) && System.IO.File.Exists(oldFilePath))
                {
                    if (!Directory.Exists(directoryPath))
                    {
                        Directory.CreateDirectory(directoryPath);
                    }

                    // File.Move throws when the target already exists, so an earlier file with the
                    // same name is deleted first.
                    if (System.IO.File.Exists(newFilePath))
                    {
                        System.IO.File.Delete(newFilePath);
                    }

                    System.IO.File.Move(oldFilePath, newFilePath);

                }
            }

            // Keeps only the file named on the model; every other file left from earlier uploads
            // is deleted.
            if (Directory.Exists(directoryPath))
            {
                var files = new DirectoryInfo(directoryPath).GetFiles()
                    .Where(file => model.CertificateFilePath != file.Name);
                foreach (var file in files)
                {
                    file.Delete();
                }
            }

        }

        /// <summary>
        /// Returns true when path resolves to a location under folder. A separator is appended so
        /// that a sibling with the same prefix fails: with folder C:\R\0000042, the path
        /// C:\R\00000420\a.pdf does not start with C:\R\0000042\. The comparison ignores case.
        /// </summary>
        private static bool IsInsideFolder(string path, string folder)
        {
            var fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        #region Delete
        /// <summary>
        /// Deletes a certificate row after checking that it belongs to the caller; a missing row
        /// fails the same check. This action does not itself touch the certificate's file folder.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!AppSettings.ModulesLicenses[SystemModules.RecruitCv])
            {
                return View("Security/UnAuthorizedForeigner");
            }
            if (_service.GetById(id, CurrentLanguage)?.RecruitEmployeeCode != CurrentRecruitEmployeeCode)
            {
                return Json(new { success = false, d = ValidationMessageRes.DeleteFailed });
            }

            RecruitEmployeeCertificateModel oldEntity = null;

            if (AppSettings.AuditingDataEnabled)
            {
                oldEntity = _service.GetById(id, CurrentLanguage);
            }

            try
            {
                // No transaction scope is used here. Success is judged only from OperationResult.
                _service.Remove(id);

                bool success;
                string message;
                if (_service.OperationResult > 0)
                {
                    success = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    success = false;
                    message = ValidationMessageRes.DeleteFailed;
                }

                if (success && AppSettings.AuditingDataEnabled)
                {
                    // The delete is logged only when the removal succeeded, using the record read
                    // before the removal.
                    LogDataDelete(oldEntity);
                }

                return Json(new { success, d = message });
            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Debug, "Delete Employee Certificate Error", true);
            }

            return Json(new { success = false, d = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Logs a delete entry that holds only the old record. Like LogDataSave, it captures the
        /// request data first and writes on a background thread.
        /// </summary>
        void LogDataDelete(RecruitEmployeeCertificateModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.ForeignerUserCode;
            var connectionString = CommonHelper.CurrentForeignerSelectedBranch.BranchAppConnection;
            var loggingConnectionString = CommonHelper.CurrentForeignerSelectedBranch.BranchLogConnection;

            var thread = new Thread(t =>
            {
                var remarks = "Removing Recruit Employee Certificate";
                var remarksAr = "حذف  شهادات المتقدم الى الوظيفة ";
                var log = new List<LoggingModel>
                                {
                                    new LoggingModel
                                        {
                                            OldEntity = oldEntity,
                                            Remarks = remarks,
                                            RemarksAr = remarksAr,

                                            AuditType =  AuditTypes.Delete
                                        }
                                };

                LogAsync(request, userCode, log, connectionString, loggingConnectionString);
            })
            { IsBackground = true };
            thread.Start();
        }
        #endregion

    }


}
