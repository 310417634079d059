using System.Collections.Generic;
using BLL.WorkFlow;
using Models.Base;
using Models.WorkFlow;
using Xunit;

namespace WorkFlow.Tests
{
    /// <summary>
    /// An overtime request is refused when another open request of the employee that day overlaps its
    /// hours, or when the employee already has the number of requests a day allows.
    /// </summary>
    public class OverTimeSymphonyRequestControllerTests
    {
        private static OverTimeSymphonyRequestModel Request(long id, string from, string to)
        {
            return new OverTimeSymphonyRequestModel { OverTimeRequestId = id, TimeFrom = from, TimeTo = to };
        }

        [Fact]
        public void OverlappingHoursAndTheDailyCountAreRefused()
        {
            var repository = new OverTimeSymphonyRequestRepository("data source=127.0.0.1", Languages.English);
            var sameDay = new List<OverTimeSymphonyRequestModel> { Request(1, "16:00", "18:00") };

            Assert.Equal(1, repository.CheckDuplicate("17:00", "19:00", null, 3, sameDay));
            Assert.Equal(0, repository.CheckDuplicate("18:00", "20:00", null, 3, sameDay));
            Assert.Equal(2, repository.CheckDuplicate("18:00", "20:00", null, 1, sameDay));
            Assert.Equal(0, repository.CheckDuplicate("17:00", "19:00", 1, 1, sameDay));
        }
    }
}
