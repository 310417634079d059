/*
 * Serves the annual increase grid for an appraisal evaluation type, period and curve, and saves
 * the edited rows back through the annual increase app service. The read action returns figures
 * already saved for that key; if there are none, it computes fresh figures from the database using
 * a configured integer parameter. Save uses the same saved-or-not check to decide between an
 * update and an insert, and it stamps audit fields on every row. When data auditing is enabled,
 * Save reads the rows before and after saving and hands both lists to a background thread that
 * writes insert or update log entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web.Mvc;
using BLL.Appraisal;
using BLL.Base;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Appraisal;
using Models.Base;
using Models.Base.Resources;
using ERPWeb.Controllers;
using ERPWeb.Helper;

namespace ERPWeb.Areas.Appraisal.Controllers
{
    public class CalculatingAnnualIncreaseController : BaseController
    {
        private readonly ICalculatingAnnualIncreaseAppService _calculatingAnnualIncreaseAppService;

        public CalculatingAnnualIncreaseController(ICalculatingAnnualIncreaseAppService calculatingAnnualIncreaseAppService)
        {
            _calculatingAnnualIncreaseAppService = calculatingAnnualIncreaseAppService;
        }

        [Audit]
        // GET: Appraisal/CalculatingAnnualIncrease
        public ActionResult Index()
        {

            if (!CheckAuthorization((int)AppraisalPrivileges.ViewAppraisalAnnualWorkIncrease))
                return View(UnAuthorized);
            return View();
        }


        #region Calculating Annual Increase

        /// <summary>
        /// Returns the Kendo grid data as JSON. Evaluation type and period are required, but a
        /// missing curve code becomes 0 through GetValueOrDefault, so a null curve is read and
        /// computed as curve 0.
        /// </summary>
        public ActionResult CalculatingAnnualIncrease_Read([DataSourceRequest] DataSourceRequest request, int? evaluationTypeCode, int? evaluationPeriod, int? curveCode)
        {


            if (!CheckAuthorization((int)AppraisalPrivileges.ViewAppraisalAnnualWorkIncrease))
                return View(UnAuthorized);
            var  result = new List<CalculatingAnnualIncreaseModel>() ;
            // Example: evaluationTypeCode = 3 and evaluationPeriod = null gives an empty grid
            // without calling the service.
            if (evaluationTypeCode == null || evaluationPeriod == null)
                return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);

            // Figures that already exist for this type, period and curve are returned as stored,
            // so a fresh calculation never overwrites rows that have already been saved.
            if (_calculatingAnnualIncreaseAppService.CheckIfCalForEvaluationTypeIsSaved(evaluationTypeCode.GetValueOrDefault(), evaluationPeriod.GetValueOrDefault(), curveCode.GetValueOrDefault()))
                result = _calculatingAnnualIncreaseAppService.GetSaveCalculatingAnnualIncrease(CurrentLanguage,
                                                     evaluationTypeCode.GetValueOrDefault(), evaluationPeriod.GetValueOrDefault(), curveCode.GetValueOrDefault());
            else
            {
                // The configuration value is converted to an int and passed on as the final
                // argument of the calculation. A value that cannot be converted throws here.
                int evaluationOfolddegree = Convert.ToInt32(ERPWeb.Helper.CommonHelper.GetConfigParameter("APPCalcAnnualWorkIncentive").ConfigValue);
                result = _calculatingAnnualIncreaseAppService.GetCalculatingAnnualIncrease(ConnectionString, CurrentLanguage,
                                                  evaluationTypeCode.GetValueOrDefault(), evaluationPeriod.GetValueOrDefault(), curveCode.GetValueOrDefault(), evaluationOfolddegree);

            }

            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult Save(CalculatingAnnualIncreaseModel calculatingAnnualIncrease)
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.ViewAppraisalAnnualWorkIncrease))
                return View(UnAuthorized);
            if (!ModelState.IsValid)
                return Json(new { IsSuccess = false, ErrorMessage = GetModelError() });
            try
            {
                // This is the same check the read action uses: when rows are already saved for the
                // key, this call becomes an update; otherwise it is an insert.
                var isEdit = _calculatingAnnualIncreaseAppService.CheckIfCalForEvaluationTypeIsSaved(calculatingAnnualIncrease.EvaluationTypeCode, calculatingAnnualIncrease.EvaluationPeriodCode, calculatingAnnualIncrease.CurveCode);
                var clientDateTime = GetClientDateTime(DateTime.UtcNow);
                var list = calculatingAnnualIncrease.ListCalculatingAnnualIncreases;
                // Clears each row's own nested list so that only flat rows go to the service. If
                // the posted list is null, this throws, and the catch below returns the general
                // error.
                list.ForEach(p => p.ListCalculatingAnnualIncreases = null);
                if (isEdit)
                {
                    // On an update, only the modifier, the modification time and AddRequest are
                    // set. The key fields must already be present on each posted row.
                    list.ForEach(p => p.ModifiedBy = CurrentUser.UserCode);
                    list.ForEach(p => p.ModificationDate = clientDateTime);
                    list.ForEach(p => p.AddRequest = calculatingAnnualIncrease.AddRequest);
                }
                else
                {
                    // On an insert, the header's evaluation type, period and curve are copied onto
                    // every row, together with the creator and the client-side creation time.
                    list.ForEach(p => p.EvaluationTypeCode = calculatingAnnualIncrease.EvaluationTypeCode);
                    list.ForEach(p => p.EvaluationPeriodCode = calculatingAnnualIncrease.EvaluationPeriodCode);
                    list.ForEach(p => p.CurveCode = calculatingAnnualIncrease.CurveCode);
                    list.ForEach(p => p.AddRequest = calculatingAnnualIncrease.AddRequest);
                    list.ForEach(p => p.CreatedBy = CurrentUser.UserCode);
                    list.ForEach(p => p.CreationDate = clientDateTime);
                }

                // The snapshot of the old rows is taken before Save runs, because afterwards the
                // stored rows already hold the new values. It stays null for inserts.
                List<CalculatingAnnualIncreaseModel> oldCalculatingAnnualIncreaseModel = null;
                if (isEdit && AppSettings.AuditingDataEnabled)
                    oldCalculatingAnnualIncreaseModel = _calculatingAnnualIncreaseAppService.GetCalcAnnualWorkByEvaluationType(
                        calculatingAnnualIncrease.EvaluationTypeCode, calculatingAnnualIncrease.EvaluationPeriodCode, calculatingAnnualIncrease.CurveCode);

                // The service result counts as success only when it is greater than 0. A result of
                // 0 reports SaveFailed rather than an error.
                var saveStatus = _calculatingAnnualIncreaseAppService.Save(list, isEdit) > 0;
                var message = saveStatus ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed;

                if (saveStatus && AppSettings.AuditingDataEnabled)
                {
                    var newCalculatingAnnualIncreaseModel = _calculatingAnnualIncreaseAppService.GetCalcAnnualWorkByEvaluationType(
                        calculatingAnnualIncrease.EvaluationTypeCode, calculatingAnnualIncrease.EvaluationPeriodCode, calculatingAnnualIncrease.CurveCode);
                    // Logging is passed !isEdit, so an insert logs only the new rows, while an
                    // update pairs the old snapshot with the freshly read rows.
                    LogDataSave(oldCalculatingAnnualIncreaseModel, newCalculatingAnnualIncreaseModel, !isEdit);
                }

                return Json(new { IsSuccess = saveStatus, message });
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed, and the client then receives the general
                // error message below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Save Calculation Annual Increases Error", false);
            }

            return Json(new { IsSuccess = false, message = ValidationMessageRes.GeneralError });
        }

        #endregion




        #region Logging

        /// <summary>
        /// Builds one LoggingModel per row and sends the list to LogAsync on a background thread,
        /// so the HTTP response does not wait for the audit write.
        /// </summary>
        private void LogDataSave(List<CalculatingAnnualIncreaseModel> oldEntities, List<CalculatingAnnualIncreaseModel> newEntities, bool isAdd)
        {
            // The request, the user code and both connection strings are read here on the request
            // thread and captured by the closure. The thread body uses these local copies rather
            // than reading them itself.
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var conn = ConnectionString;
            var logConn = LoggingConnectionString;
            var thread = new Thread(th =>
            {
                var loggingModels = new List<LoggingModel>();
                if (isAdd)
                {
                    foreach (var newAcc in newEntities)
                    {
                        loggingModels.Add(new LoggingModel
                        {
                            NewEntity = newAcc,
                            Remarks = "Inserting Calculation Annual Work Increases",
                            RemarksAr = "إضافة احتساب الزياده  السنوي ",
                            AuditType = AuditTypes.Insert
                        });
                    }
                }
                else
                {
                    // Update logging iterates only the old rows. A row that exists only in the new
                    // list gets no update entry.
                    foreach (var oldEntity in oldEntities)
                    {
                        // Old and new rows are matched by EmployeeCode. If no new row matches,
                        // NewEntity is logged as null.
                        var newEntity = newEntities.Where(x => x.EmployeeCode == oldEntity.EmployeeCode).FirstOrDefault();

                        loggingModels.Add(new LoggingModel
                        {
                            NewEntity = newEntity,
                            OldEntity = oldEntity,
                            Remarks = "Updating Calculation Annual Work Increases",
                            RemarksAr = "تعديل احتساب الزياده  السنوي",
                            AuditType = AuditTypes.Update
                        });
                    }
                }

                LogAsync(request, userCode, SystemMenus.Appraisal_CalculationAnnualIncrease, loggingModels, conn, logConn);
            }) { IsBackground = true };

            thread.Start();
        }

        #endregion

        /// <summary>
        /// Reports whether a request was already added for the given key, as { AddRequest = bool }.
        /// Unlike the grid read, all three codes are required here; if any is missing, it answers
        /// false without calling the service.
        /// </summary>
        public ActionResult CheckIfAddRequestBefor(int? evaluationTypeCode, int? evaluationPeriod, int? curveCode)
        {
            if (evaluationTypeCode == null || evaluationPeriod == null || curveCode == null)
                return Json(new { AddRequest = false }, JsonRequestBehavior.AllowGet);

           var exisit=  _calculatingAnnualIncreaseAppService.CheckIfAddRequestBefor(evaluationTypeCode.GetValueOrDefault(), evaluationPeriod.GetValueOrDefault(), curveCode.GetValueOrDefault());
            return Json(new { AddRequest = exisit }, JsonRequestBehavior.AllowGet);
            
        }
    }
}
