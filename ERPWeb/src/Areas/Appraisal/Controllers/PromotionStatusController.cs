/*
 * Two MVC controllers back the same promotion-status screens. PromotionStatusApiController sends
 * list, load, add, edit, delete and lookup calls to a remote API service and turns each
 * WebApiResponse into JSON. PromotionStatusController calls an in-process app service instead.
 * Each action except the reads and lookups checks a privilege first and returns the UnAuthorized
 * view when it is denied. When AppSettings.AuditingDataEnabled is set, the second controller reads
 * the record before and after a save or delete and passes the snapshots to a background thread
 * that writes audit entries, so the JSON reply does not wait for logging.
 */
using BLL.Appraisal;
using BLL.Base;
using BLL.Common;
using BLL.Logging;
using ERPWeb.Areas.Appraisal.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Appraisal;
using Models.Base;
using Models.Base.Resources;
using Models.Dashboard;
using Models.Logging;
using Models.Recruitment;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using DALTATOWeb.Helper;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Caching;
using System.Web.Mvc;
using static BLL.Base.LogInterface;

namespace ERPWeb.Areas.Appraisal.Controllers
{
    /// <summary>
    /// Every data operation goes through the injected API service. Failures come back as an
    /// unsuccessful WebApiResponse and are converted to JSON by the BaseController helpers, rather
    /// than being handled here.
    /// </summary>
    public class PromotionStatusApiController : BaseController
    {
        private readonly IApiAppraisalService _apiAppraisalService;

        public PromotionStatusApiController(IApiAppraisalService apiAppraisalService)
        {
            _apiAppraisalService = apiAppraisalService;
        }
        
