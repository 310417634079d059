/*
 * Tests two checks of FingerPrintRequestRepository on lists the test builds: a duplicate found by
 * day and time, and a count of same-type requests inside a work period. The period bounds come
 * from BLL.Base.CommonFunctions.GetFromToDateByPeriod and are handed to the count check as from
 * and to.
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
    /// A finger print request is refused when another of the employee's requests stands at the
    /// same time, or when its type's requests of the work period have reached the maximum.
    /// </summary>
    public class FingerPrintRequestControllerTests
    {
        private static FingerPrintRequestModel Request(long? id, DateTime date, int typeCode)
        {
            // One DateTime fills both fields: its Date part becomes RequestDate and its TimeOfDay
            // becomes RequestTime.
            return new FingerPrintRequestModel { FingerPrintRequestId = id, RequestDate = date.Date, RequestTime = date.TimeOfDay, FingerPrintTypeCode = typeCode };
        }

        [Fact]
        public void ARequestAtTheSameMinuteOfTheSameDayIsADuplicate()
        {
            var repository = new FingerPrintRequestRepository("data source=127.0.0.1", Languages.English);
            var stored = new List<FingerPrintRequestModel> { Request(1, new DateTime(2024, 3, 10, 8, 15, 0), 1) };

            // 08:15:40 against a stored 08:15:00 is still a duplicate while 08:16 is not, so the
            // comparison goes to the minute and ignores seconds.
            Assert.True(repository.CheckDuplicateFingerPrintRequest(Request(null, new DateTime(2024, 3, 10, 8, 15, 40), 1), stored));
            Assert.False(repository.CheckDuplicateFingerPrintRequest(Request(null, new DateTime(2024, 3, 10, 8, 16, 0), 1), stored));
            // Giving the request the stored row's id makes it an edit of that row, and a request
            // does not collide with itself.
            Assert.False(repository.CheckDuplicateFingerPrintRequest(Request(1, new DateTime(2024, 3, 10, 8, 15, 0), 1), stored));
        }

        [Fact]
        public void OnlyRequestsOfTheSameTypeInsideTheWorkPeriodCount()
        {
            var repository = new FingerPrintRequestRepository("data source=127.0.0.1", Languages.English);
            var stored = new List<FingerPrintRequestModel>
            {
                Request(1, new DateTime(2024, 2, 21, 8, 0, 0), 1),
                Request(2, new DateTime(2024, 3, 20, 8, 0, 0), 1),
                Request(3, new DateTime(2024, 3, 21, 8, 0, 0), 1),
                Request(4, new DateTime(2024, 3, 1, 8, 0, 0), 2)
            };
            DateTime to;
            // The count of 2 expected below holds only if this period contains the 21st of the
            // previous month and the 20th of this month but not the 21st. The type-2 row falls
            // inside the period but is not counted because its type differs.
            var from = BLL.Base.CommonFunctions.GetFromToDateByPeriod(new DateTime(2024, 3, 5), 21, out to);

            Assert.Equal(2, repository.CheckMaxNumberFingerPrintRequest(Request(null, new DateTime(2024, 3, 5, 9, 0, 0), 1), stored, from, to));
        }
    }
}
