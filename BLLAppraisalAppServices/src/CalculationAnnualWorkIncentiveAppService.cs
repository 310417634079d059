/*
 * Builds, stores and reads back annual work incentive rows for each employee, keyed by evaluation
 * type, evaluation period and curve. GetCalculationAnnualWorkIncentive gathers the data it needs:
 * the curve's levels, the evaluated employees, their bonus salaries read straight from SQL Server
 * through Dapper and, unless configValue is 1, their fitted curve levels. It then runs each
 * employee through CalcDurationWorkDuringYear and CalcIncentiveValue. Save adds rows, or replaces
 * them when editing, through the domain service and persists them with one unit-of-work Commit.
 * GetSavedCalculationAnnualWorkIncentive reloads stored rows and refills their display fields,
 * while the two Check methods report whether rows, or rows flagged AddRequest, already exist for a
 * key.
 */
using AutoMapper;
using Dapper;
using Domain.Appraisal;
using Domain.Appraisal.DomainModels;
using Domain.Appraisal.Services;
using Models.Appraisal;
using Models.Base;
using DALTATOArchitectureBase.Domain.Repositories;
using System;
using System.Collections.Generic;
using System.Data; 
using System.Data.SqlClient; 
using System.Linq;
using System.Text;


namespace BLL.Appraisal.AppServices
{
    public class CalculationAnnualWorkIncentiveAppService : ICalculationAnnualWorkIncentiveAppService
    {
        private readonly IAppraisalUoW _appraisalUoW;
        private readonly IRepository<EmployeeEvaluation> _employeeEvaluationRepository;
        private readonly IRepository<Employee> _employeeRepository;
        /// <summary>
        /// Read side for stored incentive rows; writes go through
        /// _calcAnnualWorkIncentiveDomainService instead and only reach storage on
        /// _appraisalUoW.Commit.
        /// </summary>
        private readonly IRepository<CalcAnnualWorkIncentive> _clcAnnualWorkIncentiveRepository;
        private readonly IRepository<Appraisallevel> _appraisallevelRepository;
        private readonly IRepository<Curvedlevel> _curvelevelRepository;
        private readonly ICalcAnnualWorkIncentiveDomainService _calcAnnualWorkIncentiveDomainService;
        private readonly IRepository<EvaluationType> _evaluationTypeRepository;

        public CalculationAnnualWorkIncentiveAppService(
            IAppraisalUoW appraisalUoW
            , IRepository<Curvedlevel> curvelevelRepository
            , IRepository<EmployeeEvaluation> employeeEvaluationRepository
            , IRepository<EvaluationType> evaluationTypeRepository
            , IRepository<CalcAnnualWorkIncentive> clcAnnualWorkIncentiveRepository
            , IRepository<Appraisallevel> appraisallevelRepository
            , IRepository<Employee> employeeRepository
            , ICalcAnnualWorkIncentiveDomainService calcAnnualWorkIncentiveDomainService
            )
        {
             _appraisalUoW = appraisalUoW;
             _curvelevelRepository = curvelevelRepository;
             _employeeEvaluationRepository = employeeEvaluationRepository;
             _employeeRepository = employeeRepository;
             _appraisallevelRepository = appraisallevelRepository;
             _clcAnnualWorkIncentiveRepository = clcAnnualWorkIncentiveRepository;
             _evaluationTypeRepository = evaluationTypeRepository;
             _calcAnnualWorkIncentiveDomainService = calcAnnualWorkIncentiveDomainService;
         }


