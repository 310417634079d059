/*
 * Tests EvaluationTypeAppService's evaluation period rules against in-memory repositories and a
 * unit of work that counts commits. Service wires the app service and its domain services to
 * shared repositories, so both layers see the same rows. The first test walks the overlap rule:
 * end days are inclusive, only periods of the same type clash, and a period does not clash with
 * itself. The second checks that step and year come back on the grid row and the edit form.
 */
using System;
using System.Linq;
using BLL.Appraisal.AppServices;
using DALTATOArchitectureBase.Paging;
using Domain.Appraisal.DomainModels;
using Domain.Appraisal.Services;
using Kernel.Tests;
using Models.Appraisal;
using Models.Base;
using Xunit;

namespace Appraisal.Tests
{
    public class EvaluationPeriodTests
    {
        [Fact]
        public void Periods_of_one_evaluation_type_may_not_overlap_and_a_period_is_open_up_to_its_last_day()
        {
            AppraisalFixture.Map();
            // The existing period of type 1 runs from 1 January to 31 March 2024.
            var periods = new InMemoryRepository<EvaluationPeriod>(p => p.EvaluationPeriodCode,
                new EvaluationPeriod { EvaluationPeriodCode = 1, EvaluationTypeCode = 1, PeriodFromDate = new DateTime(2024, 1, 1), PeriodToDate = new DateTime(2024, 3, 31) });
            var uow = new CountingUoW();
            var service = Service(uow, periods, new InMemoryRepository<EvaluationType>(t => t.EvaluationTypeCode));

            var touching = new EvaluationPeriodModel { EvaluationTypeCode = 1, PeriodFromDate = new DateTime(2024, 3, 31), PeriodToDate = new DateTime(2024, 6, 30) };
            // Starting on 31 March shares the existing period's last day, so it counts as
            // overlapping: -1 is returned and nothing is committed.
            Assert.Equal(-1, service.SaveEvaluationPeriod(touching));
            Assert.Equal(0, uow.Commits);

            var otherType = new EvaluationPeriodModel { EvaluationTypeCode = 2, PeriodFromDate = new DateTime(2024, 3, 31), PeriodToDate = new DateTime(2024, 6, 30) };
            // The same dates under type 2 are accepted, since overlap is checked only within one
            // evaluation type.
            Assert.Equal(1, service.SaveEvaluationPeriod(otherType));
            var next = new EvaluationPeriodModel { EvaluationTypeCode = 1, PeriodFromDate = new DateTime(2024, 4, 1), PeriodToDate = new DateTime(2024, 6, 30) };
            // Starting on 1 April, the day after the existing end, is accepted; the rows are then
            // the original plus these two.
            Assert.Equal(1, service.SaveEvaluationPeriod(next));
            Assert.Equal(3, periods.Rows.Count);

            var sameDatesEdited = new EvaluationPeriodModel { EvaluationPeriodCode = 1, EvaluationTypeCode = 1, PeriodFromDate = new DateTime(2024, 1, 1), PeriodToDate = new DateTime(2024, 3, 31) };
            // Saving period 1 with its own dates succeeds, so the overlap check leaves out the
            // period being edited.
            Assert.Equal(1, service.SaveEvaluationPeriod(sameDatesEdited));

            // Period 1 is still open on its last day, 31 March, and expired from 1 April.
            Assert.False(service.CheckEvaluationPeriodIsExpired(1, new DateTime(2024, 3, 31)));
            Assert.True(service.CheckEvaluationPeriodIsExpired(1, new DateTime(2024, 4, 1)));
        }

        [Fact]
        public void A_saved_period_reads_back_its_step_on_the_grid_and_its_year_on_the_edit_form()
        {
            AppraisalFixture.Map();
            // The type is both linked to the period and held in the types repository; the period
            // itself has no year field, so 2026 on the form can only come from its type.
            var type = new EvaluationType { EvaluationTypeCode = 1, Name = "Yearly", EvaluationYear = 2026 };
            var service = Service(new CountingUoW(), new InMemoryRepository<EvaluationPeriod>(p => p.EvaluationPeriodCode,
                new EvaluationPeriod { EvaluationPeriodCode = 1, EvaluationTypeCode = 1, EvaluationType = type, StepNumber = 2, PeriodFromDate = new DateTime(2026, 1, 1), PeriodToDate = new DateTime(2026, 6, 30) }),
                new InMemoryRepository<EvaluationType>(t => t.EvaluationTypeCode, type));

            // English, page 1 of size 10, no filters; Single holds because there is one period.
            var row = service.GetEvaluationPeriod(null, null, Languages.English, null, new PagingRequest { Page = 1, PageSize = 10 }).Items.Single();
            var form = service.GetEvaluationPeriodById(1);

            Assert.Equal(2, row.StepNumber);
            Assert.Equal(2, form.StepNumber);
            Assert.Equal(2026, form.EvaluationYear);
        }

        /// <summary>
        /// Builds the app service with fresh empty repositories for everything the test does not
        /// pass in; each repository object is passed to both the domain service and the app
        /// service.
        /// </summary>
        private static EvaluationTypeAppService Service(CountingUoW uow, InMemoryRepository<EvaluationPeriod> periods, InMemoryRepository<EvaluationType> types)
        {
            var categories = new InMemoryRepository<EvaluationTypeCategory>(c => c.EvaluationTypeCategoryCode);
            var repeatDates = new InMemoryRepository<EvaluationRepeatDates>(d => d.EvaluationRepeatDateCode);
            var employees = new InMemoryRepository<EvaluationTypeEmployee>(e => e.EvaluationTypeEmployeeCode);
            var setups = new InMemoryRepository<EvaluationTypeSetup>(s => s.EvaluationTypeCode);
            var allowed = new InMemoryRepository<EvaluationTypeAllowedEvaluate>(a => a.EvaluationTypeAllowedEvaluateCode);
            var categoryElements = new InMemoryRepository<EvaluationTypeCategoryElement>(e => e.EvaluationTypeCategoryElementCode);
            var months = new InMemoryRepository<EvaluationPeriodMonth>(m => m.EvaluationPeriodMonthCode);
            return new EvaluationTypeAppService(uow,
                new EvaluationTypeDomainService(types, categories, employees, periods, months, setups, repeatDates, allowed, categoryElements),
                new EvaluationRepeatDatesDomainService(repeatDates),
                types, categories, repeatDates, employees, periods, setups, allowed, categoryElements,
                new InMemoryRepository<EmployeeEvaluation>(e => e.EmployeeEvaluationCode),
                new InMemoryRepository<AppraisalElementCategory>(c => c.AppraisalElementCategoryCode),
                months);
        }
    }
}
