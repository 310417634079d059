/*
 * Drives one smart-request strategy step at a time through ProcessRequest, then checks two things:
 * what the step wrote to its request model, and what BotResponse it returned (validity, the
 * property asked next, the request type and the offered choices). Each test builds a fresh model
 * and a strategy whose service argument is null. The constructor fixes the thread's cultures,
 * because the asserted dates, times and Hijri text come from parsing and formatting input text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using ERPWeb.Areas.WorkFlow.SmartRequestHelpers;
using ERPWeb.Areas.WorkFlow.SmartRequestHelpers.SmartRequestStrategy;
using Models.WorkFlow;
using Xunit;

namespace WorkFlow.Tests
{
    /// <summary>
    /// The smart-request assistant's strategies check each step's input before they store it on the
    /// request and name the next step; these steps run before any call to the work-flow back end.
    /// </summary>
    public class SmartRequestStrategyTests
    {
        public SmartRequestStrategyTests()
        {
            // xUnit builds a new instance for every test, so both cultures are set again before
            // each one; otherwise "2024-03-15", "08:30" and the expected "1445/09/06" would depend
            // on the machine's regional settings.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void PenaltyCodeThatDoesNotFitAByteIsRejectedAndTheStepRepeats()
        {
            var model = new ApiPenaltyRequestModel();
            var strategy = new PenaltyRequestStrategy(null, model);

            // 300 is above 255, so it does not fit a byte. The step is expected to fail,
            // PenaltyCode keeps its default 0, and the response still carries the penalty request
            // type so the same step can be asked again.
            BotResponse response = strategy.ProcessRequest("300", "300", "PenaltyCode", new List<string>()).Result;

            Assert.False(response.IsValid);
            Assert.Equal(0, model.PenaltyCode);
            Assert.Equal((int)Models.Base.RequestType.PenaltyRequest, response.RequestType);
        }

        [Fact]
        public void PenaltyCodeIsStoredAndTheDateIsAskedNext()
        {
            var model = new ApiPenaltyRequestModel();
            var strategy = new PenaltyRequestStrategy(null, model);

            // The property name is passed in lower case, so matching "penaltycode" to PenaltyCode
            // is expected to ignore case.
            BotResponse response = strategy.ProcessRequest("7", "7", "penaltycode", new List<string>()).Result;

            Assert.True(response.IsValid);
            Assert.Equal(7, model.PenaltyCode);
            Assert.Equal("PenaltyDate", response.PropertyName);
        }

        [Fact]
        public void PenaltyDateIsStoredWithItsHijriDateAndInvestigationIsAskedAsYesOrNo()
        {
            var model = new ApiPenaltyRequestModel();
            var strategy = new PenaltyRequestStrategy(null, model);

            // Only the text argument holds the date; the first argument is null.
            BotResponse response = strategy.ProcessRequest(null, "2024-03-15", "PenaltyDate", new List<string>()).Result;

            Assert.Equal(new DateTime(2024, 3, 15), model.PenaltyDate);
            // The Hijri form is expected as year/month/day text with two-digit month and day.
            Assert.Equal("1445/09/06", model.PenaltyDateHijri);
            Assert.Equal("InvestigationRequired", response.PropertyName);
            // The yes/no answer is offered as the choice values "true" then "false", in that
            // order.
            Assert.Equal(new[] { "true", "false" }, response.Choices.ConvertAll(c => c.Value));
        }

        [Fact]
        public void PermissionTimeWithADayPartIsRejected()
        {
            var model = new ApiPermissionRequestModel();
            var strategy = new PermissionRequestStrategy(null, model);

            // "1.02:00" is TimeSpan text for one day and two hours, and the day part makes it
            // invalid. TimeFrom keeps TimeSpan.Zero.
            BotResponse response = strategy.ProcessRequest(null, "1.02:00", "TimeFrom", new List<string>()).Result;

            Assert.False(response.IsValid);
            Assert.Equal(TimeSpan.Zero, model.TimeFrom);
        }

        [Fact]
        public void PermissionStartTimeIsStoredAndTheEndTimeIsAskedNext()
        {
            var model = new ApiPermissionRequestModel();
            var strategy = new PermissionRequestStrategy(null, model);

            BotResponse response = strategy.ProcessRequest(null, "08:30", "TimeFrom", new List<string>()).Result;

            Assert.True(response.IsValid);
            Assert.Equal(new TimeSpan(8, 30, 0), model.TimeFrom);
            Assert.Equal("TimeTo", response.PropertyName);
            Assert.Equal((int)Models.Base.RequestType.PermissionRequest, response.RequestType);
        }

        [Fact]
        public void PermissionEndTimeBeforeTheStartTimeIsRejected()
        {
            var model = new ApiPermissionRequestModel { TimeFrom = new TimeSpan(17, 0, 0) };
            var strategy = new PermissionRequestStrategy(null, model);

            // 16:30 comes before the stored start of 17:00, so the end time is refused and
            // TotalMinutes stays null because no duration is worked out.
            BotResponse response = strategy.ProcessRequest(null, "16:30", "TimeTo", new List<string>()).Result;

            Assert.False(response.IsValid);
            Assert.Null(model.TotalMinutes);
        }

        [Fact]
        public void VacationToDateBeforeTheFromDateIsRejected()
        {
            var model = new ApiCombinedVacationsRequestModel { FromDate = new DateTime(2024, 3, 15) };
            var strategy = new CombinedVacationsRequestStrategy(null, model);

            // 10 March is before the stored FromDate of 15 March, so DaysCount keeps its default
            // 0.
            BotResponse response = strategy.ProcessRequest(null, "2024-03-10", "ToDate", new List<string>()).Result;

            Assert.False(response.IsValid);
            Assert.Equal(0, model.DaysCount);
        }
    }
}