        /// <summary>
        /// Loads the stored rows matching all three keys and maps them with the static AutoMapper
        /// Mapper; an unknown key gives an empty list. GetSavedCalculationAnnualWorkIncentive
        /// starts from this set.
        /// </summary>
        public List<CalculationAnnualWorkIncentiveModel> GetCalcAnnualWorkByEvaluationType(int evaluationTypeCode,
            int evaluationPeriodCode, int curveCode)
        {
            var result = Mapper.Map<List<CalcAnnualWorkIncentive>, List<CalculationAnnualWorkIncentiveModel>>(
                _clcAnnualWorkIncentiveRepository.GetAll().Where(x =>
                        x.CurveCode == curveCode && x.EvaluationPeriodCode == evaluationPeriodCode
                        && x.EvaluationTypeCode == evaluationTypeCode)
                    .ToList());
            return result; 
        }
        /// <summary>
        ///    ----- حساب مدة الاستحقاق -----
        /// </summary>
        private float CalcDurationWorkDuringYear(DateTime hiringDate)
        {
            try
            {
                // مدة الاستحقاق  = (تاريخ الوقت الان - تاريخ التوظيف + واحد )/360 
                var durationWorkDuringYear = ((DateTime.Now - hiringDate).TotalDays + 1) / 360;
                if (durationWorkDuringYear >= 1)
                {
                    //في حال تجاوز المدة ال سنه 
                    return 1;
                }
                // تقريب ل 2 منازل عشريه 
                return (float)Math.Round(durationWorkDuringYear, 2);
            }
            catch (Exception ex)
            {
                // Any exception yields 0, which makes CalcIncentiveValue return 0 for that
                // employee.
                return 0;
            }

        }
        /// <summary>
        /// احضار علاوة الراتب الاجمالي للموظفين حسب الفئة
        /// </summary>
        private List<SalaryDetailModel> GetBonusTotalSalaryForEmployees(string connection)
        {
            try
            {
                List<SalaryDetailModel> salaryDetailList = new List<SalaryDetailModel>();
                using (IDbConnection cnn = new SqlConnection(connection))
                {
                    //احضار الفئات المحتسبة 
                    StringBuilder objectQuery = new StringBuilder();
                    objectQuery.Clear(); 
                    objectQuery.Append("select [BandCode] from [dbo].[Basis] where BonusSystemOnly = 1");
                    // The first query collects the band codes whose BonusSystemOnly flag is 1.
                    // They are joined into one comma-separated string, for example 3 and 7 become
                    // "3,7", so the second query can take them as a single parameter split by
                    // dbo.f_split.
                    var list = cnn.Query<int>(objectQuery.ToString(), null).ToList();
                    var bandCodes = String.Join(",", list);
                    objectQuery.Clear();
                    objectQuery.AppendLine("select EmployeeCode,Amount from [dbo].[Salary_Details] where");
                    objectQuery.AppendLine("[BandCode] IN(SELECT val FROM dbo.f_split(@bandCodesString, ','))");
                    var parameters = new
                    {
                        bandCodesString = bandCodes
                    };
                    // Returns every Salary_Details row in those bands, which can be several per
                    // employee; GetCalculationAnnualWorkIncentive sums them per employee.
                    salaryDetailList = cnn.Query<SalaryDetailModel>(objectQuery.ToString(),parameters).ToList();
                }

                return salaryDetailList;
            }
            catch (Exception ex)
            {
                // On any failure the list is empty, so every employee then gets a null salary and
                // an incentive of 0.
                return new List<SalaryDetailModel>(); 
            }
        }

        /// <summary>
        ///  حساب المبلغ الحافز السنوي للعمل 
        /// </summary>
        /// <param name="salary"> --- الراتب الاجمالي ---</param>
        /// <param name="durationWorkDuringYear"> --- مدة الاستحقاق ---</param>
        /// <param name="incentivePercentageForSalary"> --- النسبة المحسوبة ---</param>
        private double CalcIncentiveValue(double? salary, double? durationWorkDuringYear,
            double? incentivePercentageForSalary)
        {
            double resultIncentiveValue = 0;
            try
            {
                if (salary != null && durationWorkDuringYear != null)
                {
                    // Multiplies salary by the worked fraction and divides by 100, so that
                    // incentivePercentageForSalary acts as a percentage: 5000 × 0.5 / 100 = 25,
                    // then 25 × 10 gives 250. A null salary or duration leaves the result at 0,
                    // and a null percentage makes the product null, which ?? turns into 0.
                    var durationWorkAnnulValue = ((salary * durationWorkDuringYear) / 100);
                    resultIncentiveValue = (durationWorkAnnulValue * incentivePercentageForSalary) ?? 0;
                }
            }
            catch (Exception ex)
            {
                // On exception the value is returned as it stood, without the rounding below.
                return resultIncentiveValue;
            }

            // تقريب ل 2 منازل عشريه 
            return Math.Round(resultIncentiveValue, 2);
        }

