using System;
using System.Collections.Generic;
using BLL.WorkFlow;
using Models.Base;
using Models.WorkFlow;
using Xunit;

namespace WorkFlow.Tests
{
    /// <summary>
    /// A compensation request for a day of rest is refused when another of the employee's requests is for the
    /// same day; the request being edited does not count against itself.
    /// </summary>
    public class CompensationRequestForADayOfRestControllerTests
    {
        private static CompensationRequestForADayOfRestModel Request(long? id, DateTime date)
        {
            return new CompensationRequestForADayOfRestModel { CompensationRequestForADayOfRestId = id, RequestDate = date };
        }

        [Fact]
        public void AnotherRequestOnTheSameDayIsADuplicate()
        {
            var repository = new CompensationRequestForADayOfRestRepository("data source=127.0.0.1", Languages.English);
            var stored = new List<CompensationRequestForADayOfRestModel> { Request(1, new DateTime(2024, 3, 8)) };

            Assert.True(repository.CheckDuplicateCompensationRequestForADayOfRest(Request(null, new DateTime(2024, 3, 8, 10, 0, 0)), stored));
            Assert.False(repository.CheckDuplicateCompensationRequestForADayOfRest(Request(null, new DateTime(2024, 3, 9)), stored));
            Assert.False(repository.CheckDuplicateCompensationRequestForADayOfRest(Request(1, new DateTime(2024, 3, 8)), stored));
        }
    }
}
