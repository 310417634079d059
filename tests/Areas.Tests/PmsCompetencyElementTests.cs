/*
 * Exercises CompetencyElementController.Save against a RecordingApi that records each service
 * call. An element that is not for the whole company and has an empty section list and no levels
 * is refused with MsgMustEnterData. One level, or ForAllCompany, is enough for the save to pass.
 * Only the two accepted saves reach the service.
 */
using TestSupport;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.Areas.PMS.Controllers;
using ERPWeb.Areas.PMS.IServices;
using Models.PMS;
using Models.PMS.Resources;
using Xunit;

namespace Areas.Tests
{
    /// <summary>
    /// A competency element that is not for the whole company names where it applies: a section or a level is enough
    /// (CompetencyElementController).
    /// </summary>
    public class PmsCompetencyElementTests
    {
        [Fact]
        public async Task An_element_not_for_the_whole_company_needs_a_section_or_a_level()
        {
            using (var site = new Site())
            {
                var api = new RecordingApi<IApiPerformanceSystemService>();
                // An empty section list counts as no section, so this element names nowhere it
                // applies.
                var nowhere = await site.Controller(new CompetencyElementController(api.Service, null)).Save(new CompetencyElementModel { CompetencyElementSections = new List<CompetencyElementSectionModel>() });
                var oneLevel = await site.Controller(new CompetencyElementController(api.Service, null)).Save(new CompetencyElementModel { CompetencyElementLevels = new List<CompetencyElementLevelModel> { new CompetencyElementLevelModel() } });
                var company = await site.Controller(new CompetencyElementController(api.Service, null)).Save(new CompetencyElementModel { ForAllCompany = true });

                Assert.Equal((false, PerformanceSystemCommonRes.MsgMustEnterData), Answer(nowhere));
                Assert.True(Answer(oneLevel).Item1);
                Assert.True(Answer(company).Item1);
                // Exactly two AddCompetencyElement calls are recorded, which shows the refused
                // save never reached the service.
                Assert.Equal(new[] { "AddCompetencyElement", "AddCompetencyElement" }, api.Calls.Select(c => (string)c[0]));
            }
        }

        /// <summary>
        /// Reads the MessageModel carried in the JsonResult as a success flag and a message pair.
        /// </summary>
        private static (bool, string) Answer(ActionResult result)
        {
            var message = (MessageModel)((JsonResult)result).Data;
            return (message.Succeeded, message.Message);
        }
    }
}
