/*
 * Checks that SetSelectedProps ticks periods one to n for a stored count n. For null it leaves the
 * first two unticked, even after they were ticked.
 */
using Models.Attendance.Policy;
using Xunit;

namespace People.Tests
{
    public class PolicyPeriodsTests
    {
        [Fact]
        public void StoredSplitShiftsCountSelectsThePeriodsUpToIt()
        {
            var model = new PolicyComeLateModel();

            model.SetSelectedProps(2);
            Assert.True(model.SelectFirstTimeAttendance);
            Assert.True(model.SelectSecondTimeAttendance);
            Assert.False(model.SelectThirdTimeAttendance);

            model.SetSelectedProps(null);
            Assert.False(model.SelectFirstTimeAttendance);
            Assert.False(model.SelectSecondTimeAttendance);
        }
    }
}
