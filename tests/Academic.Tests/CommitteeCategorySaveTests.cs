/*
 * Checks that CommitteeCategoryController.Save chooses between edit and add by the model's
 * CommitteeCategoryCode. Code 9 gives one EditAcademicCommitteeCategory call with the same model
 * object and 9, and a model without a code gives one AddAcademicCommitteeCategory call.
 */
using TestSupport;
using ERPWeb.Areas.WFAcademic;
using ERPWeb.Areas.WFAcademic.Controllers;
using Models.WorkFlow.AcademicDto;
using System.Threading.Tasks;
using Xunit;

namespace Academic.Tests
{
    public class CommitteeCategorySaveTests
    {
        [Fact]
        public async Task ACategoryWithACodeIsEditedUnderThatCode()
        {
            var api = new RecordingApi<IApiWFAcademicService>();
            var model = new AcademicCommitteeCategoryModel { CommitteeCategoryCode = 9 };

            await new CommitteeCategoryController(api.Service).Save(model);

            // As read here, a recorded call holds the method name first, then the arguments in
            // order.
            var call = Assert.Single(api.Calls);
            Assert.Equal("EditAcademicCommitteeCategory", call[0]);
            Assert.Same(model, call[1]);
            Assert.Equal(9, call[2]);
        }

        [Fact]
        public async Task ACategoryWithoutACodeIsAdded()
        {
            var api = new RecordingApi<IApiWFAcademicService>();

            await new CommitteeCategoryController(api.Service).Save(new AcademicCommitteeCategoryModel());

            Assert.Equal("AddAcademicCommitteeCategory", Assert.Single(api.Calls)[0]);
        }
    }
}
