/*
 * Runs the evaluation-type setup screens of the appraisal area: Kendo grid reads, the create and
 * edit form, deletion, copying to a later year, and JSON lookups used by other appraisal pages.
 * While a type is being edited, employee picks, employee removals and evaluator assignments are
 * staged in TempData under the keys lstSpecificEmployee, lstDeletedSpecificEmployee,
 * lstSupervisorsEvaluation and lstEmployeeAllowedEvaluate. Index and the Save form clear these
 * keys. The grid reads merge them with stored data, and the Save post writes the staged evaluator
 * lists after the type itself is saved. When data auditing is enabled, old and new states are read
 * around each write and logged on background threads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using AutoMapper;
using BLL.Appraisal;
using BLL.Base;
using BLL.Common;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Appraisal;
using Models.Base;
using Models.Personal;
using Models.Common;
using Models.DALTATOWebClients;
using DALTATOArchitectureBase.Paging;
using System.Threading;
using Kendo.Mvc.Extensions;
using BLL.Personal;

namespace ERPWeb.Areas.Appraisal.Controllers
{
    /// <summary>
    /// Controller for evaluation types. Every action reaches storage through the injected
    /// application services or through an EmployeeRepository built per call from the inherited
    /// ConnectionString and CurrentLanguage.
    /// </summary>
    public class EvaluationTypeController : BaseController
    {
        /// <summary>
        /// The services are set once by the constructor and only read afterwards. The
        /// evaluation-type service carries most reads and writes; the others supply category lists,
        /// department-level category overrides, usage checks, supervisor privileges and attendance
        /// point setups.
        /// </summary>
        private readonly IEvaluationTypeAppService _evaluationTypeAppService;
        private readonly IAppraisalCategoryAppService _appraisalCategoryAppService;
        private readonly IDepartmentEvaluationAppService _departmentEvaluationAppService;
        private readonly IEmployeeEvaluationAppService _employeeEvaluationAppService;
        private readonly IEmployeePrivilegeAppService _employeePrivilegeAppService;
        private readonly IAttendancePointSetupAppService _attendancePointSetupAppService;

        /// <summary>
        /// Receives every service through constructor injection and stores each in its readonly
        /// field; nothing else is done here.
        /// </summary>
        public EvaluationTypeController(IEvaluationTypeAppService evaluationTypeAppService,
            IAppraisalCategoryAppService appraisalCategoryAppService,
            IDepartmentEvaluationAppService departmentEvaluationAppService,
            IEmployeeEvaluationAppService employeeEvaluationAppService,
            IEmployeePrivilegeAppService employeePrivilegeAppService,
            IAttendancePointSetupAppService attendancePointSetupAppService)
        {
            _evaluationTypeAppService = evaluationTypeAppService;
            _appraisalCategoryAppService = appraisalCategoryAppService;
            _departmentEvaluationAppService = departmentEvaluationAppService;
            _employeeEvaluationAppService = employeeEvaluationAppService;
            _employeePrivilegeAppService = employeePrivilegeAppService;
            _attendancePointSetupAppService = attendancePointSetupAppService;
        }


        // GET: Appraisal/EvaluationType
        [Audit]
        public ActionResult Index()
        {
            // Privilege check first: without the EvaluationType privilege, the unauthorized view
            // is returned and the staged TempData lists are left untouched.
            if (!CheckAuthorization((int)AppraisalPrivileges.EvaluationType))
            {
                return View(UnAuthorized);
            }

            // Clearing the staged specific-employee additions and deletions makes a fresh visit to
            // the list page start with no leftovers from an earlier, unfinished edit.
            TempData["lstSpecificEmployee"] = null;
            TempData["lstDeletedSpecificEmployee"] = null;

            return View();
        }

        public ActionResult EvaluationType_Read([DataSourceRequest]DataSourceRequest request, QuickSearchModel search, int? evaluationTypeYear)
        {
            // The Kendo request is converted to the service's paging request, and the paging
            // result is converted back, so sorting and paging happen in the service rather than in
            // memory here.
            var pagingResult = _evaluationTypeAppService.GetAll(search, evaluationTypeYear, ConvertDataSourceRequestToPagingRequest(request));
            var result = ConvertPagingResultToDataSourceResult(pagingResult);

            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public ActionResult EvaluationTypeCategories_Read([DataSourceRequest] DataSourceRequest request, int? evaluationTypeCode)
        {
            // Builds one grid row for every appraisal category, not only the ones stored for this
            // type. Stored values for a category are overlaid onto that row, and a category with
            // no stored row gets IsSelected false and default values for the other stored fields.
            var appraisalCategories = _appraisalCategoryAppService.GetAppraisalCategories();
            // A null evaluationTypeCode, as when a new type is being created, is passed through to
            // the service, and each row's EvaluationTypeCode becomes 0 through GetValueOrDefault.
            var selectedAppraisalCategories = _evaluationTypeAppService.GetEvaluationTypeCategories(evaluationTypeCode);

            var lstAppraisalCategories = new List<EvaluationTypeCategoryModel>();
            foreach (var appraisalCategoryModel in appraisalCategories)
            {
                // Each stored field is looked up separately with Where then FirstOrDefault on the
                // category code, so if two stored rows share a code the first one wins. For
                // example, stored rows {category 5, Percentage 40} give the row for category 5
                // IsSelected true and Percentage 40, and the row for category 6 IsSelected false
                // and Percentage 0 or null, depending on the property type.
                lstAppraisalCategories.Add(new EvaluationTypeCategoryModel
                {
                    AppraisalCategoryCode = appraisalCategoryModel.AppraisalCategoryCode.GetValueOrDefault(),
                    EvaluationTypeCode = evaluationTypeCode.GetValueOrDefault(),
                    AppraisalCategoryName = CurrentLanguage == Languages.Arabic ? appraisalCategoryModel.Arabic_Name : appraisalCategoryModel.Name,
                    IsSelected = selectedAppraisalCategories.Any(p => p.AppraisalCategoryCode == appraisalCategoryModel.AppraisalCategoryCode),
                    IsMandatory = selectedAppraisalCategories.Where(p => p.AppraisalCategoryCode == appraisalCategoryModel.AppraisalCategoryCode).Select(p => p.IsMandatory).FirstOrDefault(),
                    Percentage = selectedAppraisalCategories.Where(p => p.AppraisalCategoryCode == appraisalCategoryModel.AppraisalCategoryCode).Select(p => p.Percentage).FirstOrDefault(),
                    WeightKPI = selectedAppraisalCategories.Where(p => p.AppraisalCategoryCode == appraisalCategoryModel.AppraisalCategoryCode).Select(p => p.WeightKPI).FirstOrDefault(),
                    WeightCompetency = selectedAppraisalCategories.Where(p => p.AppraisalCategoryCode == appraisalCategoryModel.AppraisalCategoryCode).Select(p => p.WeightCompetency).FirstOrDefault(),
                    CalculationMethodCode = appraisalCategoryModel.CalculationMethodCode,
                    IsCalculated = appraisalCategoryModel.IsCalculated,
                    CategoryTypeCode = (int)appraisalCategoryModel.AppraisalCategoryTypes.Select(p => p.CategoryTypeCode).FirstOrDefault(),
                    AttendancePointSetupCode = selectedAppraisalCategories.Where(p => p.AppraisalCategoryCode == appraisalCategoryModel.AppraisalCategoryCode).Select(p => p.AttendancePointSetupCode).FirstOrDefault(),
                    IgnoreHierarchyEvaluation = selectedAppraisalCategories.Where(p => p.AppraisalCategoryCode == appraisalCategoryModel.AppraisalCategoryCode).Select(p => p.IgnoreHierarchyEvaluation).FirstOrDefault()
                });
            }

            // Paging, sorting and filtering of the built list are applied in memory by Kendo's
            // ToDataSourceResult.
            return Json(lstAppraisalCategories.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Lists candidate employees who can still be added as specific employees of the type:
        /// employees matching the organisational filters, minus those already stored for the type
        /// or staged for addition, except those staged for deletion.
        /// </summary>
        public ActionResult EvaluationTypeEmployee_Read([DataSourceRequest]DataSourceRequest request, int? evaluationTypeCode, List<byte?> locationCodeList, List<string> divisionCodeList, List<string> departmentCodeList, List<string> sectionCodeList, List<string> positionCodeList, List<byte?> levelCodeList)
        {
            // When no filter list is posted at all, an empty grid result is returned instead of
            // querying employees, so the grid stays empty until some filter is chosen.
            if (locationCodeList == null && divisionCodeList == null && departmentCodeList == null && sectionCodeList == null && positionCodeList == null && levelCodeList == null)
            {
                var dataSourceResultEmp = new List<EvaluationTypeEmployeeModel>().ToDataSourceResult(request);
                return Json(dataSourceResultEmp, JsonRequestBehavior.AllowGet);
            }

            // The current user's location is passed alongside the filter lists to the repository
            // query.
            var employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var lstEmployees = employeeRepository.GetEmployeesList(CurrentUser.LocationCode, locationCodeList, divisionCodeList, departmentCodeList, sectionCodeList, positionCodeList, levelCodeList, CurrentCountry);
            // ToList makes a mutable copy so staged additions can be appended and staged deletions
            // removed without touching the service's result.
            var evaluationTypeEmployeesLst = _evaluationTypeAppService.GetEvaluationTypeEmployees(evaluationTypeCode).ToList();

            // Peek reads TempData without marking the entry for removal, so the staged list
            // survives this request and is still there for the next grid read or save.
            var lstEmployee = TempData.Peek("lstSpecificEmployee") as List<EvaluationTypeEmployeeModel>;
            if (lstEmployee != null)
                evaluationTypeEmployeesLst.AddRange(lstEmployee.Select((x => x.EmployeeCode)).ToList());

            // Staged deletions are removed from the exclusion set, so an employee removed during
            // this edit shows up as a candidate again even though it is still stored.
            var lstSpecificDeletedEmployees = TempData.Peek("lstDeletedSpecificEmployee") as List<EvaluationTypeEmployeeModel>;
            if (lstSpecificDeletedEmployees != null)
            {
                var specificDeltedEmployees = lstSpecificDeletedEmployees.Select(x => x.EmployeeCode).ToList();
                evaluationTypeEmployeesLst = evaluationTypeEmployeesLst.Where((x => !specificDeltedEmployees.Contains(x))).ToList();
            }

            // Worked example: stored {10, 11}, staged additions {12}, staged deletions {11} give
            // the exclusion set {10, 12}; filtered employees {10, 11, 12, 13} are then shown as
            // {11, 13}.
            lstEmployees = lstEmployees.Where(x => !evaluationTypeEmployeesLst.Contains(x.EmployeeCode)).ToList();
            var lstEvaluationTypeEmployees = new List<EvaluationTypeEmployeeModel>();

            // General types are fetched in one call for the distinct codes of the remaining
            // employees; a null code is mapped to 0 by GetValueOrDefault before lookup.
            var generalType = employeeRepository.GetGeneralTypeByCode(lstEmployees.Select((p => p.GeneralTypeCode.GetValueOrDefault())).Distinct().ToList());

            foreach (var employee in lstEmployees)
            {
                // An employee whose general type is not found gets a null GeneralTypeName through
                // the null-conditional access instead of an exception.
                var employeeGeneralType = generalType.Where(p => p.GeneralTypeCode == employee.GeneralTypeCode).FirstOrDefault();
                lstEvaluationTypeEmployees.Add(new EvaluationTypeEmployeeModel
                {
                    EmployeeCode = employee.EmployeeCode,
                    EmployeeName = CurrentLanguage == Languages.Arabic ? employee.Arabic_Name : employee.Name,
                    DepartmentCode = employee.DepartmentCode,
                    SectionCode = employee.SectionCode,
                    DivisionCode = employee.DivisionCode,
                    EvaluationTypeCode = evaluationTypeCode.GetValueOrDefault(),
                    GeneralTypeName = CurrentLanguage == Languages.Arabic ? employeeGeneralType?.Arabic_Name : employeeGeneralType?.Name
                });
            }

            return Json(lstEvaluationTypeEmployees.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Lists the employees currently assigned to the type as this edit would leave them: stored
        /// employees minus staged deletions, plus staged additions.
        /// </summary>
        public ActionResult gridEvaluationSpecificEmployee_Read([DataSourceRequest]DataSourceRequest request, int? evaluationTypeCode)
        {
            var evaluationTypeEmployeesLst = _evaluationTypeAppService.GetEvaluationTypeEmployees(evaluationTypeCode).ToList();

            var lstSpecificDeletedEmployees = TempData.Peek("lstDeletedSpecificEmployee") as List<EvaluationTypeEmployeeModel>;
            if (lstSpecificDeletedEmployees != null)
            {
                var specificDeltedEmployees = lstSpecificDeletedEmployees.Select(x => x.EmployeeCode).ToList();
                // Deletions are applied before additions are appended, so an employee that is both
                // staged as deleted and staged as added is still listed. SaveToSpecificEmployee
                // removes such an employee from the deletion list anyway.
                evaluationTypeEmployeesLst = evaluationTypeEmployeesLst.Where((x => !specificDeltedEmployees.Contains(x))).ToList();
            }

            var lstSpecificEmployee = TempData.Peek("lstSpecificEmployee") as List<EvaluationTypeEmployeeModel>;
            if (lstSpecificEmployee != null)
            {
                // The Count check only skips an empty AddRange; an empty staged list leaves the
                // result the same as no staged list.
                if (lstSpecificEmployee.Count > 0)
                {
                    var lstSpecifiedEmployee = lstSpecificEmployee.Select((x => x.EmployeeCode)).ToList();
                    evaluationTypeEmployeesLst.AddRange(lstSpecifiedEmployee);
                }
            }

            var employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            // The merged code list may contain a code twice, for example when a stored employee is
            // also staged as added. Whether duplicates come back twice depends on GetByIdz.
            var lstEmployees = employeeRepository.GetByIdz(evaluationTypeEmployeesLst);
            var lstEvaluationTypeEmployees = new List<EvaluationTypeEmployeeModel>();

            var generalType = employeeRepository.GetGeneralTypeByCode(lstEmployees.Select((p => p.GeneralTypeCode.GetValueOrDefault())).Distinct().ToList());

            foreach (var employee in lstEmployees)
            {
                var employeeGeneralType = generalType.Where(p => p.GeneralTypeCode == employee.GeneralTypeCode).FirstOrDefault();
                lstEvaluationTypeEmployees.Add(new EvaluationTypeEmployeeModel
                {
                    EmployeeCode = employee.EmployeeCode,
                    EmployeeName = CurrentLanguage == Languages.Arabic ? employee.Arabic_Name : employee.Name,
                    DepartmentCode = employee.DepartmentCode,
                    SectionCode = employee.SectionCode,
                    DivisionCode = employee.DivisionCode,
                    EvaluationTypeCode = evaluationTypeCode.GetValueOrDefault(),
                    GeneralTypeName = CurrentLanguage == Languages.Arabic ? employeeGeneralType?.Arabic_Name : employeeGeneralType?.Name,
                    IsSelected = evaluationTypeEmployeesLst.Any(p => p == employee.EmployeeCode)
                });
            }

            return Json(lstEvaluationTypeEmployees.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [JsonFilter(Param = "lstSpecificEmployee", JsonDataType = typeof(List<EvaluationTypeEmployeeModel>))]
        public ActionResult SaveToSpecificEmployee(List<EvaluationTypeEmployeeModel> lstSpecificEmployee)
        {
            try
            {
                // Previously staged picks are appended to the posted list, so the stored TempData
                // list grows across several popup saves. The same employee picked twice appears
                // twice.
                var lstEvaluationTypeEmployees = TempData.Peek("lstSpecificEmployee") as List<EvaluationTypeEmployeeModel>;

                if (lstEvaluationTypeEmployees != null)
                    lstSpecificEmployee.AddRange(lstEvaluationTypeEmployees);

                // The merged list is stored before the deletion cleanup, so a failure in the
                // cleanup loop still leaves the new picks staged.
                TempData["lstSpecificEmployee"] = lstSpecificEmployee;

                // Each re-picked employee is taken off the staged deletion list, so the grid reads
                // stop filtering it out. The deletion list is changed in place on the object
                // TempData already holds and is not reassigned.
                foreach (var item in lstSpecificEmployee)
                {
                    var deletedSpecificEmployees = TempData.Peek("lstDeletedSpecificEmployee") as List<EvaluationTypeEmployeeModel>;
                    if (deletedSpecificEmployees != null)
                    {
                        if (deletedSpecificEmployees.Select(x => x.EmployeeCode).Contains(item.EmployeeCode))
                        {
                            // Only the first matching deletion entry is removed; if the same
                            // employee was staged for deletion twice, one entry remains.
                            deletedSpecificEmployees.Remove(deletedSpecificEmployees.FirstOrDefault(x => x.EmployeeCode == item.EmployeeCode));
                        }
                    }
                }

                return Json(new { status = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccess });
            }
            catch (Exception ex)
            {
                // Any exception is logged and the generic error response below is returned instead
                // of a success message.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.BLL, "Save To Specific Employee Error");
            }

            return Json(new { status = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        public ActionResult DeleteSpecificEmployee(int employeeCode, int evaluationTypeCode)
        {
            try
            {
                var lstEvaluationTypeEmployees = TempData.Peek("lstSpecificEmployee") as List<EvaluationTypeEmployeeModel>;

                if (lstEvaluationTypeEmployees != null)
                {
                    // Only the first matching staged addition is removed, so an employee picked
                    // twice stays staged once.
                    if (lstEvaluationTypeEmployees.Select(x => x.EmployeeCode).Contains(employeeCode))
                    {
                        lstEvaluationTypeEmployees.Remove(lstEvaluationTypeEmployees.FirstOrDefault(x => x.EmployeeCode == employeeCode));
                        TempData["lstSpecificEmployee"] = lstEvaluationTypeEmployees;
                    }
                }

                // The deletion entry holds only the employee and type codes, because the grid
                // reads use nothing but EmployeeCode from this list.
                var employeeDeleted = new EvaluationTypeEmployeeModel
                {
                    EmployeeCode = employeeCode,
                    EvaluationTypeCode = evaluationTypeCode
                };

                var lstSpecificDeletedEmployees = TempData.Peek("lstDeletedSpecificEmployee") as List<EvaluationTypeEmployeeModel>;
                // An existing staged deletion list is extended and stored again; otherwise a new
                // one-element list starts it. Deleting the same employee twice adds two entries.
                if (lstSpecificDeletedEmployees != null)
                {
                    lstSpecificDeletedEmployees.Add(employeeDeleted);
                    TempData["lstDeletedSpecificEmployee"] = lstSpecificDeletedEmployees;
                }

                else
                    TempData["lstDeletedSpecificEmployee"] = new List<EvaluationTypeEmployeeModel> { employeeDeleted };

                return Json(new { status = true, message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.BLL, "Delete Specific Employee");
            }

            return Json(new { status = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Builds the create form when id is null and the edit form otherwise. Create and edit are
        /// checked against different privileges, and the returned view is partial for AJAX calls.
        /// </summary>
        public ActionResult Save(int? id)
        {
            var authorizationEnum = id == null
                ? AppraisalPrivileges.AddEvaluationType
                : AppraisalPrivileges.EditEvaluationType;

            if (!CheckAuthorization((int)authorizationEnum))
            {
                return View(UnAuthorized);
            }

            // All four staged lists are cleared so that picks and evaluator assignments from an
            // earlier, abandoned edit are not applied when this form is saved.
            TempData["lstSpecificEmployee"] = null;
            TempData["lstDeletedSpecificEmployee"] = null;
            TempData["lstEmployeeAllowedEvaluate"] = null;
            TempData["lstSupervisorsEvaluation"] = null;

            ViewBag.AttendancePointSetup = _attendancePointSetupAppService.GetAttendancePoint();

            EvaluationTypeModel model;
            // The client's local time, derived from UTC by GetClientDateTime, is used for both the
            // Gregorian audit stamp and its Hijri conversion.
            var currentDate = GetClientDateTime(DateTime.UtcNow);

            // Empty strings are the defaults the view receives for a new type; for an existing
            // type they are replaced by month lists.
            ViewBag.PeriodMonthYear = "";
            ViewBag.PeriodMonthNextYear = "";
            if (id != null)
            {
                // The loaded model is stamped as modified by the current user now. These stamps
                // are only set on the model and are saved only if the form posts them back.
                model = _evaluationTypeAppService.GetById(id.GetValueOrDefault());
                model.ModifiedBy = CurrentUser.UserCode;
                model.ModificationDate = currentDate;
                model.ModificationDateHijri = DateUtilities.ConvertDateToHijri(currentDate, 0);

                // Comma-joined code strings are split into lists for the multi-select inputs. For
                // example, LocationCodes "1,3" gives [1, 3]. Location and level codes go through
                // int.Parse, which throws on a non-numeric piece, so those strings must hold only
                // integers.
                if (!string.IsNullOrEmpty(model.LocationCodes))
                    model.EvaluationLocations = model.LocationCodes.Split(',').Select(int.Parse).ToList();

                if (!string.IsNullOrEmpty(model.DivisionCodes))
                    model.EvaluationDivisions = model.DivisionCodes.Split(',').ToList();

                if (!string.IsNullOrEmpty(model.DepartmentCodes))
                    model.EvaluationDepartments = model.DepartmentCodes.Split(',').ToList();

                if (!string.IsNullOrEmpty(model.SectionCodes))
                    model.EvaluationSections = model.SectionCodes.Split(',').ToList();

                if (!string.IsNullOrEmpty(model.PositionCodes))
                    model.EvaluationPositions = model.PositionCodes.Split(',').ToList();

                if (!string.IsNullOrEmpty(model.LevelCodes))
                    model.EvaluationLevels = model.LevelCodes.Split(',').Select(int.Parse).ToList();

                // The type's evaluation period, which may be null, decides whether period fields
                // stay editable: IsEvaluationPeriodUsed is asked about its code, or about 0 when
                // there is no period.
                var evaluationPeriod = _evaluationTypeAppService.GetEvaluationPeriodByTypeCode(model.EvaluationTypeCode.GetValueOrDefault());
                model.EvaluationPeriodUsedInEmpEvaluation = _employeeEvaluationAppService.IsEvaluationPeriodUsed((evaluationPeriod?.EvaluationPeriodCode).GetValueOrDefault());

                // A missing period is replaced by an empty one, so the view always gets a non-null
                // EvaluationPeriod carrying this type's code.
                var evaluationPeriodtmp = evaluationPeriod ?? new EvaluationPeriodModel();
                evaluationPeriodtmp.EvaluationTypeCode = id.GetValueOrDefault();
                model.EvaluationPeriod = evaluationPeriodtmp;

                //Calender Type

                int yearFrom = evaluationPeriodtmp.PeriodFromDate.GetValueOrDefault().Year;
                // Gregorian years are taken first; for an empty period both dates default to
                // DateTime's default value, so both years are 1.
                int yearTo = evaluationPeriodtmp.PeriodToDate.GetValueOrDefault().Year;


                // When the branch calendar setting is not "G" and a stored period exists, the
                // years are re-read from the first four characters of the Hijri date strings,
                // which must therefore start with a four-digit year.
                var calendarType = CommonHelper.SelectedBranch.GetAppSettingByKey(ClientKeySetting.CalendarType).ToUpper();
                if (calendarType != "G" && evaluationPeriod != null)
                {
                    yearFrom = Convert.ToInt16(evaluationPeriodtmp.PeriodFromDateHijri.Substring(0, 4));
                    yearTo = Convert.ToInt16(evaluationPeriodtmp.PeriodToDateHijri.Substring(0, 4));
                }


                // Months of the period are split by year for the view. For example, a period from
                // one year into the next gives the first year's months in PeriodMonthYear and the
                // following year's months in PeriodMonthNextYear; a period within one year leaves
                // PeriodMonthNextYear as the empty string.
                ViewBag.PeriodMonthYear = evaluationPeriodtmp.EvaluationPeriodMonths.Where(p => p.Year == yearFrom).Select(p => p.Month).ToList();
                if (yearFrom != yearTo)
                    ViewBag.PeriodMonthNextYear = evaluationPeriodtmp.EvaluationPeriodMonths.Where(p => p.Year == yearTo).Select(p => p.Month).ToList();

                // EvaluationTypeUsed tells the view whether any employee evaluation already refers
                // to this type.
                model.EvaluationTypeUsed = _employeeEvaluationAppService.IsEvaluationTypeUsed(id.GetValueOrDefault());
            }
            else
            {
                // A new type gets creation stamps and evaluation setup defaults read from
                // configuration parameters. Each value is converted with Convert, so a missing or
                // badly formed parameter throws here before the view is built.
                model = new EvaluationTypeModel();
                model.CreatedBy = CurrentUser.UserCode;
                model.CreationDate = currentDate;
                model.CreationDateHijri = DateUtilities.ConvertDateToHijri(currentDate, 0);
                model.EvaluationTypeSetup.SubordinatesPercentage = Convert.ToDouble(CommonHelper.GetConfigParameter("APPrSubordinatesPercentage").ConfigValue);
                model.EvaluationTypeSetup.ColleaguesOfSameDepartmentPercentage = Convert.ToDouble(CommonHelper.GetConfigParameter("APPColleaguesOfSameDepartmentPercentage").ConfigValue);
                model.EvaluationTypeSetup.ColleaguesOfOtherDepartmentPercentage = Convert.ToDouble(CommonHelper.GetConfigParameter("APPColleaguesOfOtherDepartmentPercentage").ConfigValue);
                model.EvaluationTypeSetup.MinPercentageStaffEvalByOtherDepartment = Convert.ToInt32(CommonHelper.GetConfigParameter("APPrMinStaffEvalByOtherDepartment").ConfigValue);
                model.EvaluationTypeSetup.MinPercentageStaffEvalBySameDepartment = Convert.ToInt32(CommonHelper.GetConfigParameter("APPrMinStaffEvalBySameDepartment").ConfigValue);
                model.EvaluationTypeSetup.PlacementGradesMinStaffEvalByOtherDepartment = Convert.ToBoolean(CommonHelper.GetConfigParameter("APPrPlacementGradesMinStaffEvalByOtherDepartment").ConfigValue);
                model.EvaluationTypeSetup.PlacementGradesMinStaffEvalInSameDepartment = Convert.ToBoolean(CommonHelper.GetConfigParameter("APPrPlacementGradesMinStaffEvalInSameDepartment").ConfigValue);
                model.EvaluationTypeSetup.NotAllowedEvaluateSameEmployeesPreviouslyEvaluated = Convert.ToBoolean(CommonHelper.GetConfigParameter("APPrNotAllowedEvaluateSameEmployeesPreviouslyEvaluated").ConfigValue);
                model.EvaluationTypeSetup.NotAllowedEvaluateSameEmployeeWhoEvaluatedYou = Convert.ToBoolean(CommonHelper.GetConfigParameter("APPrNotAllowedEvaluateSameEmployeeWhoEvaluatedYou").ConfigValue);
            }

            // The same model feeds either a partial view for AJAX loads or the full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        [HttpPost]
        public ActionResult Save(EvaluationTypeModel model)
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.SaveEvaluationType))
            {
                return View(UnAuthorized);
            }

            // Model validation errors are returned as a JSON failure, so nothing is saved when the
            // posted form is invalid.
            if (!ModelState.IsValid)
                return Json(new { status = false, message = GetModelError() });

            try
            {
                // For an existing type, each category flagged IgnoreHierarchyEvaluation must
                // already have at least one stored allowed evaluator or supervisor. The first
                // category without one stops the save with a message before anything is written.
                if(model.EvaluationTypeCode != null)
                {
                    var evaluationTypeCategoryCodeLst = model.EvaluationTypeCategories.Where(x => x.IgnoreHierarchyEvaluation).Select(x => x.AppraisalCategoryCode).ToList();
                    foreach (var evaluationTypeCategoryCode in evaluationTypeCategoryCodeLst)
                    {
                        var lstEmployeeAllowedEvaluate = _evaluationTypeAppService.GetEmployeeAllowedEvaluateAndSupervisor(model.EvaluationTypeCode.GetValueOrDefault(), evaluationTypeCategoryCode);
                        if (lstEmployeeAllowedEvaluate == null || lstEmployeeAllowedEvaluate.Count == 0)
                        {
                            return Json(new { status = false, message = Models.Appraisal.Resources.EvaluationTypeRes.MsgIgnoreHierarchyShoudbeAddEmployeeToEvaluate });
                        }
                    }
                }


                EvaluationTypeModel entity = null;
                // The old state is read before the save so the audit log can compare it with the
                // new one. For a new type it stays null, which the logging method records as an
                // insert.
                if (model.EvaluationTypeCode != null && AppSettings.AuditingDataEnabled)
                {
                    entity = _evaluationTypeAppService.GetEntityLog(model.EvaluationTypeCode.GetValueOrDefault());
                }

                // For an existing type, the setup record is tied to that type's code before
                // saving.
                if (model.EvaluationTypeCode != null)
                    model.EvaluationTypeSetup.EvaluationTypeCode = model.EvaluationTypeCode.GetValueOrDefault();

                // The service returns a positive code on success, -1 when the type name already
                // exists, and any other value for a general failure. For example, 0 maps to
                // SaveFailed.
                var insertedOrUpdatedEvaluationTypeCode = _evaluationTypeAppService.Save(model);
                bool status;
                string message;
                if (insertedOrUpdatedEvaluationTypeCode > 0)
                {
                    status = true;
                    message = Models.Base.Resources.ValidationMessageRes.SaveSuccess;
                }
                else if (insertedOrUpdatedEvaluationTypeCode == -1)
                {
                    status = false;
                    message = Models.Appraisal.Resources.EvaluationTypeRes.EvaluationTypeNameExist;
                }
                else
                {
                    status = false;
                    message = Models.Base.Resources.ValidationMessageRes.SaveFailed;
                }

                if (status)
                {
                    // Staged supervisor assignments get the saved type's code before being
                    // written. They are read with Peek, so they stay in TempData after this
                    // request.
                    var supervisorsEvaluationLst = TempData.Peek("lstSupervisorsEvaluation") as List<EvaluationTypeAllowedEvaluateModel>;
                    if (supervisorsEvaluationLst != null)
                    {
                        supervisorsEvaluationLst.ForEach(x =>
                        {
                            x.EvaluationTypeCode = model.EvaluationTypeCode.GetValueOrDefault();
                        });
                        _evaluationTypeAppService.SaveEmployeeAllowedEvaluate(supervisorsEvaluationLst);

                    }

                    // Staged ordinary evaluator assignments are stamped and written the same way,
                    // after the supervisors.
                    var employeeAllowedEvaluateLst = TempData.Peek("lstEmployeeAllowedEvaluate") as List<EvaluationTypeAllowedEvaluateModel>;
                    if (employeeAllowedEvaluateLst != null)
                    {
                        employeeAllowedEvaluateLst.ForEach(x =>
                        {
                            x.EvaluationTypeCode = model.EvaluationTypeCode.GetValueOrDefault();
                        });
                        _evaluationTypeAppService.SaveEmployeeAllowedEvaluate(employeeAllowedEvaluateLst);
                    }
                }

                // The new state is read only after a successful save, and the log entry is written
                // on a background thread so the response does not wait for it.
                if (status && AppSettings.AuditingDataEnabled)
                {
                    var newEntity = _evaluationTypeAppService.GetEntityLog(model.EvaluationTypeCode.GetValueOrDefault());
                    LogDataSave(entity, newEntity);
                }

                return Json(new { status, message });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.BLL, "Save Evaluation Type Error");
            }

            return Json(new { status = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        #region Logging Data

        /// <summary>
        /// Writes audit entries for a type save on a background thread. A null old entity logs a
        /// single insert. Otherwise it logs a modify for the type itself, a delete for every old
        /// category and employee row, and an insert for every new one, so child rows appear as full
        /// replace pairs rather than as diffs.
        /// </summary>
        private void LogDataSave(EvaluationTypeModel oldEntity, EvaluationTypeModel newEntity)
        {
            // The request, user code and both connection strings are captured on the request
            // thread, because the thread body only uses these captured locals.
            var request = HttpContext.Request;
            var employeeCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            var thread = new Thread(t =>
            {
                var logModels = new List<LoggingModel>();

                if (oldEntity == null)
                {
                    logModels.Add(new LoggingModel
                    {
                        NewEntity = newEntity,
                        Remarks = "Inserting Evaluation Type",
                        RemarksAr = "إضافة نوع التقييم",
                        AuditType = AuditTypes.Insert
                    });
                }
                else
                {
                    var remarks = "Updating Evaluation Type";
                    var remarksAr = "تعديل نوع التقييم";

                    // The child lists are copied into new lists before the entity properties are
                    // nulled, so the modify entry holds the type without its children while the
                    // loops below still see every child row. Both entities must have non-null
                    // child lists, because the List constructor throws on null.
                    var oldEntityEvaluationTypeCategories = new List<EvaluationTypeCategoryModel>(oldEntity.EvaluationTypeCategories);
                    var newEntityEvaluationTypeCategories = new List<EvaluationTypeCategoryModel>(newEntity.EvaluationTypeCategories);
                    oldEntity.EvaluationTypeCategories = null;
                    newEntity.EvaluationTypeCategories = null;

                    var oldEntityEvaluationTypeEmployees = new List<EvaluationTypeEmployeeModel>(oldEntity.EvaluationTypeEmployees);
                    var newEntityEvaluationTypeEmployees = new List<EvaluationTypeEmployeeModel>(newEntity.EvaluationTypeEmployees);
                    oldEntity.EvaluationTypeEmployees = null;
                    newEntity.EvaluationTypeEmployees = null;

                    logModels.Add(new LoggingModel
                    {
                        NewEntity = newEntity,
                        OldEntity = oldEntity,
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = AuditTypes.Modify
                    });

                    foreach (var old in oldEntityEvaluationTypeCategories)
                    {
                        logModels.Add(new LoggingModel
                        {
                            OldEntity = old,
                            Remarks = remarks,
                            RemarksAr = remarksAr,
                            AuditType = AuditTypes.Delete
                        });
                    }

                    foreach (var newentity in newEntityEvaluationTypeCategories)
                    {
                        logModels.Add(new LoggingModel
                        {
                            NewEntity = newentity,
                            Remarks = remarks,
                            RemarksAr = remarksAr,
                            AuditType = AuditTypes.Insert
                        });
                    }

                    foreach (var old in oldEntityEvaluationTypeEmployees)
                    {
                        logModels.Add(new LoggingModel
                        {
                            OldEntity = old,
                            Remarks = remarks,
                            RemarksAr = remarksAr,
                            AuditType = AuditTypes.Delete
                        });
                    }

                    foreach (var newEntityEval in newEntityEvaluationTypeEmployees)
                    {
                        logModels.Add(new LoggingModel
                        {
                            NewEntity = newEntityEval,
                            Remarks = remarks,
                            RemarksAr = remarksAr,
                            AuditType = AuditTypes.Insert
                        });
                    }
                }

                LogAsync(request, employeeCode, SystemMenus.EvaluationType, logModels, connectionString, loggingConnectionString);
            }) { IsBackground = true };
            thread.Start();
        }

        #endregion

        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.RemoveEvaluationType))
            {
                return View(UnAuthorized);
            }

            try
            {
                var status = false;
                string message;

                EvaluationTypeModel entity = null;
                if (AppSettings.AuditingDataEnabled)
                {
                    // The entity is read before Remove because afterwards it may no longer exist
                    // to be logged.
                    entity = _evaluationTypeAppService.GetEntityLog(id);
                }

                // The service returns a positive value when the type was removed, -1 when the type
                // is already used in evaluations, and any other value for a general failure; only
                // the positive case sets status to true.
                var result = _evaluationTypeAppService.Remove(id);

                if (result > 0)
                {
                    status = true;
                    message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess;
                }
                else if (result == -1)
                {
                    message = Models.Appraisal.Resources.EvaluationTypeRes.EvaluationTypeIsUsedInEvaluation;
                }
                else
                {
                    message = Models.Base.Resources.ValidationMessageRes.DeleteFailed;
                }

                // The audit delete entry is written only when the removal succeeded and auditing
                // is enabled.
                if (status && AppSettings.AuditingDataEnabled)
                {
                    LogDataDelete(entity);
                }

                return Json(new { status, message });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.BLL, "Delete Evaluation Type Error");
            }

            return Json(new { status = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        #region Logging Data

        /// <summary>
        /// Logs a single delete entry holding the removed type, on a background thread, using
        /// request data captured before the thread starts.
        /// </summary>
        private void LogDataDelete(EvaluationTypeModel oldEntity)
        {
            var request = HttpContext.Request;
            var employeeCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            var thread = new Thread(t =>
            {
                var remarks = "Removing Evaluation Type";
                var remarksAr = "حذف نوع التقييم";

                var logModels = new List<LoggingModel>();
                logModels.Add(new LoggingModel
                {
                    OldEntity = oldEntity,
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Delete
                });

                LogAsync(request, employeeCode, SystemMenus.EvaluationType, logModels, connectionString, loggingConnectionString);
            })
            { IsBackground = true };
            thread.Start();
        }

        #endregion

        /// <summary>
        /// Opens the category-elements editor for a type. Holding either the add or the edit
        /// privilege is enough, and the check goes through CommonHelper rather than the inherited
        /// CheckAuthorization.
        /// </summary>
        public ActionResult EvaluationTypeCategoryElements(int id)
        {
            if (!CommonHelper.CheckAuthorization((int)AppraisalPrivileges.AddEvaluationType)
                && !CommonHelper.CheckAuthorization((int)AppraisalPrivileges.EditEvaluationType))
            {
                return View(UnAuthorized);
            }

            var model = _evaluationTypeAppService.GetById(id);

            return PartialView(model);
        }

        [HttpPost]

        [JsonFilter(Param = "evaluationTypeCategoryElementLst", JsonDataType = typeof(List<EvaluationTypeCategoryElementModel>))]
        public ActionResult EvaluationTypeCategoryElements(List<EvaluationTypeCategoryElementModel> evaluationTypeCategoryElementLst)
        {
            int result = 0;
            try
            {
                result = _evaluationTypeAppService.SaveEvaluationTypeCategoryElement(evaluationTypeCategoryElementLst);
                return Json(new { status = result > 0, message = result > 0 ? Models.Base.Resources.ValidationMessageRes.SaveSuccess : Models.Base.Resources.ValidationMessageRes.SaveFailed });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.BLL, "Save EvaluationTypeCategoryElements Error");
                // In the catch path, result is still 0 unless the service call had already
                // returned a positive value, so the message is GeneralError in the usual case.
                return Json(new { status = false, message = result > 0 ? Models.Base.Resources.ValidationMessageRes.SaveSuccess : Models.Base.Resources.ValidationMessageRes.GeneralError });
            }
        }

        public ActionResult EvaluationTypeCategoryElements_Read([DataSourceRequest] DataSourceRequest request, int? evaluationTypeCode, int? appraisalCategoryCode)
        {
            // Null codes become 0 through GetValueOrDefault before the service call; the whole
            // list is then paged in memory by Kendo.
            var pagingResult = _evaluationTypeAppService.GetEvaluationTypeCategoryElements(evaluationTypeCode.GetValueOrDefault(), appraisalCategoryCode.GetValueOrDefault());

            return Json(pagingResult.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Lists candidate supervisors for a category: employees matching the search who appear as
        /// supervisor in any employee privilege record, minus those already assigned. Assigned ones
        /// come from storage for a saved type, or from the staged TempData list when
        /// evaluationTypeCode is 0.
        /// </summary>
        public ActionResult EmployeeSupervisor_Read([DataSourceRequest] DataSourceRequest request, byte? locationCode, string srchDepartmentCode, string srchDivisionCode, string srchSectionCode, int evaluationTypeCode, int appraisalCategoryCode)
        {
            var oldEmployeeAllowedEvaluateIdz = new List<int>();
            if (evaluationTypeCode != 0)
            {
                oldEmployeeAllowedEvaluateIdz = _evaluationTypeAppService.GetEmployeeAllowedEvaluate(evaluationTypeCode, appraisalCategoryCode, true).Select(p => p.EmployeeCode).ToList();
            }
            else
            {
                var lstSupervisorsEvaluation = TempData.Peek("lstSupervisorsEvaluation") as List<EvaluationTypeAllowedEvaluateModel>;
                if (lstSupervisorsEvaluation != null)
                {
                    // Only staged entries for the requested category are excluded, because the
                    // staged list mixes entries for every category of the unsaved type.
                    oldEmployeeAllowedEvaluateIdz = lstSupervisorsEvaluation
                          .Where(x => x.AppraisalCategoryCode == appraisalCategoryCode).Select(x => x.EmployeeCode).ToList();
                }
            }

            var empSearch = new EmployeeSearch(true);
            empSearch.LocationCode = locationCode;
            empSearch.SrchDepartmentCode = srchDepartmentCode;
            empSearch.SrchDivisionCode = srchDivisionCode;
            empSearch.SrchSectionCode = srchSectionCode;
            empSearch.SrcCountry = CurrentCountry;

            // With no location chosen, the search falls back to the current user's location.
            if (empSearch.LocationCode == null)
            {
                empSearch.LocationCode = CurrentUser.LocationCode;
            }

            var employeePrivilegeCodes = _employeePrivilegeAppService.GetAll().Select(p => p.SupervisorEmployeeCode).ToList();
            // Both filters run in memory on the repository result. For example, privileged
            // supervisors {5, 6, 7} with 6 already assigned leave {5, 7}.
            var alleAppraisalSupervisors = new EmployeeRepository(ConnectionString, CurrentLanguage)
                .GetAll(empSearch).Where(p => employeePrivilegeCodes.Contains(p.EmployeeCode) && !oldEmployeeAllowedEvaluateIdz.Contains(p.EmployeeCode));

            return Json(alleAppraisalSupervisors.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Lists the supervisors already assigned to a category, read from storage for a saved type
        /// or from the staged TempData list for an unsaved one with code 0.
        /// </summary>
        public ActionResult SupervisorEvaluationType_Read([DataSourceRequest] DataSourceRequest request, int evaluationTypeCode, int appraisalCategoryCode)
        {
            var employeesIdz = new List<int>();
            if (evaluationTypeCode != 0)
            {
                employeesIdz = _evaluationTypeAppService.GetEmployeeAllowedEvaluate(evaluationTypeCode, appraisalCategoryCode, true).Select(p => p.EmployeeCode).ToList();
            }
            else
            {
                var lstSupervisorsEvaluation = TempData.Peek("lstSupervisorsEvaluation") as List<EvaluationTypeAllowedEvaluateModel>;
                if (lstSupervisorsEvaluation != null)
                {
                    employeesIdz = lstSupervisorsEvaluation
                        .Where(x => x.AppraisalCategoryCode == appraisalCategoryCode).Select(x => x.EmployeeCode).ToList();
                }
            }

            var repository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var dataSourceResult = repository.GetByIdz(employeesIdz).ToDataSourceResult(request);
            return Json(dataSourceResult, JsonRequestBehavior.AllowGet);
        }

        [HttpGet]
        public ActionResult RepeatDates(int evaluationTypeCode, int dateType)
        {
            // The dateType argument is passed through unchanged to the service, which decides
            // which repeat dates are returned.
            var model = _evaluationTypeAppService.GetEvaluationRepeatDates(evaluationTypeCode, dateType);

            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        [HttpGet]
        public ActionResult SupervisorsEvaluation(int evaluationTypeCode, int appraisalCategoryCode, bool evaluationTypeUsed)
        {
            ViewBag.EvaluationTypeCode = evaluationTypeCode;
            ViewBag.AppraisalCategoryCode = appraisalCategoryCode;
            ViewBag.LocationCode = CurrentUser.LocationCode;
            ViewBag.evaluationTypeUsed = evaluationTypeUsed;

            if (Request.IsAjaxRequest())
                return PartialView();

            return View();
        }

        [HttpPost]
        [JsonFilter(Param = "lstSupervisorsEvaluation", JsonDataType = typeof(List<EvaluationTypeAllowedEvaluateModel>))]
        public ActionResult SupervisorsEvaluation(List<EvaluationTypeAllowedEvaluateModel> lstSupervisorsEvaluation)
        {
            try
            {
                // The type and category codes are taken from the first item, so an empty or null
                // list throws. The exception is caught below and answered with GeneralError.
                var evaluationTypeCode = lstSupervisorsEvaluation[0].EvaluationTypeCode;
                var appraisalCategoryCode = lstSupervisorsEvaluation[0].AppraisalCategoryCode;

                IList<EvaluationTypeAllowedEvaluateModel> oldSettings = null;
                if (AppSettings.AuditingDataEnabled)
                {
                    oldSettings = _evaluationTypeAppService.GetEmployeeAllowedEvaluate(evaluationTypeCode, appraisalCategoryCode, false);
                }

                if (evaluationTypeCode == 0)
                {
                    // Earlier staged supervisors are appended to the new ones, so staged entries
                    // accumulate across popup saves until the type is saved.
                    var lstEvaluationTypeEmployees = TempData.Peek("lstSupervisorsEvaluation") as List<EvaluationTypeAllowedEvaluateModel>;

                    if (lstEvaluationTypeEmployees != null)
                        lstSupervisorsEvaluation.AddRange(lstEvaluationTypeEmployees);

                    TempData["lstSupervisorsEvaluation"] = lstSupervisorsEvaluation;

                    return Json(new { status = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccess });
                }

                // A positive return from the service counts as saved; the old and new settings
                // read around it feed the audit log when auditing is enabled.
                if (_evaluationTypeAppService.SaveEmployeeAllowedEvaluate(lstSupervisorsEvaluation) > 0)
                {
                    bool status = true;
                    string message = Models.Base.Resources.ValidationMessageRes.SaveSuccess;

                    if (AppSettings.AuditingDataEnabled)
                    {
                        IList<EvaluationTypeAllowedEvaluateModel> newSettings = _evaluationTypeAppService.GetEmployeeAllowedEvaluate(evaluationTypeCode, appraisalCategoryCode, false);
                        LogDataSave(oldSettings, newSettings);
                    }

                    return Json(new { status, message });
                }

                else
                    return Json(new { status = false, message = Models.Base.Resources.ValidationMessageRes.SaveFailed });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.BLL, "Save Employee Allowed Evaluate Error");
            }

            return Json(new { status = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        [HttpGet]
        public ActionResult AllowSpecifiedEvaluate(int evaluationTypeCode, int appraisalCategoryCode)
        {

            ViewBag.EvaluationTypeCode = evaluationTypeCode;
            ViewBag.AppraisalCategoryCode = appraisalCategoryCode;
            ViewBag.LocationCode = CurrentUser.LocationCode;

            if (Request.IsAjaxRequest())
                return PartialView();

            return View();
        }

        [HttpPost]
        [JsonFilter(Param = "lstEmployeeAllowedEvaluate", JsonDataType = typeof(List<EvaluationTypeAllowedEvaluateModel>))]
        public ActionResult AllowSpecifiedEvaluate(List<EvaluationTypeAllowedEvaluateModel> lstEmployeeAllowedEvaluate)
        {
            try
            {
                // The first item supplies the codes here too, so an empty posted list fails into
                // the generic error response.
                var evaluationTypeCode = lstEmployeeAllowedEvaluate[0].EvaluationTypeCode;
                var appraisalCategoryCode = lstEmployeeAllowedEvaluate[0].AppraisalCategoryCode;

                IList<EvaluationTypeAllowedEvaluateModel> oldSettings = null;
                if (AppSettings.AuditingDataEnabled)
                {
                    oldSettings = _evaluationTypeAppService.GetEmployeeAllowedEvaluate(evaluationTypeCode, appraisalCategoryCode, false);
                }

                if (evaluationTypeCode == 0)
                {
                    var lstEvaluationTypeEmployees = TempData.Peek("lstEmployeeAllowedEvaluate") as List<EvaluationTypeAllowedEvaluateModel>;

                    if (lstEvaluationTypeEmployees != null)
                        lstEmployeeAllowedEvaluate.AddRange(lstEvaluationTypeEmployees);

                    TempData["lstEmployeeAllowedEvaluate"] = lstEmployeeAllowedEvaluate;
                    return Json(new { status = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccess });
                }

                if (_evaluationTypeAppService.SaveEmployeeAllowedEvaluate(lstEmployeeAllowedEvaluate) > 0)
                {
                    bool status = true;
                    string message = Models.Base.Resources.ValidationMessageRes.SaveSuccess;

                    if (AppSettings.AuditingDataEnabled)
                    {
                        IList<EvaluationTypeAllowedEvaluateModel> newSettings = _evaluationTypeAppService.GetEmployeeAllowedEvaluate(evaluationTypeCode, appraisalCategoryCode, false);
                        LogDataSave(oldSettings, newSettings);
                    }

                    return Json(new { status, message });
                }

                else
                    return Json(new { status = false, message = Models.Base.Resources.ValidationMessageRes.SaveFailed });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.BLL, "Save Employee Allowed Evaluate Error");
            }

            return Json(new { status = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        #region Log Data

        /// <summary>
        /// Logs an allowed-evaluator save as full replacement: an insert entry for every new
        /// setting and a delete entry for every old one, all under one remark. Both lists must be
        /// non-null, which holds when auditing is enabled because both are then read from the
        /// service.
        /// </summary>
        private void LogDataSave(IList<EvaluationTypeAllowedEvaluateModel> oldEntities, IList<EvaluationTypeAllowedEvaluateModel> newEntities)
        {
            var request = HttpContext.Request;
            var employeeCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            var thread = new Thread(t =>
            {
                var logModels = new List<LoggingModel>();
                var remarks = "Save Employee Allowed Evaluate";
                var remarksAr = "حفظ السماح للموظفين بالتقيم";

                foreach (var entity in newEntities)
                {
                    logModels.Add(new LoggingModel
                    {
                        NewEntity = entity,
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = AuditTypes.Insert
                    });
                }

                foreach (var entity in oldEntities)
                {
                    logModels.Add(new LoggingModel
                    {
                        OldEntity = entity,
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = AuditTypes.Delete
                    });
                }

                LogAsync(request, employeeCode, SystemMenus.EvaluationType, logModels, connectionString, loggingConnectionString);
            })
            { IsBackground = true };
            thread.Start();
        }

        #endregion

        /// <summary>
        /// Lists employees who can still be added as allowed evaluators of a category: all
        /// employees matching the search except those already allowed, stored or staged.
        /// </summary>
        public ActionResult Employee_Read([DataSourceRequest] DataSourceRequest request, byte? locationCode, string srchDepartmentCode, string srchDivisionCode, string srchSectionCode, int evaluationTypeCode, int appraisalCategoryCode)
        {
            var oldEmployeeAllowedEvaluateIdz = new List<int>();
            if (evaluationTypeCode != 0)
            {
                // Here the service is asked with false, whereas the supervisor reads pass true.
                oldEmployeeAllowedEvaluateIdz = _evaluationTypeAppService.GetEmployeeAllowedEvaluate(evaluationTypeCode, appraisalCategoryCode, false).Select(p => p.EmployeeCode).ToList();
            }
            else
            {
                var lstEmployeeAllowedEvaluate = TempData.Peek("lstEmployeeAllowedEvaluate") as List<EvaluationTypeAllowedEvaluateModel>;
                if (lstEmployeeAllowedEvaluate != null)
                {
                    oldEmployeeAllowedEvaluateIdz = lstEmployeeAllowedEvaluate
                        .Where(x => x.AppraisalCategoryCode == appraisalCategoryCode).Select(x => x.EmployeeCode).ToList();
                }

            }

            var empSearch = new EmployeeSearch(true);
            empSearch.LocationCode = locationCode;
            empSearch.SrchDepartmentCode = srchDepartmentCode;
            empSearch.SrchDivisionCode = srchDivisionCode;
            empSearch.SrchSectionCode = srchSectionCode;
            empSearch.SrcCountry = CurrentCountry;

            if (empSearch.LocationCode == null)
            {
                empSearch.LocationCode = CurrentUser.LocationCode;
            }

            // There is no privilege filter, unlike the supervisor candidate list; only the
            // already-allowed employees are removed.
            var alleAppraisalSupervisors = new EmployeeRepository(ConnectionString, CurrentLanguage)
                .GetAll(empSearch).Where(p => !oldEmployeeAllowedEvaluateIdz.Contains(p.EmployeeCode));

            return Json(alleAppraisalSupervisors.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Lists employees already allowed to evaluate a category, from storage for a saved type or
        /// from the staged list for an unsaved one.
        /// </summary>
        public ActionResult gridEmployeeEvaluationType_Read([DataSourceRequest] DataSourceRequest request, int evaluationTypeCode, int appraisalCategoryCode)
        {
            var oldEmployeeAllowedEvaluateIdz = new List<int>();
            if (evaluationTypeCode != 0)
            {
                oldEmployeeAllowedEvaluateIdz = _evaluationTypeAppService.GetEmployeeAllowedEvaluate(evaluationTypeCode, appraisalCategoryCode, false).Select(p => p.EmployeeCode).ToList();
            }
            else
            {
                var lstEmployeeAllowedEvaluate = TempData.Peek("lstEmployeeAllowedEvaluate") as List<EvaluationTypeAllowedEvaluateModel>;
                if (lstEmployeeAllowedEvaluate != null)
                {
                    oldEmployeeAllowedEvaluateIdz = lstEmployeeAllowedEvaluate
                        .Where(x => x.AppraisalCategoryCode == appraisalCategoryCode).Select(x => x.EmployeeCode).ToList();
                }
            }

            var repository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var dataSourceResult = repository.GetByIdz(oldEmployeeAllowedEvaluateIdz).ToDataSourceResult(request);
            return Json(dataSourceResult, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult DeleteEmployeeEvaluation(int employeeCode, int evaluationTypeCode, int appraisalCategoryCode, bool isSupervisor)
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.EditEvaluationType))
            {
                return View(UnAuthorized);
            }

            try
            {
                var status = false;
                string message;

                EvaluationTypeAllowedEvaluateModel entity = null;
                if (AppSettings.AuditingDataEnabled)
                {
                    entity = _evaluationTypeAppService.GetEvaluationTypeAllowedEvaluate(employeeCode, evaluationTypeCode, appraisalCategoryCode, isSupervisor);
                }

                // A positive count from the service means at least one entry was removed; zero is
                // reported as DeleteFailed.
                if (_evaluationTypeAppService.RemoveAllowedEmployeeEvaluation(employeeCode, evaluationTypeCode, appraisalCategoryCode, isSupervisor) > 0)
                {
                    status = true;
                    message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    message = Models.Base.Resources.ValidationMessageRes.DeleteFailed;
                }

                if (status && AppSettings.AuditingDataEnabled)
                {
                    LogDataDelete(entity);
                }

                return Json(new { status, message });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.BLL, "Delete Employee From Evaluation Error");
            }

            return Json(new { status = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        #region Log Data

        /// <summary>
        /// Logs a single delete entry for a removed allowed-evaluator row, on a background thread.
        /// </summary>
        private void LogDataDelete(EvaluationTypeAllowedEvaluateModel oldEntity)
        {
            var request = HttpContext.Request;
            var employeeCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            var thread = new Thread(t =>
            {
                var remarks = "Removing Allowed Evaluate Employee";
                var remarksAr = "حذف الموظفين المسموح لهم بالتقيم";

                var logModels = new List<LoggingModel>();
                logModels.Add(new LoggingModel
                {
                    OldEntity = oldEntity,
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Delete
                });

                LogAsync(request, employeeCode, SystemMenus.EvaluationType, logModels, connectionString, loggingConnectionString);
            })
            { IsBackground = true };
            thread.Start();
        }

        #endregion

        public ActionResult CopyEvaluationType(int? id, int evaluationYear)
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.CopyEvaluationType))
            {
                return View(UnAuthorized);
            }

            // The target year offered in the copy form starts one year after the source type's
            // year. For example, a source year of 2024 gives a minimum of 2025.
            ViewBag.minYear = evaluationYear + 1;
            ViewBag.EvaluationTypeCode = id;
            return PartialView();
        }

        [HttpPost]
        public ActionResult CopyEvaluationType(int evaluationTypeCode, int year)
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.CopyEvaluationType))
            {
                return View(UnAuthorized);
            }

            try
            {
                bool status;
                string message;

                var currentEmployeeCode = CurrentUser.UserCode;

                // The service copies the type into the chosen year under the current user; any
                // positive result counts as success, and every other value is reported as
                // SaveFailed.
                var insertedOrUpdatedEvaluationTypeCode = _evaluationTypeAppService.CopyEvaluationType(evaluationTypeCode, year, currentEmployeeCode);
                if (insertedOrUpdatedEvaluationTypeCode > 0)
                {
                    status = true;
                    message = Models.Appraisal.Resources.EvaluationTypeRes.SaveCopySuccess;
                }
                else
                {
                    status = false;
                    message = Models.Base.Resources.ValidationMessageRes.SaveFailed;
                }

                return Json(new { status, message });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.BLL, "Copy Evaluation Type Error");
            }

            return Json(new { status = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The lookups below are output-cached for 60 seconds, so changes saved on this screen can
        /// take up to a minute to appear in them.
        /// </summary>
        [OutputCache(Duration = 60)]
        public JsonResult GetEvaluationCurve()
        {
            var evaluationTypes = _evaluationTypeAppService.GetEvaluationPeriodFinished();
            return Json(evaluationTypes, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60)]
        public JsonResult GetEvaluationTypeWithYear()
        {
            var evaluationTypes = _evaluationTypeAppService.GetEvaluationTypeWithYear();
            return Json(evaluationTypes, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60)]
        public JsonResult GetEvaluationType()
        {
            var evaluationTypes = _evaluationTypeAppService.GetEvaluationTypes();
            return Json(evaluationTypes, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60)]
        public JsonResult GetOpenedEvaluationType()
        {
            var evaluationTypes = _evaluationTypeAppService.GetOpenedEvaluationType();
            return Json(evaluationTypes, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// This result depends on the current user's employee code, and caching at the client keeps
        /// one user's cached response from being served to another. A user without an employee code
        /// is looked up as 0.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetEvaluationTypesForEvaluatedEmployee()
        {
            var evaluationTypes = _evaluationTypeAppService.GetEvaluationTypesForEvaluatedEmployee(CurrentUser.EmployeeCode.GetValueOrDefault());
            return Json(evaluationTypes, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60)]
        public JsonResult GetEvaluationTypeHaveAttendance()
        {
            var evaluationTypes = _evaluationTypeAppService.GetEvaluationTypeHaveAttendance();
            return Json(evaluationTypes, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60)]
        public JsonResult GetEvaluationTypesByEmployeeCode(int employeeCode)
        {
            var evaluationTypes = _evaluationTypeAppService.GetEvaluationTypesByEmployeeCode(employeeCode);
            return Json(evaluationTypes, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60)]
        public JsonResult GetEvaluationTypeByDepartment(string departmentCode, int year)
        {
            // Type codes from the department's specific types and from the types not limited to
            // specific employees are joined without removing duplicates, then resolved to type
            // records in one call.
            var specificEvaluationTypeIdz = _evaluationTypeAppService.GetSepecificEvaluationTypeIdz(departmentCode, year);
            var notSpecificEvaluationTypeIdz = _evaluationTypeAppService.GetEvaluationTypNotSpecificEmployees(departmentCode, year, ConnectionString);
            var evaluationTypeList = new List<int>();
            evaluationTypeList.AddRange(specificEvaluationTypeIdz);
            evaluationTypeList.AddRange(notSpecificEvaluationTypeIdz);

            var evaluationTypes = _evaluationTypeAppService.GetEvaluationTypeByIdz(evaluationTypeList);
            return Json(evaluationTypes, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetMinOptional(int evaluationTypeCode)
        {
            var minOptional = _evaluationTypeAppService.GetMinOptional(evaluationTypeCode);
            return Json(minOptional, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the categories of a type as they apply to the current user: the department-level
        /// categories of the user's department when any exist, otherwise the type's own categories.
        /// </summary>
        public JsonResult GetAppraisalCategoriesByEvaluation(int evaluationTypeCode, int? categoryTypeCode)
        {
            var employeeCode = CurrentUser.EmployeeCode;

            IList<EvaluationTypeCategoryModel> appraisalCategories;
            // A user with no employee code, or whose department has no categories for this type,
            // gets the type's categories instead.
            if (employeeCode != null)
            {
                var departmentCode = new EmployeeRepository(ConnectionString, CurrentLanguage).GetDepartmentCodeEmpCode(employeeCode.GetValueOrDefault());

                appraisalCategories = _departmentEvaluationAppService.GetDepartmentEvaluationTypeCategories(departmentCode, evaluationTypeCode, CurrentLanguage, false, categoryTypeCode);
                if (appraisalCategories.Count > 0)
                {
                    return Json(appraisalCategories, JsonRequestBehavior.AllowGet);
                }
            }


            appraisalCategories = _evaluationTypeAppService.GetEvaluationTypeCategories(evaluationTypeCode, CurrentLanguage, false, categoryTypeCode);
            return Json(appraisalCategories, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Resolves the category types used by a type, choosing categories with the same
        /// department-first fallback, then asking the category service for the types of those
        /// codes.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetCategoryTypeByEvaluationType(int evaluationTypeCode)
        {
            var employeeCode = CurrentUser.EmployeeCode;

            IList<EvaluationTypeCategoryModel> appraisalCategories = new List<EvaluationTypeCategoryModel>();
            if (employeeCode != null)
            {
                var departmentCode = new EmployeeRepository(ConnectionString, CurrentLanguage).GetDepartmentCodeEmpCode(employeeCode.GetValueOrDefault());
                appraisalCategories = _departmentEvaluationAppService.GetDepartmentEvaluationTypeCategories(departmentCode, evaluationTypeCode, CurrentLanguage, false);
            }

            // The fallback runs whenever the department list is empty, including when the user has
            // no employee code and the list is still the empty one created above.
            if (appraisalCategories.Count == 0)
            {
                appraisalCategories = _evaluationTypeAppService.GetEvaluationTypeCategories(evaluationTypeCode, CurrentLanguage, false);
            }

            var appraisalCategoryIdz = appraisalCategories.Select(p => p.AppraisalCategoryCode).ToList();
            var categoryTypes = _appraisalCategoryAppService.GetCategoryType(appraisalCategoryIdz);
            return Json(categoryTypes, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Same department-first fallback as the category lookup, but over the president categories
        /// of the type.
        /// </summary>
        public JsonResult GetPresidentAppraisalCategoriesByEvaluation(int evaluationTypeCode)
        {
            var employeeCode = CurrentUser.EmployeeCode;

            IList<EvaluationTypeCategoryModel> appraisalCategories;
            if (employeeCode != null)
            {
                var departmentCode = new EmployeeRepository(ConnectionString, CurrentLanguage).GetDepartmentCodeEmpCode(employeeCode.GetValueOrDefault());

                appraisalCategories = _departmentEvaluationAppService.GetDepartmentEvaluationTypePresidentsCategories(departmentCode, evaluationTypeCode, CurrentLanguage);
                if (appraisalCategories.Count > 0)
                {
                    return Json(appraisalCategories, JsonRequestBehavior.AllowGet);
                }
            }


            appraisalCategories = _evaluationTypeAppService.GetEvaluationTypePresidentCategories(evaluationTypeCode, CurrentLanguage);
            return Json(appraisalCategories, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60)]
        public JsonResult GetMinStaffEvalType()
        {
            var staffEvalTypes = CommonHelper.GetMinStaffEvalType();
            return Json(staffEvalTypes, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetCategoryByEvaluationType(int evaluationTypeCode, int? categoryTypeCode)
        {
            // A user without an employee code is treated as employee 0 for both the category query
            // and the permission checks.
            var employeeCode = CurrentUser.EmployeeCode.GetValueOrDefault();

            var appraisalCategories = _evaluationTypeAppService.GetCategoryByEvaluationType(evaluationTypeCode, CurrentLanguage, categoryTypeCode, employeeCode);

            var appraisalCategoryCodes = appraisalCategories.Select(x => x.AppraisalCategoryCode).ToList();
            // EmployeeIsAllowedEvaluate is asked twice over the same category codes, once with
            // false and once with true. The president flag is true when either call returns true.
            // For example, false from the first call and true from the second gives
            // isAllowedAsPresident true.
            var isAllowedAsSupervisor = _evaluationTypeAppService.EmployeeIsAllowedEvaluate(evaluationTypeCode, appraisalCategoryCodes, employeeCode, false);

            var isAllowedAsPresident = _evaluationTypeAppService.EmployeeIsAllowedEvaluate(evaluationTypeCode, appraisalCategoryCodes, employeeCode, true) || isAllowedAsSupervisor;

            return Json(new { appraisalCategories, isAllowedAsPresident }, JsonRequestBehavior.AllowGet);
        }
    }
}
