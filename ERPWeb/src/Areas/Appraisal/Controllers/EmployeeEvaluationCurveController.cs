/*
 * Lets users place evaluated employees into the appraisal levels of a curve for one evaluation
 * type and period, check the order in which organisational units may be curved, and save the
 * result. GetValidateCurveLevelEvaluation checks that the lower units (sections, departments,
 * divisions) already exist in the stored curve before a higher unit is opened.
 * GetCurveLevelEvaluation then builds level buckets in one of two ways: from saved curve detail
 * rows when the unit is already in the curve, or by matching each employee's evaluation percentage
 * to level ranges when it is not. Both paths size each level from MaxEmployeePercentage and give
 * the rounding remainder to the level flagged HandleDifferenceRound. Save appends the posted
 * detail rows to the existing curve or creates a new one, and writes an audit record on a
 * background thread when auditing is enabled.
 */
using BLL.Appraisal;
using BLL.Base;
using BLL.Personal;
using ERPWeb.Helper;
using Kendo.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Appraisal;
using Models.Appraisal.Resources;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.WorkFlow;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web.Mvc;


namespace ERPWeb.Areas.Appraisal.Controllers
{
    /// <summary>
    /// The four application services come in through the constructor, and the controller keeps no
    /// other state between requests, so each action reads fresh data from them.
    /// </summary>
    public class EmployeeEvaluationCurveController : ERPWeb.Controllers.BaseController
    {
        /// <summary>
        /// Despite its name this holds the curve service, used for curve definitions (GetById) and
        /// for the level codes a curve defines (GetCurvedlevels).
        /// </summary>
        readonly ICurveAppService _curveTypeAppService;
        /// <summary>
        /// Resolves appraisal level definitions (ranges, colour, symbol, share of employees) from a
        /// list of level codes.
        /// </summary>
        readonly ICurvelevelAppService _curvelevelAppService;
        /// <summary>
        /// Supplies evaluation results, used both to learn which units have evaluated employees and
        /// to read each employee's percentage.
        /// </summary>
        readonly IEmployeeEvaluationAppService _employeeEvaluationAppService;
        /// <summary>
        /// Reads and writes the stored curve header for a type, period and curve, together with its
        /// detail rows.
        /// </summary>
        readonly IEmployeeEvaluationCurveAppService _employeeEvaluationCurveAppService;

        public EmployeeEvaluationCurveController(ICurveAppService CurveTypeAppService, ICurvelevelAppService curvelevelAppService,
            IEmployeeEvaluationAppService employeeEvaluationAppService, IEmployeeEvaluationCurveAppService employeeEvaluationCurveAppService)
        {
            _curveTypeAppService = CurveTypeAppService;
            _curvelevelAppService = curvelevelAppService;
            _employeeEvaluationAppService = employeeEvaluationAppService;
            _employeeEvaluationCurveAppService = employeeEvaluationCurveAppService;

        }
        [Audit]
        public ActionResult Index()
        {
            // Uses the same permission as GetCurveLevelEvaluation, while Save needs a different
            // one (10092).
            if (!CheckAuthorization(10091))
                return View(UnAuthorized);

            EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, this.CurrentLanguage);

            // A user with no employee code is checked as code 0.
            ViewBag.IsHRManager = employeeRepository.IsHrManger(this.CurrentUser.EmployeeCode ?? 0);
            return View();
        }

