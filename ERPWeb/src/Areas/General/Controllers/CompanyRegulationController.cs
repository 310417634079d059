/*
 * Maintains company regulation records and their attached files through a grid, an add/edit form,
 * save and delete posts, and an endpoint that streams a stored file. Saving and deleting put the
 * database change and the matching file move or delete inside one TransactionScope, which
 * completes only on success, so a file operation that throws rolls the database change back.
 * Uploaded files wait in a per-user temp folder of the selected branch and are moved into that
 * branch's regulation folder after a successful save. Every file path is resolved through
 * GetPathInFolder, which rejects names that lead outside their folder. When data auditing is
 * enabled, successful saves and deletes are logged on background threads.
 */
#region

using BLL.Base;
using BLL.Common;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Common.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Transactions;
using System.Web;
using System.Web.Mvc;

#endregion

namespace ERPWeb.Areas.General.Controllers
{
    public class CompanyRegulationController : BaseController
    {
        #region Actions

        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)CommonPrivileges.ViewCompanyRegulation))
                return View(UnAuthorized);

            return View();
        }

        public ActionResult CompanyRegulation_Read([DataSourceRequest] DataSourceRequest request)
        {
            var rep = new CompanyRegulationRepository(ConnectionString, CurrentLanguage);
            var data = rep.GetAll();

            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult Save(int? id)
        {
            // The form needs ModifyCompanyRegulation for both adding and editing, while the save
            // post checks EditCompanyRegulation.
            var privilege = CommonPrivileges.ModifyCompanyRegulation;
            if (!CheckAuthorization((int)privilege))
                return View(UnAuthorized);

            CompanyRegulationModel model;
            var regulationRep = new CompanyRegulationRepository(ConnectionString, CurrentLanguage);

            // New records are pre-filled with the current user and the current UTC time converted
            // to the client's time.
            if (id != null)
                model = regulationRep.GetById(id.Value);
            else
                model = new CompanyRegulationModel
                {
                    CreatedBy = CurrentUser.UserCode,
                    CreationDate = GetClientDateTime(DateTime.UtcNow)
                };

            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        [HttpPost]
        public ActionResult Save(CompanyRegulationModel model)
        {
            if (!CheckAuthorization((int)CommonPrivileges.EditCompanyRegulation))
                return View(UnAuthorized);

            // Validation errors go back as JSON before any database or file work starts.
            if (!ModelState.IsValid)
                return Json(new { success = false, message = GetModelError() });

            try
            {
                string message;
                bool success;

                var rep = new CompanyRegulationRepository(ConnectionString, CurrentLanguage);
                CompanyRegulationModel oldEntity = null;

                // The stored record is read before the change and outside the transaction so the
                // audit log can compare old and new values; it stays null for new records and when
                // auditing is off.
                if (model.CompanyRegulationCode != null && AppSettings.AuditingDataEnabled)
                    oldEntity = rep.GetById(model.CompanyRegulationCode.Value);

                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    // A non-null code means update; otherwise Add inserts the record, and its
                    // returned code is written back so the audit log can reload the record by it.
                    if (model.CompanyRegulationCode != null)
                        rep.Edit(model);
                    else
                        model.CompanyRegulationCode = rep.Add(model);

                    // OperationResult above zero means success, -1 means the file is a duplicate,
                    // and any other value is a plain failure.
                    if (rep.OperationResult > 0)
                    {
                        // The file is moved only after the database reports success; if the move
                        // throws, the scope is never completed, the insert or update rolls back,
                        // and the catch replies with GeneralError.
                        SaveFileToDisk(model);
                        success = true;
                        message = ValidationMessageRes.SaveSuccess;
                    }
                    else if (rep.OperationResult == -1)
                    {
                        success = false;
                        message = CompanyRegulationRes.MsgDuplicateFile;
                    }
                    else
                    {
                        success = false;
                        message = ValidationMessageRes.SaveFailed;
                    }

                    if (success)
                        scope.Complete();
                }

                // Auditing starts only for successful saves, after the transaction scope has been
                // disposed.
                if (success && AppSettings.AuditingDataEnabled)
                    LogDataSave(model.CompanyRegulationCode.GetValueOrDefault(), oldEntity);

                return Json(new { success, message });
            }
            catch (Exception exception)
            {
                LogInterface.WriteLog(exception.ToString(), LogInterface.LogCategory.Error, "Save Company Regulation Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Request, user code and connection strings are read into locals on the request thread,
        /// and the background thread's lambda works from those captured locals. The thread reloads
        /// the record by its code so the saved state is logged as NewEntity, and it marks the entry
        /// as adding when there is no old entity, otherwise as editing. IsBackground lets the
        /// process exit without waiting for the thread.
        /// </summary>
        private void LogDataSave(int companyRegulationCode, CompanyRegulationModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            var thread = new Thread(_ =>
            {
                var regulationRep = new CompanyRegulationRepository(connectionString, CurrentLanguage);
                var regulationModel = regulationRep.GetById(companyRegulationCode);
                var loggingModel = new LoggingModel
                {
                    NewEntity = regulationModel,
                    OldEntity = oldEntity,
                    Remarks = oldEntity == null ? "Inserting new Regulation for Company" : "Updating Company Regulation",
                    RemarksAr = oldEntity == null ? "إضافة لائحة جديدة للشركة" : "تعديل لائحة الشركة",
                    AuditType = oldEntity == null ? AuditTypes.Adding : AuditTypes.Editing
                };

                LogAsync(request,
                    userCode,
                    SystemMenus.APS_CompanyRegulation,
                    new List<LoggingModel> { loggingModel },
                    connectionString,
                    loggingConnectionString);
            }) { IsBackground = true };

            thread.Start();
        }

        /// <summary>
        /// Nothing happens when the temp file is absent, so an edit without a new upload keeps the
        /// current file. Otherwise the target folder is created if needed and a file of the same
        /// name is deleted first, because File.Move throws when the destination already exists.
        /// </summary>
        private void SaveFileToDisk(CompanyRegulationModel model)
        {
            var path = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.CompanyRegulationFolder ?? ""));

            var newFilePath = GetPathInFolder(path, model.FilePath);
            // The temp folder is the branch's TempArchiveFolder with CurrentUserFolderName
            // appended, which keeps each user's pending uploads apart.
            var tempFolderPath = Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName);
            var tempFilePath = GetPathInFolder(tempFolderPath, model.FilePath);

            if (System.IO.File.Exists(tempFilePath))
            {
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);

                if (System.IO.File.Exists(newFilePath))
                    System.IO.File.Delete(newFilePath);

                System.IO.File.Move(tempFilePath, newFilePath);
            }
        }

        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CheckAuthorization((int)CommonPrivileges.DeleteCompanyRegulation))
                return View(UnAuthorized);

            try
            {
                var success = false;
                string message;

                var rep = new CompanyRegulationRepository(ConnectionString, CurrentLanguage);
                // The record is read before deletion so its FilePath is still known for removing
                // the file and its values can go to the audit log.
                var model = rep.GetById(id);

                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    rep.Delete(id);

                    if (rep.OperationResult > 0)
                    {
                        // The file is deleted inside the scope after the row; if that throws, the
                        // row deletion is rolled back and the catch reports GeneralError.
                        DeleteFileFromDisk(model);
                        success = true;
                        message = ValidationMessageRes.DeleteSuccess;
                    }
                    else
                        message = ValidationMessageRes.DeleteFailed;

                    if (success)
                        scope.Complete();
                }

                if (success && AppSettings.AuditingDataEnabled)
                    LogDataDelete(model);

                return Json(new { success, message });
            }
            catch (Exception exception)
            {
                LogInterface.WriteLog(exception.ToString(), LogInterface.LogCategory.Error, "Delete Company Regulation Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Logs only the old entity, since nothing remains after the deletion; like LogDataSave, it
        /// reads request data into locals and runs on a background thread.
        /// </summary>
        private void LogDataDelete(CompanyRegulationModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            var thread = new Thread(_ =>
            {
                var loggingModel = new LoggingModel
                {
                    OldEntity = oldEntity,
                    Remarks = "Removing Company Regulation",
                    RemarksAr = "حذف لائحة الشركة",
                    AuditType = AuditTypes.Deleting
                };

                LogAsync(request,
                    userCode,
                    SystemMenus.APS_CompanyRegulation,
                    new List<LoggingModel> { loggingModel },
                    connectionString,
                    loggingConnectionString);
            }) { IsBackground = true };

            thread.Start();
        }

        /// <summary>
        /// A missing file is ignored, so deleting a record whose file is already gone still
        /// succeeds.
        /// </summary>
        private void DeleteFileFromDisk(CompanyRegulationModel model)
        {
            var path = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.CompanyRegulationFolder ?? ""));

            var oldFilePath = GetPathInFolder(path, model.FilePath);
            if (System.IO.File.Exists(oldFilePath))
                System.IO.File.Delete(oldFilePath);
        }

        /// <summary>
        /// Resolves the folder and the file name to absolute paths and throws
        /// UnauthorizedAccessException unless the result lies inside the folder, ignoring case. The
        /// prefix always ends with a separator, so C:\Regs2\a.pdf does not pass for the folder
        /// C:\Regs. For example, folder C:\Regs with a.pdf gives C:\Regs\a.pdf, while ..\web.config
        /// resolves to C:\web.config and is rejected; a rooted file name replaces the folder in
        /// Path.Combine and is rejected in the same way.
        /// </summary>
        private static string GetPathInFolder(string folder, string fileName)
        {
            var basePath = Path.GetFullPath(folder);
            var prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString())
                ? basePath
                : basePath + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(Path.Combine(basePath, fileName));

            if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                throw new UnauthorizedAccessException("The file path is outside the expected folder.");

            return fullPath;
        }

        public ActionResult ShowRegulationFile(string fileName)
        {
            try
            {
                var path = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.CompanyRegulationFolder ?? ""));
                var filePath = GetPathInFolder(path, fileName);

                // The inline disposition asks the browser to show the file instead of downloading
                // it; the MIME type is chosen from the file name's extension.
                Response.AppendHeader("content-disposition", "inline; filename=" + fileName);
                return new FileContentResult(System.IO.File.ReadAllBytes(filePath), MimeMapping.GetMimeMapping(fileName));
            }
            catch (Exception exception)
            {
                // Any failure, including a path rejected by GetPathInFolder or a missing file, is
                // logged and answered with empty content instead of an error page.
                LogInterface.WriteLog(exception.ToString(), LogInterface.LogCategory.Error, "Show Regulation File Error");
            }

            return Content(string.Empty);
        }

        #endregion
    }
}
