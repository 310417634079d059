/*
 * Handles employee candidacy records: a privilege-gated index page, Kendo grid reads, an add/edit
 * form and its post, delete, and a report view. Each action creates its own
 * EmployeeCandidacyRepository from ConnectionString and CurrentLanguage. After a write, the code
 * reads the repository's OperationResult code to choose the JSON result and message. When
 * AppSettings.AuditingDataEnabled is on, Save reads the record before and after the write and
 * Delete reads it before removal. These copies go to background threads that call LogAsync, so the
 * response never waits for the audit log.
 */
namespace ERPWeb.Controllers
{
    using System;
    using System.Web.Mvc;
    using BLL.Base;
    using BLL.Common;
    using ERPWeb.Helper;
    using Kendo.Mvc.Extensions;
    using Kendo.Mvc.UI;
    using Models.Base;
    using Models.Base.Resources;
    using Models.Common;
    using Models.Common.Resources;
    using DALTATOArchitectureBase.Paging;
    using System.Threading;
    using System.Collections.Generic;
    using DALTATOWeb.Helper;
    using BLL.Archive;

    /// <summary>
    /// Defines Employee Candidacy controller
    /// </summary>
    public class EmployeeCandidacyController : BaseController
    {
        #region Actions

        #region Index
        /// <summary>
        /// Displays Employee Candidacy Index page
        /// </summary>
        /// <returns>Employee Candidacy Index view</returns>
        [Audit]
        public ActionResult Index()
        {
            // Without the show privilege the page is replaced by the shared UnAuthorized view.
            if (!CheckAuthorization((int)CommonPrivileges.ShowEmployeeCandidacy))
                return View(UnAuthorized);

            // The months list from CommonHelper is handed to the view through ViewBag for the
            // page's month selection.
            ViewBag.Months = CommonHelper.GetMonths();

            return View();
        }
        #endregion

