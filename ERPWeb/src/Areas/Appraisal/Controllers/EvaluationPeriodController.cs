/*
 * Serves the appraisal area's evaluation period screens: an index view, a Kendo grid read
 * endpoint, an add/edit form with its post, a delete post, and JSON lookups of periods for one
 * evaluation type. Every read and write goes through the injected evaluation type service. The
 * controller adds privilege checks, checks the selected months and how many periods an evaluation
 * type may hold, and turns the service's numeric save result into a message. When data auditing is
 * enabled, save and delete read the entity around the change and pass it to a background thread
 * that writes the audit log.
 */
using BLL.Appraisal;
using BLL.Base;
using BLL.Common;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Appraisal;
using Models.Appraisal.Resources;
using Models.Base;
using Models.Common;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.Caching;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Appraisal.Controllers
{

    public class EvaluationPeriodController : BaseController
    {
        /// <summary>
        /// The one service used for every read and write in this controller, supplied through the
        /// constructor.
        /// </summary>
        private readonly IEvaluationTypeAppService _evaluationTypeAppService;

        public EvaluationPeriodController(IEvaluationTypeAppService evaluationTypeAppService)
        {
            _evaluationTypeAppService = evaluationTypeAppService;
        }

        [Audit]
        public ActionResult Index()
        {
            // Opening the list screen needs only the Search privilege.
            if (!CheckAuthorization((int)AppraisalPrivileges.Search))
                return View(UnAuthorized);

            return View();
        }

        public ActionResult EvaluationPeriod_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search, int? evaluationTypeCode, int? evaluationYear)
        {
            // Kendo's grid request is converted to the service's paging request, and the paged
            // result is converted back so the grid can bind it.
            PagingResult<EvaluationPeriodModel> result = _evaluationTypeAppService.GetEvaluationPeriod(search, evaluationTypeCode, CurrentLanguage, evaluationYear, ConvertDataSourceRequestToPagingRequest(request));
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        public ActionResult Save(int? id)
        {
            // No id means the form is opening for a new period, so Add is required; an id means
            // Edit.
            AppraisalPrivileges privilege = id == null ? AppraisalPrivileges.Add : AppraisalPrivileges.Edit;
            if (!CheckAuthorization((int)privilege))
                return View(UnAuthorized);
            // The user is loaded only to flag members of the Admin security group for the view.
            SecurityUserRepository securityUserRepository = new SecurityUserRepository(ConnectionString, Languages.English);
            SecurityUserModel user = securityUserRepository.GetById(CurrentUser.UserCode);
            ViewBag.IsDALTATO = (user.SecurityGroupCode == (int)SecurityGroups.Admin);
            // Both month lists default to empty strings, so a new period shows no preselected
            // months.
            ViewBag.PeriodMonthYear = "";
            ViewBag.PeriodMonthNextYear = "";
            EvaluationPeriodModel model;
            if (id != null)
            {
                model = _evaluationTypeAppService.GetEvaluationPeriodById((int)id);
                // Gregorian years are the default; a missing date gives year 1 through
                // GetValueOrDefault.
                int yearFrom = model.PeriodFromDate.GetValueOrDefault().Year;
                int yearTo = model.PeriodToDate.GetValueOrDefault().Year;
                // When the branch date setting is anything other than "G", the years are taken
                // from the first four characters of the Hijri date strings instead.
                if (CommonHelper.SelectedBranch.GetAppSettingByKey(Models.DALTATOWebClients.ClientKeySetting.DateConfig).ToUpper() != "G")
                {
                    yearFrom = Convert.ToInt16(model.PeriodFromDateHijri.Substring(0, 4));
                    yearTo = Convert.ToInt16(model.PeriodToDateHijri.Substring(0, 4));
                }

                // Stored months are split by year for the form: a period from Nov 2023 to Feb 2024
                // gives months 11 and 12 here and 1 and 2 in the next-year list. If both dates
                // fall in the same year, only this list is filled.
                ViewBag.PeriodMonthYear = model.EvaluationPeriodMonths.Where(p => p.Year == yearFrom).Select(p => p.Month).ToList();
                if (yearFrom != yearTo)
                    ViewBag.PeriodMonthNextYear = model.EvaluationPeriodMonths.Where(p => p.Year == yearTo).Select(p => p.Month).ToList();

            }
            else
                model = new EvaluationPeriodModel();

            // Ajax requests get the form as a partial so it can be shown inside the current page.
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }


        [HttpPost]
        public ActionResult Save(EvaluationPeriodModel model)
        {
            // The post checks the Save privilege for both adding and editing.
            if (!CheckAuthorization((int)AppraisalPrivileges.Save))
                return View(UnAuthorized);

            if (!ModelState.IsValid)
                return Json(new { IsSucceed = false, Message = GetModelError() });

            try
            {
                // The stored version is read before saving so the audit log can compare old and
                // new values.
                EvaluationPeriodModel oldEntity = null;
                if (model.EvaluationPeriodCode != null && AppSettings.AuditingDataEnabled)
                    oldEntity = _evaluationTypeAppService.GetEvaluationPeriodById((int)model.EvaluationPeriodCode);
                int evaluationTypeCode = model.EvaluationTypeCode.GetValueOrDefault();

                EvaluationTypeModel evaluationType = _evaluationTypeAppService.GetById(evaluationTypeCode);
                int periodToDateMonth = (CommonHelper.IsHijri ? CommonHelper.GetHijriMonth(model.PeriodToDateHijri) : model.PeriodToDate.GetValueOrDefault().Month);
                int periodToDateYear = (CommonHelper.IsHijri ? Convert.ToInt16(model.PeriodToDateHijri.Substring(0, 4)) : model.PeriodToDate.GetValueOrDefault().Year);
                // Months become a single index, year * 12 + month. With a to-date of March 2024
                // (24291), a selected April 2024 (24292) is later, so the save is refused.
                if (periodToDateYear * 12 + periodToDateMonth < model.EvaluationPeriodMonths.Select(p => p.Year * 12 + p.Month).Max())
                    return Json(new { IsSucceed = false, Message = EvaluationTypeRes.MsgEvaluationPeriodToDateMonthLessThanMaxSelectedMonths });

                // Limits on how many periods a type may have apply only when creating a period.
                if (model.EvaluationPeriodCode == null)
                {
                    int periodCount = _evaluationTypeAppService.EvaluationTypePeriodCount(evaluationTypeCode);
                    if (evaluationType.IsRepeated)
                    {
                        int? repeatedEachMonth = evaluationType.RepeatedEachMonth;
                        // A type that repeats every seven months or more may have only one period.
                        if (repeatedEachMonth > 6 && periodCount == 1)
                            return Json(new { IsSucceed = false, Message = EvaluationTypeRes.MsgEvaluationTypeHavePeriodscount });
                        // The division is done on integers before rounding: every 3 months gives
                        // 12 / 3 = 4 periods, and every 5 months gives 2, so a third period is
                        // refused.
                        double result = Math.Round((double)(12 / repeatedEachMonth), 0);
                        if (periodCount >= result)
                            return Json(new { IsSucceed = false, Message = EvaluationTypeRes.MsgEvaluationTypeHavePeriodscount });
                    }
                    else
                    {
                        // A type that does not repeat may have only one period.
                        if (periodCount >= 1)
                            return Json(new { IsSucceed = false, Message = EvaluationTypeRes.MsgEvaluationTypeHavePeriod });
                    }
                }

                // Captured before saving, because the result code 0 counts as success only for
                // updates.
                bool isUpdate = model.EvaluationPeriodCode != null;
                int result2 = _evaluationTypeAppService.SaveEvaluationPeriod(model);
                bool isSucceed;
                string message;
                // The service result maps to a message: positive means saved, -1 means the dates
                // overlap another period, -2 means the months overlap, and anything else is a
                // failed save.
                if (result2 > 0 || (result2 == 0 && isUpdate))
                {
                    isSucceed = true;
                    message = Models.Base.Resources.ValidationMessageRes.SaveSuccess;
                }
                else if (result2 == -1)
                {
                    isSucceed = false;
                    message = EvaluationTypeRes.EvaluationPeriodDatesOverlapped;
                }
                else if (result2 == -2)
                {
                    isSucceed = false;
                    message = EvaluationTypeRes.EvaluationPeriodMonthsOverlapped;
                }
                else
                {
                    isSucceed = false;
                    message = Models.Base.Resources.ValidationMessageRes.SaveFailed;
                }

                // Audit logging happens only after a successful save, using the entity as re-read
                // from the service.
                if (isSucceed && AppSettings.AuditingDataEnabled)
                {
                    var newEntity = _evaluationTypeAppService.GetEvaluationPeriodById(model.EvaluationPeriodCode.GetValueOrDefault());
                    LogDataSave(oldEntity, newEntity);

                }

                return Json(new { IsSucceed = isSucceed, Message = message });

            }
            catch (Exception exp)
            {
                // Any exception is logged and falls through to the general error response below.
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Error, "Save Evaluation Period Error");
            }

            return Json(new { IsSucceed = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }


        /// <summary>
        /// Builds a creation or update audit entry and writes it on a background thread, so the
        /// response does not wait for logging.
        /// </summary>
        private void LogDataSave(EvaluationPeriodModel oldEntity, EvaluationPeriodModel newEntity)
        {
            // User, request and connection strings are read into locals while the request is still
            // being handled, and the thread uses these copies.
            int userCode = CurrentUser.UserCode;
            HttpRequestBase httpRequest = HttpContext.Request;
            string connectionString = ConnectionString;
            string logginConnectionString = LoggingConnectionString;
            System.Threading.Thread thread = new System.Threading.Thread(t =>
            {
                var logItems = new List<Models.Base.LoggingModel>();
                // No old entity means the save created the period; otherwise both versions are
                // logged as an update.
                if (oldEntity == null)
                {
                    logItems.Add(new Models.Base.LoggingModel
                    {
                        NewEntity = newEntity,
                        Remarks = "Inserting Evaluation Period",
                        RemarksAr = "إضافة فترة التقييم",
                        AuditType = AuditTypes.Creation
                    });
                }
                else
                {
                    string remarks = "Updating Evaluation Period";
                    string remarksAr = "تعديل فترة التقييم";
                    logItems.Add(new Models.Base.LoggingModel
                    {
                        NewEntity = newEntity,
                        OldEntity = oldEntity,
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = AuditTypes.Updating
                    });
                }

                LogAsync(
                    httpRequest,
                    userCode,
                    SystemMenus.EvaluationPeriod,
                    logItems,
                    connectionString,
                    logginConnectionString);

            })
            { IsBackground = true };

            // The thread is started and never joined, and as a background thread it does not keep
            // the process alive.
            thread.Start();
        }



        [HttpPost]
        public ActionResult Delete(int id)
        {
            // Deleting needs the Delete privilege.
            if (!CheckAuthorization((int)AppraisalPrivileges.Delete))
                return View(UnAuthorized);
            try
            {
                bool isSucceed = false;
                string message;
                EvaluationPeriodModel oldEntity = null;
                // The period must be read before removal, because afterwards it can no longer be
                // loaded for the audit entry.
                if (AppSettings.AuditingDataEnabled)
                    oldEntity = _evaluationTypeAppService.GetEvaluationPeriodById(id);
                // Only a positive result from the service counts as a successful delete.
                if (_evaluationTypeAppService.RemoveEvaluationPeriod(id) > 0)
                {
                    isSucceed = true;
                    message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    message = Models.Base.Resources.ValidationMessageRes.DeleteFailed;
                }
                if (isSucceed && AppSettings.AuditingDataEnabled)
                {
                    LogDataDelete(oldEntity);
                }

                return Json(new { IsSucceed = isSucceed, Message = message });
            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Error, "Delete Evaluation Period Error");
            }
            return Json(new { IsSucceed = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Logs the removed period as a deletion entry on a background thread, with the same local
        /// copies as LogDataSave.
        /// </summary>
        private void LogDataDelete(EvaluationPeriodModel oldEntity)
        {
            int userCode = CurrentUser.UserCode;
            HttpRequestBase httpRequest = HttpContext.Request;
            string connectionString = ConnectionString;
            string logginConnectionString = LoggingConnectionString;
            System.Threading.Thread thread = new System.Threading.Thread(t =>
            {
                string remarks = "Removing Evaluation Period";
                string remarksAr = "حذف فترة التقييم";
                List<Models.Base.LoggingModel> logItems = new List<Models.Base.LoggingModel>();
                logItems.Add(new Models.Base.LoggingModel
                {
                    OldEntity = oldEntity,
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Deletion
                });

                LogAsync(
                    httpRequest,
                    userCode,
                    SystemMenus.EvaluationPeriod,
                    logItems,
                    connectionString,
                    logginConnectionString);

            })
            { IsBackground = true };

            thread.Start();
        }


        /// <summary>
        /// Returns the evaluation type's periods in the current language as JSON, for lookups.
        /// </summary>
        public JsonResult GetEvaluationPeriod(int evaluationTypeCode)
        {
            var evaluationPeriod = _evaluationTypeAppService.GetEvaluationPeriod(evaluationTypeCode, CurrentLanguage);
            return Json(evaluationPeriod, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Returns the type's current period as JSON; which period counts as current is decided by
        /// the service.
        /// </summary>
        public JsonResult GetCurrentEvaluationPeriod(int evaluationTypeCode)
        {
            var evaluationPeriod = _evaluationTypeAppService.GetCurrentEvaluationPeriod(evaluationTypeCode, CurrentLanguage);
            return Json(evaluationPeriod, JsonRequestBehavior.AllowGet);
        }
        public JsonResult GetFinishedEvaluationPeriod(int evaluationTypeCode)
        {
            // The Finished status code is passed so that only finished periods of the type are
            // returned.
            var evaluationPeriod = _evaluationTypeAppService.GetFinishedEvaluationPeriod(evaluationTypeCode, (int)EvaluationPeriodStatuses.Finished, CurrentLanguage);
            return Json(evaluationPeriod, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetOpenEvaluationPeriod(int evaluationTypeCode)
        {
            // Returns the type's open periods as JSON; the service decides which periods are open.
            var evaluationPeriod = _evaluationTypeAppService.GetOpenEvaluationPeriod(evaluationTypeCode, CurrentLanguage);
            return Json(evaluationPeriod, JsonRequestBehavior.AllowGet);
        }

    }
}
