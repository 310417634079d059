/*
 * Checks that AddCoursePlanOutLineWithCourse turns a course's outline entries into plan outline
 * entries keyed by the same Guid codes. It keeps each entry's names and parent link, and returns
 * the partial view _CoursePlanOutLineTree with that dictionary as its model.
 */
using TestSupport;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.Areas.Training.Controllers;
using ERPWeb.Areas.Training.IServices;
using Models.Training;
using Xunit;

namespace Academic.Tests
{
    public class CoursePlanOutLineTests
    {
        [Fact]
        public async Task ACoursesOutlineBecomesThePlansOutlineUnderTheSameCodesAndParents()
        {
            var api = new RecordingApi<IApiTrainingService>();
            var controller = new CoursePlanController(api.Service) { TempData = new TempDataDictionary() };
            // The second entry's ParentCode points at the first, so the test can see the parent
            // link carried across.
            Guid root = Guid.NewGuid(), child = Guid.NewGuid();

            var result = (PartialViewResult)await controller.AddCoursePlanOutLineWithCourse(new List<CourseOutLineModel>
            {
                new CourseOutLineModel { CourseOutLineCode = root, Name = "Basics", Arabic_Name = "Basics Ar" },
                new CourseOutLineModel { CourseOutLineCode = child, ParentCode = root, Name = "Terms", Arabic_Name = "Terms Ar" },
            });

            var outline = (Dictionary<Guid, CoursePlanOutLineModel>)result.Model;
            Assert.Equal("_CoursePlanOutLineTree", result.ViewName);
            Assert.Equal(2, outline.Count);
            Assert.Equal("Basics", outline[root].Name);
            // The root entry had no parent, so its plan entry's ParentCode stays null rather than
            // taking an empty Guid.
            Assert.Null(outline[root].ParentCode);
            Assert.Equal(root, outline[child].ParentCode);
            // The Arabic name is copied as well as the Name.
            Assert.Equal("Terms Ar", outline[child].Arabic_Name);
        }
    }
}
