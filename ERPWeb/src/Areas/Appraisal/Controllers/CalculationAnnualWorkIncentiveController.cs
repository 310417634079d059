/*
 * Serves the annual work incentive grid and saves its rows for one combination of evaluation type,
 * evaluation period and curve. Reading returns the stored rows when a calculation for that
 * combination is already saved, and otherwise returns rows computed by the service using a
 * configuration parameter. Saving decides between update and insert by running the same
 * saved-check again. It stamps the audit fields that fit that case onto every row and passes the
 * rows to the service. When data auditing is on, it reads the rows before and after the save and
 * logs the difference on a background thread.
 */
using BLL.Appraisal;
using BLL.Base;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Appraisal;
using Models.Base;
using Models.Base.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace ERPWeb.Areas.Appraisal.Controllers
{
    public class CalculationAnnualWorkIncentiveController : BaseController
    {
        private readonly ICalculationAnnualWorkIncentiveAppService _calcAnnualWorkIncentiveAppService;

        public CalculationAnnualWorkIncentiveController(ICalculationAnnualWorkIncentiveAppService calcAnnualWorkIncentiveAppService)
        {
            _calcAnnualWorkIncentiveAppService = calcAnnualWorkIncentiveAppService;
        }

        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.SearchCalculationAnnualWorkIncentive))
                return View(UnAuthorized);
            return View();
        }

        /// <summary>
        /// Kendo grid read action. All three filters must be supplied before the service is called.
        /// </summary>
        public ActionResult AnnualWorkIncentive_Read([DataSourceRequest] DataSourceRequest request, int? evaluationTypeCode, int? evaluationPeriod, int? curveCode)
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.SearchCalculationAnnualWorkIncentive))
                return View(UnAuthorized);
            var result = new List<CalculationAnnualWorkIncentiveModel>();

            // If any filter is missing, an empty but well-formed Kendo result is returned and the
            // service is not called.
            if (evaluationTypeCode == null || evaluationPeriod == null || curveCode == null)
            {
                return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }

            // Stored rows take priority. Computed values are shown only when nothing has been
            // saved yet for this exact type, period and curve.
            if (_calcAnnualWorkIncentiveAppService.CheckIfCalForEvaluationTypeIsSaved(evaluationTypeCode.Value, evaluationPeriod.Value, curveCode.Value))
            {
                result = _calcAnnualWorkIncentiveAppService.GetSavedCalculationAnnualWorkIncentive(CurrentLanguage, evaluationTypeCode.Value, evaluationPeriod.Value, curveCode.Value);
            }
            else
            {
                // Convert.ToInt32 turns a null value into 0 and throws on non-numeric text. That
                // exception is not caught here.
                var configValue = Convert.ToInt32(CommonHelper.GetConfigParameter("APPCalcAnnualWorkIncentive").ConfigValue);
                result = _calcAnnualWorkIncentiveAppService.GetCalculationAnnualWorkIncentive(ConnectionString, CurrentLanguage, evaluationTypeCode.Value, evaluationPeriod.Value, curveCode.Value, configValue);
            }

            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }



        [HttpPost]
        public ActionResult Save(CalculationAnnualWorkIncentiveModel calcAnnualWorkIncentive)
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.SaveCalculationAnnualWorkIncentive))
                return View(UnAuthorized);
            try
            {
                var currentClientDateTime = GetClientDateTime(System.DateTime.UtcNow);
                // The posted model is a header. Its child list holds the rows, and its own fields
                // supply the shared keys.
                var calc = calcAnnualWorkIncentive.ListCalcAnnualWorkIncentive;
                // Each child's nested list is cleared, so only flat rows reach the service.
                calc.ForEach(p => p.ListCalcAnnualWorkIncentive = null);
                // This flag chooses the update or insert branch below. It is also passed to Save
                // and decides which kind of audit entry is written.
                var isSaved = _calcAnnualWorkIncentiveAppService.CheckIfCalForEvaluationTypeIsSaved(calcAnnualWorkIncentive.EvaluationTypeCode, calcAnnualWorkIncentive.EvaluationPeriodCode, calcAnnualWorkIncentive.CurveCode);
                if (isSaved)
                {
                    // On update, only the modifier and modification time are set. Keys and other
                    // fields stay as posted.
                    calc.ForEach(p => p.ModifiedBy = CurrentUser.UserCode);
                    calc.ForEach(p => p.ModificationDate = currentClientDateTime);
                }
                else
                {
                    // On insert, every row receives the header's type, period, curve and
                    // AddRequest, plus the creator and creation time.
                    calc.ForEach(p => p.EvaluationTypeCode = calcAnnualWorkIncentive.EvaluationTypeCode);
                    calc.ForEach(p => p.EvaluationPeriodCode = calcAnnualWorkIncentive.EvaluationPeriodCode);
                    calc.ForEach(p => p.CurveCode = calcAnnualWorkIncentive.CurveCode);
                    calc.ForEach(p => p.CreatedBy = CurrentUser.UserCode);
                    calc.ForEach(p => p.CreationDate = currentClientDateTime);
                    calc.ForEach(p => p.AddRequest = calcAnnualWorkIncentive.AddRequest);
                }

                // The old snapshot is taken only for an update with auditing on. It stays null for
                // inserts, and insert-mode logging does not read it.
                List<CalculationAnnualWorkIncentiveModel> OldCalculation = null;
                if (isSaved && AppSettings.AuditingDataEnabled)
                {
                    OldCalculation = _calcAnnualWorkIncentiveAppService.GetCalcAnnualWorkByEvaluationType(calcAnnualWorkIncentive.EvaluationTypeCode, calcAnnualWorkIncentive.EvaluationPeriodCode, calcAnnualWorkIncentive.CurveCode);
                }

              
                // A returned count above zero counts as success. A count of zero reports
                // SaveFailed without throwing.
                var isSuccess = _calcAnnualWorkIncentiveAppService.Save(calc, isSaved) > 0;
                var message = isSuccess ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed;
                if (isSuccess && AppSettings.AuditingDataEnabled)
                {
                    // The rows are re-read after saving, so the audit records the persisted values
                    // rather than the posted ones.
                    var newCalc = _calcAnnualWorkIncentiveAppService.GetCalcAnnualWorkByEvaluationType(calcAnnualWorkIncentive.EvaluationTypeCode, calcAnnualWorkIncentive.EvaluationPeriodCode, calcAnnualWorkIncentive.CurveCode);
                    LogDataSave(OldCalculation, newCalc, !isSaved);
                }
                return Json(new { success = isSuccess, message = message });
            }
            catch (Exception ex)
            {
                // Any exception is logged and falls through to the GeneralError response below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Calculation Annual Work Incentive Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Request, user and connection strings are read on the request thread and captured in
        /// locals. The background thread uses only these captured values.
        /// </summary>
        private void LogDataSave(List<CalculationAnnualWorkIncentiveModel> oldEntities, List<CalculationAnnualWorkIncentiveModel> newEntities, bool isAdd)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            // A background thread does not keep the process alive, so entries still pending when
            // the process stops are not written.
            new System.Threading.Thread(delegate (object t)
            {
                var loggingEntities = new List<LoggingModel>();
                if (isAdd)
                {
                    foreach (var newEntity in newEntities)
                    {
                        loggingEntities.Add(new LoggingModel
                        {
                            NewEntity = newEntity,
                            Remarks = "Inserting Calculation Annual Work Incentive",
                            RemarksAr = "إضافة احتساب حافز العمل السنوي ",
                            AuditType = AuditTypes.Insert
                        });
                    }
                }
                else
                {
                    // Old rows are paired with new rows by EmployeeCode. An old row with no match
                    // is logged with a null NewEntity, and new rows with no old counterpart are
                    // not logged.
                    foreach (var oldEntity in oldEntities)
                    {
                        var newEntity = newEntities.Where(x => x.EmployeeCode == oldEntity.EmployeeCode).FirstOrDefault();

                        loggingEntities.Add(new LoggingModel
                        {
                            NewEntity = newEntity,
                            OldEntity = oldEntity,
                            Remarks = "Updating Calculation Annual Work Incentive",
                            RemarksAr = "تعديل احتساب حافز العمل السنوي",
                            AuditType = AuditTypes.Update
                        });
                    }
                }

                LogAsync(request, userCode, SystemMenus.CalculationAnnualWorkIncentive, loggingEntities, connectionString, loggingConnectionString);
            })
            { IsBackground = true }.Start();
        }

        /// <summary>
        /// Reports success = true when the service finds an earlier request for the combination. A
        /// missing filter returns false without calling the service.
        /// </summary>
        public ActionResult CheckIfAddRequestBefor(int? evaluationTypeCode, int? evaluationPeriod, int? curveCode)
        {
            if (evaluationTypeCode == null || evaluationPeriod == null || curveCode == null)
            {
                return Json(new { success = false }, JsonRequestBehavior.AllowGet);
            }
            var isAddRequestBefore = _calcAnnualWorkIncentiveAppService.CheckIfAddRequestBefor(evaluationTypeCode.Value, evaluationPeriod.Value, curveCode.Value);
            return Json(new { success = isAddRequestBefore }, JsonRequestBehavior.AllowGet);
        }
    }
}
