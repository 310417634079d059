/*
 * Tests CoursePlanController's course plan outline and media grid actions against a recording fake
 * of IApiTrainingService. Each test builds a fresh controller with an empty TempDataDictionary.
 * The outline tests read back the partial views the actions return. The second test makes two
 * calls on the same controller, so whatever the first call keeps is what the second call finds.
 */
using TestSupport;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using DALTATOArchitectureBase.Paging;
using ERPWeb.Areas.Training.Controllers;
using ERPWeb.Areas.Training.IServices;
using Kendo.Mvc.UI;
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
            // Fresh codes each run; the child's ParentCode points at root, so the outline has two
            // levels.
            Guid root = Guid.NewGuid(), child = Guid.NewGuid();

            // The course outline is passed in directly, so nothing is read from the service for
            // it.
            var result = (PartialViewResult)await controller.AddCoursePlanOutLineWithCourse(new List<CourseOutLineModel>
            {
                new CourseOutLineModel { CourseOutLineCode = root, Name = "Basics", Arabic_Name = "Basics Ar" },
                new CourseOutLineModel { CourseOutLineCode = child, ParentCode = root, Name = "Terms", Arabic_Name = "Terms Ar" },
            });

            // The model is keyed by outline code, so each heading is looked up by the same Guid it
            // had in the course outline.
            var outline = (Dictionary<Guid, CoursePlanOutLineModel>)result.Model;
            Assert.Equal("_CoursePlanOutLineTree", result.ViewName);
            Assert.Equal(2, outline.Count);
            Assert.Equal("Basics", outline[root].Name);
            // A heading with no parent in the course stays a root in the plan.
            Assert.Null(outline[root].ParentCode);
            Assert.Equal(root, outline[child].ParentCode);
            Assert.Equal("Terms Ar", outline[child].Arabic_Name);
        }

        [Fact]
        public async Task EditingAnOutlineHeadingUnderAParentOpensThatHeading()
        {
            var api = new RecordingApi<IApiTrainingService>();
            var controller = new CoursePlanController(api.Service) { TempData = new TempDataDictionary() };
            Guid root = Guid.NewGuid(), child = Guid.NewGuid(), grandChild = Guid.NewGuid();
            // Loads a three-level outline (root, child, grandchild) on the same controller that
            // the next call uses.
            await controller.AddCoursePlanOutLineWithCourse(new List<CourseOutLineModel>
            {
                new CourseOutLineModel { CourseOutLineCode = root, Name = "Basics" },
                new CourseOutLineModel { CourseOutLineCode = child, ParentCode = root, Name = "Terms" },
                new CourseOutLineModel { CourseOutLineCode = grandChild, ParentCode = child, Name = "Units" },
            });

            // Called with the heading's own code first and its parent's code second; the view's
            // model must be the child heading, not its parent or its grandchild.
            var result = (PartialViewResult)await controller.SaveCoursePlanOutLine(child, root);

            var heading = Assert.IsType<CoursePlanOutLineModel>(result.Model);
            Assert.Equal(child, heading.CoursePlanOutLineCode);
            Assert.Equal("Terms", heading.Name);
        }

        [Fact]
        public async Task TheSecondPageOfThePlansMediaGridShowsTheRowsTheServiceSentForIt()
        {
            var api = new RecordingApi<IApiTrainingService>();
            // Responses are keyed by API method name; the page holds two rows but reports a total
            // Count of 4, as a second page of size 2 would.
            api.Responses["CourseMedia_Read"] = new PagingResult<CourseMediaModel>
            {
                Items = new List<CourseMediaModel> { new CourseMediaModel { CourseMediaCode = 3, Title = "Slides" }, new CourseMediaModel { CourseMediaCode = 4, Title = "Video" } },
                Count = 4,
            };
            var controller = new CoursePlanController(api.Service) { TempData = new TempDataDictionary() };
            // The grid action runs with a course plan in TempData whose media list is empty, so
            // only the service's rows are expected in the grid.
            controller.TempData["CoursePlan"] = new CoursePlanModel { CoursePlanMedias = new List<CoursePlanMediaModel>() };

            // Asks for page 2 with page size 2, course code 1 and an empty search.
            var result = await controller.gridCourseMedias_Read(new DataSourceRequest { Page = 2, PageSize = 2 }, 1, new SearchCourseMediaModel());

            var grid = (DataSourceResult)((JsonResult)result).Data;
            // Total is the service's Count (4), not the number of rows on the page (2), so paging
            // in the grid stays correct.
            Assert.Equal(4, grid.Total);
            Assert.Equal(new[] { 3, 4 }, ((IEnumerable<CourseMediaModel>)grid.Data).Select(m => m.CourseMediaCode.GetValueOrDefault()));
        }
    }
}
