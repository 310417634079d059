/*
 * Saves a late-arrival policy through PolicyComeLateController into a RecordingPolicyService and
 * inspects the one model it sends.
 */
using System.Linq;
using ERPWeb.Areas.Attendance.Controllers;
using Models.Attendance.Policy;
using Xunit;

namespace People.Tests
{
    public class PolicyComeLateSaveTests
    {
        [Fact]
        public void SavingTwoPeriodsClearsTheThirdAndEditsUnderTheCode()
        {
            var service = new RecordingPolicyService();
            // The second period is ticked, but the third is not, even though it holds values. So
            // the controller sends SplitShiftsCount 2 and clears the third period's fields.
            var model = new PolicyComeLateModel
            {
                PolicyCode = 5,
                SelectSecondTimeAttendance = true,
                ThirdAllowedDelayTime = 10,
                ThirdIsDeductedFromOverTime = true,
                SecondAllowedDelayTime = 15,
            };

            new PolicyComeLateController(service).Save(model).Wait();

            var call = Assert.Single(service.Calls);
            // A PolicyCode of 5 makes this an edit, not an add.
            Assert.Equal("EditPolicyComeLate", call[0]);
            var sent = (PolicyComeLateModel)call[1];
            Assert.Equal(2, sent.Policy.SplitShiftsCount);
            Assert.Equal(5, sent.Policy.PolicyCode);
            Assert.Equal(15, sent.SecondAllowedDelayTime);
            Assert.Null(sent.ThirdAllowedDelayTime);
            Assert.False(sent.ThirdIsDeductedFromOverTime);
        }
    }
}
