/*
 * Corrects the division, department and section stored on employee evaluation records and clears
 * their evaluation data. Index loads the division, department and section lists into ViewBag for
 * the page. The grid read returns matching evaluations unless neither an evaluation type nor a
 * period is chosen. Save copies only the three organisational codes from the posted rows onto
 * freshly loaded records, saves them, and then deletes the evaluation of each saved record.
 * DeleteEvaluation clears evaluations record by record. UpdateEmployeeEvaluation asks the service
 * to update evaluations for one type and period. Each action is gated by a numeric privilege code.
 * When auditing is enabled, changes are logged on background threads.
 */
using BLL.Appraisal;
using BLL.Base;
using BLL.Common;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Appraisal;
using Models.Base;
using Models.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using static ERPWeb.Helper.DateUtilities;

namespace ERPWeb.Areas.Appraisal.Controllers
{
    public class UpdateEvaluationDataController : BaseController
    {
        // GET: /Appraisal/UpdateEvaluationData/
        private readonly IUpdateEvaluationDataService _updateEvaluationDataService;
        private readonly IEmployeeEvaluationAppService _employeeEvaluationAppService;

        public UpdateEvaluationDataController(IUpdateEvaluationDataService updateEvaluationDataService, IEmployeeEvaluationAppService employeeEvaluationAppService)
        {
            _updateEvaluationDataService = updateEvaluationDataService;
            _employeeEvaluationAppService = employeeEvaluationAppService;
        }

