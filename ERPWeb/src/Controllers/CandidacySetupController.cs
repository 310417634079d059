/*
 * Serves the candidacy setup screens: a grid page, an add/edit form, save and delete endpoints,
 * and JSON lookups of setups by candidacy type, year or availability. Each action first checks the
 * privilege that matches the operation, then creates a fresh CandidacySetupRepository from the
 * connection string and current language, so no repository state is shared between requests. After
 * a save or delete, the code checks the repository's OperationResult; when it is positive and data
 * auditing is enabled, a background thread writes an audit entry holding the old and new records.
 * Exceptions in save and delete are written to the log and answered with a general error message.
 */
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Common.Resources;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Web.Mvc;
using _Resources = Models.Base.Resources.ValidationMessageRes;
using BLLCommon = BLL.Common;
using static BLL.Base.LogInterface;
using ERPWeb.Helper;

/// The namespace of controllers.
namespace ERPWeb.Controllers
{
    /// <summary>
    /// The class used to handle all candidacy setup requests from  users .
    /// </summary>
    public class CandidacySetupController : BaseController
    {
        #region Index
        [Audit]
        public ActionResult Index()
        {
            // Without the view privilege the unauthorized view is returned. Otherwise the
            // candidacy types and the annual/monthly options are placed in ViewBag to fill the
            // page's selectors.
            if (!CheckAuthorization((int)CommonPrivileges.CandidacySetupView))
            {
                return View(UnAuthorized);
            }
            var CandidacySetupRepository = new BLLCommon.CandidacyTypeRepository(ConnectionString, CurrentLanguage);
            ViewBag.CandidacyType = CandidacySetupRepository.GetCandidacyType();
            ViewBag.AnnualMonthly = CommonHelper.GetAnnualMonthly();
            return View();
        }

