/*
 * Builds, stores and reloads per-employee annual bonus rows for one evaluation type, period and
 * curve. GetCalculatingAnnualIncrease builds unsaved models by joining evaluations, employees, the
 * curve's appraisal levels and bonus-band salary rows read with Dapper. Save maps such models to
 * entities, optionally clears the earlier rows for that type, period and curve, and commits
 * through the appraisal unit of work. GetSaveCalculatingAnnualIncrease reloads saved rows and
 * refills their display fields. The bonus is salary times the share of the year worked times the
 * level's percentage, divided by 100.
 */
using Models.Appraisal;
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Domain.Appraisal.Services;
using Domain.Appraisal.DomainModels;
using Domain.Appraisal;
using DALTATOArchitectureBase.Domain.Repositories;
using DALTATOArchitectureBase.Domain.Uow;
using Dapper;
using System.Data.SqlClient;
using System.Data;
using System.Text;
using DALTATO.Utilities;
using Models.Base;

namespace BLL.Appraisal.AppServices
{
    public class CalculatingAnnualIncreaseAppService : ICalculatingAnnualIncreaseAppService
    {
        private readonly IAppraisalUoW _appraisalUoW;
        private readonly IRepository<EmployeeEvaluation> _employeeEvaluationRepository;
        private readonly IRepository<Employee> _employeeRepository;
        private readonly IRepository<Appraisallevel> _appraisallevelRepository;
        private readonly IRepository<Curvedlevel> _curvelevelRepository;
        private readonly IRepository<EvaluationType> _evaluationTypeRepository;
        /// <summary>
        /// Save calls RemoveRange and AddRange on this service and then commits once through
        /// _appraisalUoW, so the removal and the insertion go in the same commit.
        /// </summary>
        private readonly ICalculatorAnnualIncreaseDomainService _calculatingAnnualIncreaseDomainService;
        private readonly IRepository<CalculatingAnnualIncrease> _calculatingAnnualIncreaseRepository;

        public CalculatingAnnualIncreaseAppService(IAppraisalUoW appraisalUoW, IRepository<Curvedlevel> curvelevelRepository,
            IRepository<EmployeeEvaluation> employeeEvaluationRepository, IRepository<EvaluationType> evaluationTypeRepository,
            IRepository<CalculatingAnnualIncrease> calculatingAnnualIncreaseRepository, IRepository<Appraisallevel> appraisallevelRepository,
            IRepository<Employee> employeeRepository, ICalculatorAnnualIncreaseDomainService calculatingAnnualIncreaseDomainService)
        {
            _appraisalUoW = appraisalUoW;
            _curvelevelRepository = curvelevelRepository;
            _employeeEvaluationRepository = employeeEvaluationRepository;
            _employeeRepository = employeeRepository;
            _appraisallevelRepository = appraisallevelRepository;
            _evaluationTypeRepository = evaluationTypeRepository;
            _calculatingAnnualIncreaseRepository = calculatingAnnualIncreaseRepository;
            _calculatingAnnualIncreaseDomainService = calculatingAnnualIncreaseDomainService;
        }

        /// <summary>
        /// Returns EmployeeCode and Amount for every Salary_Details row whose BandCode belongs to a
        /// band flagged BonusSystemOnly = 1. An employee can appear in several rows, which the
        /// caller sums. Any failure, such as a bad connection or a query error, yields an empty
        /// list, and every salary downstream is then null.
        /// </summary>
        public List<SalaryDetailModel> GetBonusTotalSalaryForEmployees(string connection)
        {
            try
            {
                 List<SalaryDetailModel> list = new List<SalaryDetailModel>();
                using (IDbConnection dbConnection = new SqlConnection(connection))
                {

                    string query = "select [BandCode] from [dbo].[Basis] where BonusSystemOnly = 1";
                    // Dapper call with no parameters, no transaction and buffered results, so all
                    // rows are read before the connection is disposed.
                    List<int> emptyBands = dbConnection.Query<int>(query.ToString(), (object)null, null, true).ToList();
                    // The band codes become one comma-separated string, for example 3, 7 and 9
                    // give "3,7,9", which is sent as a single parameter. With no flagged bands the
                    // string is empty.
                    var bandCodesString = string.Join(",", emptyBands);
                    StringBuilder stb = new StringBuilder();

                    stb.AppendLine("select EmployeeCode,Amount from [dbo].[Salary_Details] where");
                    // The IN clause matches BandCode against the val column that the database
                    // function dbo.f_split returns for the passed string.
                    stb.AppendLine("[BandCode] IN(SELECT val FROM dbo.f_split(@bandCodesString, ','))");
                    list = dbConnection.Query<SalaryDetailModel>(stb.ToString(), new { bandCodesString = bandCodesString }, null, true).ToList();
                }
                return list;
            }
            catch (Exception ex)
            {

                return new List<SalaryDetailModel>();
            }
        }

