/*
 * Serves the attendance evaluation screen and runs the attendance point calculation for a chosen
 * evaluation type and period. Index renders the page with point category and month lists, the read
 * action returns the stored evaluation rows as grid data, and Save triggers the calculation and
 * reports the outcome as JSON. When data auditing is enabled, Save reads the rows before and after
 * the calculation and passes both lists to LogDataSave, which builds the audit records on a
 * background thread. Each action checks a permission code before doing any work.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Web.Mvc;
using BLL.Appraisal;
using BLL.Base;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Appraisal;
using Models.Appraisal.Resources;
using Models.Logging;
using Models.Base;
using Models.Base.Resources;

namespace ERPWeb.Areas.Appraisal.Controllers
{
    public class AttendanceEvaluationController : BaseController
    {
        private readonly ICalculateAttendancePointAppService _calculateAttendancePointAppService;
        public AttendanceEvaluationController(ICalculateAttendancePointAppService calculateAttendancePointAppService,
            IEmployeeEvaluationItemAppService employeeEvaluationItemAppService)
        {
            _calculateAttendancePointAppService = calculateAttendancePointAppService;
        }

        // GET: AttendanceEvaluation
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization(10072))
            {
                return View(UnAuthorized);
            }



            ViewBag.PointCategory = CommonHelper.GetPointCategory();
            ViewBag.Months = CommonHelper.GetMonths();

            return View();
        }

        /// <summary>
        /// Both codes are optional so the grid can bind before the user picks a type and period; if
        /// either is missing, an empty list is returned without calling the service.
        /// </summary>
        public ActionResult AttendanceEvaluation_Read([DataSourceRequest] DataSourceRequest request, int? evaluationTypeCode,int? evaluationPeriodCode)
        {
            if (!CheckAuthorization(10072))
            {
                return View(UnAuthorized);
            }

            if(evaluationPeriodCode == null || evaluationTypeCode == null)
                return Json(new List<TimeAttendanceEvaluationModel>(), JsonRequestBehavior.AllowGet);

            // The current language is passed through to the service along with the two codes.
            List<TimeAttendanceEvaluationModel> result = _calculateAttendancePointAppService.GetAttendanceEvaluationDetails((int)evaluationTypeCode, (int)evaluationPeriodCode, CurrentLanguage);

            // ToDataSourceResult applies the grid's paging, sorting and filtering in memory over
            // the full list the service returned.
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult Save(int evaluationTypeCode,int evaluationPeriodCode)
        {
            if (!CommonHelper.CheckAuthorization(10073))
            {
                return View(UnAuthorized);
            }

            try
            {

                // The snapshot is taken before the calculation because afterwards the stored rows
                // hold the new results; it stays null when auditing is off.
                List<TimeAttendanceEvaluationModel> timeAttendanceEvaluationsOldEntity = null;
                if (AppSettings.AuditingDataEnabled)
                {
                    timeAttendanceEvaluationsOldEntity = _calculateAttendancePointAppService.GetAttendanceEvaluation(evaluationTypeCode, evaluationPeriodCode);
                }

                TimeAttendanceEvaluationModel model = new TimeAttendanceEvaluationModel();

                // The server's UTC time is converted to the client's local time, and the same
                // moment is also stored in its Hijri form.
                DateTime date = GetClientDateTime(DateTime.UtcNow);
                model.CreatedBy = CurrentUser.UserCode;
                model.CreationDate = date;
                model.CreationDateHijri = DateUtilities.ConvertDateToHijri(date);

                model.EvaluationTypeCode = evaluationTypeCode;
                model.EvaluationPeriodCode = evaluationPeriodCode;

                // Return codes: a positive value is success, -1 means the evaluation type has no
                // attendance point setup, and anything else, such as 0 or -2, gets the generic
                // save failure message.
                int returnValue = _calculateAttendancePointAppService.CalculateAttendancePoint(ConnectionString, model);
                bool success = returnValue > 0;
                string message;

                if (returnValue > 0)
                {
                    message = ValidationMessageRes.SaveSuccess;
                }
                else if (returnValue == -1)
                {
                    message = EvaluationTypeRes.EvaluationTypeNotHaveAttendancePointSetup;
                }
                else
                {
                    message = ValidationMessageRes.SaveFailed;
                }
                // The after-snapshot is read only on success, so a failed or rejected calculation
                // writes no audit records.
                if (success && AppSettings.AuditingDataEnabled)
                {
                    List<TimeAttendanceEvaluationModel> timeAttendanceEvaluationsNewEntity = _calculateAttendancePointAppService.GetAttendanceEvaluation(evaluationTypeCode, evaluationPeriodCode);
                    LogDataSave(timeAttendanceEvaluationsOldEntity, timeAttendanceEvaluationsNewEntity);
                }

                return Json(new { success, errorMessage = message });
            }
            catch (Exception ex)
            {
                // Any exception is logged and control falls through to the general error response
                // below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Attendance Point Setup Error", false);
            }

            return Json(new { success = false, errorMessage = ValidationMessageRes.GeneralError });
        }

        private void LogDataSave(List<TimeAttendanceEvaluationModel> oldEntityLst, List<TimeAttendanceEvaluationModel> newEntityLst)
        {
            // Request, user and connection strings are read here on the request thread; the
            // background thread then uses only these captured locals.
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            new System.Threading.Thread(t =>
            {
                List<LoggingModel> loggingModels = new List<LoggingModel>();
                // With no earlier rows, every new row is logged as an Insert. Otherwise the change
                // is recorded as each old row removed and each new row inserted, with no pairing,
                // so 3 old rows and 4 new rows give 7 records.
                if (oldEntityLst is null || oldEntityLst.Count == 0)
                {
                    // Create
                    foreach (var newEntity in newEntityLst)
                    {
                        loggingModels.Add(new LoggingModel
                        {
                            NewEntity = newEntity,
                            Remarks = "Inserting Time Attendance Evaluation",
                            RemarksAr = "إضافة تقيم الحضور والإنصراف",
                            AuditType = AuditTypes.Insert
                        });
                    }
                }
                else
                {
                    // Update
                    string remarks = "Updating Time Attendance Evaluation";
                    string remarksAr = "تعديل  تقيم الحضور والإنصراف";

                    foreach (var oldEntity in oldEntityLst)
                    {
                        loggingModels.Add(new LoggingModel
                        {
                            OldEntity = oldEntity,
                            Remarks = remarks,
                            RemarksAr = remarksAr,
                            AuditType = AuditTypes.Remove
                        });
                    }
                    foreach (var newEntity in newEntityLst)
                    {
                        loggingModels.Add(new LoggingModel
                        {
                            NewEntity = newEntity,
                            Remarks = remarks,
                            RemarksAr = remarksAr,
                            AuditType = AuditTypes.Insert
                        });
                    }
                }

                LogAsync(request, userCode, SystemMenus.TimeAttendanceEvaluation, loggingModels, connectionString, loggingConnectionString);
            })
            { IsBackground = true }.Start();
        }
    }
}