        public ActionResult CandidacySetup_Read([DataSourceRequest] DataSourceRequest request)
        {
            // Every setup is loaded, and Kendo's ToDataSourceResult then pages, sorts and filters
            // that full list in memory to match the grid's request.
            var candidacySetupRepository = new BLLCommon.CandidacySetupRepository(ConnectionString, CurrentLanguage);
            var candidacySetup = candidacySetupRepository.GetAll();
            return Json(candidacySetup.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Save
        public ActionResult Save(int? id)
        {
            // A missing id means a blank add form, so the add-new privilege is checked; an id
            // opens an existing record and needs the open privilege.
            CommonPrivileges Privilege = id == null ? CommonPrivileges.CandidacySetupAddNew : CommonPrivileges.CandidacySetupOpen;
            if (!CheckAuthorization((int)Privilege))
                return View(UnAuthorized);
            CandidacySetupModel model;
            var candidacySetupRepository = new BLLCommon.CandidacySetupRepository(ConnectionString, CurrentLanguage);
            if (id != null)
            {
                model = candidacySetupRepository.GetById((int)id);
                // The form's year comes from the stored record when editing. A new record starts
                // at the current year.
                ViewBag.Year = model.Year;
            }
            else
            {
                model = new CandidacySetupModel();
                ViewBag.Year = DateTime.Now.Year;
            }
            // Ajax calls get a partial view so the form can be shown inside a dialog on the
            // existing page; other calls get the full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);

        }

        [HttpPost]
        public ActionResult Save(CandidacySetupModel model)
        {
            // A null CandidacySetupCode marks an insert and needs the add-new privilege; any other
            // value needs the edit privilege.
            if (!CheckAuthorization((int)(model.CandidacySetupCode == null ? CommonPrivileges.CandidacySetupAddNew : CommonPrivileges.CandidacySetupEdit)))
                return View(UnAuthorized);
            if (!ModelState.IsValid)
                return Json(new { success = false, errorMessage = GetModelError() });
            // The flag is true when the posted model already carries a code. In that case, with
            // auditing on, the stored record is read before Edit runs, so the audit entry keeps
            // the values from before the change.
            bool isNew = model.CandidacySetupCode != null;
            CandidacySetupModel oldEntity = null;
            var candidacySetupRepository = new BLLCommon.CandidacySetupRepository(ConnectionString, CurrentLanguage);
            if (isNew && AppSettings.AuditingDataEnabled)
                oldEntity = candidacySetupRepository.GetById((int)model.CandidacySetupCode);
            try
            {
                // A result of -1 from ValidateSave stops the save. AnnualMonthly 1 picks the
                // message about months clashing with another setup of the same type; any other
                // value picks the message about the year and type already being used.
                if (candidacySetupRepository.ValidateSave(model) == -1)
                {
                    string exsitMessage = model.AnnualMonthly == 1 ? CandidacySetupRes.MsgMonthsThatSelectedIsExistWithAnotherSetupWithSameCandidacyType : CandidacySetupRes.MsgYearAndCandidacyTypeAreExistInOtherCandidacySetup;
                    return Json(new { success = false, errorMessage = exsitMessage });
                }
                if (model.CandidacySetupCode != null)
                    candidacySetupRepository.Edit(model);
                else
                    candidacySetupRepository.Add(model);
                bool success;
                string message;
                // Only a positive OperationResult counts as success; zero or less reports
                // SaveFailed and writes no audit entry.
                if (candidacySetupRepository.OperationResult > 0)
                {
                    success = true;
                    message = _Resources.SaveSuccess;
                    if (AppSettings.AuditingDataEnabled)
                        LogDataSave(model.CandidacySetupCode.GetValueOrDefault(), oldEntity);
                }
                else
                {
                    success = false;
                    message = _Resources.SaveFailed;
                }
                return Json(new { success, message });

            }
            catch (Exception ex)
            {
                // The exception is only logged here; control then falls through to the general
                // error response below.
                WriteLog(ex.ToString(), LogCategory.ERROR, "Save Candidacy Setup Type Error");
            }
            return Json(new { success = false, errorMessage = _Resources.GeneralError });
        }
        #endregion

        #region Delete

        /// <summary>
        /// Deletes Candidacy Setup  based on identifier.
        /// </summary>
        /// <param name="id">The Candidacy Setup  identifier.</param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CheckAuthorization((int)CommonPrivileges.CandidacySetupDelete))
                return View(UnAuthorized);
            try
            {
                var candidacySetupRepository = new BLLCommon.CandidacySetupRepository(ConnectionString, CurrentLanguage);
                CandidacySetupModel oldEntity = null;
                // The record must be read before Delete runs, because the audit entry needs the
                // data that is about to be removed.
                if (AppSettings.AuditingDataEnabled)
                    oldEntity = candidacySetupRepository.GetById(id);
                candidacySetupRepository.Delete(id);
                bool success;
                string message;
                if (candidacySetupRepository.OperationResult > 0)
                {
                    success = true;
                    message = _Resources.DeleteSuccess;
                }
                else
                {
                    success = false;
                    message = _Resources.DeleteFailed;
                }
                // The audit entry is written only when the delete reported success and auditing is
                // enabled.
                if (success && AppSettings.AuditingDataEnabled)
                    LogDataDelete(oldEntity);
                return Json(new { success, message });
            }
            catch (Exception ex)
            {
                WriteLog(ex.ToString(), LogCategory.ERROR, "Delete Candidacy Setup  Error");
            }
            return Json(new { success = false, errorMessage = _Resources.GeneralError });
        }
        #endregion

        #region Logging
        /// <summary>
        /// Log when save Candidacy Setup 
        /// </summary>
        /// <param name="candidacySetupCode">Candidacy Setup  Code</param>
        /// <param name="oldEntity">The old Candidacy Setup  entity.</param>
        private void LogDataSave(int candidacySetupCode, CandidacySetupModel oldEntity)
        {
            // The request, user code and connection strings are read here on the request thread
            // and captured by the lambda, so the background thread does not read them from the
            // controller itself.
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            var thread = new Thread(t =>
            {
                var candidacySetupRepository = new BLLCommon.CandidacySetupRepository(connectionString, CurrentLanguage);
                // The saved record is read again from the database, so the audit stores what was
                // actually persisted as the new entity.
                var candidacySetup = candidacySetupRepository.GetById(candidacySetupCode);
                var loggingModel = new LoggingModel();
                loggingModel.OldEntity = oldEntity;
                loggingModel.NewEntity = candidacySetup;
                loggingModel.Remarks = oldEntity == null ? "Inserting Candidacy Setup " : "Updating Candidacy Setup";
                loggingModel.RemarksAr = oldEntity == null ? "إعداد الترشيح " : "تعديل إعداد الترشيح";
                loggingModel.AuditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.Update;

                LogAsync(request, userCode, SystemMenus.CandidacyType, new List<LoggingModel> { loggingModel },
                    connectionString, loggingConnectionString);
            })
            { IsBackground = true };
            // As a background thread it does not keep the process alive, and Start returns at
            // once, so the JSON response does not wait for the audit write.
            thread.Start();
        }

        /// <summary>
        /// Log when delete Candidacy Setup 
        /// </summary>
        /// <param name="oldEntity">The deleted Candidacy Setup  item.</param>
        private void LogDataDelete(CandidacySetupModel oldEntity)
        {
            // Deletion audits carry only the old entity and a Delete audit type; no new entity is
            // read.
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            var thread = new Thread(t =>
            {
                string deleteRemarks = "Removing Candidacy Setup";
                string deleteRemarksAr = "حذف إعداد الترشيح";
                List<LoggingModel> loggingModels = new List<LoggingModel>();

                LoggingModel deleteLoggingModel = new LoggingModel();
                deleteLoggingModel.OldEntity = oldEntity;
                deleteLoggingModel.Remarks = deleteRemarks;
                deleteLoggingModel.RemarksAr = deleteRemarksAr;
                deleteLoggingModel.AuditType = AuditTypes.Delete;
                loggingModels.Add(deleteLoggingModel);

                LogAsync(request, userCode, SystemMenus.EmployeeCandidacy, loggingModels, connectionString, loggingConnectionString);
            })
            { IsBackground = true };
            thread.Start();
        }
        #endregion


        public JsonResult GetAvailableCandidacySetup(int candidacyTypeCode)
        {
            var candidacySetupRepository = new BLLCommon.CandidacySetupRepository(ConnectionString, CurrentLanguage);
            // Returns the setups for the given type that the repository reports as available.
            var candidacySetup = candidacySetupRepository.GetAvailableCandidacySetup(candidacyTypeCode);
            return Json(candidacySetup, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetCandidacySetup(int employeeCandidacyID, int candidacyTypeCode)
        {
            var candidacySetupRepository = new BLLCommon.CandidacySetupRepository(ConnectionString, CurrentLanguage);
            List<CandidacySetupModel> candidacySetup;
            // A positive employee candidacy id means an existing candidacy, so every setup of the
            // type is returned. An id of 0 or less returns only the available setups.
            if (employeeCandidacyID > 0)
                candidacySetup = candidacySetupRepository.GetCandidacySetup(candidacyTypeCode);
            else
                candidacySetup = candidacySetupRepository.GetAvailableCandidacySetup(candidacyTypeCode);
            return Json(candidacySetup, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetCandidacySetupDate(int candidacySetupCode)
        {
            var candidacySetupRepository = new BLLCommon.CandidacySetupRepository(ConnectionString, CurrentLanguage);
            // The setup's end date is split into day, month and year numbers with the time of day
            // dropped, so the client gets three plain integers instead of a serialized DateTime.
            DateTime candidacySetupDate = candidacySetupRepository.GetToDateFromCandidacySetup(candidacySetupCode);
            int candidacySetupDay = candidacySetupDate.Date.Day;
            int candidacySetupMonth = candidacySetupDate.Date.Month;
            int candidacySetupYear = candidacySetupDate.Date.Year;
            return Json(new  { candidacySetupDay, candidacySetupMonth, candidacySetupYear }, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetCandidacySetupByType(int candidacyTypeCode)
        {
            var candidacySetupRepository = new BLLCommon.CandidacySetupRepository(ConnectionString, CurrentLanguage);
            // Returns every setup for the candidacy type, with no availability filter.
            var candidacySetup = candidacySetupRepository.GetCandidacySetup(candidacyTypeCode);
            return Json(candidacySetup, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetCandidacySetupSortByYear(int? year, int candidacyTypeCode)
        {
            var candidacySetupRepository = new BLLCommon.CandidacySetupRepository(ConnectionString, CurrentLanguage);
            List<CandidacySetupModel> candidacySetup;
            // With no year given, the plain by-type list is returned; otherwise the repository's
            // year-sorted query is used with the year and type.
            if (year == null)
                candidacySetup = candidacySetupRepository.GetCandidacySetup(candidacyTypeCode);
            else
                candidacySetup = candidacySetupRepository.GetCandidacySetupSortByYear(year, candidacyTypeCode);
            return Json(candidacySetup, JsonRequestBehavior.AllowGet);
        }
    }
}