        // GET: Appraisal/PromotionStatus
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.ListingPromotionStatus))
                return View(UnAuthorized);
            return View();
        }

        public async Task<ActionResult> PromotionStatus_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The grid's paging, sorting and filter state is copied onto the search model so that
            // the API receives a single object.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            WebApiResponse<PagingResult<PromotionStatusModel>> result = await _apiAppraisalService.GetPromotionStatusesSearch(search);
            return GetJsonResultFromResponsePagingResult(result);
        }

        public async Task<ActionResult> Save(int? id)
        {
            // The privilege depends on the route value: Save(5) needs EditingPromotionStatus,
            // while Save() with no id needs AddingPromotionStatus.
            var privilege = id.HasValue ? AppraisalPrivileges.EditingPromotionStatus : AppraisalPrivileges.AddingPromotionStatus;
            if (!CheckAuthorization((int)privilege))
                return View(UnAuthorized);

            PromotionStatusModel entity;
            if (id.HasValue)
            {
                WebApiResponse<PromotionStatusModel> result = await _apiAppraisalService.GetPromotionStatus(id.GetValueOrDefault());
                // If the API call fails, the form still opens, but with an empty model, so the
                // user sees blank fields instead of an error.
                entity = result.IsSucceded ? result.Response : new PromotionStatusModel();
            }
            else
                entity = new PromotionStatusModel();

            // An AJAX request gets only the partial view, for a popup window. A normal request
            // gets the full page.
            if (Request.IsAjaxRequest())
                return PartialView(entity);

            return View(entity);
        }

        [HttpPost]
        public async Task<ActionResult> Save(PromotionStatusModel model)
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.SavingPromotionStatus))
                return View(UnAuthorized);

            if (!ModelState.IsValid)
                return Json(new { isSuccess = false, message = GetModelError() });

            try
            {
                // A present PromotionStatusCode means edit and an absent one means add. For
                // example, a code of 7 calls EditPromotionStatus(model, 7), and a null code calls
                // AddPromotionStatus.
                if (model.PromotionStatusCode.HasValue)
                {
                    WebApiResponse<PromotionStatusModel> editResult = await _apiAppraisalService.EditPromotionStatus(model, model.PromotionStatusCode);
                    return GetJsonResultFromResponse(editResult);
                }
                else
                {
                    WebApiResponse<PromotionStatusModel> addResult = await _apiAppraisalService.AddPromotionStatus(model);
                    return GetJsonResultFromResponse(addResult);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so control falls through to the
                // generic error JSON below.
                WriteLog(ex.ToString(), LogCategory.Error2, "Save Promotion Status Error");
            }
            return Json(new { isSuccess = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.SavingPromotionStatus))
                return View(UnAuthorized);

            try
            {
                WebApiResponse<bool> result = await _apiAppraisalService.RemovePromotionStatus(id);
                // The isDelete flag lets the shared helper build a delete-specific reply from the
                // boolean result.
                return GetJsonResultFromResponse(result, isDelete: true);
            }
            catch (Exception ex)
            {
                WriteLog(ex.ToString(), LogCategory.Error2, "Delete Promotion Status Error");
            }
            return Json(new { isSuccess = false, message = ValidationMessageRes.GeneralError });
        }

        public async Task<JsonResult> GetPromotionStatus()
        {
            WebApiResponse<List<PromotionStatusModel>> result = await _apiAppraisalService.GetAllPromotionStatus();
            // A failed call returns JSON null rather than an error object, so callers must handle
            // an empty result. AllowGet is needed because MVC blocks JSON on GET requests by
            // default.
            return Json(result.IsSucceded ? result.Response : null, JsonRequestBehavior.AllowGet);
        }
    }
    /// <summary>
    /// Talks to the app service directly. On save and delete it can also write audit snapshots on a
    /// background thread.
    /// </summary>
    public class PromotionStatusController : BaseController
    {
        private readonly IPromotionStatusAppService _promotionStatusAppService;
        
        public PromotionStatusController(IPromotionStatusAppService PromotionStatusAppService)
        {
            _promotionStatusAppService = PromotionStatusAppService;
        }
        
        // GET: Appraisal/PromotionStatus
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.ListingPromotionStatus))
                return View(UnAuthorized);

            return View();
        }

        public ActionResult PromotionStatus_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // CurrentLanguage is passed along with the search and paging, so the service can
            // return text in the user's language.
            var result = _promotionStatusAppService.GetAll(search,
                CurrentLanguage,
                ConvertDataSourceRequestToPagingRequest(request));

            // The service's paging result is converted into the DataSourceResult shape that the
            // Kendo grid expects.
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }
        
        public ActionResult Save(int? id)
        {
            var privilege = id.HasValue ? AppraisalPrivileges.EditingPromotionStatus : AppraisalPrivileges.AddingPromotionStatus;
            if (!CheckAuthorization((int)privilege))
                return View(UnAuthorized);
            
            PromotionStatusModel entity;
            // The UTC time is converted to the client's local time once, so the same stamp is used
            // whichever branch runs.
            var clientTime = GetClientDateTime(DateTime.UtcNow);
            if (id.HasValue)
            {
                // The user and time are stamped on the model before the form is shown. These
                // values then travel with the form, either as modifier or as creator.
                entity = _promotionStatusAppService.GetById(id.GetValueOrDefault());
                entity.ModifiedBy = CurrentUser.UserCode;
                entity.ModificationDate = clientTime;
            }
            else
            {
                entity = new PromotionStatusModel();
                entity.CreatedBy = CurrentUser.UserCode;
                entity.CreationDate = clientTime;
            }
            
            if (Request.IsAjaxRequest())
                return PartialView(entity);
            
            return View(entity);
        }

        [HttpPost]
        public ActionResult Save(PromotionStatusModel model)
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.SavingPromotionStatus))
                return View(UnAuthorized);

            if (!ModelState.IsValid)
                return Json(new { isSuccess = false, message = GetModelError() });

            try
            {
                PromotionStatusModel oldEntity = null;
                // A "before" snapshot is read only for an edit with auditing on. It stays null for
                // an insert, and LogDataSave uses that null to log an Add instead of an Edit.
                if (model.PromotionStatusCode.HasValue && AppSettings.AuditingDataEnabled)
                    oldEntity = _promotionStatusAppService.GetById(model.PromotionStatusCode.GetValueOrDefault());

                // Save returns a count, and any positive value is treated as success. The "after"
                // snapshot is read only after the save has finished.
                var result = _promotionStatusAppService.Save(model) > 0;
                var message = result ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed;
                if (result & AppSettings.AuditingDataEnabled)
                {
                    var newEntity = _promotionStatusAppService.GetById(model.PromotionStatusCode.GetValueOrDefault());
                    LogDataSave(oldEntity, newEntity);
                }
                return Json(new
                {
                    isSuccess = result,
                    message
                });
            }
            catch (Exception ex)
            {
                WriteLog(ex.ToString(), LogCategory.Error2, "Save Promotion Status Error");
            }
            return Json(new { isSuccess = false, message = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// The values the logging needs are read here, on the request thread, and captured by the
        /// lambda. The background thread then uses the request object, user code and connection
        /// strings from the time of the call instead of reading controller properties later.
        /// </summary>
        private void LogDataSave(PromotionStatusModel oldEntity, PromotionStatusModel newEntity)
        {
            //Saving Log
            HttpRequestBase requestBase = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;

            ParameterizedThreadStart auditLoggingThread = new ParameterizedThreadStart((object t) =>
            {
                List<LoggingModel> logList = new List<LoggingModel>();
                // A null old entity marks an insert, so only the new state is logged. Otherwise
                // both states are logged as an edit, with English and Arabic remarks.
                if (oldEntity == null)
                {
                    logList.Add(new LoggingModel
                    {
                        NewEntity = newEntity,
                        Remarks = "Inserting Promotion Status",
                        RemarksAr = "إضافة حالة الترقية",
                        AuditType = AuditTypes.Add
                    });
                }
                else
                {
                    string remarks = "Updating Promotion Status";
                    string remarksAr = "تعديل حالة الترقية";
                    logList.Add(new LoggingModel
                    {
                        NewEntity = newEntity,
                        OldEntity = oldEntity,
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = AuditTypes.Edit
                    });
                }

                // All entries are tagged with the PromotionStatus menu and written with the two
                // captured connection strings.
                LogAsync(requestBase, userCode, SystemMenus.PromotionStatus,
                    logList, connectionString, loggingConnectionString);
            });
            // A background thread does not keep the process alive, so a log still pending at
            // shutdown can be lost. In exchange, the HTTP response never waits for it.
            Thread backgroundLogThread = new Thread(auditLoggingThread);
            backgroundLogThread.IsBackground = true;
            backgroundLogThread.Start();
        }
        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.SavingPromotionStatus))
                return View(UnAuthorized);

            try
            {
                var result = false;
                string message;
                PromotionStatusModel oldEntity = null;
                // The record must be read before Remove runs, because after a successful delete
                // there is nothing left to snapshot for the audit entry.
                if (AppSettings.AuditingDataEnabled)
                    oldEntity = _promotionStatusAppService.GetById(id);

                // Remove returns a count. Zero rows removed gives DeleteFailed with isSuccess
                // false, and no audit entry is written.
                if (_promotionStatusAppService.Remove(id) > 0)
                {
                    result = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                    message = ValidationMessageRes.DeleteFailed;

                // A delete is audited only when it succeeded and auditing is on, so oldEntity is
                // always populated here.
                if (result && AppSettings.AuditingDataEnabled)
                    LogDataDelete(oldEntity);

                return Json(new
                {
                    isSuccess = result,
                    message
                });
            }
            catch (Exception ex)
            {
                WriteLog(ex.ToString(), LogCategory.Error2, "Delete Promotion Status Error");
            }
            return Json(new { isSuccess = false, message = ValidationMessageRes.GeneralError });
        }

        private void LogDataDelete(PromotionStatusModel oldEntity)
        {
            //Saving Log
            HttpRequestBase requestBase = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;

            // A delete has no new state, so only OldEntity is set and the entry is tagged with
            // AuditTypes.Delete.
            ParameterizedThreadStart auditLoggingThread = new ParameterizedThreadStart((object t) =>
            {
                string remarks = "Removing Promotion Status";
                string remarksAr = "حذف حالة الترقية";
                var list = new List<LoggingModel>
                        {
                            new LoggingModel
                            {
                                OldEntity = oldEntity,
                                Remarks = remarks,
                                RemarksAr = remarksAr,
                                AuditType = AuditTypes.Delete
                            }
                        };

                LogAsync(requestBase, userCode, SystemMenus.PromotionStatus,
                    list, connectionString, loggingConnectionString);
            });
            Thread backgroundLogThread = new Thread(auditLoggingThread);
            backgroundLogThread.IsBackground = true;
            backgroundLogThread.Start();
        }

        public JsonResult GetPromotionStatus()
        {
            var reportsRepository = new ReportsRepository(ConnectionString, CurrentLanguage);
            // The full list is returned unpaged, for use as a lookup source. AllowGet permits the
            // JSON to be fetched with GET.
            IList<PromotionStatusModel> result = _promotionStatusAppService.GetAllPromotionStatus();
            return Json(result,JsonRequestBehavior.AllowGet);
        }
    }
}
