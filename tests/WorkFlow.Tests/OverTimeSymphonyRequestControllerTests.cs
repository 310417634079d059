/*
 * Tests the symphony overtime duplicate rule on an in-memory list of the same day's requests, and
 * tests that adding for several employees reports failure when one back-end add fails.
 * CheckDuplicate receives the day's requests as a list, so the repository test supplies them
 * directly instead of stored rows. FirstAddFails counts its calls, so only the first reply it
 * builds is a failure.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.WorkFlow;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Areas.WorkFlow.Controllers;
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
        /// <summary>
        /// Times are "HH:mm" strings, not TimeSpan values.
        /// </summary>
        private static OverTimeSymphonyRequestModel Request(long id, string from, string to)
        {
            return new OverTimeSymphonyRequestModel { OverTimeRequestId = id, TimeFrom = from, TimeTo = to };
        }

        [Fact]
        public void OverlappingHoursAndTheDailyCountAreRefused()
        {
            var repository = new OverTimeSymphonyRequestRepository("data source=127.0.0.1", Languages.English);
            var sameDay = new List<OverTimeSymphonyRequestModel> { Request(1, "16:00", "18:00") };

            // Arguments are from, to, the id being edited, the daily limit and the day's requests.
            // 17:00–19:00 overlaps 16:00–18:00, so the answer is 1.
            Assert.Equal(1, repository.CheckDuplicate("17:00", "19:00", null, 3, sameDay));
            // 18:00–20:00 starts when the stored request ends, so there is no overlap; one request
            // against a limit of 3 leaves room, so the answer is 0.
            Assert.Equal(0, repository.CheckDuplicate("18:00", "20:00", null, 3, sameDay));
            // The same hours with a limit of 1 are refused because the day already holds one
            // request, so the answer is 2.
            Assert.Equal(2, repository.CheckDuplicate("18:00", "20:00", null, 1, sameDay));
            // The id 1 is the stored request itself, so it is left out and the overlap no longer
            // counts.
            Assert.Equal(0, repository.CheckDuplicate("17:00", "19:00", 1, 1, sameDay));
        }

        /// <summary>The back end: the first request it is sent fails, the others are saved.</summary>
        private class FirstAddFails : RealProxy
        {
            /// <summary>
            /// Counts every call through this proxy, whatever method it is, so "first" means the
            /// first call of any kind.
            /// </summary>
            private int _calls;
            public FirstAddFails() : base(typeof(IApiWorkFlowService)) { }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                Type envelope = ((MethodInfo)call.MethodBase).ReturnType.GetGenericArguments()[0];
                object reply = Activator.CreateInstance(envelope);
                // Pre-increment makes the first call 1, which fails; every later call is above 1
                // and succeeds.
                bool saved = ++_calls > 1;
                envelope.GetProperty("IsSucceded").SetValue(reply, saved);
                envelope.GetProperty("Message").SetValue(reply, saved ? "saved" : "not saved");
                object task = typeof(Task).GetMethod("FromResult").MakeGenericMethod(envelope).Invoke(null, new[] { reply });
                return new ReturnMessage(task, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void AddingForTwoEmployeesWhereTheFirstFailsIsNotReportedAsSaved()
        {
            // No constructor runs; the only dependency is the service field set by reflection
            // next.
            var controller = (OverTimeSymphonyRequestApiController)FormatterServices.GetUninitializedObject(typeof(OverTimeSymphonyRequestApiController));
            typeof(OverTimeSymphonyRequestApiController).GetField("_apiWfService", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(controller, new FirstAddFails().GetTransparentProxy());
            // The two employees differ only in EmployeeCodeStr, so each should lead to its own
            // back-end call.
            var request = new OverTimeRequestAddingModel
            {
                OvertimeRequestEmployees = new List<OvertimeRequestEmployeeModel>
                {
                    new OvertimeRequestEmployeeModel { RequestTypeCode = 1, EmployeeCodeStr = "1", RequestDate = new DateTime(2026, 12, 1), TimeFrom = "16:00", TimeTo = "18:00" },
                    new OvertimeRequestEmployeeModel { RequestTypeCode = 1, EmployeeCodeStr = "2", RequestDate = new DateTime(2026, 12, 1), TimeFrom = "16:00", TimeTo = "18:00" }
                }
            };

            object data = ((JsonResult)controller.Add(request).Result).Data;

            // The second add succeeds, yet the answer must report failure and carry the failed
            // call's message.
            Assert.False((bool)data.GetType().GetProperty("success").GetValue(data));
            Assert.Equal("not saved", data.GetType().GetProperty("message").GetValue(data));
        }
    }
}
