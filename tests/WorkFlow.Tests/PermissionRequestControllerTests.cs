/*
 * Tests CheckDuplicatePermissionRequest on lists the test builds, including a stored request from
 * 22:00 to 01:00 marked IsNextDay.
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
    /// A permission request is refused when its time overlaps another of the employee's requests of the same day;
    /// a request that ends on the next day runs past midnight.
    /// </summary>
    public class PermissionRequestControllerTests
    {
        /// <summary>
        /// nextDay marks a TimeTo that belongs to the following day, as in 22:00 to 01:00.
        /// </summary>
        private static PermissionRequestModel Request(long? id, int day, string from, string to, bool nextDay = false)
        {
            return new PermissionRequestModel
            {
                PermissionRequestId = id,
                PermissionsDate = new DateTime(2024, 3, day),
                TimeFrom = TimeSpan.Parse(from),
                TimeTo = TimeSpan.Parse(to),
                IsNextDay = nextDay
            };
        }

        [Fact]
        public void OverlappingTimesOfTheSameDayAreADuplicate()
        {
            var repository = new PermissionRequestRepository("data source=127.0.0.1", Languages.English);
            var stored = new List<PermissionRequestModel> { Request(1, 10, "09:00", "10:00"), Request(2, 10, "22:00", "01:00", true) };

            // 09:30–11:00 overlaps the stored 09:00–10:00.
            Assert.True(repository.CheckDuplicatePermissionRequest(Request(null, 10, "09:30", "11:00"), stored));
            // Starting exactly at 10:00 only touches the stored end, which does not count as
            // overlap.
            Assert.False(repository.CheckDuplicatePermissionRequest(Request(null, 10, "10:00", "11:00"), stored));
            // The same hours on day 11 do not clash with day 10's requests.
            Assert.False(repository.CheckDuplicatePermissionRequest(Request(null, 11, "09:30", "11:00"), stored));
            // 23:00–23:30 lies inside the stored request that runs from 22:00 to 01:00 of the next
            // day.
            Assert.True(repository.CheckDuplicatePermissionRequest(Request(null, 10, "23:00", "23:30"), stored));
            // The stored row's own id makes this an edit, and a request is not compared with
            // itself.
            Assert.False(repository.CheckDuplicatePermissionRequest(Request(1, 10, "09:00", "10:00"), stored));
        }
    }
}