        /// <summary>
        /// Returns a JSON (bool, message) tuple, and the first failing rule decides the message.
        /// When no rule applies to the given searchType, the result is (true, "").
        /// </summary>
        public ActionResult GetValidateCurveLevelEvaluation(int evaluationTypeCode, int evaluationPeriod,
        int curveCode, int searchType, string searchTypeCode)
        {

            //Read a value of atrribute that make us choose a difrent way to start curve level
            //value 79 its for employee level
            bool isEmployeeLevelStarter = Convert.ToInt32(CommonHelper.GetConfigParameter(
                "ApprEvaluationCurveStartWith").ConfigValue) == 79;

            // A null result means nothing has been saved yet for this type, period and curve,
            // which drives the "first step" rules further down.
            var evaluationCurveModel = _employeeEvaluationCurveAppService.GetEmployeeEvaluationCurve(evaluationTypeCode, evaluationPeriod, curveCode);

            if (isEmployeeLevelStarter && evaluationCurveModel != null)
            {
                // In employee-level start mode, searchType 2 needs the department to be in the
                // curve already. Every section that has evaluations for it must also already be
                // curved. Example: evaluations cover sections S1 and S2, the curve rows for the
                // department hold only S1, so Except leaves [S2] and the check fails.
                if (searchType == 2)
                {
                    var evaluationCurveDetails = _employeeEvaluationCurveAppService.GetEmployeeEvaluationCurveDetails
                        (evaluationCurveModel.EmployeeEvaluationCurveCode ?? 0).Where(x => x.DepartmentCode == searchTypeCode).ToList();

                    if (evaluationCurveDetails.Count == 0)
                        return Json(new Tuple<bool, string>(false, CurveRes.DepartmentNotInCurve));

                    var evaluationCurveSections = evaluationCurveDetails.Select(x => x.SectionCode).Distinct().ToList();

                    // Collects the distinct sections found in evaluations for this type and
                    // period, with searchTypeCode passed as a filter argument.
                    var evaluationSectionsInput = _employeeEvaluationAppService.GetEmployeeEvaluationList(evaluationTypeCode, evaluationPeriod, searchTypeCode, "", new List<int>(), "").Select(x => x.SectionCode).Distinct().ToList();
                    var mustEnterSections = evaluationSectionsInput.Except(evaluationCurveSections).ToList();

                    if (mustEnterSections.Count != 0)
                        return Json(new Tuple<bool, string>(false, CurveRes.MsgAllSectionsShouldBeAddedBeforDepartment));

                }
            }

            // Before any curve exists, employee-level start mode only accepts searchType 3 as the
            // first step.
            if (isEmployeeLevelStarter && evaluationCurveModel == null && searchType != 3)
                return Json(new Tuple<bool, string>(false, CurveRes.EmployeeCurveShouldBeBySection));

            // In the other start mode, the first step must instead be searchType 2.
            if (!isEmployeeLevelStarter && evaluationCurveModel == null && searchType != 2)
                return Json(new Tuple<bool, string>(false, CurveRes.EmployeeCurveShouldBeByDepartment));

            // Once a curve exists, these checks apply in both start modes.
            if (evaluationCurveModel != null)
            {
                // searchType 1 needs the division to be in the curve. No evaluated department in
                // it may still carry ByEmployee status, and every evaluated department must
                // already be curved. A failure message names the offending department.
                if (searchType == 1)
                {
                    var evaluationCurveDetails = _employeeEvaluationCurveAppService.GetEmployeeEvaluationCurveDetails
                        (evaluationCurveModel.EmployeeEvaluationCurveCode ?? 0).Where(x => x.DivisionCode == searchTypeCode).ToList();

                    if (evaluationCurveDetails.Count == 0)
                        return Json(new Tuple<bool, string>(false, CurveRes.DivisionNotInCurve));

                    // Distinct departments that have evaluations, with searchTypeCode passed as
                    // the last filter argument.
                    var evaluationDepartmentsInput = _employeeEvaluationAppService.GetEmployeeEvaluationList(evaluationTypeCode, evaluationPeriod, "", "", new List<int>(), searchTypeCode).Select(x => x.DepartmentCode).Distinct().ToList();
                    var evaluationCurveDepartments = evaluationCurveDetails.Select(x => x.DepartmentCode).Distinct().ToList();

                    foreach (var departmentCode in evaluationDepartmentsInput)
                    {
                        // Only the Status of the first stored row for the department is checked.
                        if (evaluationCurveDetails.Where(x => x.DepartmentCode == departmentCode).ToList().Count > 0 &&
                            evaluationCurveDetails.Where(x => x.DepartmentCode == departmentCode).FirstOrDefault().Status == (int)(CurveStatus.ByEmployee))
                            return Json(new Tuple<bool, string>(false, CurveRes.EmployeeCurveShouldBeByDepartment + " : " + departmentCode));

                    }

                    // The message reports just the first department that is missing from the
                    // curve.
                    var mustEnterDepartments = evaluationDepartmentsInput.Except(evaluationCurveDepartments).ToList();

                    if (mustEnterDepartments.Count != 0)
                        return Json(new Tuple<bool, string>(false, CurveRes.MsgAllDepartmentsShouldBeAddedBeforDivision + " : " + mustEnterDepartments[0]));
                }

                // For the HR manager level, the whole curve is checked. No evaluated division may
                // have its first row at ByDepartment status, and every evaluated division must
                // already appear in the curve.
                if (searchType == (int)(CurveStatus.HrRightManger))
                {
                    var evaluationCurveDetails = _employeeEvaluationCurveAppService.GetEmployeeEvaluationCurveDetails(evaluationCurveModel.EmployeeEvaluationCurveCode ?? 0);

                    var evaluationDivisionsInput = _employeeEvaluationAppService.GetEmployeeEvaluationList(evaluationTypeCode, evaluationPeriod, "", "", new List<int>(), "").Select(x => x.DivisionCode).Distinct().ToList();
                    var evaluationCurveDivisions = evaluationCurveDetails.Select(x => x.DivisionCode).Distinct().ToList();

                    foreach (var divisionCode in evaluationDivisionsInput)
                    {
                        if (evaluationCurveDetails.Where(x => x.DivisionCode == divisionCode).ToList().Count > 0 &&
                            evaluationCurveDetails.Where(x => x.DivisionCode == divisionCode).FirstOrDefault().Status == (int)(CurveStatus.ByDepartment))
                            return Json(new Tuple<bool, string>(false, CurveRes.EmployeeCurveShouldBeByDivisionCode + " : " + divisionCode));
                    }


                    var mustEnterDivisions = evaluationDivisionsInput.Except(evaluationCurveDivisions).ToList();

                    if (mustEnterDivisions.Count != 0)
                        return Json(new Tuple<bool, string>(false, CurveRes.MsgAllDivisionsShouldBeAddedBeforHrEvaluate + " : " + mustEnterDivisions[0]));
                }

            }
            return Json(new Tuple<bool, string>(true, string.Empty));
        }



