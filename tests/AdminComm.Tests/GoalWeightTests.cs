/*
 * Refusal turns each given weight into one ApproveAppraisalObjectiveSaveWeightModel and calls
 * SaveWeightForGoal synchronously on a controller with no service. It asserts a failure JSON with
 * a non-empty message and returns that message for the caller to compare with a resource text.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using ERPWeb.Areas.PMS.Controllers;
using Models.PMS.PerformanceSystem;
using Models.PMS.Resources;
using Xunit;

namespace AdminComm.Tests
{
    /// <summary>
    /// The relative weights of the goals of an appraisal objective: each above zero, together
    /// exactly 100, checked before they are sent to the back end.
    /// </summary>
    public class GoalWeightTests
    {
        private static string Refusal(params float[] weights)
        {
            var list = new List<ApproveAppraisalObjectiveSaveWeightModel>();
            foreach (var weight in weights)
                list.Add(new ApproveAppraisalObjectiveSaveWeightModel { WeightForGoal = weight });

            var result = new ApproveAppraisalObjectiveController(null).SaveWeightForGoal(list).GetAwaiter().GetResult();

            var data = Assert.IsType<JsonResult>(result).Data;
            Assert.Equal(false, data.GetType().GetProperty("success").GetValue(data));
            var message = (string)data.GetType().GetProperty("message").GetValue(data);
            Assert.False(string.IsNullOrEmpty(message));
            return message;
        }

        [Fact]
        public void AGoalWithoutWeightIsRefused()
        {
            // 60 + 40 + 0 adds up to exactly 100, so the zero weight alone causes the refusal.
            Assert.Equal(ApproveAppraisalObjectiveRes.RelativeWeightCannotZeroMsg, Refusal(60, 40, 0));
        }

        [Fact]
        public void WeightsThatDoNotAddUpToAHundredAreRefused()
        {
            // 60 + 50 = 110 is over the total, and the next line's 60 + 30 = 90 is under it. Both
            // get the same message, whatever its name says.
            Assert.Equal(ApproveAppraisalObjectiveRes.WeighttotalCannotbegreaterthan100Msg, Refusal(60, 50));
            Assert.Equal(ApproveAppraisalObjectiveRes.WeighttotalCannotbegreaterthan100Msg, Refusal(60, 30));
        }
    }
}
