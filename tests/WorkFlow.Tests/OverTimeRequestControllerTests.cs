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
using DAL.Base45;
using Models.Base;
using Models.WorkFlow;
using Xunit;

namespace WorkFlow.Tests
{
    /// <summary>
    /// An overtime request is refused when its time overlaps another open request of the employee on the same day
    /// (1), or when the day already holds as many requests as allowed (2); the request being edited does not count.
    /// </summary>
    public class OverTimeRequestControllerTests
    {
        /// <summary>
        /// The repository test needs a SQL Server on loopback port 1433 holding this catalog with
        /// the WF_OverTimeRequest table.
        /// </summary>
        private const string BranchDatabase = "Data Source=127.0.0.1,1433;Initial Catalog=ERP_Branch;User ID=sa;Password=x";

        /// <summary>
        /// Every request falls on 10 March 2024, the day of the stored row; a null id marks a new
        /// request, and a given id marks an edit of that row.
        /// </summary>
        private static OverTimeRequestModel Request(int employeeCode, string from, string to, long? id = null)
        {
            return new OverTimeRequestModel
            {
                OverTimeRequestId = id,
                EmployeeId = employeeCode,
                RequestDate = new DateTime(2024, 3, 10),
                TimeFrom = TimeSpan.Parse(from),
                TimeTo = TimeSpan.Parse(to)
            };
        }

        [Fact]
        public void AnOverlappingTimeOrAFullDayIsADuplicateButNotTheRequestItself()
        {
            // Random.Next(99999999) gives 0 to 99999998, so the code lies between 900000000 and
            // 999999998, inside int range, and rarely matches rows from other runs.
            int employeeCode = 900000000 + new Random().Next(99999999);
            DapperDataLayer.Execute(BranchDatabase,
                "INSERT INTO [dbo].[WF_OverTimeRequest] ([EmployeeId], [RequestDate], [TimeFrom], [TimeTo], [MainType], [DepartmentApproval], [RecordAddDate]) " +
                "VALUES (@EmployeeCode, @RequestDate, @TimeFrom, @TimeTo, 0, 0, @RequestDate)",
                new Dictionary<string, object> { { "EmployeeCode", employeeCode }, { "RequestDate", new DateTime(2024, 3, 10) },
                                                 { "TimeFrom", TimeSpan.Parse("09:00") }, { "TimeTo", TimeSpan.Parse("10:00") } });
            // MAX picks the newest row for this employee code, which is the row just inserted.
            long id = DapperDataLayer.ExecuteScalar<long>(BranchDatabase,
                "SELECT MAX([OverTimeRequestId]) FROM [dbo].[WF_OverTimeRequest] WHERE [EmployeeId] = @EmployeeCode",
                new Dictionary<string, object> { { "EmployeeCode", employeeCode } });

            using (var repository = new OverTimeRequestRepository(BranchDatabase, Languages.English))
            {
                // The second argument is the number of requests a day allows. Here 09:30–11:00
                // overlaps the stored 09:00–10:00, so the answer is 1 even though the limit of 2
                // is not reached.
                Assert.Equal(1, repository.CheckDuplicateOverTimeRequest(Request(employeeCode, "09:30", "11:00"), 2));
                // 10:00–11:00 only touches the stored hour at 10:00 and does not overlap, but the
                // day already holds 1 request with a limit of 1, so the answer is 2.
                Assert.Equal(2, repository.CheckDuplicateOverTimeRequest(Request(employeeCode, "10:00", "11:00"), 1));
                // With the same hours and a limit of 2, one stored request leaves room, so the
                // answer is 0.
                Assert.Equal(0, repository.CheckDuplicateOverTimeRequest(Request(employeeCode, "10:00", "11:00"), 2));
                // Passing the stored row's own id leaves that row out of both checks, so an edit
                // of it is not a duplicate.
                Assert.Equal(0, repository.CheckDuplicateOverTimeRequest(Request(employeeCode, "09:00", "10:00", id), 1));
            }
        }

        /// <summary>Answers every call of the workflow service as failed, with a message.</summary>
        private class FailingApi : RealProxy
        {
            public FailingApi() : base(typeof(IApiWorkFlowService)) { }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                // Every service method is taken to return Task<T>; the envelope is that T.
                Type envelope = ((MethodInfo)call.MethodBase).ReturnType.GetGenericArguments()[0];
                object reply = Activator.CreateInstance(envelope);
                // IsSucceded is not set, so it keeps its default value; only the message is filled
                // in.
                envelope.GetProperty("Message").SetValue(reply, "Calculation failed");
                object task = typeof(Task).GetMethod("FromResult").MakeGenericMethod(envelope).Invoke(null, new[] { reply });
                return new ReturnMessage(task, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public async Task AFailedCalculationIsNotReportedAsSaved()
        {
            // GetUninitializedObject runs no constructor, so the only state the controller has is
            // the service field set next.
            var controller = (OverTimeRequestApiController)FormatterServices.GetUninitializedObject(typeof(OverTimeRequestApiController));
            typeof(OverTimeRequestApiController).GetField("_apiWFService", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(controller, (IApiWorkFlowService)new FailingApi().GetTransparentProxy());

            var data = ((JsonResult)await controller.calcOverTime()).Data;

            // The answer's val must be false and its msg must carry the back end's message through
            // unchanged.
            Assert.Equal(false, data.GetType().GetProperty("val").GetValue(data));
            Assert.Equal("Calculation failed", data.GetType().GetProperty("msg").GetValue(data));
        }
    }
}
