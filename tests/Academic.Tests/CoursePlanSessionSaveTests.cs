/*
 * Checks that CoursePlanSessionController.Save refuses a session whose end is not after its start,
 * without calling the training service. A valid session gives one AddCoursePlanSession call.
 */
using TestSupport;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.Areas.Training.Controllers;
using ERPWeb.Areas.Training.IServices;
using Models.Training;
using Xunit;

namespace Academic.Tests
{
    public class CoursePlanSessionSaveTests
    {
        private static async Task<JsonResult> Save(RecordingApi<IApiTrainingService> api, string from, string to)
        {
            // TimeSpan.Parse reads "09:00" as 9 hours. The model gets only the two times, so it
            // carries no session code.
            var model = new CoursePlanSessionModel { FromTime = TimeSpan.Parse(from), ToTime = TimeSpan.Parse(to) };
            return (JsonResult)await new CoursePlanSessionController(api.Service).Save(model);
        }

        /// <summary>
        /// 09:00 to 08:30 ends half an hour before it starts. 00:00 to 00:00 ends when it starts,
        /// so equal times count as refused too.
        /// </summary>
        [Theory]
        [InlineData("09:00", "08:30")]
        [InlineData("00:00", "00:00")]
        public async Task ASessionEndingBeforeItStartsOrAtMidnightIsRefused(string from, string to)
        {
            var api = new RecordingApi<IApiTrainingService>();

            var result = await Save(api, from, to);

            Assert.Equal("The session must end after it starts.", result.Data.GetType().GetProperty("message").GetValue(result.Data));
            // The refusal is decided before the service is reached.
            Assert.Empty(api.Calls);
        }

        [Fact]
        public async Task ANewSessionWithinTheDayIsAdded()
        {
            var api = new RecordingApi<IApiTrainingService>();

            await Save(api, "09:00", "11:00");

            // 09:00 to 11:00 passes the time check, and a model with no other field set is added
            // through a single AddCoursePlanSession call.
            Assert.Equal("AddCoursePlanSession", Assert.Single(api.Calls)[0]);
        }
    }
}