        /// <summary>
        /// موديل حساب الحافز السنوي للعمل  
        /// </summary>
        public int Save(List<CalculationAnnualWorkIncentiveModel>calculationAnnualWorkIncentiveList, bool isEdit)
        {
            try
            {
                // With isEdit set, the key of the first item decides which stored rows are
                // removed, so all items are expected to share one type, period and curve. An empty
                // list here fails on the null entity and returns 0 through the catch.
                if (isEdit)
                {
                    var entity = calculationAnnualWorkIncentiveList.FirstOrDefault();
                    /// هذا الاجراء سوف نقوم يحذف اي تحتسيب  سابق بن التقييم و فترة التقييم و النسبة المنوية 
                    /// في حال التعديل
                    _calcAnnualWorkIncentiveDomainService.RemoveRange(entity.EvaluationTypeCode, entity.EvaluationPeriodCode, entity.CurveCode); 
                }

                var calculationAnnualWorkIncentiveModelList =
                    Mapper.Map<List<CalculationAnnualWorkIncentiveModel>,
                        List<CalcAnnualWorkIncentive>>(calculationAnnualWorkIncentiveList);
                _calcAnnualWorkIncentiveDomainService.AddRange(calculationAnnualWorkIncentiveModelList); 
                // Removal and insertion are persisted together by this one Commit, and its result
                // is returned. Any exception returns 0 instead.
                return _appraisalUoW.Commit();
            }
            catch (Exception e)
            {
                return 0;
            }
        }

        /// <summary>
        /// True when any stored row exists for the three keys, whatever its AddRequest flag.
        /// </summary>
        public bool CheckIfCalForEvaluationTypeIsSaved(int evaluationTypeCode, int evaluationPeriodCode, int curveCode)
        {
            return _clcAnnualWorkIncentiveRepository.GetAll().Where(p =>
                    p.EvaluationTypeCode == evaluationTypeCode &&
                    p.EvaluationPeriodCode == evaluationPeriodCode && p.CurveCode == curveCode)
                .Any();
        }

        /// <summary>
        /// Like CheckIfCalForEvaluationTypeIsSaved, but only counts stored rows whose AddRequest
        /// flag is set.
        /// </summary>
        public bool CheckIfAddRequestBefor(int evaluationTypeCode, int evaluationPeriodCode, int curveCode)
        {
            return _clcAnnualWorkIncentiveRepository.GetAll().Where(p =>
                        p.EvaluationTypeCode == evaluationTypeCode &&
                        p.EvaluationPeriodCode == evaluationPeriodCode && p.CurveCode == curveCode)
                    .Where(p => p.AddRequest)
                    .Any(); 
        }