        [Audit]
        public ActionResult Index()
        {
            // The page and the grid read share the privilege code 10103.
            if (!CheckAuthorization(10103))
            {
                return View(UnAuthorized);
            }

            // Division
            var divisionRepo = new DivisionRepository(ConnectionString, CurrentLanguage);
            // The three lookups read all divisions, departments and sections in the current
            // language, with no filtering by the search.
            ViewBag.AllDivision = divisionRepo.GetAllDivisions();

            // Department
            var deptRepo = new DepartmentRepository(ConnectionString, CurrentLanguage);
            ViewBag.departmentModel = deptRepo.GetAllDepartments();

            // Section

            var sectionRepo = new SectionRepository(ConnectionString, CurrentLanguage);
            ViewBag.AllSection = sectionRepo.GetAllSections();


            return View();
        }
        public ActionResult UpdateEvaluationData_Read([DataSourceRequest] DataSourceRequest request, PositionsAppraisalElementSrch srch)
        {
            if (!CheckAuthorization(10103))
            {
                return View(UnAuthorized);
            }

            // With both type and period at zero, an empty list is returned without calling the
            // service; if only one of them is zero the search still runs. The empty reply is a
            // plain list, not a grid data-source result.
            if (srch.EvaluationTypeCode == 0 && srch.EvaluationPeriodCode == 0)
                return Json((new List<EmployeeEvaluationModel>()), JsonRequestBehavior.AllowGet);
            // ToDataSourceResult applies the grid's paging, sorting and filtering to whatever the
            // service returns.
            var evaluationItem = _updateEvaluationDataService.GetUpdateEvaluationData(srch, CurrentLanguage);
            return Json(evaluationItem.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// JsonFilter reads the posted JSON into lstEmployees, so a client can post a whole list of
        /// rows at once.
        /// </summary>
        [HttpPost]
        [JsonFilter(Param = "lstEmployees", JsonDataType = typeof(List<EmployeeEvaluationModel>))]
        public ActionResult Save(List<EmployeeEvaluationModel> lstEmployees)
        {
            if (!CheckAuthorization(10107))
            {
                return View(UnAuthorized);
            }

            try
            {
                // The posted rows serve only as a key list and a source of the three
                // organisational codes; their other values are never saved.
                var employeeCodes = lstEmployees.Select(x => x.EmployeeEvaluationCode).ToList();

                // Stored records are loaded, so each save starts from the database state rather
                // than from the posted rows.
                var lstEmployeesForUpdate = _employeeEvaluationAppService.GetByIdz(employeeCodes);
                var clientDateTime = GetClientDateTime(DateTime.UtcNow);
                // The Hijri modification date comes from the same client time, so the Gregorian
                // and Hijri stamps agree.
                var hijriDate = clientDateTime.ConvertDateToHijri();

                List<EmployeeEvaluationModel> oldEntityLst = null;
                if (AppSettings.AuditingDataEnabled)
                {
                    // The audit snapshot comes from a separate call rather than reusing
                    // lstEmployeesForUpdate, which the loop below modifies.
                    oldEntityLst = _employeeEvaluationAppService.GetByIdz(employeeCodes);
                }

                lstEmployeesForUpdate.ForEach(p => {

                    // Each stored record was fetched by a code taken from lstEmployees, so a
                    // posted row with that code exists; if the same code is posted twice, the
                    // first row wins.
                    var NewData = lstEmployees.Where(w => w.EmployeeEvaluationCode == p.EmployeeEvaluationCode).FirstOrDefault();

                    p.ModifiedBy = CurrentUser.UserCode;
                    p.ModificationDate = clientDateTime;
                    p.ModificationDateHijri = hijriDate;
                    p.DivisionCode = NewData.DivisionCode;
                    p.DepartmentCode = NewData.DepartmentCode;
                    p.SectionCode = NewData.SectionCode;
                    p.EmployeeEvaluationCategories = null;

                });


                // From here on the delete loop walks the stored records that were actually saved,
                // not the posted rows.
                lstEmployees = lstEmployeesForUpdate;
                var affectedRecords = _updateEvaluationDataService.Save(lstEmployeesForUpdate) > 0;
                if (affectedRecords && AppSettings.AuditingDataEnabled)
                {
                    var newEntityLst = _employeeEvaluationAppService.GetByIdz(employeeCodes);
                    LogDataSave(oldEntityLst, newEntityLst);

                }

                if (affectedRecords)
                {
                    // After a successful save, each saved record's evaluation is deleted. The
                    // counts returned by these deletes are not checked, and the reply reports only
                    // the save.
                    foreach (var empEval in lstEmployees)
                    {
                        _updateEvaluationDataService.DeleteEvaluation(empEval.EmployeeEvaluationCode);

                    }
                }

                var returnMessage = affectedRecords ? Models.Appraisal.Resources.EmployeeEvaluationRes.EvaluationDateHasBeenUpdatedSuccessfullyMsg : Models.Base.Resources.ValidationMessageRes.SaveFailed;
                return Json(new { Success = affectedRecords, Message = returnMessage });
            }
            catch (Exception ex)
            {
                // Any error in loading, saving or deleting ends in the GeneralError reply below.
                // Work done before the error is not rolled back here.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save UpdateE valuation Data Error");
            }
            return Json(new { Success = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Writes one ModifyData entry per saved record, pairing it with its old snapshot by
        /// EmployeeEvaluationCode, and sends all of them in a single LogAsync call. It is only
        /// called when auditing is on, so oldEntityLst has been loaded.
        /// </summary>
        private void LogDataSave(List<EmployeeEvaluationModel> oldEntityLst, List<EmployeeEvaluationModel> newEntityLst)
        {
            var request = HttpContext.Request;
            int userId = CurrentUser.UserCode;
            string connString = ConnectionString;
            string loggingConnString = LoggingConnectionString;

            var t = new System.Threading.Thread(delegate (object data)
            {
                var loggingModels = new List<LoggingModel>();

                var Remarks = "Updating Employee Evaluation";
                var RemarksAr = "تعديل تقيم الموظف";

                foreach (EmployeeEvaluationModel newEntity in newEntityLst)
                {
                    // A record with no matching snapshot is still logged, with a null old entity.
                    EmployeeEvaluationModel oldEntity = oldEntityLst.Where(x => x.EmployeeEvaluationCode == newEntity.EmployeeEvaluationCode).FirstOrDefault();

                    loggingModels.Add(new LoggingModel()
                    {
                        NewEntity = newEntity,
                        OldEntity = oldEntity,
                        Remarks = Remarks,
                        RemarksAr = RemarksAr,
                        AuditType = AuditTypes.ModifyData
                    });
                }

                LogAsync(request, userId, SystemMenus.UpdataEvaluationData, loggingModels, connString, loggingConnString);
            })
            {
                IsBackground = true

            };
            t.Start();
        }



        [HttpPost]
        [JsonFilter(Param = "lstEmployees", JsonDataType = typeof(List<EmployeeEvaluationModel>))]
        public ActionResult DeleteEvaluation(List<EmployeeEvaluationModel> lstEmployees)
        {

            // Deleting evaluation data needs privilege 10106, which differs from the save
            // privilege 10107.
            if (!CheckAuthorization(10106))
            {
                return View(UnAuthorized);
            }

            try
            {

                // Each record is handled on its own: snapshot, delete, then log. An exception
                // partway through leaves the earlier records already deleted.
                foreach (var empEval in lstEmployees)
                {
                    List<EmployeeEvaluationItemModel> oldEntityLst = null;
                    if (AppSettings.AuditingDataEnabled)
                    {
                        // The item lookup uses GetValueOrDefault, so a null code is looked up as
                        // 0, while DeleteEvaluation receives the nullable code unchanged.
                        oldEntityLst = _updateEvaluationDataService.GetEmployeeEvaluationItem(empEval.EmployeeEvaluationCode.GetValueOrDefault());

                    }

                    var affectedRecords = _updateEvaluationDataService.DeleteEvaluation(empEval.EmployeeEvaluationCode) > 0;

                    if (affectedRecords && AppSettings.AuditingDataEnabled)
                    { 
                       // Each successful deletion starts its own logging thread, so posting n
                       // records can start up to n threads.
                       LogDataDelete(oldEntityLst);

                    }



                }

                // The success reply is sent even when no record was affected; only an exception
                // produces the failure reply.
                var returnMessage = Models.Appraisal.Resources.EmployeeEvaluationRes.EvaluationDataHasBeenDeletedSuccessfullyMsg;


                return Json(new { Success = true, Message = returnMessage });


            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Delete Evaluation Data Error");
            }
            return Json(new { Success = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }




        /// <summary>
        /// Writes one RemoveData entry for each evaluation item taken before the delete, all in one
        /// LogAsync call.
        /// </summary>
        private void LogDataDelete(List<EmployeeEvaluationItemModel> oldEntityLst)
        {
            var request = HttpContext.Request;
            int userId = CurrentUser.UserCode;
            string connString = ConnectionString;
            string loggingConnString = LoggingConnectionString;

            var t = new System.Threading.Thread(delegate (object data)
            {
                var Remarks = "Removing Employee Evaluation";
                var RemarksAr = "حذف تقيم الموظف";
                var loggingModels = new List<LoggingModel>();

                foreach (EmployeeEvaluationItemModel oldEntity in oldEntityLst)
                {
                    loggingModels.Add(new LoggingModel()
                    {
                        OldEntity = oldEntity,
                        Remarks = Remarks,
                        RemarksAr = RemarksAr,
                        AuditType = AuditTypes.RemoveData
                    });
                }

                LogAsync(request, userId, SystemMenus.UpdataEvaluationData, loggingModels, connString, loggingConnString);
            })
            {
                IsBackground = true
            };
            t.Start();
        }



        /// <summary>
        /// Needs privilege 10105 and takes both codes as plain ints, which MVC fills from the
        /// request values. It neither checks nor logs the update.
        /// </summary>
        public ActionResult UpdateEmployeeEvaluation(int evaluationTypeCode, int evaluationPeriodCode)
        {
            if (!CheckAuthorization(10105))
            {
                return View(UnAuthorized);
            }

            try
            {

                // The controller's connection string is passed to the service, which does the
                // update itself; this action adds no audit entry.
                _updateEvaluationDataService.UpdateEmployeeEvaluation(ConnectionString, evaluationTypeCode, evaluationPeriodCode);

                return Json(new { Success = true, Message = Models.Appraisal.Resources.EmployeeEvaluationRes.InformationUpdatedMsg });


            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Update Evaluation Data Error");
            }
            return Json(new { Success = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }



    }
}