        /// <summary>
        /// Builds one AppraisallevelEmployeeModel per level, each carrying its capacity and the
        /// employees placed in it. ViewBag.CanSave and ViewBag.ReadCurveOnly tell the view whether
        /// editing is allowed. The list is returned as GET-allowed JSON for charts, or as the
        /// CurveLevelEvaluation partial.
        /// </summary>
        public ActionResult GetCurveLevelEvaluation(int evaluationTypeCode, int evaluationPeriod,
       int curveCode, int searchType, string searchTypeCode, bool isChart = false)
        {
            if (!CheckAuthorization(10091))
                return View(UnAuthorized);

            this.ViewBag.CanSave = true;
            var employeeRepository = new EmployeeRepository(ConnectionString, this.CurrentLanguage);

            List<AppraisallevelEmployeeModel> appraisallevelEmployeeModel = new List<AppraisallevelEmployeeModel>();
            //Check Is the curve exist?
            var evaluationCurveModel = _employeeEvaluationCurveAppService.GetEmployeeEvaluationCurve(evaluationTypeCode, evaluationPeriod, curveCode);
            // Of the three flags below, only the one matching searchType can become true. It
            // records whether the selected unit already has rows in the stored curve.
            bool isSectionIncludeInCurve = false;
            if (searchType == (int)(CurveStatus.ByEmployee) && evaluationCurveModel != null)
            {
                var evaluationCurveDetails = _employeeEvaluationCurveAppService.GetEmployeeEvaluationCurveDetails(evaluationCurveModel.EmployeeEvaluationCurveCode ?? 0);
                if (evaluationCurveDetails.Select(x => x.SectionCode).Contains(searchTypeCode))
                    isSectionIncludeInCurve = true;


            }

            bool isdepartmentIncludeInCurve = false;
            if (searchType == (int)(CurveStatus.ByDepartment) && evaluationCurveModel != null)
            {
                var evaluationCurveDetails = _employeeEvaluationCurveAppService.GetEmployeeEvaluationCurveDetails(evaluationCurveModel.EmployeeEvaluationCurveCode ?? 0);
                if (evaluationCurveDetails.Select(x => x.DepartmentCode).Contains(searchTypeCode))
                    isdepartmentIncludeInCurve = true;


            }
            bool isDivisionIncludeInCurve = false;

            if (searchType == (int)(CurveStatus.ByDivision) && evaluationCurveModel != null)
            {
                var evaluationCurveDetails = _employeeEvaluationCurveAppService.GetEmployeeEvaluationCurveDetails(evaluationCurveModel.EmployeeEvaluationCurveCode ?? 0);
                if (evaluationCurveDetails.Select(x => x.DivisionCode).Contains(searchTypeCode))
                    isDivisionIncludeInCurve = true;

            }
            // Saved rows are used when the unit is already curved, or for AllHrRight whenever a
            // curve exists. Otherwise employees are bucketed from their live evaluation
            // percentages.
            if (evaluationCurveModel != null && (isSectionIncludeInCurve || isdepartmentIncludeInCurve || isDivisionIncludeInCurve || searchType == (int)(CurveStatus.AllHrRight)))
            {

                var evaluationCurveDetails = _employeeEvaluationCurveAppService.GetEmployeeEvaluationCurveDetails(evaluationCurveModel.EmployeeEvaluationCurveCode ?? 0);
                // Level codes come from the stored detail rows, so levels are looked up from what
                // was saved rather than from the curve definition.
                var appraisalLevelCodes = evaluationCurveDetails.Select(x => x.AppraisallevelCode).ToList();

                var appraisalLevel = _curvelevelAppService.GetAllByCodes(appraisalLevelCodes);

                // The rows are narrowed to the selected unit only after the levels were resolved,
                // so the level list still reflects the whole curve. AllHrRight keeps every row.
                if (searchType == (int)(CurveStatus.ByEmployee))
                    evaluationCurveDetails = evaluationCurveDetails.Where(x => x.SectionCode == searchTypeCode).ToList();
                else if (searchType == (int)(CurveStatus.ByDepartment))
                    evaluationCurveDetails = evaluationCurveDetails.Where(x => x.DepartmentCode == searchTypeCode).ToList();
                else if (searchType == (int)(CurveStatus.ByDivision))
                    evaluationCurveDetails = evaluationCurveDetails.Where(x => x.DivisionCode == searchTypeCode).ToList();

                var employeeCodes = evaluationCurveDetails.Select(x => x.EmployeeCode).ToList();
                //Get evaluated employted 
                List<EmployeeModel> employeeEvaluated = employeeRepository.GetByIdz(employeeCodes);

                // Sets UserImage on each employee, which the Text built below depends on.
                FillEmployeesImage(employeeEvaluated);

                // Values packs employee, section, department, division, percentage and detail row
                // code into one comma-separated string. Text is the name in the current language,
                // the percentage, then the image URL.
                appraisallevelEmployeeModel = appraisalLevel.Select(x => new AppraisallevelEmployeeModel()
                {
                    AppraisallevelCode = x.AppraisallevelCode,
                    Arabic_Name = x.Arabic_Name,
                    Name = x.Name,
                    Color = x.Color,
                    Symbol = x.Symbol,

                    MinValuePercentage = x.MinValuePercentage,
                    MaxValuePercentage = x.MaxValuePercentage,
                    HandleDifferenceRound = x.HandleDifferenceRound,
                    MaxEmployeePercentage = x.MaxEmployeePercentage,
                    MaxEmployeeCount = (int)((x.MaxEmployeePercentage * employeeEvaluated.Count) / 100),
                    Employee = evaluationCurveDetails.Where(h => h.AppraisallevelCode == x.AppraisallevelCode).Select(p => new EmployeeCurveModel
                    {
                        Values = p.EmployeeCode + "," + p.SectionCode + "," + p.DepartmentCode + "," + p.DivisionCode + "," + p.EvaluationPercentage.ToString() + "," + p.EmployeeEvaluationCurveDetailCode.ToString(),
                        Text = (CurrentLanguage == Languages.english ? employeeEvaluated.Where(w => w.EmployeeCode == p.EmployeeCode).FirstOrDefault().Name : employeeEvaluated.Where(w => w.EmployeeCode == p.EmployeeCode).FirstOrDefault().Arabic_Name) +
                          " (" + p.EvaluationPercentage.ToString() + "% ),"
                          + employeeEvaluated.Where(w => w.EmployeeCode == p.EmployeeCode).FirstOrDefault().UserImage
                    }).ToList()

                }).ToList();

                // The employees left over after truncation are assigned to the rounding level.
                // Example: with 22 employees and non-rounding levels of 10%, 20%, 40% and 20%, the
                // counts are 2+4+8+4 = 18, so the rounding level gets 4.
                int restEmployeeHandlingRound = employeeEvaluated.Count - appraisallevelEmployeeModel.Where(x => x.HandleDifferenceRound == false).Sum(x => x.MaxEmployeeCount);
                // Only the first level flagged HandleDifferenceRound receives the remainder.
                appraisallevelEmployeeModel.Where(x => x.HandleDifferenceRound == true).FirstOrDefault().MaxEmployeeCount = restEmployeeHandlingRound;


                var curveModel = _curveTypeAppService.GetById(evaluationCurveModel.CurveCode);

                // The view is read-only while the curve's EmployeeDepartmentCount exceeds the rows
                // shown. Example: a count of 10 with 7 rows gives read-only.
                this.ViewBag.ReadCurveOnly = curveModel.EmployeeDepartmentCount > evaluationCurveDetails.Count ? true : false;

                // The checks below override the count rule. A section whose saved rows carry a
                // status other than ByEmployee, a department already saved at ByDivision, or any
                // view other than AnyHrLevel whose first row is at AnyHrLevel, each become
                // read-only with saving disabled.
                if (searchType == (int)(CurveStatus.ByEmployee) &&
                    evaluationCurveDetails.FirstOrDefault(x => x.SectionCode == searchTypeCode) != null &&
                    evaluationCurveDetails.FirstOrDefault(x => x.SectionCode == searchTypeCode).Status != (int)(CurveStatus.ByEmployee))
                {
                    this.ViewBag.ReadCurveOnly = true;
                    this.ViewBag.CanSave = false;

                }
                else
                if (searchType == (int)(CurveStatus.ByDepartment) &&
                   evaluationCurveDetails.FirstOrDefault(x => x.DepartmentCode == searchTypeCode) != null &&
                    evaluationCurveDetails.FirstOrDefault(x => x.DepartmentCode == searchTypeCode).Status == (int)(CurveStatus.ByDivision))
                {
                    this.ViewBag.ReadCurveOnly = true;
                    this.ViewBag.CanSave = false;

                }
                else if (searchType != (int)(CurveStatus.AnyHrLevel) &&
                         evaluationCurveDetails.FirstOrDefault() != null &&
                         evaluationCurveDetails.FirstOrDefault().Status == (int)(CurveStatus.AnyHrLevel))
                {
                    this.ViewBag.ReadCurveOnly = true;
                    this.ViewBag.CanSave = false;

                }
            }
            else
            {
                // Employees come from the current user's location for the chosen unit. Any other
                // searchType leaves this list empty.
                var employees = new List<EmployeeModel>();
                if (searchType == (int)(CurveStatus.ByDivision))
                {
                    var divisionCode = searchTypeCode;
                    employees = employeeRepository.GetEmployeesByDivisionCode(this.CurrentUser.LocationCode, divisionCode);
                }
                else if (searchType == (int)(CurveStatus.ByDepartment))
                {
                    var departmentCode = searchTypeCode;
                    employees = employeeRepository.GetEmployeesByDepartmentCode(this.CurrentUser.LocationCode, departmentCode);
                }
                else if (searchType == (int)(CurveStatus.ByEmployee))
                {
                    var sectionCode = searchTypeCode;
                    employees = employeeRepository.GetEmployeesBySection(this.CurrentUser.LocationCode, sectionCode);
                }

                //Get employee that evaluated
                var employeeEvaluation = _employeeEvaluationAppService.GetEmployeeEvaluationList(evaluationTypeCode, evaluationPeriod, "", "",
                    employees.Select(x => x.EmployeeCode).ToList(),
                   "");
                //Get employee code that evaluated
                var employeeEvaluated = employeeEvaluation.Select(x => x.EmployeeCode).ToList();

                //Select employee information of evaluation by employee code
                employees = employees.Where(x => employeeEvaluated.Contains(x.EmployeeCode)).ToList();

                FillEmployeesImage(employees);

                // The curveCode parameter is used directly, because no stored curve may exist on
                // this path.
                var curveModel = _curveTypeAppService.GetById(curveCode);

                this.ViewBag.ReadCurveOnly = curveModel.EmployeeDepartmentCount > employees.Count ? true : false;
                // Here the levels come from the curve definition itself, not from saved rows.
                var curvedlevels = _curveTypeAppService.GetCurvedlevels(curveCode).Select(x => x.AppraisallevelCode).ToList();

                var appraisalLevel = _curvelevelAppService.GetAllByCodes(curvedlevels);

                appraisallevelEmployeeModel = appraisalLevel.Select(x => new AppraisallevelEmployeeModel()
                {
                    AppraisallevelCode = x.AppraisallevelCode,
                    Arabic_Name = x.Arabic_Name,
                    Name = x.Name,
                    Color = x.Color,
                    Symbol = x.Symbol,

                    MinValuePercentage = x.MinValuePercentage,
                    MaxValuePercentage = x.MaxValuePercentage,
                    HandleDifferenceRound = x.HandleDifferenceRound,
                    MaxEmployeePercentage = x.MaxEmployeePercentage,
                    MaxEmployeeCount = (int)((x.MaxEmployeePercentage * employees.Count) / 100),
                    Employee = employeeEvaluation.Where(h => h.Percentage >= x.MinValuePercentage &&
                    (h.Percentage < x.MaxValuePercentage ||
                    (h.Percentage == x.MaxValuePercentage && x.MaxValuePercentage == appraisalLevel.Max(l => l.MaxValuePercentage)))).Select(p => new EmployeeCurveModel
                    {
                        Values = p.EmployeeCode + "," + p.SectionCode + "," + p.DepartmentCode + "," + p.DivisionCode + "," + p.Percentage.ToString() + "," + 0.ToString(),
                        Text = (CurrentLanguage == Languages.english ? employees.Where(w => w.EmployeeCode == p.EmployeeCode).FirstOrDefault().Name : employees.Where(w => w.EmployeeCode == p.EmployeeCode).FirstOrDefault().Arabic_Name) +
                       " (" + p.Percentage.ToString() + "% ),"
                       + employees.Where(w => w.EmployeeCode == p.EmployeeCode).FirstOrDefault().UserImage
                    })
                    .ToList()
                }).ToList();



                // The same remainder rule applies as on the saved path, this time over the
                // evaluated employees.
                int restEmployeeHandlingRound = employees.Count - appraisallevelEmployeeModel.Where(x => x.HandleDifferenceRound == false).Sum(x => x.MaxEmployeeCount);
                appraisallevelEmployeeModel.Where(x => x.HandleDifferenceRound == true).FirstOrDefault().MaxEmployeeCount = restEmployeeHandlingRound;

            }

            if (isChart)
                return Json(appraisallevelEmployeeModel, JsonRequestBehavior.AllowGet);
            else
                return PartialView("CurveLevelEvaluation", appraisallevelEmployeeModel);

        }

