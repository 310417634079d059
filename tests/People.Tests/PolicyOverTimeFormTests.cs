/*
 * Opens the new-policy form of PolicyOverTimeController and checks that its model is an overtime
 * policy with the first period ticked and the second not.
 */
using System.Web.Mvc;
using System.Web.Routing;
using ERPWeb.Areas.Attendance.Controllers;
using Models.Attendance.Policy;
using Xunit;

namespace People.Tests
{
    public class PolicyOverTimeFormTests
    {
        [Fact]
        public void NewPolicyFormIsAnOverTimePolicyWithItsFirstPeriodTicked()
        {
            var controller = new PolicyOverTimeController(new RecordingPolicyService());
            controller.ControllerContext = new ControllerContext(new TestHttpContext("GET", true), new RouteData(), controller);

            // A null code asks for an empty form for a new policy. The controller context supplies
            // the GET request the form is rendered for.
            var result = Assert.IsType<PartialViewResult>(controller.Save((int?)null).Result);

            var model = Assert.IsType<PolicyOverTimeModel>(result.Model);
            Assert.Equal((byte)PolicyType.OverTime, model.Policy.PolicyTypeCode);
            Assert.True(model.SelectFirstTimeAttendance);
            Assert.False(model.SelectSecondTimeAttendance);
        }
    }
}