        /// <summary>
        /// Fraction of a 360-day year since hiring, counting the hiring day, capped at 1 and
        /// rounded to two decimals. For example, hiring about 179 days ago gives (179 + 1) / 360 =
        /// 0.5, and hiring 400 days ago gives 1.11, which is returned as 1. It reads DateTime.Now,
        /// so the result depends on the day the calculation runs.
        /// </summary>
        private float CalcDurationWorkDuringYear(DateTime hiringDate)
        {
            try
            {
                var days = (DateTime.Now - hiringDate).TotalDays;
                double durationWorkDuringYear= (double)(days + 1) / 360;
                if (durationWorkDuringYear >= 1)
                {
                    return 1;
                }
                else
                {
                    return (float)Math.Round(durationWorkDuringYear,2);
                }
            }
            catch (Exception ex)
            {

                return 0;
            }
        }
        /// <summary>
        /// Calculate the estimated annual bonus value Or  Premium value 
        /// </summary>
        /// <param name="salary"></param>
        /// <param name="durationWorkDuringYear"></param>
        /// <returns></returns>
        private double CalculatePremiumValue(double? salary, float? durationWorkDuringYear, double? annualBonusPercentage)
        {
            // Bonus = salary × duration / 100 × percentage, rounded to two decimals. For example,
            // salary 5000, duration 0.5 and percentage 10 give 2500 / 100 = 25, then 25 × 10 =
            // 250. A null salary or duration leaves the result at 0. A null percentage makes
            // Premium null, which GetValueOrDefault also turns into 0.
            double lastEstimatedAnnualBonusValue = 0;
            double? Premium;
            try
            {
                if (salary != null && durationWorkDuringYear != null)
                {
                    var totalSalary = ((double)salary * (double?)durationWorkDuringYear);
                    Premium = totalSalary / 100;

                    Premium *= annualBonusPercentage;

                    lastEstimatedAnnualBonusValue = Premium.GetValueOrDefault();


                }
            }
            catch (Exception ex)
            {

                // On an exception the value reached so far is returned without rounding.
                return lastEstimatedAnnualBonusValue;
            }


            return Math.Round(lastEstimatedAnnualBonusValue, 2);
        }

        /// <summary>
        /// When isEdit is set, RemoveRange clears rows using the type, period and curve of the
        /// first model only. The list must therefore hold at least one row, and all rows are
        /// expected to share that triple. The new rows are then added and one Commit stores both
        /// steps. Exceptions are rethrown to the caller.
        /// </summary>
        public int Save(List<CalculatingAnnualIncreaseModel> calculatingAnnualIncreaseList, bool isEdit)
        {
            try
            {
                var list = AutoMapper.Mapper.Map<List<CalculatingAnnualIncreaseModel>, List<CalculatingAnnualIncrease>>(calculatingAnnualIncreaseList);
                if (isEdit)
                {
                    var data = calculatingAnnualIncreaseList.FirstOrDefault();
                    _calculatingAnnualIncreaseDomainService.RemoveRange(data.EvaluationTypeCode, data.EvaluationPeriodCode, data.CurveCode);
                }

              
                _calculatingAnnualIncreaseDomainService.AddRange(list);                
                return _appraisalUoW.Commit();
            }
            catch (Exception ex)
            {

                throw;
            }
        }

        /// <summary>
        /// True when any saved row for this type, period and curve has AddRequest set. It is also
        /// false when no rows exist.
        /// </summary>
        public bool CheckIfAddRequestBefor(int evaluationTypeCode, int evaluationPeriodCode, int curveCode)
        {
          return  _calculatingAnnualIncreaseRepository.GetAll().Where(p=>p.EvaluationTypeCode==evaluationTypeCode && p.EvaluationPeriodCode==evaluationPeriodCode && p.CurveCode==curveCode).Any(p=>p.AddRequest);
        }