        /// <summary>
        /// Loads the level definitions for a curve into ViewBag.Levels for the chart partial; no
        /// employee data is involved.
        /// </summary>
        public ActionResult CurveLevelChart(int curveCode)
        {
            var curvedlevels = _curveTypeAppService.GetCurvedlevels(curveCode).Select(x => x.AppraisallevelCode).ToList();

            var appraisalLevel = _curvelevelAppService.GetAllByCodes(curvedlevels);

            ViewBag.Levels = appraisalLevel;
            return PartialView("_CurveLevelEvaluationChart");
        }

        /// <summary>
        /// Sets UserImage for each employee: their own 0.Png if present, otherwise a default
        /// picture chosen by Sex.
        /// </summary>
        private void FillEmployeesImage(List<EmployeeModel> employees)
        {
            foreach (var employee in employees)
            {
                // An empty EmployeeGuide is replaced by the employee code, and the new value is
                // written back onto the model.
                if (string.IsNullOrEmpty(employee.EmployeeGuide))
                {
                    employee.EmployeeGuide = employee.EmployeeCode.ToString();
                }

                string employeePath = string.Format("{0}/EmployeesImage/{1}", CommonHelper.SelectedBranch.BranchFolder, employee.EmployeeGuide);

                // Creates the employee's image folder if it is missing, so every load can create
                // folders on disk.
                if (!Directory.Exists(Server.MapPath(employeePath)))
                {
                    Directory.CreateDirectory(Server.MapPath(employeePath));
                }

                string customImagePath = employeePath + "/0.Png";

                // Sex is checked for true, then false, and anything else (null) gets the neutral
                // image.
                string anyomusImagePath = employee.Sex == true ? "~/Content/ManEmployee.png" : employee.Sex == false ? "~/Content/WomanEmployee.png" : "~/Content/anymnousImage.png";


                if (System.IO.File.Exists(Server.MapPath(customImagePath)))
                {
                    employee.UserImage = Url.Content(customImagePath);
                }
                else
                {
                    employee.UserImage = Url.Content(anyomusImagePath);
                }
            }
        }