        /// <summary>
        /// Works out the annual work incentive of every employee evaluated under this type and
        /// period, from the levels of the chosen curve. PerformanceLevel is the level the
        /// evaluation percentage falls in; the level that counts is that one when configValue is
        /// 1, otherwise the level the employee was given when the curve was fitted (the
        /// percentage's level if he is not on the fitted curve). The incentive is the level's
        /// incentive percentage of the bonus salary, scaled by the share of the year worked;
        /// employees with no level get no row.
        /// </summary>
        public List<CalculationAnnualWorkIncentiveModel> GetCalculationAnnualWorkIncentive(string connection, Languages languageId, int evaluationTypeCode,
            int evaluationPeriodCode, int curveCode, int configValue)
        {
            // Only levels linked to this curve are candidates, both for FindLevel and when
            // resolving a fitted curve level code.
            var levelCodes = _curvelevelRepository.GetAll().Where(p => p.CurveCode == curveCode).Select(p => p.AppraisallevelCode).ToList();
            var levels = _appraisallevelRepository.GetAll().Where(p => levelCodes.Contains(p.AppraisallevelCode)).ToList();
            // Evaluations flagged NotEvaluated are left out, so those employees get no row.
            var evaluations = _employeeEvaluationRepository.GetAll()
                .Where(p => p.EvaluationTypeCode == evaluationTypeCode && p.EvaluationPeriodCode == evaluationPeriodCode && !p.NotEvaluated)
                .ToList();
            var employeeCodes = evaluations.Select(p => p.EmployeeCode).ToList();
            var employees = _employeeRepository.GetAll().Where(p => employeeCodes.Contains(p.EmployeeCode)).ToList();
            // With configValue 1 the fitted levels are not queried at all, and the empty
            // dictionary makes every lookup below fall back to the percentage's level.
            var curveLevels = configValue == 1
                ? new Dictionary<int, int>()
                : CurveLevels.GetEmployeeCurveLevels(connection, evaluationTypeCode, evaluationPeriodCode, curveCode);
            // Loaded once for all employees and filtered per employee inside the loop.
            var salaries = GetBonusTotalSalaryForEmployees(connection);

            var result = new List<CalculationAnnualWorkIncentiveModel>();
            foreach (var evaluation in evaluations)
            {
                var employee = employees.FirstOrDefault(p => p.EmployeeCode == evaluation.EmployeeCode);
                var performanceLevel = CurveLevels.FindLevel(levels, evaluation.Percentage);
                // A fitted level code that is not among this curve's levels also falls back to
                // performanceLevel.
                var level = curveLevels.TryGetValue(evaluation.EmployeeCode, out var curveLevelCode)
                    ? levels.FirstOrDefault(p => p.AppraisallevelCode == curveLevelCode) ?? performanceLevel
                    : performanceLevel;
                if (employee == null || level == null)
                    continue;

                var employeeSalaries = salaries.Where(p => p.EmployeeCode == employee.EmployeeCode).ToList();
                // Several salary detail rows are added together. No rows keeps Salary null in the
                // output row, and CalcIncentiveValue yields 0 for it.
                double? salary = employeeSalaries.Any() ? employeeSalaries.Sum(p => p.Amount) : (double?)null;
                // A missing hiring date gives a duration of 0, and so an incentive of 0;
                // HiringDate below then holds default(DateTime).
                var durationWorkDuringYear = employee.HiringDate.HasValue ? CalcDurationWorkDuringYear(employee.HiringDate.Value) : 0;
                // A level without a percentage counts as 0 %.
                var incentivePercentageForSalary = level.IncentivePercentageForSalary ?? 0;
                var incentiveValue = CalcIncentiveValue(salary, durationWorkDuringYear, incentivePercentageForSalary);
                // NewIncentiveValue starts as a copy of CalculatedIncentiveValue, and
                // IncentivePercentage as a copy of IncentivePercentageForSalary.
                result.Add(new CalculationAnnualWorkIncentiveModel
                {
                    EmployeeCode = employee.EmployeeCode,
                    EmployeeName = languageId == Languages.Arabic ? employee.Arabic_Name : employee.Name,
                    EvaluationTypeCode = evaluationTypeCode,
                    EvaluationPeriodCode = evaluationPeriodCode,
                    CurveCode = curveCode,
                    AppraisallevelCode = level.AppraisallevelCode,
                    Curvelevel = languageId == Languages.Arabic ? level.Arabic_Name : level.Name,
                    PerformanceLevel = performanceLevel == null ? null : (languageId == Languages.Arabic ? performanceLevel.Arabic_Name : performanceLevel.Name),
                    Percentage = evaluation.Percentage ?? 0,
                    HiringDate = employee.HiringDate.GetValueOrDefault(),
                    DurationWorkDuringYear = durationWorkDuringYear,
                    Salary = salary,
                    IncentivePercentageForSalary = incentivePercentageForSalary,
                    IncentivePercentage = incentivePercentageForSalary,
                    AnnualBonusPercentage = level.AnnualBonusPercentage ?? 0,
                    CalculatedIncentiveValue = incentiveValue,
                    NewIncentiveValue = incentiveValue
                });
            }
            return result;
        }

