/*
 * The fixtures hold three levels on curve 1 (Weak, Good, Excellent) and one on curve 2. They also
 * hold evaluations of type 7 for period 3 and one for period 4, and five employees with hiring
 * dates set relative to the time of the run. Each service is built over in-memory repositories and
 * queried with evaluation type 7, period 3 and the two trailing 1s. Each returned row is then read
 * for its level, its percentages and the share of the year worked.
 */
using System;
using System.Linq;
using BLL.Appraisal.AppServices;
using Domain.Appraisal.DomainModels;
using Domain.Appraisal.Services;
using Kernel.Tests;
using Models.Base;
using Xunit;

namespace Appraisal.Tests
{
    /// <summary>
    /// The yearly increase and work incentive worked out from the evaluation percentage (setting 1):
    /// the level of the curve the percentage falls in gives the percentages, the hiring date the share
    /// of the year. The salary comes from the payroll tables, which are not here.
    /// </summary>
    public class AnnualIncreaseAndIncentiveTests
    {
        /// <summary>
        /// Level 4 lies on curve 2, with bounds 0–100 and percentages of 50 that fit any
        /// evaluation. No expected row takes its 50, so only the queried curve's levels are used.
        /// </summary>
        private readonly InMemoryRepository<Curvedlevel> _curvedlevels = new InMemoryRepository<Curvedlevel>(l => l.CurvedlevelCode,
            new Curvedlevel { CurvedlevelCode = 1, CurveCode = 1, AppraisallevelCode = 1 },
            new Curvedlevel { CurvedlevelCode = 2, CurveCode = 1, AppraisallevelCode = 2 },
            new Curvedlevel { CurvedlevelCode = 3, CurveCode = 1, AppraisallevelCode = 3 },
            new Curvedlevel { CurvedlevelCode = 4, CurveCode = 2, AppraisallevelCode = 4 });

        /// <summary>
        /// The bands share their edges at 50 and 80. Employee 104's 80 lands in Excellent (code 3),
        /// so an edge value goes to the band that starts there.
        /// </summary>
        private readonly InMemoryRepository<Appraisallevel> _levels = new InMemoryRepository<Appraisallevel>(l => l.AppraisallevelCode,
            new Appraisallevel { AppraisallevelCode = 1, Name = "Weak", MinValuePercentage = 0, MaxValuePercentage = 50, AnnualBonusPercentage = 0, IncentivePercentageForSalary = 0 },
            new Appraisallevel { AppraisallevelCode = 2, Name = "Good", MinValuePercentage = 50, MaxValuePercentage = 80, AnnualBonusPercentage = 5, IncentivePercentageForSalary = 10 },
            new Appraisallevel { AppraisallevelCode = 3, Name = "Excellent", MinValuePercentage = 80, MaxValuePercentage = 100, AnnualBonusPercentage = 10, IncentivePercentageForSalary = 20 },
            new Appraisallevel { AppraisallevelCode = 4, Name = "Other curve", MinValuePercentage = 0, MaxValuePercentage = 100, AnnualBonusPercentage = 50, IncentivePercentageForSalary = 50 });

        /// <summary>
        /// Employee 102 is marked NotEvaluated and 103 has no percentage, and neither appears in
        /// the results. Evaluation 6 belongs to period 4, so employee 100 is judged on its 100 from
        /// period 3.
        /// </summary>
        private readonly InMemoryRepository<EmployeeEvaluation> _evaluations = new InMemoryRepository<EmployeeEvaluation>(e => e.EmployeeEvaluationCode,
            new EmployeeEvaluation { EmployeeEvaluationCode = 1, EmployeeCode = 100, EvaluationTypeCode = 7, EvaluationPeriodCode = 3, Percentage = 100 },
            new EmployeeEvaluation { EmployeeEvaluationCode = 2, EmployeeCode = 101, EvaluationTypeCode = 7, EvaluationPeriodCode = 3, Percentage = 65 },
            new EmployeeEvaluation { EmployeeEvaluationCode = 3, EmployeeCode = 102, EvaluationTypeCode = 7, EvaluationPeriodCode = 3, Percentage = 90, NotEvaluated = true },
            new EmployeeEvaluation { EmployeeEvaluationCode = 4, EmployeeCode = 103, EvaluationTypeCode = 7, EvaluationPeriodCode = 3, Percentage = null },
            new EmployeeEvaluation { EmployeeEvaluationCode = 5, EmployeeCode = 104, EvaluationTypeCode = 7, EvaluationPeriodCode = 3, Percentage = 80 },
            new EmployeeEvaluation { EmployeeEvaluationCode = 6, EmployeeCode = 100, EvaluationTypeCode = 7, EvaluationPeriodCode = 4, Percentage = 10 });

