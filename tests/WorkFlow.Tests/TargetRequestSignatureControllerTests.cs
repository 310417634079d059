using System.Reflection;
using ERPWeb.Areas.WorkFlow.Controllers;
using Models.WorkFlow;
using Xunit;

namespace WorkFlow.Tests
{
    /// <summary>
    /// A numeric target measured by figure is partially achieved from its lower value, achieved from
    /// its target value, over-achieved from its upper value and not achieved below its lower value.
    /// </summary>
    public class TargetRequestSignatureControllerTests
    {
        private static int? StatusOf(decimal achievement)
        {
            var target = new EmployeeTargetModel { LowerValue = "50", TargetValue = "80", UpperValue = "100", AchievementNumeric = achievement };
            typeof(TargetRequestSignatureController).GetMethod("CheckFigureNumeric", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { target });
            return target.AchievementStatusCode;
        }

        [Fact]
        public void TheAchievementOfANumericFigureTargetGivesItsStatus()
        {
            Assert.Equal(4, StatusOf(49));
            Assert.Equal(2, StatusOf(50));
            Assert.Equal(3, StatusOf(80));
            Assert.Equal(1, StatusOf(100));
        }
    }
}
