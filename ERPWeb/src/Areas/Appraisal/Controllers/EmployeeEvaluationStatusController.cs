/*
 * Serves the appraisal evaluation status screen: a Kendo grid reads evaluations filtered by type,
 * period, department, status and location, and two POST actions change the status of the selected
 * evaluations. Save moves them to Complete; Calculation first runs incentive and attendance
 * processing and then resets them to New. Evaluation reads and updates go through the injected
 * service, while employee and department lookups use repositories built per call from the base
 * controller's connection string and language. Save and Calculation stamp one client-time
 * timestamp on every row in the batch and report success if at least one update affected a row.
 * When auditing is on, Save passes before and after entities to LogDataSave, which writes the log
 * on a background thread.
 */
using BLL.Common;
using BLL.Personal;
using Domain.Appraisal.DomainModels;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using Models.Appraisal;
using Models.Appraisal.Resources;
using Models.Attendance;
using Models.Attendance.Resources;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Personal;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web.Mvc;
using BLL.Appraisal;
using BLL.Base;
using Models.Recruitment;
using Models.Recruitment.Resources;

namespace ERPWeb.Areas.Appraisal.Controllers
{
    public class EmployeeEvaluationStatusController : BaseController
    {
        /// <summary>
        /// Set once in the constructor and used by every data action in this controller.
        /// </summary>
        private readonly IEmployeeEvaluationAppService _employeeEvaluationAppService;
        public EmployeeEvaluationStatusController(IEmployeeEvaluationAppService employeeEvaluationAppService)
        {

            this._employeeEvaluationAppService = employeeEvaluationAppService;
        }
        // GET: Appraisal/EmployeeEvaluationStatus
        [Audit]
        public ActionResult Index()
        {
            // Callers without this authorization get the UnAuthorized view instead of the grid
            // page.
            if (!CheckAuthorization((int)SystemTools.SystemFormEnum.EmployeeEvaluationStatus))
                return View(UnAuthorized);

            return View();
        }



