/*
 * Manages archive tages through the tage service: an index page, a paged grid read, a form for new
 * or existing tages, save and delete posts, and a full list in the current language. Each action
 * that checks a privilege calls CheckAuthorization itself and returns the UnAuthorized view when
 * it fails. Save and Delete read the service's OperationResult after the call and treat a value
 * above zero as success. When data auditing is enabled, they capture the record before the change
 * and pass the old and new states to a background thread that writes the audit log.
 */
namespace ERPWeb.Areas.Archive.Controllers
{
    using BLL.Archive.Services;
    using BLL.Base;
    using Kendo.Mvc.Extensions;
    using Kendo.Mvc.UI;
    using ERPWeb.Controllers;
    using Models.Base;
    using Models.Base.Resources;
    using Models.Archive;
    using Models.Archive.Resources;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Web.Mvc;
    using System.Threading;

    public class ArcTageController : BaseController
    {
        private readonly ITageService _tageService;

        public ArcTageController(ITageService tageService)
        {
            _tageService = tageService;
        }

        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)ArchivePrivileges.ArcTage))
            {
                return View(UnAuthorized);
            }
            return View();
        }

        /// <summary>
        /// Paging is pushed into the service through the converted PagingRequest, and results are
        /// localized with CurrentLanguage.
        /// </summary>
        public ActionResult ArcTage_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = _tageService.GetTages(CurrentLanguage, search);
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        public ActionResult Save(int? id)
        {
            // An id means an edit, so the edit privilege is checked; otherwise the privilege for a
            // new tage is checked.
            var privilege = id.HasValue ? ArchivePrivileges.ArcEditTage : ArchivePrivileges.ArcNewTage;

            if (!CheckAuthorization((int)privilege))
            {
                return View(UnAuthorized);
            }

            // The current UTC time is converted to the client's time and stamped on the model with
            // the current user's code: modification fields for an edit, creation fields for a new
            // tage.
            var now = GetClientDateTime(DateTime.UtcNow);

            TageModel model;
            if (id.HasValue)
            {
                model = _tageService.GetById(id.GetValueOrDefault(), CurrentLanguage);
                model.ModificationDate = now; 
                model.ModifiedBy = CurrentUser.UserCode;
            }
            else
            {
                model = new TageModel();

                model.CreationDate = now;
                model.CreatedBy = CurrentUser.UserCode;
            }

            

            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
           
        }

        [HttpPost]
        public async Task<ActionResult> Save(TageModel model)
        {
            if (!CheckAuthorization((int)ArchivePrivileges.ArcSaveTage))
            {
                return View(UnAuthorized);
            }
            if (!ModelState.IsValid) return Json(new { Result = false, Message = GetModelError() });

            try
            {
                bool result = false;
                string message;
                TageModel oldEntity = null;

                // A name that already exists stops the save before any lookup or write happens.
                if (_tageService.ValidateNameIsExist(model))
                {
                    return Json(new { Result = false, Message = ArcTageRes.NameUsedBeforeValidation });
                }

                // The stored record is read before Save, so the audit entry can compare the state
                // before the change with the state after it.
                if (model.TageCode.HasValue)
                {
                    oldEntity = _tageService.GetById(model.TageCode.GetValueOrDefault(), CurrentLanguage);
                }

                _tageService.Save(model);
                // Save returns nothing here, so success is read from OperationResult, where a
                // value above zero counts as saved.
                if (_tageService.OperationResult > 0)
                {
                    result = true;
                    message = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    result = false;
                    message = ValidationMessageRes.SaveFailed;
                }

                // Auditing runs only after a successful save and only when the setting is on.
                if (result && AppSettings.AuditingDataEnabled)
                {
                    LogDataSave(model.TageCode.GetValueOrDefault(), oldEntity);
                }

                return Json(new { Result = result, Message = message });
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Tage Error");
            }

            return Json(new { Result = false, Message = ValidationMessageRes.GeneralError });
        }

        private void LogDataSave(int tageCode, TageModel oldEntity)
        {
            // The request, the user code and both connection strings are read into locals here, on
            // the request's thread, so the background thread works from these captured values
            // rather than from controller members.
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            string conStr = ConnectionString;
            string logConStr = LoggingConnectionString;

            // The new state is read back from the service before the thread starts, so the log
            // records what was stored rather than what was posted.
            var newEntity = _tageService.GetById(tageCode, CurrentLanguage);

            // A background thread writes the log so the JSON response does not wait for it, and
            // IsBackground keeps the thread from holding the process open. With no old entity the
            // entry is an insert, otherwise an update.
            Thread t = new Thread(new ParameterizedThreadStart((object p) =>
            {
                var logging = new Models.Base.LoggingModel()
                {
                    OldEntity = oldEntity,
                    NewEntity = newEntity,
                    Remarks = oldEntity == null ? "Inserting new Tage" : "Updating Tage",
                    RemarksAr = oldEntity == null ? "إضافة كلمة افتتاحية" : "تعديل كلمة افتتاحية",
                    AuditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.Update
                };

                LogAsync(request, userCode, SystemMenus.ArcTage, new List<Models.Base.LoggingModel> { logging }, conStr, logConStr);

            }))
            { IsBackground = true };
            t.Start();
        }

        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            if (!CheckAuthorization((int)ArchivePrivileges.ArcDeleteTage))
            {
                return View(UnAuthorized);
            }
            try
            {
                bool result = false;
                string message;

                // Starts as an empty model; when auditing is on, it is replaced by the stored
                // record, which is read before Remove while the row still exists.
                TageModel oldEntity = new TageModel();

                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntity = _tageService.GetById(id, CurrentLanguage);
                }

                _tageService.Remove(id);

                // result stays false unless OperationResult is above zero, and in that case
                // DeleteFailed is returned.
                if (_tageService.OperationResult > 0)
                {
                    result = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    message = ValidationMessageRes.DeleteFailed;
                }

                if (result && AppSettings.AuditingDataEnabled)
                {
                    LogDataDelete(oldEntity);
                }

                return Json(new { Result = result, Message = message });
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Delete Tage Error");
            }

            return Json(new { Result = false, Message = ValidationMessageRes.GeneralError });
        }

        private void LogDataDelete(TageModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            string conStr = ConnectionString;
            string logConStr = LoggingConnectionString;


            // Uses the same captured values and background thread as LogDataSave, but logs only an
            // old entity with the Delete audit type.
            Thread t = new Thread(new ParameterizedThreadStart((object p) =>
            {
                var logging = new Models.Base.LoggingModel()
                {
                    OldEntity = oldEntity,
                    Remarks = "Removing Tage",
                    RemarksAr = "حذف كلمة افتتاحية",
                    AuditType = AuditTypes.Delete
                };

                LogAsync(request, userCode, SystemMenus.ArcTage, new List<Models.Base.LoggingModel> { logging }, conStr, logConStr);

            }))
            { IsBackground = true };
            t.Start();
        }

        /// <summary>
        /// Returns every tage in the current language, without paging, for use in lists.
        /// </summary>
        public JsonResult GetArcTage()
        {
            var tage = _tageService.GetAll(CurrentLanguage);
            return Json(tage, JsonRequestBehavior.AllowGet);
        }
    }
}
