/*
 * Checks CurvelevelAppService.CheckOverlapAndPercentage on lists of level codes. It returns 1 for
 * a valid set and a distinct negative code for each kind of fault tested.
 */
using System.Collections.Generic;
using BLL.Appraisal.AppServices;
using Domain.Appraisal.DomainModels;
using Domain.Appraisal.Services;
using Kernel.Tests;
using Xunit;

namespace Appraisal.Tests
{
    public class CurveLevelTests
    {
        private static Appraisallevel Level(int code, double min, double max, double employeeShare)
        {
            return new Appraisallevel { AppraisallevelCode = code, MinValuePercentage = min, MaxValuePercentage = max, MaxEmployeePercentage = employeeShare };
        }

        [Fact]
        public void The_levels_of_a_curve_cover_one_to_one_hundred_once_and_share_out_all_employees()
        {
            var levels = new InMemoryRepository<Appraisallevel>(l => l.AppraisallevelCode,
                Level(1, 0, 50, 30), Level(2, 50, 80, 50), Level(3, 80, 100, 20),
                Level(4, 40, 90, 10), Level(6, 80, 100, 10), Level(7, 1, 50, 50), Level(8, 50, 100, 50));
            var service = new CurvelevelAppService(new CountingUoW(), new CurvelevelDomainService(levels), levels);

            // Levels 1, 2 and 3 cover 0–50, 50–80 and 80–100 with shares 30 + 50 + 20 = 100. The
            // shared edges at 50 and 80 are accepted. Dropping level 2 on the next line leaves
            // 50–80 uncovered and gives -1.
            Assert.Equal(1, service.CheckOverlapAndPercentage(new List<int> { 1, 2, 3 }));
            Assert.Equal(-1, service.CheckOverlapAndPercentage(new List<int> { 1, 3 }));
            Assert.Equal(-2, service.CheckOverlapAndPercentage(new List<int> { 1, 2, 3, 4 }));
            // The ranges join up, but the shares add to 30 + 50 + 10 = 90, which gives -3.
            Assert.Equal(-3, service.CheckOverlapAndPercentage(new List<int> { 1, 2, 6 }));
            // 1–50 and 50–100 with shares adding to 100 differ from the accepted set only by
            // starting at 1, and give -4.
            Assert.Equal(-4, service.CheckOverlapAndPercentage(new List<int> { 7, 8 }));
        }
    }
}