        /// <summary>
        /// Saves the posted curve rows. JsonFilter binds lstEvaluationCurve from the JSON request
        /// body. The result is a (bool, message) JSON tuple.
        /// </summary>
        [HttpPost]
        [JsonFilter(Param = "lstEvaluationCurve", JsonDataType = typeof(List<EmployeeEvaluationCurveDetailsModel>))]
        public ActionResult Save(List<EmployeeEvaluationCurveDetailsModel> lstEvaluationCurve,
            int evaluationTypeCode, int evaluationPeriodCode, int curveCode, int searchType)
        {
            if (!CheckAuthorization(10092))
                return View(UnAuthorized);

            // Audit times use the client's local time derived from UtcNow, not server time.
            var clientData = this.GetClientDateTime(DateTime.UtcNow);

            try
            {
                bool issaveValue = false;
                var message = "";

                var model = _employeeEvaluationCurveAppService.GetEmployeeEvaluationCurve(evaluationTypeCode, evaluationPeriodCode,
                 curveCode);
                // For an existing curve, CurveStatus changes only when saving at AnyHrLevel. The
                // posted rows are appended to the curve's existing rows, not used to replace them.
                if (model != null)
                {
                    if (searchType == (int)(CurveStatus.AnyHrLevel))
                        model.CurveStatus = searchType;
                    model.ModifiedBy = CurrentUser.UserCode;
                    model.ModificationDate = clientData;

                    lstEvaluationCurve.ForEach(x => x.CreatedBy = CurrentUser.UserCode);
                    lstEvaluationCurve.ForEach(x => x.CreationDate = clientData);
                    lstEvaluationCurve.ForEach(x => x.EmployeeEvaluationCurveCode = model.EmployeeEvaluationCurveCode ?? 0);
                    // Each row's Status records the level it was saved at.
                    // GetValidateCurveLevelEvaluation and GetCurveLevelEvaluation later read this
                    // value.
                    lstEvaluationCurve.ForEach(x => x.Status = searchType);

                    model.EmployeeEvaluationCurveDetails.AddRange(lstEvaluationCurve);

                }
                else
                {
                    // A new curve gets its header fields here. Its rows carry no curve code yet,
                    // and CurveStatus is left unset.
                    model = new EmployeeEvaluationCurveModel();
                    model.CreatedBy = CurrentUser.UserCode;
                    model.CreationDate = clientData;
                    model.EvaluationTypeCode = evaluationTypeCode;
                    model.EvaluationPeriodCode = evaluationPeriodCode;
                    model.CurveCode = curveCode;

                    lstEvaluationCurve.ForEach(x => x.CreatedBy = CurrentUser.UserCode);
                    lstEvaluationCurve.ForEach(x => x.CreationDate = clientData);
                    lstEvaluationCurve.ForEach(x => x.Status = searchType);

                    model.EmployeeEvaluationCurveDetails.AddRange(lstEvaluationCurve);
                }

                // The old snapshot is read before Save so the audit log can compare old and new.
                // It is read only when the curve already has a code.
                EmployeeEvaluationCurveModel oldEntity = null;
                if (model.EmployeeEvaluationCurveCode != null && AppSettings.AuditingDataEnabled)
                    oldEntity = _employeeEvaluationCurveAppService.GetById(model.EmployeeEvaluationCurveCode ?? 0);

                // Saving an existing curve that affects 0 rows still counts as success.
                bool isUpdate = model.EmployeeEvaluationCurveCode != null && model.EmployeeEvaluationCurveCode > 0;

                int rowAffected = _employeeEvaluationCurveAppService.Save(model);

                if (rowAffected > 0 || ((rowAffected == 0) && isUpdate))
                {
                    issaveValue = true;
                    message = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    issaveValue = false;
                    message = ValidationMessageRes.SaveFailed;
                }
                // log DataSave
                if (issaveValue && AppSettings.AuditingDataEnabled)
                {
                    // The new snapshot is re-read by the code held on model after Save.
                    var newEntity = _employeeEvaluationCurveAppService.GetById(model.EmployeeEvaluationCurveCode ?? 0);
                    LogDataSave(oldEntity, newEntity);
                }
                return Json(new Tuple<bool, string>(issaveValue, message));

            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Employee Evaluation Curve  Error");
            }
            return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// Writes one insert or update audit record on a background thread, so the response does
        /// not wait for logging.
        /// </summary>
        private void LogDataSave(EmployeeEvaluationCurveModel oldEntity, EmployeeEvaluationCurveModel newEntity)
        {
            // The request, user code and connection strings are copied into locals before the
            // thread starts. The thread then uses these copies instead of controller properties.
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;

            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            new Thread((t) =>
                {
                    List<LoggingModel> loggingLogs = new List<LoggingModel>();
                    // A null old snapshot marks an insert; otherwise both snapshots are logged as
                    // an update. RemarksAr is the Arabic counterpart of Remarks.
                    if (oldEntity == null)
                    {
                        loggingLogs.Add(new LoggingModel()
                        {
                            NewEntity = newEntity,
                            Remarks = "Inserting Evaluation Curve",
                            RemarksAr = "إضافة منحنى تقيم الموظف",
                            AuditType = AuditTypes.Insert
                        });
                    }
                    else
                    {
                        string remarks = "Updating Evaluation Curve";
                        string remarksAr = "تعديل منحنى  تقيم الموظف";


                        loggingLogs.Add(new LoggingModel()
                        {
                            NewEntity = newEntity,
                            OldEntity = oldEntity,
                            Remarks = remarks,
                            RemarksAr = remarksAr,
                            AuditType = AuditTypes.Update
                        });
                    }
                    // The record is filed under the EmployeeEvaluationCurve menu. Setting
                    // IsBackground means the thread does not keep the process alive.
                    LogAsync(request, userCode, SystemMenus.EmployeeEvaluationCurve, loggingLogs, connectionString, loggingConnectionString);

                })
            { IsBackground = true }.Start();
        }


    }
}
