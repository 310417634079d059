/*
 * Handles the condition-and-qualification category screens: index, Kendo grid read, create/edit
 * form and post, delete, and a list lookup. Each protected action calls CheckAuthorization itself
 * and returns the UnAuthorized view when it fails; the grid read and the list endpoint make no
 * such check. Each action creates its own ConditionCategoryRepository, and the save and delete
 * posts judge success by the repository's OperationResult. When auditing is enabled, successful
 * changes are logged on a background thread under SystemMenus.ConditionandQualification.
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
using DALTATOArchitectureBase.Paging;

namespace ERPWeb.Areas.BasicData.Controllers
{
    /// <summary>
    /// ConditionCategory Controller
    /// </summary>
    public class ConditionCategoryController : BaseController
    {
        /// <summary>
        /// ConditionCategory view
        /// </summary>
        /// <returns></returns>
        [Audit]
        public ActionResult Index()
        {
            // Users without the SearchConditionCategories privilege receive the view named by
            // UnAuthorized instead of the search page.
            if (!CheckAuthorization((int)CommonPrivileges.SearchConditionCategories))
            {
                return View(UnAuthorized);
            }
            return View();
        }

        /// <summary>
        /// Get ConditionCategories as per search criteria
        /// </summary>
        /// <param name="request">Data Source Request</param>
        /// <param name="quickSearch">Quick Search Model</param>
        /// <returns>Action result</returns>
        public ActionResult ConditionCategory_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel quickSearch)
        {
            // Uses the plain QuickSearchModel and the repository's GetAll method, with Kendo
            // paging converted in both directions by the base-controller helpers.
            var repository = new ConditionCategoryRepository(ConnectionString, CurrentLanguage);
            PagingResult<ConditionCategoryModel> result = repository.GetAll(quickSearch, ConvertDataSourceRequestToPagingRequest(request));
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Add/Update ConditionCategory data
        /// </summary>
        /// <param name="id">ConditionCategory code</param>
        /// <returns></returns>
        public ActionResult Save(int? id)
        {
            // The required privilege depends on the mode: id 4 requires EditConditionCategory,
            // while a null id requires AddConditionCategory.
            var actionPrivilage = id != null ? CommonPrivileges.EditConditionCategory : CommonPrivileges.AddConditionCategory;

            if (!CheckAuthorization((int)actionPrivilage))
            {
                return View(UnAuthorized);
            }
            ConditionCategoryModel model;
            var repository = new ConditionCategoryRepository(ConnectionString, CurrentLanguage);
            if (id != null)
            {
                model = repository.GetById((int)id);
            }
            else
            {
                model = new ConditionCategoryModel();
            }
            // Ajax requests get the partial view; any other request gets the full view.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        /// <summary>
        /// Add/Update ConditionCategory model data
        /// </summary>
        /// <param name="model">ConditionCategory Model</param>
        /// <returns>Action result</returns>
        [HttpPost]
        public ActionResult Save(ConditionCategoryModel model)
        {
            // The post checks the Save privilege, which is separate from the Add and Edit
            // privileges checked when the form was opened.
            if (!CheckAuthorization((int)CommonPrivileges.SaveConditionCategory))
            {
                return View(UnAuthorized);
            }
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, error = GetModelError() });
            }
            try
            {
                // The repository is created inside the try block, so a failure anywhere in the
                // save, including the pre-edit read, ends in the logged GeneralError response.
                var repository = new ConditionCategoryRepository(ConnectionString, CurrentLanguage);
                ConditionCategoryModel oldEntity = null;
                if (model.ConditioncategoryCode != null)
                {
                    // On edit, the current row is read before it is changed, whether or not
                    // auditing is enabled. On insert, oldEntity stays null, which LogDataSave
                    // turns into an Insert entry.
                    oldEntity = repository.GetById(Convert.ToInt32(model.ConditioncategoryCode));
                    repository.Edit(model);
                }
                else
                {
                    repository.Add(model);
                }

                bool result;
                string message;

                // Any OperationResult above zero counts as success; otherwise SaveFailed is
                // returned with success false.
                if (repository.OperationResult > 0)
                {
                    result = true;
                    message = ValidationMessageRes.SaveSuccess;
                    // The posted model itself is logged as the new entity; it is not reloaded from
                    // the repository after the save.
                    if (AppSettings.AuditingDataEnabled)
                        LogDataSave(model, oldEntity);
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
                BLL.Base.LogInterface.WriteLog(exp.ToString(), BLL.Base.LogInterface.LogCategory.Exception, "Save Conditions And Qualifications categories Type Error");
            }
            return Json(new { success = false, error = ValidationMessageRes.GeneralError });
        }


        /// <summary>
        /// LogDataSave
        /// </summary>
        /// <param name="newEntity">newEntity</param>
        /// <param name="oldEntity">oldEntity</param>
        private void LogDataSave(ConditionCategoryModel newEntity, ConditionCategoryModel oldEntity)
        {
            // The request, user code and connection strings are copied into locals on the request
            // thread, so the background lambda does not read controller state after the action
            // returns.
            var httpRequest = HttpContext.Request;
            var id = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            var thread = new Thread(new ParameterizedThreadStart(t =>
            {
                var loggingModel = new LoggingModel();
                loggingModel.OldEntity = oldEntity;
                loggingModel.NewEntity = newEntity;
                // oldEntity decides the kind of audit entry: null gives an Insert with the
                // inserting remarks, and a loaded row gives an Update with the updating remarks.
                loggingModel.Remarks = oldEntity == null ? "Inserting Condition And Qualification categorie" : "Updating  Condition And Qualification categorie";
                loggingModel.RemarksAr = oldEntity == null ? "إضافة الشرط والمؤهل " : "تعديل الشرط والمؤهل";
                loggingModel.AuditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.Update;
                LogAsync(httpRequest, id, SystemMenus.ConditionandQualification, new List<LoggingModel> { loggingModel }
                   , connectionString, loggingConnectionString);

            }))
            {
                // Marked as background, so the logging thread never keeps the process alive.
                IsBackground = true
            };
            thread.Start();
        }

        /// <summary>
        /// Delete ConditionCategory data
        /// </summary>
        /// <param name="id">ConditionCategory code</param>
        /// <returns>Action result</returns>
        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CheckAuthorization((int)CommonPrivileges.DeleteConditionCategory))
            {
                return View(UnAuthorized);
            }
            try
            {
                var repository = new ConditionCategoryRepository(ConnectionString, CurrentLanguage);
                // The row is read before deletion so the audit entry can record what was removed;
                // this read happens even when auditing is off.
                var oldEntity = repository.GetById(id);
                repository.Delete(id);

                bool result;
                string message;
                if (repository.OperationResult > 0)
                {
                    result = true;
                    message = ValidationMessageRes.DeleteSuccess;
                    // Only a successful delete is logged, and only when auditing is enabled.
                    if (AppSettings.AuditingDataEnabled)
                        LogDataDelete(oldEntity);
                }
                else
                {
                    result = false;
                    message = ValidationMessageRes.DeleteFailed;
                }
                return Json(new { success = result, message });
            }
            catch (Exception exp)
            {
                BLL.Base.LogInterface.WriteLog(exp.ToString(), BLL.Base.LogInterface.LogCategory.Exception, "Delete Condition And Qualification categorie  Error");
            }
            return Json(new { success = false, error = ValidationMessageRes.GeneralError });

        }

        /// <summary>
        /// LogDataDelete
        /// </summary>
        /// <param name="oldEntity">oldEntity</param>
        private void LogDataDelete(ConditionCategoryModel oldEntity)
        {
            var httpRequest = HttpContext.Request;
            var id = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            // Builds one Delete entry that holds only the old entity and sends it through
            // LogAsync, off the request thread.
            var thread = new Thread(new ParameterizedThreadStart(t =>
            {
                var remarks = "Removing Condition And Qualification categorie";
                var remarksAr = "حذف فئة الشروط والمؤهلات ";
                var logs = new List<LoggingModel>();
                logs.Add(new LoggingModel() { OldEntity = oldEntity, Remarks = remarks, RemarksAr = remarksAr, AuditType = AuditTypes.Delete });
                LogAsync(httpRequest, id, SystemMenus.ConditionandQualification, logs
                   , connectionString, loggingConnectionString);

            }))
            {
                IsBackground = true
            };
            thread.Start();
        }

        /// <summary>
        /// Get List of ConditionCategory 
        /// </summary>
        /// <returns>Json with ConditionCategory model</returns>
        public JsonResult GetConditionCategories()
        {
            // Returns the repository's category list as JSON. Unlike the other actions here, it
            // makes no authorization check, and unlike the city and condition lookups, it has no
            // output cache.
            var repository = new ConditionCategoryRepository(ConnectionString, CurrentLanguage);
            var result = repository.GetConditionsCategorys();
            return Json(result, JsonRequestBehavior.AllowGet);
        }
    }
}
