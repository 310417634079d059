/*
 * Tests how GetEmployeeEvaluationStatusLst filters by department. Four evaluations of the same
 * type and period sit in departments whose codes are prefixes or substrings of one another. Asking
 * for one code, then for a comma-joined list, shows that codes are matched whole.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Appraisal.AppServices;
using Domain.Appraisal.DomainModels;
using Kernel.Tests;
using Models.Base;
using Xunit;

namespace Appraisal.Tests
{
    /// <summary>
    /// The evaluation status screen's list (EmployeeEvaluationAppService.GetEmployeeEvaluationStatusLst) for the
    /// departments asked, one code or the codes joined with commas.
    /// </summary>
    public class EvaluationStatusTests
    {
        /// <summary>
        /// Every evaluation shares type 7, period 3 and status 1, and its code doubles as its
        /// employee code; type, period and categories are set to empty objects rather than left
        /// null.
        /// </summary>
        private static EmployeeEvaluation Evaluation(int code, string department)
        {
            return new EmployeeEvaluation
            {
                EmployeeEvaluationCode = code, EmployeeCode = code, EvaluationTypeCode = 7, EvaluationPeriodCode = 3, DepartmentCode = department, Status = 1,
                EvaluationType = new EvaluationType(), EvaluationPeriod = new EvaluationPeriod(), EmployeeEvaluationCategories = new List<EmployeeEvaluationCategory>()
            };
        }

        [Fact]
        public void Only_the_evaluations_of_the_departments_asked_are_listed()
        {
            // Department "12" contains "1" and "2" as text, so a substring match would wrongly
            // list evaluations 2 and 3 when "12" is asked.
            var evaluations = new InMemoryRepository<EmployeeEvaluation>(e => e.EmployeeEvaluationCode,
                Evaluation(1, "12"), Evaluation(2, "1"), Evaluation(3, "2"), Evaluation(4, "3"));
            var employees = new InMemoryRepository<Employee>(e => e.EmployeeCode,
                new Employee { EmployeeCode = 1 }, new Employee { EmployeeCode = 2 }, new Employee { EmployeeCode = 3 }, new Employee { EmployeeCode = 4 });
            // Dependencies left null are ones this listing is expected not to touch.
            var service = new EmployeeEvaluationAppService(new CountingUoW(), null, evaluations, null, null, null, null, employees);

            // 7 and 3 match the evaluations' type and period, so only the department filter
            // decides what is listed.
            Func<string, int[]> listed = departments => service.GetEmployeeEvaluationStatusLst(false, 7, Languages.English, 3, departments, null, null, null, null)
                .Select(e => e.EmployeeEvaluationCode.GetValueOrDefault()).ToArray();

            Assert.Equal(new[] { 1 }, listed("12"));
            // "12,3" is split into whole codes: evaluations 1 and 4, not those of departments "1"
            // or "2".
            Assert.Equal(new[] { 1, 4 }, listed("12,3"));
        }
    }
}
