/*
 * Lets a signed-in applicant list, add, edit and delete their own training records and attach a
 * certificate file to each. Every action first checks the Recruitment module licence. Each action
 * also compares the record's RecruitEmployeeCode with CurrentRecruitEmployeeCode, the applicant
 * found from CurrentUser.ForeignerUserCode. On save, the service write, the move of the uploaded
 * certificate from the user's temp archive folder and the optional audit log run in that order
 * inside one TransactionScope. When data auditing is on, the record is read before the change so
 * the background audit log can hold the old and new states.
 */
namespace ERPWeb.Areas.Recruitment.Controllers
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Mvc;
    using AutoMapper;
    using BLL.Base;
    using BLL.Recruitment.Services;
    using DAL.Base;
    using Helper;
    using Kendo.Mvc.Extensions;
    using Kendo.Mvc.UI;
    using Models.Base;
    using Models.Recruitment;
    using Models.Recruitment.ViewModel;
    using Models.Recruitment.ViewResult;
    using ERPWeb.Controllers;
    using BLL.Base;
    using ERPWeb.Helper;
    using System;
    using Models.Base.Resources;
    using BLL.Common;
    using Models.Logging;
    using System.Threading;
    using static BLL.Base.LogInterface;
    using System.IO;
    using System.Transactions;
    using DALTATOTransaction = global::DALTATOTransaction.DALTATOTransaction;

    [MyAuthorizeForeigner]
    public class RecruitEmployeeTrainingController : BaseForeignerController
    {
        private readonly IRecruitEmployeeTrainingService _service;
        private readonly IRecruitEmployeeService _recruitEmployeeService;


        public RecruitEmployeeTrainingController(IRecruitEmployeeTrainingService service, IRecruitEmployeeService recruitEmployeeService)
        {
            _service = service;
            _recruitEmployeeService = recruitEmployeeService;

        }

        // The signed-in applicant's own recruit employee code: the only one whose trainings this screen shows and changes.
        private int CurrentRecruitEmployeeCode => _recruitEmployeeService.GetRecruitEmployeeByForeignerUser(CurrentUser.ForeignerUserCode)?.RecruitEmployeeCode ?? 0;

        [ForeignerAudit]
        public ActionResult Index(int employeeCode)
        {
            // Zero is rejected on its own because CurrentRecruitEmployeeCode is also 0 when the
            // user has no recruit employee record, and the equality test alone would then pass.
            if (!AppSettings.ModulesLicenses[SystemModules.Recruitment] || employeeCode == 0 || employeeCode != CurrentRecruitEmployeeCode)
            {
                return View("Security/UnAuthorizedForeigner");
            }

            ViewBag.EmployeeCode = employeeCode;
            List<RecruitEmployeeTrainingModel> model = new List<RecruitEmployeeTrainingModel>();
            // The list is placed in ViewBag rather than passed as the view model, so the view
            // reads it from ViewBag.modelRecruitEmployeeTraining.
            model = _service.GetAll(CurrentLanguage, employeeCode).Cast<RecruitEmployeeTrainingModel>().ToList();

            ViewBag.modelRecruitEmployeeTraining = model;



            // AJAX callers get only the partial markup to insert into an existing page; other
            // requests get the full view with its layout.
            if (Request.IsAjaxRequest())
            {
                return PartialView();
            }

            return View();
        }

        public ActionResult RecruitEmployeeTraining_Read([DataSourceRequest] DataSourceRequest request, int employeeCode)
        {
            // The employeeCode argument is not used here: the grid always receives the signed-in
            // applicant's trainings, whatever code the client sends.
            var model = _service.GetAll(CurrentLanguage, CurrentRecruitEmployeeCode);
            return Json(model.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [ForeignerAudit]
        public ActionResult Save(int employeeCode, int? id)
        {
            if (!AppSettings.ModulesLicenses[SystemModules.Recruitment])
            {
                return View("Security/UnAuthorizedForeigner");
            }

            RecruitEmployeeTrainingModel modelRecruitEmployeeTraining;
            if (id.HasValue)
            {
                modelRecruitEmployeeTraining = _service.GetById(id.Value, CurrentLanguage);
                // If the id does not exist, GetById gives null, the null-conditional yields null,
                // and null never equals an int, so the user sees the unauthorized view.
                if (modelRecruitEmployeeTraining?.RecruitEmployeeCode != CurrentRecruitEmployeeCode)
                {
                    return View("Security/UnAuthorizedForeigner");
                }




            }

            else
            {
                // A new record is tied to the current applicant up front, so the form never
                // carries another applicant's code.
                modelRecruitEmployeeTraining = new RecruitEmployeeTrainingModel();
                modelRecruitEmployeeTraining.RecruitEmployeeCode = CurrentRecruitEmployeeCode;

            }

            if (Request.IsAjaxRequest())
            {
                return PartialView(modelRecruitEmployeeTraining);
            }


            return View(modelRecruitEmployeeTraining);
        }

        [HttpPost]
        public ActionResult Save(RecruitEmployeeTrainingModel model)
        {
            if (!AppSettings.ModulesLicenses[SystemModules.Recruitment])
            {
                return View("Security/UnAuthorizedForeigner");
            }

            if (ModelState.IsValid)
            {
                // A model with no RecruitEmployeeTrainingCode is an insert; one with a code is an
                // update of an existing row.
                var isNew = !model.RecruitEmployeeTrainingCode.HasValue;
                // Ownership is checked against the stored row, not the posted RecruitEmployeeCode.
                // A missing row gives null and fails the check the same way as a row owned by
                // someone else.
                if (!isNew && _service.GetById(model.RecruitEmployeeTrainingCode.Value, CurrentLanguage)?.RecruitEmployeeCode != CurrentRecruitEmployeeCode)
                {
                    return Json(new { OperationStatus = false, Message = ValidationMessageRes.SaveFailed });
                }
                // Overwrites whatever code was posted, so a save can never move a training to
                // another applicant.
                model.RecruitEmployeeCode = CurrentRecruitEmployeeCode;

                RecruitEmployeeTrainingModel oldEntity = null;
                // The old state is read before Save changes the row; reading it afterwards would
                // give the new values.
                if (!isNew && AppSettings.AuditingDataEnabled)
                {
                    oldEntity = _service.GetById(model.RecruitEmployeeTrainingCode.Value, CurrentLanguage);
                }

                try
                {
                    bool isSaved = false;
                    // Required joins an ambient transaction if one exists. Disposing the scope
                    // without Complete rolls back the database work, which happens on a failed
                    // save and on any exception thrown inside it.
                    using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        _service.Save(model);
                        // The certificate is moved only after the row is saved, because its
                        // destination folder is named from the training code.
                        if (_service.OperationResult > 0)
                        {
                            //-------------------------- Save Certificate Files
                            SaveCertificateFile(model);

                            isSaved = true;

                            if (AppSettings.AuditingDataEnabled)
                            {
                                // Value is read even for inserts, so after _service.Save the model
                                // must carry the new training code.
                                var newEntity = _service.GetById(model.RecruitEmployeeTrainingCode.Value, CurrentLanguage);
                                LogDataSave(newEntity, oldEntity);
                            }
                        }

                        if (isSaved)
                        {
                            // Complete runs only when OperationResult was positive and the file
                            // step and log start did not throw.
                            transactionScope.Complete();
                        }
                    }
                    string errMessage = isSaved ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed;
                    return Json(new { OperationStatus = isSaved, Message = errMessage });
                }
                catch (Exception ex)
                {
                    // The exception is written to the log and the client gets the general error
                    // rather than the details.
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exceptions, "Save Employee Training Error", true);
                }
                return Json(new { OperationStatus = false, Message = ValidationMessageRes.GeneralError });
            }
            return Json(new { OperationStatus = false, Message = GetModelError() });
        }

        /// <summary>
        /// All request-bound values (request, user code, branch connection strings) are read here
        /// on the request thread and handed to the worker thread, which only builds the log entry
        /// and calls LogAsync. A null oldEntity marks an insert; otherwise the entry is an update.
        /// </summary>
        private void LogDataSave(RecruitEmployeeTrainingModel newEntity, RecruitEmployeeTrainingModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.ForeignerUserCode;
            var connectionString = CommonHelper.CurrentForeignerSelectedBranch.BranchAppConnection;
            var loggingConnectionString = CommonHelper.CurrentForeignerSelectedBranch.BranchLogConnection;


            // A background thread does not keep the process alive, so the save response does not
            // wait for the audit write.
            var logThread = new Thread(t =>
            {
                var logModel = new LoggingModel();
                logModel.OldEntity = oldEntity;
                logModel.NewEntity = newEntity;
                logModel.Remarks = oldEntity == null ? "Inserting Recruit Employee Training" : "Updating Recruit Employee Training";
                logModel.RemarksAr = oldEntity == null ? "إضافة  بيانات التدريب  للمتقدم الى الوظيفة " : "تعديل بيانات التدريب للمتقدم الى الوظيفة";
                logModel.AuditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.Updating;
                LogAsync(request, userCode, new List<LoggingModel> { logModel },
                    connectionString, loggingConnectionString);
            })
            { IsBackground = true };

            logThread.Start();
        }

        /// <summary>
        /// Puts the posted certificate in the training's own folder and leaves only that file
        /// there. The folder name is the training code padded to seven digits, for example 42 gives
        /// "0000042" under RecruitmentFolder + "Training". If CertificateFilePath is set and the
        /// file exists in the user's temp archive folder, it is moved in, replacing any file with
        /// the same name. Every other file in the folder is then deleted, so with a.pdf and b.pdf
        /// present and CertificateFilePath "b.pdf", only b.pdf remains. An empty path empties the
        /// folder. The name comparison is case-sensitive.
        /// </summary>
        private void SaveCertificateFile(RecruitEmployeeTrainingModel model)
        {
            var trainingFolder = Path.Combine(
                    Server.MapPath(CurrentBranchModel.RecruitmentFolder + "Training"),
                     model.RecruitEmployeeTrainingCode.GetValueOrDefault().ToString("0000000"));

            if (!string.IsNullOrEmpty(model.CertificateFilePath))
            {
                var tempFolder = Server.MapPath(CurrentBranchModel.TempArchiveFolder + CurrentUserFolderName);
                var sourcePath = Path.Combine(tempFolder, model.CertificateFilePath);
                var destPath = Path.Combine(trainingFolder, model.CertificateFilePath);


                // Both paths must resolve inside their folders, so a name containing ".." or a
                // rooted path is not moved. A name that is not in the temp folder is skipped
                // without error.
                if (IsInsideFolder(tempFolder, sourcePath) && IsInsideFolder(trainingFolder, destPath)
                    && System.IO.File.Exists(sourcePath))
                {
                    if (!Directory.Exists(trainingFolder))
                    {
                        Directory.CreateDirectory(trainingFolder);
                    }

                    // File.Move throws if the target already exists, so an earlier copy with the
                    // same name is removed first.
                    if (System.IO.File.Exists(destPath))
                    {
                        System.IO.File.Delete(destPath);
                    }
                    System.IO.File.Move(sourcePath, destPath);
                }
            }

            if (Directory.Exists(trainingFolder))
            {
                foreach (FileInfo file in new DirectoryInfo(trainingFolder).GetFiles()
                        .Where(file => model.CertificateFilePath != file.Name))
                {
                    file.Delete();
                }
            }
        }

        /// <summary>
        /// Normalises the folder to its full path with exactly one trailing separator before the
        /// prefix test. For example, root "C:\temp\" matches "C:\temp\a.pdf" but not
        /// "C:\temp2\a.pdf". The comparison ignores case.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            var root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                       + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }


        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!AppSettings.ModulesLicenses[SystemModules.Recruitment])
            {
                return View("Security/UnAuthorizedForeigner");
            }
            // Same ownership rule as Save: an unknown id or another applicant's record gives
            // DeleteFailed without removing anything.
            if (_service.GetById(id, CurrentLanguage)?.RecruitEmployeeCode != CurrentRecruitEmployeeCode)
            {
                return Json(new { OperationStatus = false, Message = ValidationMessageRes.DeleteFailed });
            }

            // Read before Remove, since the row cannot be fetched once it is deleted.
            RecruitEmployeeTrainingModel oldEntity = null;
            if (AppSettings.AuditingDataEnabled)
            {
                oldEntity = _service.GetById(id, CurrentLanguage);
            }

            try
            {
                _service.Remove(id);

                // A positive OperationResult from the service is taken as success; zero or less
                // reports DeleteFailed.
                bool isValidOpr = (_service.OperationResult > 0);
                string errMessage = isValidOpr ? ValidationMessageRes.DeleteSuccess : ValidationMessageRes.DeleteFailed;

                if (isValidOpr && AppSettings.AuditingDataEnabled)
                {
                    LogDataDelete(oldEntity);
                }

                return Json(new { OperationStatus = isValidOpr, Message = errMessage });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exceptions, "Delete Employee Training Error", true);
            }
            return Json(new { OperationStatus = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Same thread pattern as LogDataSave: values are captured on the request thread and a
        /// single Delete entry holding only the old entity is passed to LogAsync.
        /// </summary>
        private void LogDataDelete(RecruitEmployeeTrainingModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.ForeignerUserCode;
            var connectionString = CommonHelper.CurrentForeignerSelectedBranch.BranchAppConnection;
            var loggingConnectionString = CommonHelper.CurrentForeignerSelectedBranch.BranchLogConnection;


            var logThread = new Thread(t =>
            {
                var message = "Removing Recruit Employee Training";
                var messageAr = "حذف بيانات التدريب للمتقدم الى الوظيفة ";
                var logModel = new List<LoggingModel>();

                logModel.Add(new LoggingModel()
                {
                    OldEntity = oldEntity,
                    Remarks = message,
                    RemarksAr = messageAr,
                    AuditType = AuditTypes.Delete
                });

                LogAsync(request, userCode, logModel,
                    connectionString, loggingConnectionString);
            })
            { IsBackground = true };

            logThread.Start();
        }




    }
}