        /// <summary>
        /// Dates are taken from DateTime.Now so the shares hold whenever the test runs. Employee
        /// 101, hired 179 days back, is expected to get 0.5; those hired two or more years back get
        /// a full 1.
        /// </summary>
        private readonly InMemoryRepository<Employee> _employees = new InMemoryRepository<Employee>(e => e.EmployeeCode,
            new Employee { EmployeeCode = 100, Name = "A", HiringDate = DateTime.Now.AddYears(-2) },
            new Employee { EmployeeCode = 101, Name = "B", HiringDate = DateTime.Now.AddDays(-179) },
            new Employee { EmployeeCode = 102, Name = "C", HiringDate = DateTime.Now.AddYears(-2) },
            new Employee { EmployeeCode = 103, Name = "D", HiringDate = DateTime.Now.AddYears(-2) },
            new Employee { EmployeeCode = 104, Name = "E", HiringDate = DateTime.Now.AddYears(-3) });

        [Fact]
        public void The_annual_increase_takes_the_bonus_percentage_of_the_level_and_the_share_of_the_year_worked()
        {
            // The app service and the domain service each get their own empty
            // CalculatingAnnualIncrease repository, and the evaluation types repository is empty
            // too.
            var service = new CalculatingAnnualIncreaseAppService(new CountingUoW(), _curvedlevels, _evaluations,
                new InMemoryRepository<EvaluationType>(t => t.EvaluationTypeCode),
                new InMemoryRepository<CalculatingAnnualIncrease>(c => c.CalculatingAnnualIncreaseId), _levels, _employees,
                new CalculatorAnnualIncreaseDomainService(new InMemoryRepository<CalculatingAnnualIncrease>(c => c.CalculatingAnnualIncreaseId)));

            var rows = service.GetCalculatingAnnualIncrease("", Languages.English, 7, 3, 1, 1);

            // Only employees 100, 101 and 104 come back, in that order, so 102 and 103 are
            // dropped.
            Assert.Equal(new[] { 100, 101, 104 }, rows.Select(r => r.EmployeeCode).ToArray());
            var top = rows[0];
            Assert.Equal(3, top.AppraisallevelCode);
            Assert.Equal("Excellent", top.Curvelevel);
            Assert.Equal(10, top.AnnualBonusPercentage);
            // Employee 100's 100% falls in Excellent (10% bonus), and two years of service give a
            // full year's share.
            Assert.Equal(1f, top.DurationWorkDuringYear);
            var halfYear = rows[1];
            Assert.Equal(2, halfYear.AppraisallevelCode);
            Assert.Equal(5, halfYear.AnnualBonusPercentage);
            Assert.Equal(0.5f, halfYear.DurationWorkDuringYear);
        }

        [Fact]
        public void The_work_incentive_takes_the_incentive_percentage_of_the_level_the_band_starts_with()
        {
            // This is built the same way as the increase service, with its own two
            // CalcAnnualWorkIncentive repositories.
            var service = new CalculationAnnualWorkIncentiveAppService(new CountingUoW(), _curvedlevels, _evaluations,
                new InMemoryRepository<EvaluationType>(t => t.EvaluationTypeCode),
                new InMemoryRepository<CalcAnnualWorkIncentive>(c => c.CalcAnnualWorkIncentiveId), _levels, _employees,
                new CalcAnnualWorkIncentiveDomainService(new InMemoryRepository<CalcAnnualWorkIncentive>(c => c.CalcAnnualWorkIncentiveId)));

            var row = service.GetCalculationAnnualWorkIncentive("", Languages.English, 7, 3, 1, 1).Single(r => r.EmployeeCode == 104);

            // 80 opens the Excellent band, so the incentive is 20% rather than Good's 10%.
            Assert.Equal(3, row.AppraisallevelCode);
            Assert.Equal(20, row.IncentivePercentageForSalary);
            Assert.Equal(1f, row.DurationWorkDuringYear);
        }
    }
}
