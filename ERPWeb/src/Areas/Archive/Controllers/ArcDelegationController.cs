/*
 * Serves the archive delegation screens: an index page, a paged grid read, a create/edit form with
 * its post, a delete, and a delegator lookup. Every action except checkIsDelegator first passes an
 * archive privilege to CheckAuthorization and returns the UnAuthorized view if it fails. Save and
 * Delete call the injected service and then read its OperationResult to choose the JSON success
 * flag and message. When AppSettings.AuditingDataEnabled is on, a successful save or delete
 * snapshots the record and hands it to a background thread, which writes an audit entry through
 * LogAsync.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using BLL.Archive.Services;
using Kendo.Mvc.UI;
using Models.Archive;
using Models.Base;
using Models.Base.Resources;
using ERPWeb.Controllers;
using BLL.Base;
using DALTATOArchitectureBase.Paging;

namespace ERPWeb.Areas.Archive.Controllers
{
    public class ArcDelegationController : BaseController
    {
        #region Constructors

        /// <summary>
        /// Beyond querying, the service reports the outcome of its last Save or Remove through
        /// OperationResult, so that property is read straight after each of those calls.
        /// </summary>
        private readonly IArcDelegationService _delegationService;

        public ArcDelegationController(IArcDelegationService delegationService)
        {
            _delegationService = delegationService;
        }

        #endregion

        #region Actions

        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)ArchivePrivileges.ArchivingPermissions))
                return View(UnAuthorized);

            return View();
        }

        public ActionResult ArcDelegation_Read([DataSourceRequest] DataSourceRequest request, ArcDelegationSearch search)
        {
            if (!CheckAuthorization((int)ArchivePrivileges.ArchivingPermissions))
                return View(UnAuthorized);

            // The Kendo grid's paging and sorting request is converted into the search's
            // PagingRequest before the query. The paged result is converted back into a
            // DataSourceResult, and GET is allowed so the grid can read by GET.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            PagingResult<Arc_DelegationModel> result = _delegationService.GetArcDelegation(CurrentLanguage, search);

            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        public ActionResult Save(int? id)
        {
            // A null id means a new record and needs SaveArcDelegation. Any id needs
            // EditArcDelegation, so Save(5) checks the edit privilege.
            if (!CheckAuthorization(id == null ? (int)ArchivePrivileges.SaveArcDelegation : (int)ArchivePrivileges.EditArcDelegation))
                return View(UnAuthorized);

            // The client's local time is derived from UTC and used as the creation or modification
            // stamp, depending on the branch.
            var date = GetClientDateTime(DateTime.UtcNow);
            Arc_DelegationModel advSettingModel;

            if (id != null)
            {
                // In the edit branch, GetById's result is used directly, so an id with no stored
                // record leaves whatever the service returns.
                advSettingModel = _delegationService.GetById(id.Value, CurrentLanguage);

                advSettingModel.ModificationDate = date;
                advSettingModel.ModifiedBy = CurrentUser.UserCode;
            }
            else
            {
                advSettingModel = new Arc_DelegationModel();
                // A new delegation defaults its UserCode, CreatedBy and creation date to the
                // current user and time.
                advSettingModel.UserCode = CurrentUser.UserCode;
                advSettingModel.CreationDate = date;
                advSettingModel.CreatedBy = CurrentUser.UserCode;
            }

            // Ajax callers get only the partial form for in-page loading, and other callers get
            // the full page.
            if (Request.IsAjaxRequest())
                return PartialView(advSettingModel);
            return View(advSettingModel);
        }

        [HttpPost]
        public ActionResult Save(Arc_DelegationModel model)
        {
            // The post chooses its privilege the same way as the GET, using DelegationId in place
            // of id.
            if (!CheckAuthorization(model.DelegationId == null ? (int)ArchivePrivileges.SaveArcDelegation : (int)ArchivePrivileges.EditArcDelegation))
                return View(UnAuthorized);

            if (!ModelState.IsValid)
                return Json(new { success = false, message = GetModelError() });

            try
            {
                bool success = false;
                string message;

                // The stored record is loaded before Save so the audit has the pre-change state.
                // It stays null on insert, which LogDataSave treats as an Insert.
                Arc_DelegationModel OldArc_DelegationModel = null;

                if (model.DelegationId != null)
                {
                    OldArc_DelegationModel = _delegationService.GetById(model.DelegationId.GetValueOrDefault(), CurrentLanguage);
                }

                _delegationService.Save(model);

                // OperationResult above 0 means saved. A value of -1 means a delegation already
                // exists for this user, and any other value (0 or another negative) gives the
                // generic failure message.
                if (_delegationService.OperationResult > 0)
                {
                    success = true;
                    message = ValidationMessageRes.SaveSuccess;
                }
                else if (_delegationService.OperationResult == -1)
                {
                    message = Models.Archive.Resources.ArcDelegationRes.ArcDelegationForThisUserAlreadyExist;
                }
                else
                {
                    message = ValidationMessageRes.SaveFailed;
                }

                // An audit entry is written only for a successful save and only while auditing is
                // enabled.
                if (success && AppSettings.AuditingDataEnabled)
                    LogDataSave(model.DelegationId.GetValueOrDefault(), OldArc_DelegationModel);

                return Json(new { success = success, message = message });
            }
            catch (Exception e)
            {
                // After logging, the exception falls through to the GeneralError response below.
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Arc Delegation Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The request, user code, connection strings and the newly stored entity are all read on
        /// the request thread before the worker starts, so the lambda uses only these captured
        /// values.
        /// </summary>
        void LogDataSave(int delegationId, Arc_DelegationModel oldEntity)
        {
            var currentRequest = this.HttpContext.Request;
            Int32 userId = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;
            Arc_DelegationModel newEntity = _delegationService.GetById(delegationId, CurrentLanguage);

            Thread thread = new Thread(new ParameterizedThreadStart(t =>
            {
                // The remarks and audit type follow oldEntity: null gives Insert wording, and
                // otherwise Update.
                var log = new LoggingModel
                {
                    OldEntity = oldEntity,
                    NewEntity = newEntity,
                    Remarks = oldEntity == null ? "Inserting Arc_Delegation" : "Updating Arc_Delegation",
                    RemarksAr = oldEntity == null ? "إضافة صلاحيات الارشفة" : "تعديل صلاحيات الارشفة",
                    AuditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.Update
                };

                LogAsync(currentRequest, userId, SystemMenus.AdminSettings, new List<LoggingModel>() { log }, connectionString,
                    loggingConnectionString);
            }));

            // As a background thread it won't keep the process alive, and the response is returned
            // without waiting for the log write.
            thread.IsBackground = true;
            thread.Start();
        }

        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CheckAuthorization((int)ArchivePrivileges.DeleteArcDelegation))
                return View(UnAuthorized);

            try
            {
                var success = false;
                string message;

                Arc_DelegationModel model = null;
                // The record is fetched only when auditing is on, because it serves only the log.
                // It is fetched before Remove while it still exists.
                if (AppSettings.AuditingDataEnabled)
                    model = _delegationService.GetById(id, CurrentLanguage);

                _delegationService.Remove(id);

                // Any positive OperationResult counts as deleted, and every other value is
                // reported as DeleteFailed.
                if (_delegationService.OperationResult > 0)
                {
                    success = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    message = ValidationMessageRes.DeleteFailed;
                }

                if (success && AppSettings.AuditingDataEnabled)
                    LogDataDelete(model);

                return Json(new { success = success, message = message });
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Delete Delegation Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Follows the same capture-then-thread pattern as LogDataSave, but logs only the old
        /// entity with a Delete audit type.
        /// </summary>
        private void LogDataDelete(Arc_DelegationModel oldEntity)
        {
            var currentRequest = this.HttpContext.Request;
            int userId = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;

            Thread thread = new Thread(new ParameterizedThreadStart(t =>
            {
                string remarks = "Removing Arc Delegation";
                string remarksAr = "حذف صلاحيات الارشفة";

                var log = new List<LoggingModel>();
                log.Add(new LoggingModel
                {
                    OldEntity = oldEntity,
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Delete
                });

                LogAsync(currentRequest, userId, SystemMenus.AdminSettings, log, connectionString, loggingConnectionString);
            }));

            thread.IsBackground = true;
            thread.Start();
        }

        public ActionResult checkIsDelegator(int userCode, int delegatorUserCode)
        {
            // The service decides whether delegatorUserCode is a delegator for userCode, and the
            // answer is returned as isDelegator in JSON readable by GET.
            bool result = _delegationService.checkIsDelegator(userCode, delegatorUserCode);
            return Json(new { isDelegator = result }, JsonRequestBehavior.AllowGet);
        }

        #endregion Actions
    }
}
