/*
 * Serves the job-condition screens: index, Kendo grid read, create/edit form and post, delete, and
 * a cached list. Each protected action checks its own privilege with CheckAuthorization, and each
 * request uses a fresh ConditionRepository. The save post reads the pre-edit row only when
 * auditing is on, writes through Edit or Add, and on success reloads the stored row so the audit
 * entry holds both versions. Delete tells a -1 repository result apart from other failures, and
 * audit entries are written on background threads under SystemMenus.ConditionsQualifications.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Web.Mvc;
using BLL.Common;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.WorkFlow.ApiDto;
using Models.Common.Resources;
using DALTATOArchitectureBase.Paging;

namespace ERPWeb.Areas.BasicData.Controllers
{
    /// <summary>
    /// Condition Controller
    /// </summary>
    public class ConditionController : BaseController
    {
        /// <summary>
        /// Condition view
        /// </summary>
        /// <returns></returns>
        [Audit]
        public ActionResult Index()
        {
            // Requires the SearchJobCondition privilege; otherwise the UnAuthorized view is
            // returned.
            if (!CheckAuthorization((int)CommonPrivileges.SearchJobCondition))
            {
                return View(UnAuthorized);
            }
            return View();
        }

        /// <summary>
        /// Get Conditions as per search criteria
        /// </summary>
        /// <param name="request">Data Source Request</param>
        /// <param name="quickSearch">Common Quick Search Model</param>
        /// <returns>Action result</returns>
        public ActionResult Condition_Read([DataSourceRequest] DataSourceRequest request
          , CommonQuickSearchModel quickSearch)
        {
            // Grid paging is translated into the repository's paging request, and the result is
            // converted back to a DataSourceResult; AllowGet permits the JSON on a GET request.
            var repository = new ConditionRepository(ConnectionString, CurrentLanguage);
            PagingResult<ConditionModel> result = repository.GetConditionQuickSearch(quickSearch, ConvertDataSourceRequestToPagingRequest(request));
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Add/Update Condition data
        /// </summary>
        /// <param name="id">Condition code</param>
        /// <returns></returns>
        public ActionResult Save(int? id)
        {
            // A supplied id means editing and needs EditJobCondition; a null id means adding and
            // needs AddJobCondition.
            var actionPrivilage = id != null ? CommonPrivileges.EditJobCondition : CommonPrivileges.AddJobCondition;

            if (!CheckAuthorization((int)actionPrivilage))
            {
                return View(UnAuthorized);
            }

            ConditionModel model;
            var repository = new ConditionRepository(ConnectionString, CurrentLanguage);
            // New conditions start from an empty model; existing ones are loaded by code.
            if (id != null)
            {
                model = repository.GetById((int)id);
            }
            else
            {
                model = new ConditionModel();
            }
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        /// <summary>
        /// Add/Update Condition model data
        /// </summary>
        /// <param name="model">Condition Model</param>
        /// <returns>Action result</returns>
        [HttpPost]
        public ActionResult Save(ConditionModel model)
        {
            // Posting requires SaveJobCondition, whether the form was opened to add or to edit.
            if (!CheckAuthorization((int)CommonPrivileges.SaveJobCondition))
            {
                return View(UnAuthorized);
            }
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, error = GetModelError() });
            }
            var repository = new ConditionRepository(ConnectionString, CurrentLanguage);

            // The old copy is fetched only for an audited edit; on insert it stays null, which
            // LogDataSave records as an Insert.
            bool isEdit = model.ConditionCode != null;
            ConditionModel oldEntity = null;
            if (isEdit && AppSettings.AuditingDataEnabled)
            {
                // This read comes before the try block, so an exception here is not converted to
                // the GeneralError JSON.
                oldEntity = repository.GetById((int)model.ConditionCode);
            }
            try
            {
                if (model.ConditionCode != null)
                {
                    repository.Edit(model);
                }
                else
                {
                    // The key returned by Add is stored on the model so the stored row can be
                    // reloaded for the audit entry.
                    model.ConditionCode = repository.Add(model);
                }

                bool result;
                string message;

                // A positive OperationResult means success; zero or a negative value yields
                // SaveFailed.
                if (repository.OperationResult > 0)
                {
                    result = true;
                    message = ValidationMessageRes.SaveSuccess;

                    if (AppSettings.AuditingDataEnabled)
                    {
                        // Reloading after the save logs the row as it was stored, not as it was
                        // posted.
                        var condition = repository.GetById((int)model.ConditionCode);
                        LogDataSave(condition, oldEntity);
                    }
                }
                else
                {
                    result = false;
                    message = ValidationMessageRes.SaveFailed;
                }
                return Json(new { success = result, message });
            }
            catch (Exception exp)
            {
                BLL.Base.LogInterface.WriteLog(exp.ToString(), BLL.Base.LogInterface.LogCategory.Exception, "Save Condition Error");
            }
            return Json(new { success = false, error = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Copies the request, user code and connection strings into locals, then starts a
        /// background thread that builds one audit entry and passes it to LogAsync; the action
        /// returns without waiting for it.
        /// </summary>
        private void LogDataSave(ConditionModel newEntity, ConditionModel oldEntity)
        {
            var httpRequest = HttpContext.Request;
            var id = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            var thread = new Thread(new ParameterizedThreadStart(t =>
            {
                var loggingModel = new LoggingModel();
                loggingModel.OldEntity = oldEntity;
                loggingModel.NewEntity = newEntity;
                // For example, an audited edit of condition 12 passes a non-null oldEntity, which
                // produces the Updating remarks and AuditTypes.Update; an insert passes null and
                // gets the Inserting remarks and AuditTypes.Insert.
                loggingModel.Remarks = oldEntity == null ? "Inserting Condition" : "Updating Condition";
                loggingModel.RemarksAr = oldEntity == null ? "إضافة بيانات الشرط " : "تعديل بيانات الشرط";
                loggingModel.AuditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.Update;
                LogAsync(httpRequest, id, SystemMenus.ConditionsQualifications, new List<LoggingModel> { loggingModel }
                   , connectionString, loggingConnectionString);

            }))
            {
                IsBackground = true
            };
            thread.Start();
        }

        /// <summary>
        /// Delete Condition data
        /// </summary>
        /// <param name="id">Condition code</param>
        /// <returns>Action result</returns>
        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CheckAuthorization((int)CommonPrivileges.DeleteJobCondition))
            {
                return View(UnAuthorized);
            }
            var repository = new ConditionRepository(ConnectionString, CurrentLanguage);

            // The snapshot is taken before deletion, and only when auditing is on, since it serves
            // only the audit entry.
            ConditionModel oldEntity = null;
            if (AppSettings.AuditingDataEnabled)
            {
                oldEntity = repository.GetById(id);
            }
            try
            {
                repository.Delete(id);
                bool result;
                string message;
                if (repository.OperationResult > 0)
                {
                    result = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    result = false;
                    // A result of -1 is answered with the JobConditionRes.MsgConditioRelatedToJob
                    // text instead of the generic failure; a result of 0 gives DeleteFailed.
                    if (repository.OperationResult == -1)
                        message = JobConditionRes.MsgConditioRelatedToJob;
                    else
                        message = ValidationMessageRes.DeleteFailed;
                }
                // Only successful deletes are audited, and only when auditing is enabled.
                if (result && AppSettings.AuditingDataEnabled)
                {
                    LogDataDelete(oldEntity);
                }
                return Json(new { success = result, message });
            }
            catch (Exception exp)
            {
                BLL.Base.LogInterface.WriteLog(exp.ToString(), BLL.Base.LogInterface.LogCategory.Exception, "Delete Condition Error");
            }
            return Json(new { success = false, error = ValidationMessageRes.GeneralError });

        }

        /// <summary>
        /// Audits a deletion on a background thread with one Delete entry that holds the pre-delete
        /// row and no new entity.
        /// </summary>
        private void LogDataDelete(ConditionModel oldEntity)
        {
            var httpRequest = HttpContext.Request;
            var id = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            var thread = new Thread(new ParameterizedThreadStart(t =>
            {
                var remarks = "Removing Condition";
                var remarksAr = "حذف بيانات الشرط ";
                var logs = new List<LoggingModel>();
                logs.Add(new LoggingModel() { OldEntity = oldEntity, Remarks = remarks, RemarksAr = remarksAr, AuditType = AuditTypes.Delete });
                LogAsync(httpRequest, id, SystemMenus.ConditionsQualifications, logs
                   , connectionString, loggingConnectionString);

            }))
            {
                IsBackground = true
            };
            thread.Start();
        }

        /// <summary>
        /// Get List of Condition 
        /// </summary>
        /// <returns>Json with Condition model</returns>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetConditions()
        {
            // The OutputCache attribute lets the client cache this list for 60 seconds, so recent
            // changes may not show in lookups until the cached copy expires.
            var repository = new ConditionRepository(ConnectionString, CurrentLanguage);
            var result = repository.GetConditions();
            return Json(result, JsonRequestBehavior.AllowGet);
        }
    }
}