        #region EmployeeCandidacy_Read
        /// <summary>
        /// Bind Employee Candidacy grid view
        /// </summary>
        /// <param name="request">server side grid request</param>
        /// <param name="srchCandidacySetupCode">Candidacy setup code filter</param>
        /// <param name="srchSectionCode">Section code filter</param>
        /// <returns>Employee Candidacy grid view with records matches given filters</returns>
        public ActionResult EmployeeCandidacy_Read([DataSourceRequest] DataSourceRequest request, int? srchCandidacySetupCode, string srchSectionCode)
        {
            // Uses the same privilege as Index, so a user who cannot open the page cannot load its
            // grid data either.
            if (!CheckAuthorization((int)CommonPrivileges.ShowEmployeeCandidacy))
                return View(UnAuthorized);

            EmployeeCandidacyRepository medicalCatRepo = new EmployeeCandidacyRepository(ConnectionString, CurrentLanguage);
            // The Kendo request is converted into a PagingRequest so the repository does the
            // paging, sorting and filtering, and the paged result is converted back into a
            // DataSourceResult. Both filters are passed through as given, including null.
            PagingResult<EmployeeCandidacyModel> lstMedicalCat = medicalCatRepo.GetEmployeeCandidacyDetails(srchCandidacySetupCode, srchSectionCode, ConvertDataSourceRequestToPagingRequest(request));
            return Json(ConvertPagingResultToDataSourceResult(lstMedicalCat), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region gridCandidacyQuality_Read
        /// <summary>
        /// Bind Employee Candidacy Quality for specific Candidacy grid view
        /// </summary>
        /// <param name="request">server side grid request</param>
        /// <returns>Employee Candidacy Quality grid view with records</returns>
        public ActionResult gridCandidacyQuality_Read([DataSourceRequest] DataSourceRequest request, int? employeeCandidacyID)
        {
            EmployeeCandidacyRepository medicalCatRepo = new EmployeeCandidacyRepository(ConnectionString, CurrentLanguage);
            // The whole quality list for one candidacy is loaded, with a null ID passed straight
            // to the repository.
            System.Collections.Generic.List<EmployeeCandidacyQualityModel> lstCandidacyQuality = medicalCatRepo.GetEmployeeCandidacyQuality(employeeCandidacyID);
            // ToDataSourceResult applies the grid's paging and sorting in memory, unlike
            // EmployeeCandidacy_Read, where the repository pages.
            return Json(lstCandidacyQuality.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Save
        /// <summary>
        /// Displays Add/Update Employee Candidacy view
        /// </summary>
        /// <param name="id">Employee Candidacy Id that needs to be Updated, in case of adding it's null</param>
        /// <returns>Add/Update Employee Candidacy view</returns>
        public ActionResult Save(int? id)
        {
            // Opening the form needs the edit privilege whether id is null (add) or set (edit).
            CommonPrivileges editPrivilege = CommonPrivileges.EditEmployeeCandidacy;
            if (!CheckAuthorization((int)editPrivilege))
                return View(UnAuthorized);

            EmployeeCandidacyRepository readCandidacyrepository = new EmployeeCandidacyRepository(ConnectionString, CurrentLanguage);
            EmployeeCandidacyModel packageModel = new EmployeeCandidacyModel();
            // With id null the empty model is returned, and the view shows it as a new record.
            if (id != null)
            {
                packageModel = readCandidacyrepository.GetById(id.Value);
                // The stored section code is exposed separately through ViewBag for the form.
                ViewBag.SectionCode = packageModel.SectionCode;
                int candidacySetupCode = packageModel.CandidacySetupCode;
                int candidacyTypeCode = 0;
                // Returns whether the candidacy setup has expired and, through the out parameter,
                // its candidacy type. Both are copied onto the model for the view.
                packageModel.CandidacySetupExpired = readCandidacyrepository.CheckCandidacySetupIsExpired(candidacySetupCode, out candidacyTypeCode);
                packageModel.CandidacyTypeCode = candidacyTypeCode;
            }

            CommonHelper commonHelper = new CommonHelper();
            ViewBag.CompetencyTypes = commonHelper.GetCompetencyTypes();

            // Ajax calls get the form as a partial view; direct navigation gets the full page.
            if (Request.IsAjaxRequest())
                return PartialView(packageModel);

            return View(packageModel);
        }

        /// <summary>
        /// Save Employee Candidacy information
        /// </summary>
        /// <param name="model">Employee Candidacy model to be saved</param>
        /// <returns>true if save Employee Candidacy operation succeeded, otherwise false</returns>
        [HttpPost]
        public ActionResult Save(EmployeeCandidacyModel model)
        {
            // The privilege follows the ID: a positive ID needs edit, while null or a value of
            // zero or less needs add. For null, the lifted comparison `null > 0` is false, so the
            // add privilege is checked.
            if (!CheckAuthorization((int)(model.EmployeeCandidacyID > 0 ? CommonPrivileges.EditEmployeeCandidacy : CommonPrivileges.AddEmployeeCandidacy)))
                return View(UnAuthorized);

            // Validation failures come back as JSON with result false and the model error text,
            // not as a view.
            if (!ModelState.IsValid)
                return Json(new { result = false, message = GetModelError() });

            EmployeeCandidacyRepository writeRepository = new EmployeeCandidacyRepository(ConnectionString, CurrentLanguage);

            EmployeeCandidacyModel oldEntity = null;
            // The old copy is read before the write so the audit log can show the previous values.
            // It is read only when auditing is on and an ID was posted.
            if (model.EmployeeCandidacyID != null && AppSettings.AuditingDataEnabled)
            {
                oldEntity = writeRepository.GetById(model.EmployeeCandidacyID.Value);
            }

            try
            {
                // Matches the privilege rule: only a positive, non-null ID edits. Add's returned
                // ID is written back so the audit re-read below can find the new record.
                if (model.EmployeeCandidacyID > 0 && model.EmployeeCandidacyID != null)
                {
                    writeRepository.Edit(model);
                }
                else
                {
                    model.EmployeeCandidacyID = writeRepository.Add(model);
                }

                bool success;
                string message;

                // OperationResult codes: above 0 means success, -1 means the employee already has
                // a candidacy this month, -2 means the section has reached its maximum number of
                // candidates, and anything else means a generic save failure.
                if (writeRepository.OperationResult > 0)
                {
                    success = true;
                    message = ValidationMessageRes.SaveSuccess;
                    if (AppSettings.AuditingDataEnabled)
                    {
                        // Re-reads the saved record so the log holds the stored values rather than
                        // the posted model.
                        var entity = writeRepository.GetById(model.EmployeeCandidacyID.Value);
                        LogDataSave(entity, oldEntity);
                    }
                }
                else if (writeRepository.OperationResult == -1)
                {
                    success = false;
                    message = VotingCandidateRes.ThisEmployeeHaveCandidacyThisMonth;
                }
                else if(writeRepository.OperationResult == -2)
                {
                    success = false;
                    message = VotingCandidateRes.MsgMaxCountCandidatesForSection;
                }
                else
                {
                    success = false;
                    message = ValidationMessageRes.SaveFailed;
                }

                return Json(new { result = success, message = message });
            }
            catch (Exception ex)
            {
                // Exceptions are logged and then fall through to the general-error JSON at the end
                // of the method.
                LogInterface.LogCategory category = LogInterface.LogCategory.Error;
                LogInterface.WriteLog(ex.ToString(), category, "Save  Employee Candidacy Error");
            }

            return Json(new { result = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Values from the request and controller are read here, on the request thread, and
        /// captured by the lambda. The thread therefore does not touch the controller's members
        /// itself.
        /// </summary>
        private void LogDataSave(EmployeeCandidacyModel newEntity, EmployeeCandidacyModel oldEntity)
        {
            var request = HttpContext.Request;
            int userCode = CurrentUser.UserCode;

            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;
            var backgroundThread = new Thread(t =>
            {
                // A null old copy marks an insert, giving insert remarks and AuditTypes.Insert;
                // otherwise the entry is an update with both copies.
                var loggingModel = new LoggingModel
                {
                    OldEntity = oldEntity,
                    NewEntity = newEntity,
                    Remarks = oldEntity == null ? "Inserting Employee Candidacy " : "Updating Employee Candidacy",
                    RemarksAr = oldEntity == null ? "إضافةترشيح الموظف " : "تعديل ترشيح الموظف",
                    AuditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.Update
                };
                LogAsync(request, userCode, SystemMenus.EmployeeCandidacy, new List<LoggingModel> { loggingModel }, connectionString, loggingConnectionString);
            });
            // As a background thread it does not keep the process alive, and Save returns its JSON
            // without waiting for logging to finish.
            backgroundThread.IsBackground = true;
            backgroundThread.Start();
        }
        #endregion

        #region Delete
        /// <summary>
        /// Delete Employee Candidacy
        /// </summary>
        /// <param name="id">Employee Candidacy Code to delete</param>
        /// <returns>true if Delete Employee Candidacy operation succeeded, otherwise false</returns>
        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CheckAuthorization((int)CommonPrivileges.DeleteEmployeeCandidacy))
                return View(UnAuthorized);

            bool success;
            string message;
            EmployeeCandidacyRepository writeRepository = new EmployeeCandidacyRepository(ConnectionString, CurrentLanguage);
            EmployeeCandidacyModel entity = null;
            if (AppSettings.AuditingDataEnabled)
            {
                // The record is read before deleting because it can no longer be read once
                // removed.
                entity = writeRepository.GetById(id);
            }

            try
            {
                writeRepository.Delete(id);

                // OperationResult codes: above 0 means deleted, -1 means other data still refers
                // to the record, and anything else means a generic delete failure.
                if (writeRepository.OperationResult > 0)
                {
                    success = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else if (writeRepository.OperationResult == -1)
                {
                    success = false;
                    message = ValidationMessageRes.ThisRecordIsrelatedtoAnotherData;
                }
                else
                {
                    success = false;
                    message = ValidationMessageRes.DeleteFailed;
                }
            }
            catch (Exception ex)
            {
                // An exception sets success to false, so no audit entry is written for the failed
                // delete.
                success = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.LogCategory category = LogInterface.LogCategory.Error;
                LogInterface.WriteLog(ex.ToString(), category, "Delete Employee Candidacy Error");
            }
            // The delete is audited only when it succeeded and auditing is on, using the copy read
            // before the delete.
            if (success && AppSettings.AuditingDataEnabled)
            {
                LogDataDelete(entity);
            }
            return Json(new { result = success, message = message });
        }

        /// <summary>
        /// Builds one delete entry that carries only the old copy, then logs it on a background
        /// thread, as LogDataSave does.
        /// </summary>
        private void LogDataDelete(EmployeeCandidacyModel oldEntity)
        {
            var request = HttpContext.Request;
            int userCode = CurrentUser.UserCode;

            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;

            var backgroundThread = new Thread(t =>
            {
                string Remarks = "Removing Employee Candidacy";
                string RemarksAr = "حذف  ترشيح الموظف ";
                var loggingModelList = new List<LoggingModel>();
                loggingModelList.Add(new LoggingModel { OldEntity = oldEntity, Remarks = Remarks, RemarksAr = RemarksAr, AuditType = AuditTypes.Delete });

                LogAsync(request, userCode, SystemMenus.EmployeeCandidacy, loggingModelList, connectionString, loggingConnectionString);
            });
            backgroundThread.IsBackground = true;
            backgroundThread.Start();
        }
        #endregion

        #region Report
        /// <summary>
        /// Displays  Employee Candidacy Details Report View
        /// </summary>
        /// <returns> Employee Candidacy Details Report View</returns>
        public ActionResult ReportEmployeeCandidacyDetails(int id)
        {
            // The candidacy ID reaches the shared "Report" view only through ViewBag; Ajax calls
            // get it as a partial view.
            ViewBag.EmployeeCandidacyID = id;
            if (Request.IsAjaxRequest())
                return PartialView("Report");

            return View("Report");
        }
        #endregion

        #endregion
    }
}
