/*
 * Maintains background-event records through BackgroundEventRepository and keeps one uploaded
 * image per record on disk under ~/_DC/BackgroundEventFils/{Code}. Index and the grid read list
 * the records, and the GET Save builds either the stored record or a blank one. The POST Save
 * writes the model and then reads the repository's OperationResult to decide success, the record
 * code and the reply. Only after a positive result does it move the uploaded file out of the
 * user's temporary archive folder and, when data auditing is enabled, queue an audit entry on a
 * background thread. Delete follows the same order: it snapshots the record for the audit, removes
 * it, clears its folder, then logs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using BLL.Base;
using BLL.Common;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Logging;
using Models.Common;

namespace ERPWeb.Controllers
{
    public class BackgroundEventController : BaseController
    {
        /// <summary>
        /// Virtual root for every stored file, with paths built as DcRootFolder +
        /// "/BackgroundEventFils/" + Code, so record 7 maps to ~/_DC/BackgroundEventFils/7.
        /// </summary>
        public string DcRootFolder => "~/_DC";

        // GET: BackgroundEvent
        [Audit]
        public ActionResult Index()
        {

            // The privilege is checked inline here, while the grid read relies on the permission
            // attribute instead.
            if (!CommonHelper.CheckAuthorization((int)SecurityPrivilegeIDs.BackgroundEventLogin))
            {
                return View(UnAuthorized);
            }
            return View();
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.BackgroundEventLogin })]
        public ActionResult BackgroundEvent_Read([DataSourceRequest] DataSourceRequest request)
        {
            // A repository is created per request for the current connection string and language,
            // and ToDataSourceResult applies the grid's paging, sorting and filtering to whatever
            // GetAll returns.
            var BackgroundEventRepository = new BackgroundEventRepository(ConnectionString, CurrentLanguage);
            return Json(BackgroundEventRepository.GetAll().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult Save(int? id)
        {
            // A missing id means a new record and needs the add privilege, while an id means
            // editing and needs the edit privilege.
            if (!CommonHelper.CheckAuthorization(!id.HasValue ? (int)SecurityPrivilegeIDs.BackgroundEventAdd : (int)SecurityPrivilegeIDs.BackgroundEventEdit))
            {
                return View(UnAuthorized);
            }

            var ss=GetClientDateTime(DateTime.UtcNow);

            BackgroundEventModel model;
            var BackgroundEventRepository = new BackgroundEventRepository(ConnectionString, CurrentLanguage);

            // Editing loads the stored record by id, and a new record starts with both ends of its
            // date range at the current UTC time.
            if (id.HasValue)
                model = BackgroundEventRepository.GetById(id.Value);
            else
            {
                model = new BackgroundEventModel();
                model.DateFtom = DateTime.UtcNow;
                model.DateTo = DateTime.UtcNow;
            }

            // Ajax callers get the partial view for embedding, and direct navigation gets the full
            // page.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }


        [HttpPost]
        public ActionResult Save(BackgroundEventModel model)
        {
            if (!CommonHelper.CheckAuthorization(1313))
            {
                return View(UnAuthorized);
            }

            // Invalid input is answered as JSON with state false and the collected model errors,
            // before the repository is touched.
            if (!ModelState.IsValid)
            {
                return Json(new { state = false, message = GetModelError() });
            }

            // A Code on the posted model marks an update, and the stored record is read before the
            // edit, only when auditing is on, so the audit can compare old and new values.
            bool isUpdateAuditActionType = model.Code.HasValue;
            BackgroundEventModel oldEntity = null;
            BackgroundEventRepository BackgroundEventRepository = new BackgroundEventRepository(ConnectionString, CurrentLanguage);
            if (isUpdateAuditActionType && AppSettings.AuditingDataEnabled)
            {
                oldEntity = BackgroundEventRepository.GetById(model.Code.Value);
            }
            try
            {
               
                if (model.Code.HasValue)
                {
                    // ClientCode comes from the base controller as a string, so a non-numeric
                    // value throws here and ends in the general-error reply.
                    model.ClientCode = Int32.Parse(ClientCode);
                    BackgroundEventRepository.Edit(model);
                }

                else
                {
                    model.ClientCode = Int32.Parse(ClientCode);
                    model.Code = BackgroundEventRepository.Add(model);
                }

                bool state = false;
                string message = string.Empty;
                // OperationResult drives the outcome: a positive value means success and is used
                // as the record code, -2 selects the overlap message, and any other value (zero or
                // another negative) reports a failed save.
                if (BackgroundEventRepository.OperationResult > 0)
                {
                    // Code is reset from OperationResult after both add and edit, so the file
                    // folder and the audit lookup use the value the repository reported; for
                    // example, an add returning 15 puts the image under
                    // .../BackgroundEventFils/15.
                    model.Code = BackgroundEventRepository.OperationResult;
                    // Files move only after the record is stored, so a failed save leaves the
                    // upload in the temporary folder.
                    SaveFileToDisk(model);
                    state = true;
                    message = ValidationMessageRes.SaveSuccess;

                    if (AppSettings.AuditingDataEnabled)
                    {
                        // oldEntity is null for an insert, which is how the logger tells an insert
                        // from an update.
                        LogDataSave(model.Code.Value, oldEntity);
                    }
                }
                else if (BackgroundEventRepository.OperationResult == -2)
                {
                    state = false;
                    message = ValidationMessageRes.MsgOverlapBetweenLabe;
                }
                else
                {
                    state = false;
                    message = ValidationMessageRes.SaveFailed;
                }

                return Json(new { state, message });
            }
            catch (Exception ex)
            {
                // Any exception, including one from parsing or file I/O, is logged and falls
                // through to the general-error reply below.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save BackgroundEvent  Type Error", false);
            }

            return Json(new { state = false, message = ValidationMessageRes.GeneralError });
        }


        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CommonHelper.CheckAuthorization((int)SecurityPrivilegeIDs.BackgroundEventDelete))
            {
                return View(UnAuthorized);
            }

            try
            {
                var BackgroundEventRepository = new BackgroundEventRepository(ConnectionString, CurrentLanguage);
                BackgroundEventModel oldEntity = null;

                // The record is read before deletion because the audit needs it as the old entity
                // and it cannot be read afterwards.
                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntity = BackgroundEventRepository.GetById(id);
                }
                BackgroundEventRepository.Delete(id);

                bool state = false;
                string message = string.Empty;
                if (BackgroundEventRepository.OperationResult > 0)
                {
                    // With auditing off, oldEntity is null, and a stub carrying only Code is
                    // enough because DeleteFileFromDisk uses nothing else.
                    DeleteFileFromDisk(oldEntity ?? new BackgroundEventModel { Code = id });
                    state = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    state = false;
                    message = ValidationMessageRes.DeleteFailed;
                }

                // Deletions are audited only when they succeeded.
                if (state && AppSettings.AuditingDataEnabled)
                {
                    LogDataDelete(oldEntity);
                }
                return Json(new { state, message });
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete BackgroundEvent Error", false);
            }

            return Json(new { state = false, message = ValidationMessageRes.GeneralError });
        }

        #region Helpers 

        /// <summary>
        /// Reads the saved record back so the audit holds the stored values, then writes the log on
        /// a separate thread so the response does not wait for it. The request, user code and both
        /// connection strings are copied into locals on the request thread, so the thread works
        /// with fixed values rather than the controller's request-bound properties.
        /// </summary>
        private void LogDataSave(int Code, BackgroundEventModel oldEntity)
        {
            HttpRequestBase Request = HttpContext.Request;
            int UserCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;
            BackgroundEventRepository BackgroundEventRepository = new BackgroundEventRepository(ConnectionString, CurrentLanguage);
            BackgroundEventModel newEntity = BackgroundEventRepository.GetById(Code);
            // IsBackground lets the process exit without waiting for this thread, and nothing
            // joins it, so logging failures never reach the caller.
            Thread thread = new Thread(delegate (object t)
            {
                // A null oldEntity marks an insert; otherwise the entry is an update carrying both
                // snapshots, with English and localized remarks.
                var log = new LoggingModel
                {
                    OldEntity = oldEntity,
                    NewEntity = newEntity,
                    Remarks = oldEntity == null ? "Inserting BackgroundEvent  " : "Updating BackgroundEvent",
                    RemarksAr = oldEntity == null ? " اضافة تغير خلفية شاشه الدخول " : "تعديل تغير خلفية شاشه الدخول",
                    AuditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.Update
                };
                LogAsync(Request, UserCode, SystemMenus.BackgroundEvent, new List<LoggingModel> { log },
                    connectionString, loggingConnectionString);
            })
            { IsBackground = true };
            thread.Start();
        }
        /// <summary>
        /// Uses the same capture-then-thread pattern as LogDataSave, but the delete entry carries
        /// only the old entity.
        /// </summary>
        private void LogDataDelete(BackgroundEventModel oldEntity)
        {
            HttpRequestBase Request = HttpContext.Request;
            int UserCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;
            Thread thread = new Thread(delegate (object t)
            {
                string remarks = "Removing BackgroundEvent";
                string remarksAr = "حذف تغير خلفية شاشه الدخول";

                var auditingDetails = new List<LoggingModel>();
                auditingDetails.Add(new LoggingModel { OldEntity = oldEntity, Remarks = remarks, RemarksAr = remarksAr, AuditType = AuditTypes.Delete });

                LogAsync(Request, UserCode, SystemMenus.BackgroundEvent, auditingDetails,
                    connectionString, loggingConnectionString);
            })
            { IsBackground = true };
            thread.Start();
        }
        /// <summary>
        /// Moves the uploaded image from the current user's temporary archive folder for the
        /// selected branch into the record's folder, then deletes every other file there, so the
        /// folder keeps at most the current image. Path.GetFileName keeps only the name part of
        /// FileName for both the source and the target. For example, Code 15 with FileName "bg.png"
        /// moves the temporary bg.png to ~/_DC/BackgroundEventFils/15/bg.png and removes an older
        /// 15/old.jpg. When no upload is waiting, the move is skipped but the cleanup still runs.
        /// </summary>
        private void SaveFileToDisk(BackgroundEventModel   backgroundEventFile)
        {
            //Save
            var TargetFolder = Path.Combine(Server.MapPath(DcRootFolder + "/BackgroundEventFils/" + backgroundEventFile.Code.ToString()));

            var sourceFile = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName), Path.GetFileName(backgroundEventFile.FileName));
            var targetFile = Path.Combine(TargetFolder, Path.GetFileName(backgroundEventFile.FileName));

            if (System.IO.File.Exists(sourceFile))
            {
                if (!System.IO.Directory.Exists(TargetFolder))
                    System.IO.Directory.CreateDirectory(TargetFolder);

                // File.Move fails when the target already exists, so a same-named earlier file is
                // deleted first.
                if (System.IO.File.Exists(targetFile))
                    System.IO.File.Delete(targetFile);

                System.IO.File.Move(sourceFile, targetFile);
            }

            //remove old file
            if (Directory.Exists(TargetFolder))
            {
                // A file is kept only when its name equals FileName exactly.
                var notDeletedfiles = new DirectoryInfo(TargetFolder).GetFiles().Where(file => backgroundEventFile.FileName != file.Name);
                foreach (var file in notDeletedfiles)
                    file.Delete();
            }
        }
        /// <summary>
        /// Looks up the current background-image record through GetBackgroundImage and sets its
        /// FileName to a URL: the stored file under the record's folder if it exists on disk,
        /// otherwise the default image in ~/Content.
        /// </summary>
        public void getImage()
        {
           var backgoundRepository = new BackgroundEventRepository(ConnectionString, CurrentLanguage);
            BackgroundEventModel model = backgoundRepository.GetBackgroundImage(ConnectionString);


            string path = DcRootFolder + "/BackgroundEventFils/" + model.Code.ToString() + "/" + model.FileName;
            if (!System.IO.Directory.Exists(Server.MapPath(path)))
                System.IO.Directory.CreateDirectory(Server.MapPath(path));
            if (!System.IO.Directory.Exists(Server.MapPath(path)))
                System.IO.Directory.CreateDirectory(Server.MapPath(path));
            string missingImageURL1 = path;
            if (System.IO.File.Exists(Server.MapPath(missingImageURL1)))
            {
                model.FileName = Url.Content(missingImageURL1);
            }
            else
            {
                missingImageURL1 = "~/Content/anymnousImage.png";
                model.FileName = Url.Content(missingImageURL1);
            }

        }

        /// <summary>
        /// Empties the record's folder by deleting its files and, recursively, its subfolders, but
        /// leaves the folder itself; a missing folder makes this a no-op.
        /// </summary>
        private void DeleteFileFromDisk(BackgroundEventModel  model)
        {
            var directory = new DirectoryInfo(Server.MapPath(DcRootFolder + "/BackgroundEventFils/" + model.Code.ToString()));
            if (!directory.Exists)
                return;
            foreach (var fi in directory.GetFiles())
            {
                fi.Delete();
            }
            foreach (var dir in directory.GetDirectories())
            {
                dir.Delete(true);
            }
        }
        #endregion
    }
}
