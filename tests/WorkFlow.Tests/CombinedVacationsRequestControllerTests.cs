/*
 * Tests two rules of CombinedVacationsRequestRepository on models the test builds itself.
 * CheckDuplicateVacationListRequest reports overlap between the lines of a list.
 * CheckDifferentMonth reports a request whose lines do not all fall in one month.
 */
using System;
using System.Collections.Generic;
using BLL.WorkFlow;
using Models.Base;
using Models.WorkFlow;
using Xunit;

namespace WorkFlow.Tests
{
    /// <summary>
    /// The lines of one combined vacation request may not overlap, and with vacation times they must stay in one month.
    /// </summary>
    public class CombinedVacationsRequestControllerTests
    {
        /// <summary>
        /// Builds a detail line with only its from and to dates, the only fields these checks are
        /// given.
        /// </summary>
        private static CombinedVacationsRequestDetailModel Line(DateTime from, DateTime to)
        {
            return new CombinedVacationsRequestDetailModel { FromDate = from, ToDate = to };
        }

        [Fact]
        public void LinesSharingADayOverlapAndFollowingLinesDoNot()
        {
            var repository = new CombinedVacationsRequestRepository("data source=127.0.0.1", Languages.English);
            var request = new CombinedVacationsRequestModel();

            // Ranges count both ends: a line ending on day 5 and a line starting on day 5 share
            // that day, so they overlap.
            Assert.True(repository.CheckDuplicateVacationListRequest(request, new List<CombinedVacationsRequestDetailModel>
            {
                Line(new DateTime(2024, 3, 1), new DateTime(2024, 3, 5)),
                Line(new DateTime(2024, 3, 5), new DateTime(2024, 3, 7))
            }));
            // A line ending on day 5 and the next starting on day 6 share no day, so no overlap is
            // reported.
            Assert.False(repository.CheckDuplicateVacationListRequest(request, new List<CombinedVacationsRequestDetailModel>
            {
                Line(new DateTime(2024, 3, 1), new DateTime(2024, 3, 5)),
                Line(new DateTime(2024, 3, 6), new DateTime(2024, 3, 7))
            }));
        }

        [Fact]
        public void ALineReachingIntoTheNextMonthIsInADifferentMonth()
        {
            var repository = new CombinedVacationsRequestRepository("data source=127.0.0.1", Languages.English);
            // The second line starts on the last day of one month and ends at 10:00 on the first
            // day of the next, so its end falls in a different month from the first line.
            var request = new CombinedVacationsRequestModel
            {
                CombinedVacationsRequestDetails = new List<CombinedVacationsRequestDetailModel>
                {
                    Line(new DateTime(2024, 3, 1, 8, 0, 0), new DateTime(2024, 3, 1, 10, 0, 0)),
                    Line(new DateTime(2024, 3, 31, 8, 0, 0), new DateTime(2024, 4, 1, 10, 0, 0))
                }
            };

            Assert.True(repository.CheckDifferentMonth(request));
            // Once only the first line is left, all its dates sit in one month, and the same
            // request passes.
            request.CombinedVacationsRequestDetails.RemoveAt(1);
            Assert.False(repository.CheckDifferentMonth(request));
        }
    }
}
