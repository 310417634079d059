using TestSupport;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Controllers;
using Models.Common;
using Xunit;

namespace People.Tests
{
    /// <summary>
    /// The employee look-ups of the common screen (CommonController): the user's employees, kept for the user a while.
    /// </summary>
    public class EmployeeFilterTests
    {
        [Fact]
        public async Task The_all_employee_filter_leaves_the_users_employees_as_they_were()
        {
            // the cache reads its settings once, before a request exists (under one Mono would look for a web configuration)
            _ = System.Runtime.Caching.MemoryCache.Default;
            using (var site = new Site())
            {
                site.User.UserCode = 6401;
                var workFlow = new RecordingApi<IApiWorkFlowService>();
                workFlow.Responses["GetEmployeesByUserPrivilege"] = new List<EmployeeLookupModel> { new EmployeeLookupModel { EmployeeCode = 1 } };
                workFlow.Responses["GetEmployeesNotActive"] = new List<EmployeeLookupModel> { new EmployeeLookupModel { EmployeeCode = 9 } };

                await site.Ask(() => site.Controller(new CommonController(workFlow.Service, null, null)).GetAllEmployeeByFilter(null));
                var employees = await site.Ask(() => site.Controller(new CommonController(workFlow.Service, null, null)).GetEmployeesByUserPrivilege(null));

                var codes = new List<int>();
                foreach (var employee in (List<EmployeeLookupModel>)employees.Data) codes.Add(employee.EmployeeCode);
                Assert.Equal(new List<int> { 1 }, codes);
            }
        }
    }
}
