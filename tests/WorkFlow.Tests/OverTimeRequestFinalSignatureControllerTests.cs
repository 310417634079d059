using System.Reflection;
using ERPWeb.Areas.WorkFlow.Controllers;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using Xunit;

namespace WorkFlow.Tests
{
    /// <summary>
    /// The final overtime signature's actual hours (the minutes, or the morning and evening minutes together) must lie
    /// between the minimum and the maximum overtime hours, and a paid overtime must reach the shift hours.
    /// </summary>
    public class OverTimeRequestFinalSignatureControllerTests
    {
        private static string Validate(OverTimeRequestFinalSignatureModel model, double shiftHours = 0)
        {
            return (string)typeof(OverTimeRequestFinalSignatureController).GetMethod("ValidateBeforSave", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { string.Empty, 1, 4d, shiftHours, model });
        }

        [Fact]
        public void ActualHoursOutsideTheLimitsAreRefused()
        {
            Assert.Equal(OverTimeRequestRes.MsgActualMinuteValidation, Validate(new OverTimeRequestFinalSignatureModel { ActualMinutes = 30 }));
            Assert.Equal(string.Format(OverTimeRequestRes.OverTimeRequired, 4d), Validate(new OverTimeRequestFinalSignatureModel { ActualMinutesMorning = 180, ActualMinutesEvening = 120 }));
            Assert.Equal(string.Empty, Validate(new OverTimeRequestFinalSignatureModel { ActualMinutes = 120 }));
            Assert.Equal(string.Format(OverTimeRequestRes.OvertimeHoursShouldBeMoreThanOrEqualOverTimeShiftHours, 3d),
                Validate(new OverTimeRequestFinalSignatureModel { ActualMinutes = 120, OvertimeEffectCode = (int)OvertimeEffect.Balance }, 3));
        }
    }
}
