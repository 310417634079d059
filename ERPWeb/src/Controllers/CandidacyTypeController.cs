/*
 * Serves the candidacy type screens: a grid page, an add/edit form, save and delete endpoints, a
 * penalty grid read and JSON lookups of types. Each action checks its own privilege and creates a
 * new CandidacyTypeRepository for the request. A positive OperationResult counts as success, and
 * with data auditing enabled a background thread logs the old and new records. Exceptions in save
 * and delete are logged and answered with a general error message.
 */
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Web.Mvc;
using _Resources = Models.Base.Resources.ValidationMessageRes;
using BLLCommon = BLL.Common;
using static BLL.Base.LogInterface;

/// The namespace of controllers.
namespace ERPWeb.Controllers
{
    /// <summary>
    /// The class used to handle all candidacy type requests from  users .
    /// </summary>
    public class CandidacyTypeController : BaseController
    {
        #region Index
        [Audit]
        public ActionResult Index()
        {
            // Without the view privilege the unauthorized view is returned; the page needs no
            // other data from here.
            if (!CheckAuthorization((int)CommonPrivileges.CandidacyTypeView))
            {
                return View(UnAuthorized);
            }
            return View();
        }

        public ActionResult CandidacyType_Read([DataSourceRequest] DataSourceRequest request)
        {
            // The full list is loaded and then paged, sorted and filtered in memory by
            // ToDataSourceResult to match the grid's request.
            var candidacyTypeRepository = new BLLCommon.CandidacyTypeRepository(ConnectionString, CurrentLanguage);
            var candidacyType = candidacyTypeRepository.GetAll();
            return Json(candidacyType.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult gridPenaltyCategory_Read([DataSourceRequest] DataSourceRequest request, int? candidacyTypeCode)
        {
            var candidacyTypeRepository = new BLLCommon.CandidacyTypeRepository(ConnectionString, CurrentLanguage);
            // The optional candidacy type code is passed unchanged to the penalty query, and the
            // result is shaped for the grid like the main read.
            var candidacyType = candidacyTypeRepository.GetCandidacyTypePenalty(candidacyTypeCode);
            return Json(candidacyType.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Save
        public ActionResult Save(int? id)
        {
            // A null id means adding a new type and checks the add-new privilege; an id opens an
            // existing type and needs the open privilege.
            CommonPrivileges Privilege = id == null ? CommonPrivileges.CandidacyTypeAddNew : CommonPrivileges.CandidacyTypeOpen;
            if (!CheckAuthorization((int)Privilege))
                return View(UnAuthorized);
            CandidacyTypeModel model;
            var candidacyTypeRepository = new BLLCommon.CandidacyTypeRepository(ConnectionString, CurrentLanguage);
            if (id != null)
                model = candidacyTypeRepository.GetById((int)id);
            else
                model = new CandidacyTypeModel();
            // Ajax calls get a partial view for use inside a dialog; other calls get the full
            // page.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);

        }

        [HttpPost]
        public ActionResult Save(CandidacyTypeModel model)
        {
            // A null CandidacyTypeCode requires the add-new privilege; any other value requires
            // the edit privilege.
            if (!CheckAuthorization((int)(model.CandidacyTypeCode == null ? CommonPrivileges.CandidacyTypeAddNew : CommonPrivileges.CandidacyTypeEdit)))
                return View(UnAuthorized);
            if (!ModelState.IsValid)
                return Json(new { success = false, errorMessage = GetModelError() });
            // The flag is true when the model carries a code, so the stored record is read before
            // editing, and only when auditing is on. The audit entry then keeps the values from
            // before the change.
            bool isNew = model.CandidacyTypeCode != null;
            CandidacyTypeModel oldEntity = null;
            var candidacyTypeRepository = new BLLCommon.CandidacyTypeRepository(ConnectionString, CurrentLanguage);
            if (isNew && AppSettings.AuditingDataEnabled)
                oldEntity = candidacyTypeRepository.GetById((int)model.CandidacyTypeCode);
            try
            {
                // Unlike the setup save, there is no duplicate check before writing; code presence
                // alone chooses Edit or Add.
                if (model.CandidacyTypeCode != null)
                    candidacyTypeRepository.Edit(model);
                else
                    candidacyTypeRepository.Add(model);
                bool success;
                string message;
                // Zero or a negative OperationResult is reported as SaveFailed and skips auditing.
                if (candidacyTypeRepository.OperationResult > 0)
                {
                    success = true;
                    message = _Resources.SaveSuccess;
                    if (AppSettings.AuditingDataEnabled)
                        LogDataSave(model.CandidacyTypeCode.GetValueOrDefault(), oldEntity);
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
                // After logging, control falls through to the general error response.
                WriteLog(ex.ToString(), LogCategory.ERROR, "Save Candidacy Type Type Error");
            }
            return Json(new { success = false, errorMessage = _Resources.GeneralError });
        }
        #endregion

        #region Delete

        /// <summary>
        /// Deletes Candidacy Type  based on identifier.
        /// </summary>
        /// <param name="id">The Candidacy Type  identifier.</param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CheckAuthorization((int)CommonPrivileges.CandidacyTypeDelete))
                return View(UnAuthorized);
            try
            {
                var candidacyTypeRepository = new BLLCommon.CandidacyTypeRepository(ConnectionString, CurrentLanguage);
                CandidacyTypeModel oldEntity = null;
                // The old record is read before deleting it, since it cannot be read back
                // afterwards for the audit entry.
                if (AppSettings.AuditingDataEnabled)
                    oldEntity = candidacyTypeRepository.GetById(id);
                candidacyTypeRepository.Delete(id);
                bool success;
                string message;
                if (candidacyTypeRepository.OperationResult > 0)
                {
                    success = true;
                    message = _Resources.DeleteSuccess;
                }
                else
                {
                    success = false;
                    message = _Resources.DeleteFailed;
                }
                // The audit entry is written only after a successful delete with auditing enabled.
                if (success && AppSettings.AuditingDataEnabled)
                    LogDataDelete(oldEntity);
                return Json(new { success, message });
            }
            catch (Exception ex)
            {
                WriteLog(ex.ToString(), LogCategory.ERROR, "Delete Candidacy Type  Error");
            }
            return Json(new { success = false, errorMessage = _Resources.GeneralError });
        }
        #endregion

        #region Logging
        /// <summary>
        /// Log when save Candidacy Type 
        /// </summary>
        /// <param name="candidacyTypeCode">Candidacy Type  Code</param>
        /// <param name="oldEntity">The old Candidacy Type  entity.</param>
        private void LogDataSave(int candidacyTypeCode, CandidacyTypeModel oldEntity)
        {
            // Request, user and connection values are captured on the request thread before the
            // lambda runs on another thread.
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            var thread = new Thread(t =>
            {
                var candidacyTypeRepository = new BLLCommon.CandidacyTypeRepository(connectionString, CurrentLanguage);
                // The type is read back from the database so the audit records the persisted state
                // as the new entity.
                var candidacyType = candidacyTypeRepository.GetById(candidacyTypeCode);
                var loggingModel = new LoggingModel();
                loggingModel.OldEntity = oldEntity;
                loggingModel.NewEntity = candidacyType;
                loggingModel.Remarks = oldEntity == null ? "Inserting Candidacy Type " : "Updating Candidacy Type";
                loggingModel.RemarksAr = oldEntity == null ? "أنواع الترشيح " : "تعديل أنواع الترشيح";
                // English and Arabic remarks and the audit type all depend on whether an old
                // entity exists.
                loggingModel.AuditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.Update;

                LogAsync(request, userCode, SystemMenus.CandidacyType, new List<LoggingModel> { loggingModel },
                    connectionString, loggingConnectionString);
            })
            { IsBackground = true };
            // The background thread lets the response return without waiting, and it does not keep
            // the process alive at shutdown.
            thread.Start();
        }

        /// <summary>
        /// Log when delete Candidacy Type 
        /// </summary>
        /// <param name="oldEntity">The deleted Candidacy Type  item.</param>
        private void LogDataDelete(CandidacyTypeModel oldEntity)
        {
            // Deletion audits record only the removed entity, with no new entity.
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            var thread = new Thread(t =>
            {
                string deleteRemarks = "Removing Candidacy Type";
                string deleteRemarksAr = "حذف أنواع الترشيح";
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


        public JsonResult GetCandidatesTypes()
        {
            var candidacyTypeRepository = new BLLCommon.CandidacyTypeRepository(ConnectionString, CurrentLanguage);
            // Returns the repository's candidates-types list as JSON, and GET requests are
            // allowed.
            var candidacyType = candidacyTypeRepository.GetCandidatesTypes();
            return Json(candidacyType, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetCandidacyType()
        {
            var candidacyTypeRepository = new BLLCommon.CandidacyTypeRepository(ConnectionString, CurrentLanguage);
            // Returns the same candidacy type list used to fill the setup page's type selector.
            var candidacyType = candidacyTypeRepository.GetCandidacyType();
            return Json(candidacyType, JsonRequestBehavior.AllowGet);
        }
    }
}
