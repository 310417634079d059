/*
 * Runs CurveDomainService over two in-memory repositories holding curves 1 and 2 and their levels.
 * Editing curve 1 must update it and replace its levels without touching curve 2's level, and
 * removing curve 1 must delete the curve together with its levels.
 */
using System.Linq;
using Domain.Appraisal.DomainModels;
using Domain.Appraisal.Services;
using Xunit;

namespace Kernel.Tests
{
    public class CurveDomainServiceTests
    {
        [Fact]
        public void Editing_a_curve_replaces_its_levels_and_removing_it_takes_its_levels_along()
        {
            var curves = new InMemoryRepository<Curve>(c => c.CurveCode, new Curve { CurveCode = 1 }, new Curve { CurveCode = 2 });
            var levels = new InMemoryRepository<Curvedlevel>(l => l.CurvedlevelCode,
                new Curvedlevel { CurvedlevelCode = 10, CurveCode = 1, AppraisallevelCode = 1 },
                new Curvedlevel { CurvedlevelCode = 11, CurveCode = 1, AppraisallevelCode = 2 },
                new Curvedlevel { CurvedlevelCode = 20, CurveCode = 2, AppraisallevelCode = 1 });
            var service = new CurveDomainService(curves, levels);

            var edited = new Curve
            {
                CurveCode = 1,
                Curvedlevels = new[] { new Curvedlevel { CurveCode = 1, AppraisallevelCode = 3 } }
            };
            // The edited curve carries a single level with appraisal level 3, so levels 10 and 11
            // of curve 1 must be gone afterwards.
            service.Edit(edited);

            // Update only records the entity, so the Updated list rather than Rows shows that the
            // curve was edited.
            Assert.Same(edited, curves.Updated.Single());
            Assert.Equal(new[] { 3 }, levels.Rows.Where(l => l.CurveCode == 1).Select(l => l.AppraisallevelCode).ToArray());
            Assert.Single(levels.Rows, l => l.CurveCode == 2);

            service.Remove(1);

            Assert.Equal(new[] { 2 }, curves.Rows.Select(c => c.CurveCode).ToArray());
            // Only level 20, which belongs to curve 2, may be left.
            Assert.Equal(new[] { 20 }, levels.Rows.Select(l => l.CurvedlevelCode).ToArray());
        }
    }
}