        /// <summary>
        /// Returns grid rows for one evaluation type and period, in one of two scopes. When the
        /// APPrDisplayEmployeesDependOnMangers config is on and the caller did not ask for all
        /// employees, rows are limited to employees below the current user in the hierarchy.
        /// Otherwise rows are limited by a department list, and only department managers or holders
        /// of the all-employees permission get any rows.
        /// </summary>
        public ActionResult EmployeeEvaluation_Read([DataSourceRequest] DataSourceRequest request,
            bool isPending, int? evaluationTypeCode, int? evaluationPeriodCode, bool? showAllEmployee,
            int? blockEvaluateStatus, string departmentCode, int? evaluateStatus, byte? locationCode)
        {
            // Without both a type and a period there is nothing to filter on, so a plain empty
            // JSON array is returned rather than a DataSourceResult.
            if (!evaluationPeriodCode.HasValue || !evaluationTypeCode.HasValue)
                return Json(new List<EmployeeEvaluationModel>(), JsonRequestBehavior.AllowGet);


            var employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            // Convert.ToBoolean accepts only "True" or "False" in any case and yields false for
            // null; any other config text throws a FormatException.
            var displayEmployeesDependOnMangers =
                Convert.ToBoolean(CommonHelper.GetConfigParameter("APPrDisplayEmployeesDependOnMangers").ConfigValue);

            // A null showAllEmployee counts as false, so the hierarchy path is the default
            // whenever the config flag is on.
            if (displayEmployeesDependOnMangers && !showAllEmployee.GetValueOrDefault())
            {
                //bring only the employees done by the user.
                var employeeIdz = _employeeEvaluationAppService.GetEmployeeIdzByEvaluationType(evaluationTypeCode.GetValueOrDefault(), evaluationPeriodCode.GetValueOrDefault());

                //get taget employee Idz based on the user and the hierarchy
                var targetEmployeIdz = employeeRepository
                    .GetTargetEmployeeForEvaluation(employeeIdz, 1, CurrentUser.EmployeeCode.GetValueOrDefault(),
                       null,CurrentCountry)
                    .Select(x => x.EmployeeCode)
                    .ToList();

                // departmentCode is passed through unchanged here; the restriction to the user's
                // employees comes from targetEmployeIdz.
                var lst = _employeeEvaluationAppService.GetEmployeeEvaluationStatusLst(isPending
                   , evaluationTypeCode.GetValueOrDefault(), CurrentLanguage, evaluationPeriodCode.GetValueOrDefault(), departmentCode, targetEmployeIdz, blockEvaluateStatus,  evaluateStatus , locationCode);
                return Json(lst.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }
            // Holders of this permission may act on every employee, not only those in departments
            // they manage.
            var allCreditActionPerformEmployees = CheckAuthorization((int)SystemTools.SystemFormEnum.EmployeeEvaluationStatus_AllEmployeesAreFreeToManage);

            // employee can finish his own evaluation only if its manager but the manage role has no credits
            if (!employeeRepository.IsDepartmentManager(CurrentUser.EmployeeCode.GetValueOrDefault())
               && !allCreditActionPerformEmployees)
                return Json(new List<EmployeeEvaluationModel>(), JsonRequestBehavior.AllowGet);

            // A non-empty departmentCode from the client is used as-is and skips the department
            // lookup below.
            string departments = departmentCode;

            //bring all  employee evaluation from all departments
            if (string.IsNullOrEmpty(departmentCode))
            {

                var departmentRepository =new DepartmentRepository(ConnectionString,CurrentLanguage);
                // All departments are used only when the caller asked for all employees and also
                // holds the permission; otherwise only the departments the current user manages,
                // drawn from CurrentUser.UserDepartments.
                var departmentModels = showAllEmployee.GetValueOrDefault() && allCreditActionPerformEmployees ? departmentRepository.GetAllDepartments() : departmentRepository.GetUserDepartmentsByManagerCode(CurrentUser.UserDepartments,
                        CurrentUser.EmployeeCode.GetValueOrDefault());
                // Builds a comma-separated list: departments 3, 7 and 12 give "3,7,12", and no
                // departments give an empty string.
                departments = string.Join(",", departmentModels.Select(s => s.DepartmentCode).ToList());

            }

            // Passing null as the target employee list leaves the department list as the only
            // employee filter.
            var _lst = _employeeEvaluationAppService.GetEmployeeEvaluationStatusLst(isPending
               , evaluationTypeCode.GetValueOrDefault(), CurrentLanguage, evaluationPeriodCode.GetValueOrDefault(), departments, null, blockEvaluateStatus,  evaluateStatus , locationCode);
            return Json(_lst.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Marks each listed evaluation Complete. If the service reports that the listed employees
        /// do not all have evaluations, the request is refused before any row is touched.
        /// </summary>
        [HttpPost]
        [JsonFilter(Param = "lstEmployeeEvaluation", JsonDataType = typeof(List<int>))]
        public ActionResult Save(List<int> lstEmployeeEvaluation)
        {
            if (!CheckAuthorization((int)SystemTools.SystemFormEnum.EmployeeEvaluationStatus_Save))
                return View(UnAuthorized);

            if (!_employeeEvaluationAppService.EmployeeIsHaveEvaluation(lstEmployeeEvaluation))
            {
                return Json(new { result = false, message = EmployeeEvaluationRes.MsgShouldBeEvaluateAllEmployee });
            }

            // Read once before the loop and passed to every update, so all rows in one save are
            // calculated the same way.
            var calcEvaluationByWeightElements = Convert.ToBoolean(CommonHelper.GetConfigParameter("APPrCalcEvaluationByWeightElements").ConfigValue);

            // One client-local time for the whole batch, so every row saved together gets the same
            // ModificationDate and the matching Hijri date.
            var currentTime = GetClientDateTime(DateTime.UtcNow);

            var modificationDateHijri = DateUtilities.ConvertDateToHijri(currentTime);

            int totalAffectedRecords = 0;

            foreach (var employeeEvaluationCode in lstEmployeeEvaluation)
            {
                var employeeEvaluationModel = _employeeEvaluationAppService.GetById(employeeEvaluationCode);
                // Fetched by its own GetById call, and only when auditing is on, to act as the
                // before entity in the audit log; it is not modified below.
                var oldEntity = AppSettings.AuditingDataEnabled ? _employeeEvaluationAppService.GetById(employeeEvaluationCode) : null;
                employeeEvaluationModel.ModifiedBy = CurrentUser.UserCode;
                employeeEvaluationModel.ModificationDate = currentTime;
                employeeEvaluationModel.ModificationDateHijri = modificationDateHijri;
                // Rows reach Complete through this action; Calculation sets them back to New.
                employeeEvaluationModel.Status = (int)EmpEvalStatus.Complete;

                // Returns the number of rows affected; 0 means this evaluation was not updated,
                // and then no audit entry is written for it.
                int affectedRow = _employeeEvaluationAppService.UpdateEmployeeEvaluationStatus(employeeEvaluationModel, calcEvaluationByWeightElements);
                totalAffectedRecords += affectedRow;
                if (affectedRow > 0 && AppSettings.AuditingDataEnabled)
                {
                    LogDataSave(oldEntity, employeeEvaluationModel);
                }
            }

            bool result = false;
            string message;
            // Success means at least one row changed: for three codes where only one update
            // affects a row, result is still true with SaveSuccess.
            if (totalAffectedRecords > 0)
            {
                result = true;
                message = ValidationMessageRes.SaveSuccess;
            }
            else
            {
                message = ValidationMessageRes.SaveFailed;
            }

            return Json(new { result, message });
        }

        /// <summary>
        /// Runs incentive and attendance processing for the selected evaluations, then resets each
        /// one to New and stores the BlockEvaluate flag sent by the client.
        /// </summary>
        [HttpPost]
        [JsonFilter(Param = "lstEmployeeEvaluation", JsonDataType = typeof(List<EmployeeEvaluation>))]
        public ActionResult Calculation(List<EmployeeEvaluation> lstEmployeeEvaluation, int evaluationTypeCode, int evaluationPeriodCode)
        {
            if (!CheckAuthorization((int)SystemTools.SystemFormEnum.EmployeeEvaluationStatus_Caculate))
                return View(UnAuthorized);

            // Only evaluations being blocked must already have evaluations; unblocked ones are not
            // checked here.
            List<int> blockList = lstEmployeeEvaluation.Where(x => x.BlockEvaluate)
                .Select(x => x.EmployeeEvaluationCode)
                .ToList();


            if (!_employeeEvaluationAppService.EmployeeIsHaveEvaluation(blockList))
            {
                return Json(new { result = false, message = EmployeeEvaluationRes.MsgShouldBeEvaluateAllEmployeeBeforBlockEvaluate });
            }


            var currentTime = GetClientDateTime(DateTime.UtcNow);

            var modificationDateHijri = DateUtilities.ConvertDateToHijri(currentTime);

            var calcEvaluationByWeightElements = Convert.ToBoolean(CommonHelper.GetConfigParameter("APPrCalcEvaluationByWeightElements").ConfigValue);
            var totalAffectedRecords = 0;
            // Built per request with Arabic as its language and the application's configured time
            // zone.
            var evaluationRepositry = new global::NotificationService.Appraisal.BLL.EvaluationRepositry(ConnectionString, Languages.Arabic, AppSettings.TimeZoneInfo, "");


            var employeeEvaluationCodeLst = lstEmployeeEvaluation.Select(x => x.EmployeeEvaluationCode).ToList();


            // Both processing steps run for every selected evaluation, blocked or not, before any
            // status is changed.
            evaluationRepositry.CalcStaffIncentiveByEvaluationPeriodCode(employeeEvaluationCodeLst, evaluationTypeCode, evaluationPeriodCode);
            evaluationRepositry.ProcessAttendanceByEvaluationPeriodCode(employeeEvaluationCodeLst, evaluationTypeCode, evaluationPeriodCode);


            foreach (var employeeEvaluation in lstEmployeeEvaluation)
            {
                var employeeEvaluationModel = _employeeEvaluationAppService.GetById(employeeEvaluation.EmployeeEvaluationCode);
                employeeEvaluationModel.ModifiedBy = CurrentUser.UserCode;
                employeeEvaluationModel.ModificationDate = currentTime;
                employeeEvaluationModel.ModificationDateHijri = modificationDateHijri;
                // Status goes back to New, so an evaluation completed earlier must be saved again
                // to reach Complete.
                employeeEvaluationModel.Status = (int)EmpEvalStatus.New;
                // The block flag comes from the client's list, so unblocking is done by sending
                // false.
                employeeEvaluationModel.BlockEvaluate = employeeEvaluation.BlockEvaluate;
                // Unlike Save, these updates write no audit entry.
                var affectedRow = _employeeEvaluationAppService.UpdateEmployeeEvaluationStatus(employeeEvaluationModel, calcEvaluationByWeightElements);
                totalAffectedRecords += affectedRow;
            }

            bool result = false;
            string message;
            if (totalAffectedRecords > 0)
            {
                result = true;
                message = ValidationMessageRes.SaveSuccess;
            }
            else
            {
                message = ValidationMessageRes.SaveFailed;
            }

            return Json(new { result, message });


        }

        /// <summary>
        /// Writes one Update audit entry that pairs the old and new evaluation states. The caller
        /// returns without waiting for the log to be written.
        /// </summary>
        private void LogDataSave(EmployeeEvaluationModel oldEntity, EmployeeEvaluationModel newEntity)
        {
            //Stuff that MUST be retrieved from HttpContext before working on a separate thread.
            var request = HttpContext.Request;
            int currentUserCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            //Start a new thread to save logging in the background

            var loggingThread = new Thread(t =>
            {
                var dataModel = new List<LoggingModel>();
                var remarksEn = "Updating Employee Evaluation Status";
                var remarksAr = "تعديل حالة تقيم الموظف";
                dataModel.Add(new LoggingModel
                {
                    NewEntity = newEntity,
                    OldEntity = oldEntity,
                    Remarks = remarksEn,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Update
                });
                LogAsync(request, currentUserCode, SystemMenus.OnlineEmployeeEvaluation, dataModel, connectionString, loggingConnectionString);
            })
            {
                // A background thread does not keep the process running at shutdown.
                IsBackground = true
            };
            loggingThread.Start();
        }

        /// <summary>
        /// Shows the category breakdown of one evaluation together with the employee's name; AJAX
        /// requests get a partial view for embedding in the page.
        /// </summary>
        public ActionResult CategoryDetails(int employeeEvaluationCode, int employeeCode)
        {
            if (!CheckAuthorization((int)SystemTools.SystemFormEnum.EmployeeEvaluationStatus))
                return View(UnAuthorized);

            var employeeEvaluationCategoryLst = _employeeEvaluationAppService.GetemployeeEvaluationCategory(employeeEvaluationCode, CurrentLanguage, employeeCode);
            var employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            ViewBag.EmployeeCode = employeeCode;
            var employee = employeeRepository.GetEmployeeName(employeeCode);
            // Arabic users see Arabic_Name; every other language sees Name.
            ViewBag.EmployeeName = CurrentLanguage == Languages.Arabic ? employee.Arabic_Name : employee.Name;
            if (Request.IsAjaxRequest())
                return PartialView(employeeEvaluationCategoryLst);
            return View(employeeEvaluationCategoryLst);
        }

        /// <summary>
        /// Parameters arrive encrypted in the URL and are decrypted before conversion: the type
        /// becomes an int and the period a long. locationCode is optional, and ViewBag.LocationCode
        /// stays unset when it is empty.
        /// </summary>
        public ActionResult EvaluationStatusReport(string evaluationTypeCode, string evaluationPeriod, string locationCode)
        {
            ViewBag.EvaluationTypeCode = Convert.ToInt32(EncryptionManager.DecryptUrl(evaluationTypeCode));
            ViewBag.EvaluationPeriod = Convert.ToInt64(EncryptionManager.DecryptUrl(evaluationPeriod));
            if (!string.IsNullOrEmpty(locationCode))
                ViewBag.LocationCode = Convert.ToInt64(EncryptionManager.DecryptUrl(locationCode));
            if (Request.IsAjaxRequest())
                return PartialView();
            return View();
        }

        /// <summary>
        /// Takes plain integer parameters, unlike EvaluationStatusReport, and only hands them to
        /// the view through ViewBag.
        /// </summary>
        public ActionResult PerformanceFinalAppraisalReport(int evaluationTypeCode, int evaluationPeriod, int employeeCode)
        {
            ViewBag.EvaluationTypeCode = evaluationTypeCode;
            ViewBag.EvaluationPeriod = evaluationPeriod;
            ViewBag.EmployeeCode = employeeCode;

            if (Request.IsAjaxRequest())
                return PartialView();
            return View();
        }

    }
}