        /// <summary>
        /// Saved rows for the exact type, period and curve, mapped to models;
        /// GetSaveCalculatingAnnualIncrease fills in their display fields.
        /// </summary>
        public List<CalculatingAnnualIncreaseModel> GetCalcAnnualWorkByEvaluationType(int evaluationTypeCode, int evaluationPeriodCode, int curveCode)
        {            
                return Mapper.Map<List<CalculatingAnnualIncrease>, List<CalculatingAnnualIncreaseModel>>
                (_calculatingAnnualIncreaseRepository.GetAll().Where(x => x.CurveCode == curveCode && x.EvaluationPeriodCode == evaluationPeriodCode && x.EvaluationTypeCode == evaluationTypeCode).ToList());
         
        }

        /// <summary>
        /// Matches on type and period only; curveCode takes no part in the filter, so a saved row
        /// under any curve makes this true.
        /// </summary>
        public bool CheckIfCalForEvaluationTypeIsSaved(int evaluationTypeCode, int evaluationPeriodCode,int curveCode)
        {
            return _calculatingAnnualIncreaseRepository.GetAll().Where(p=>p.EvaluationTypeCode==evaluationTypeCode && p.EvaluationPeriodCode==evaluationPeriodCode).Any();
        }

        /// <summary>
        /// Works out the annual increase of every employee evaluated under this type and period,
        /// from the levels of the chosen curve. PerformanceLevel is the level the evaluation
        /// percentage falls in; the level that counts is that one when evaluationOfolddegree is 1,
        /// otherwise the level the employee was given when the curve was fitted (the percentage's
        /// level if he is not on the fitted curve). The increase is the level's annual bonus
        /// percentage of the bonus salary, scaled by the share of the year worked; employees with
        /// no level get no row.
        /// </summary>
        public List<CalculatingAnnualIncreaseModel> GetCalculatingAnnualIncrease(string connection, Languages languageId, int evaluationTypeCode,
            int evaluationPeriodCode, int curveCode, int evaluationOfolddegree)
        {
            // Only levels attached to the chosen curve are candidates, both for the percentage
            // lookup and for the fitted level.
            var levelCodes = _curvelevelRepository.GetAll().Where(p => p.CurveCode == curveCode).Select(p => p.AppraisallevelCode).ToList();
            var levels = _appraisallevelRepository.GetAll().Where(p => levelCodes.Contains(p.AppraisallevelCode)).ToList();
            // Evaluations marked NotEvaluated produce no row.
            var evaluations = _employeeEvaluationRepository.GetAll()
                .Where(p => p.EvaluationTypeCode == evaluationTypeCode && p.EvaluationPeriodCode == evaluationPeriodCode && !p.NotEvaluated)
                .ToList();
            var employeeCodes = evaluations.Select(p => p.EmployeeCode).ToList();
            var employees = _employeeRepository.GetAll().Where(p => employeeCodes.Contains(p.EmployeeCode)).ToList();
            // When evaluationOfolddegree is 1 the map stays empty, so TryGetValue always misses
            // and every employee uses performanceLevel. Otherwise the map goes from employee code
            // to level code.
            var curveLevels = evaluationOfolddegree == 1
                ? new Dictionary<int, int>()
                : CurveLevels.GetEmployeeCurveLevels(connection, evaluationTypeCode, evaluationPeriodCode, curveCode);
            // Salary rows are read once and filtered per employee inside the loop.
            var salaries = GetBonusTotalSalaryForEmployees(connection);

            var result = new List<CalculatingAnnualIncreaseModel>();
            foreach (var evaluation in evaluations)
            {
                // An evaluation whose employee code has no Employee record is skipped.
                var employee = employees.FirstOrDefault(p => p.EmployeeCode == evaluation.EmployeeCode);
                var performanceLevel = CurveLevels.FindLevel(levels, evaluation.Percentage);
                // A fitted level code that is not among this curve's levels falls back to
                // performanceLevel instead of dropping the employee.
                var level = curveLevels.TryGetValue(evaluation.EmployeeCode, out var curveLevelCode)
                    ? levels.FirstOrDefault(p => p.AppraisallevelCode == curveLevelCode) ?? performanceLevel
                    : performanceLevel;
                if (employee == null || level == null)
                    continue;

                var employeeSalaries = salaries.Where(p => p.EmployeeCode == employee.EmployeeCode).ToList();
                // All bonus-band amounts of the employee are summed, for example 3000 and 2000
                // give 5000. With no rows, salary stays null, so the bonus is 0 but the row is
                // still added.
                double? salary = employeeSalaries.Any() ? employeeSalaries.Sum(p => p.Amount) : (double?)null;
                // A missing hiring date gives a duration of 0 and therefore a bonus of 0.
                var durationWorkDuringYear = employee.HiringDate.HasValue ? CalcDurationWorkDuringYear(employee.HiringDate.Value) : 0;
                var annualBonusPercentage = level.AnnualBonusPercentage ?? 0;
                var bonusValue = CalculatePremiumValue(salary, durationWorkDuringYear, annualBonusPercentage);
                // CalculatedBonusValue and NewBonusValue start equal, and so do the two percentage
                // fields. SalaryAfterBonus treats a null salary as 0, for example 5000 + 250 =
                // 5250.
                result.Add(new CalculatingAnnualIncreaseModel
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
                    AnnualBonusPercentage = annualBonusPercentage,
                    BonusPercentage = annualBonusPercentage,
                    CalculatedBonusValue = bonusValue,
                    NewBonusValue = bonusValue,
                    SalaryAfterBonus = (salary ?? 0) + bonusValue
                });
            }
            return result;
        }

