using ERPWeb.Areas.WFAcademic;
using ERPWeb.Areas.WFAcademic.Controllers;
using Models.WorkFlow.AcademicDto;
using Xunit;

namespace Academic.Tests
{
    public class CommitteeCategorySaveTests
    {
        [Fact]
        public void ACategoryWithACodeIsEditedUnderThatCode()
        {
            var api = new RecordingApi<IApiWFAcademicService>();
            var model = new AcademicCommitteeCategoryModel { CommitteeCategoryCode = 9 };

            new CommitteeCategoryController(api.Service).Save(model).Wait();

            var call = Assert.Single(api.Calls);
            Assert.Equal("EditAcademicCommitteeCategory", call[0]);
            Assert.Same(model, call[1]);
            Assert.Equal(9, call[2]);
        }

        [Fact]
        public void ACategoryWithoutACodeIsAdded()
        {
            var api = new RecordingApi<IApiWFAcademicService>();

            new CommitteeCategoryController(api.Service).Save(new AcademicCommitteeCategoryModel()).Wait();

            Assert.Equal("AddAcademicCommitteeCategory", Assert.Single(api.Calls)[0]);
        }
    }
}
