using System.Linq;
using ERPWeb.Areas.Recruitment.Controllers;
using ERPWeb.Areas.Recruitment.IServices;
using Models.Common;
using TestSupport;
using Xunit;

namespace Recruitment.Tests
{
    /// <summary>
    /// The recruitment terms and conditions (RecruitmentTermAndConditionController.Save): the first terms, which
    /// have no id yet, are sent to the back end as an edit of the stored ones is.
    /// </summary>
    public class RecruitmentTermAndConditionSaveTests
    {
        [Fact]
        public void The_first_terms_are_sent_to_the_back_end_and_saved()
        {
            var api = new RecordingApi<IApiRecruitmentService>();
            var controller = new RecruitmentTermAndConditionController(api.Service);

            var result = (System.Web.Mvc.JsonResult)controller.Save(new TermAndConditionModel { TermsAndConditions = "Terms" }).GetAwaiter().GetResult();

            Assert.Equal("EditRecruitmentTermAndCondition", (string)api.Calls.Single()[0]);
            Assert.Equal(true, result.Data.GetType().GetProperty("success").GetValue(result.Data));
        }
    }
}
