using System.Web.Mvc;
using ERPWeb.Areas.AdminComm.Controllers;
using Models.AdminComm;
using Models.AdminComm.Resources;
using Xunit;

namespace AdminComm.Tests
{
    /// <summary>
    /// Saving a decision: one that is issued (not a draft) must carry its number before anything
    /// is sent to the back end.
    /// </summary>
    public class DecisionSaveTests
    {
        private static object Answer(ActionResult result, string name)
        {
            var data = Assert.IsType<JsonResult>(result).Data;
            return data.GetType().GetProperty(name).GetValue(data);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("  ")]
        public void AnIssuedDecisionWithoutItsNumberIsRefused(string serial)
        {
            var controller = new DecisionController(null);

            var result = controller.Save(new DecisionModel { IsDraft = false, DecisionSerial = serial }).GetAwaiter().GetResult();

            Assert.Equal(false, Answer(result, "success"));
            Assert.Equal(DecisionRes.DecisionSerialRequired, Answer(result, "message"));
            Assert.False(string.IsNullOrEmpty(DecisionRes.DecisionSerialRequired));
        }
    }
}