        /// <summary>
        /// The saved incentive rows of this type, period and curve, with the employee's name and
        /// hiring date, his evaluation percentage, the names of the saved level and of the level
        /// the percentage falls in, and the saved level's percentages.
        /// </summary>
        public List<CalculationAnnualWorkIncentiveModel> GetSavedCalculationAnnualWorkIncentive(Languages languageId, int evaluationTypeCode, int evaluationPeriodCode, int curveCode)
        {
            // Starts from the stored rows. The loop below fills only the name, date, percentage
            // and level display fields and keeps the stored level code and incentive values.
            var result = GetCalcAnnualWorkByEvaluationType(evaluationTypeCode, evaluationPeriodCode, curveCode);
            var levelCodes = _curvelevelRepository.GetAll().Where(p => p.CurveCode == curveCode).Select(p => p.AppraisallevelCode).ToList();
            var levels = _appraisallevelRepository.GetAll().Where(p => levelCodes.Contains(p.AppraisallevelCode)).ToList();
            var employeeCodes = result.Select(p => p.EmployeeCode).ToList();
            var employees = _employeeRepository.GetAll().Where(p => employeeCodes.Contains(p.EmployeeCode)).ToList();
            // Unlike the calculation, this query does not exclude NotEvaluated evaluations; the
            // loop uses the first evaluation found for each employee.
            var evaluations = _employeeEvaluationRepository.GetAll()
                .Where(p => p.EvaluationTypeCode == evaluationTypeCode && p.EvaluationPeriodCode == evaluationPeriodCode && employeeCodes.Contains(p.EmployeeCode))
                .ToList();
            foreach (var row in result)
            {
                var employee = employees.FirstOrDefault(p => p.EmployeeCode == row.EmployeeCode);
                var evaluation = evaluations.FirstOrDefault(p => p.EmployeeCode == row.EmployeeCode);
                // The saved level is looked up among all levels, not only this curve's, with one
                // repository query per row, so a stored code outside the curve still gets a name.
                var level = _appraisallevelRepository.GetAll().FirstOrDefault(p => p.AppraisallevelCode == row.AppraisallevelCode);
                // When the evaluation is missing, a null percentage is passed to FindLevel.
                var performanceLevel = CurveLevels.FindLevel(levels, evaluation?.Percentage);
                // An employee no longer found leaves the name null and the hiring date at
                // default(DateTime).
                row.EmployeeName = employee == null ? null : (languageId == Languages.Arabic ? employee.Arabic_Name : employee.Name);
                row.HiringDate = employee?.HiringDate ?? default(DateTime);
                row.Percentage = evaluation?.Percentage ?? 0;
                row.Curvelevel = level == null ? null : (languageId == Languages.Arabic ? level.Arabic_Name : level.Name);
                row.PerformanceLevel = performanceLevel == null ? null : (languageId == Languages.Arabic ? performanceLevel.Arabic_Name : performanceLevel.Name);
                // IncentivePercentage is reset to the stored IncentivePercentageForSalary.
                row.IncentivePercentage = row.IncentivePercentageForSalary;
                row.AnnualBonusPercentage = level?.AnnualBonusPercentage ?? 0;
            }
            return result;
        }
    }
}