        /// <summary>
        /// The saved annual increase rows of this type, period and curve, with the employee's name
        /// and hiring date, his evaluation percentage and the names of the saved level and of the
        /// level the percentage falls in; the salary after the increase adds the saved new bonus.
        /// </summary>
        public List<CalculatingAnnualIncreaseModel> GetSaveCalculatingAnnualIncrease(Languages languageId, int evaluationTypeCode, int evaluationPeriodCode, int curveCode)
        {
            // The loop keeps the stored salary and bonus values and overwrites the name, hiring
            // date, percentage and level names from current data.
            var result = GetCalcAnnualWorkByEvaluationType(evaluationTypeCode, evaluationPeriodCode, curveCode);
            var levelCodes = _curvelevelRepository.GetAll().Where(p => p.CurveCode == curveCode).Select(p => p.AppraisallevelCode).ToList();
            var levels = _appraisallevelRepository.GetAll().Where(p => levelCodes.Contains(p.AppraisallevelCode)).ToList();
            var employeeCodes = result.Select(p => p.EmployeeCode).ToList();
            var employees = _employeeRepository.GetAll().Where(p => employeeCodes.Contains(p.EmployeeCode)).ToList();
            // Unlike the calculation, evaluations marked NotEvaluated are not excluded here. If an
            // employee has several evaluations, the first one found is used.
            var evaluations = _employeeEvaluationRepository.GetAll()
                .Where(p => p.EvaluationTypeCode == evaluationTypeCode && p.EvaluationPeriodCode == evaluationPeriodCode && employeeCodes.Contains(p.EmployeeCode))
                .ToList();
            foreach (var row in result)
            {
                var employee = employees.FirstOrDefault(p => p.EmployeeCode == row.EmployeeCode);
                var evaluation = evaluations.FirstOrDefault(p => p.EmployeeCode == row.EmployeeCode);
                // The saved level is looked up among all levels, not only the curve's, so its name
                // still shows if the level is no longer linked to the curve.
                var level = _appraisallevelRepository.GetAll().FirstOrDefault(p => p.AppraisallevelCode == row.AppraisallevelCode);
                // The performance level is recomputed from the current evaluation percentage
                // against the curve's levels. With no evaluation, a null percentage is passed.
                var performanceLevel = CurveLevels.FindLevel(levels, evaluation?.Percentage);
                row.EmployeeName = employee == null ? null : (languageId == Languages.Arabic ? employee.Arabic_Name : employee.Name);
                row.HiringDate = employee?.HiringDate ?? default(DateTime);
                row.Percentage = evaluation?.Percentage ?? 0;
                row.Curvelevel = level == null ? null : (languageId == Languages.Arabic ? level.Arabic_Name : level.Name);
                row.PerformanceLevel = performanceLevel == null ? null : (languageId == Languages.Arabic ? performanceLevel.Arabic_Name : performanceLevel.Name);
                row.BonusPercentage = row.AnnualBonusPercentage;
                // Built from the stored salary and NewBonusValue, so a NewBonusValue that differs
                // from CalculatedBonusValue is the one reflected here.
                row.SalaryAfterBonus = (row.Salary ?? 0) + row.NewBonusValue;
            }
            return result;
        }
    }
}
