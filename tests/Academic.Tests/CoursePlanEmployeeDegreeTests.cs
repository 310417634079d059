/*
 * Checks CoursePlanEmployeeDegreeController. The grid read sets each returned degree's percentage
 * and grade against its course plan's MaxDegree, and skips the service without a CoursePlanCode.
 * Save refuses the whole list when any degree falls outside 0 to its maximum, and otherwise sends
 * the list in one call.
 */
using TestSupport;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.Areas.Training.Controllers;
using ERPWeb.Areas.Training.IServices;
using Kendo.Mvc.UI;
using Models.Training;
using Xunit;

namespace Academic.Tests
{
    public class CoursePlanEmployeeDegreeTests
    {
        private static object Data(ActionResult result, string name)
        {
            object data = ((JsonResult)result).Data;
            return data.GetType().GetProperty(name).GetValue(data);
        }

        [Fact]
        public async Task GridReadGradesEachEnteredDegreeAgainstThePlansMaximum()
        {
            var api = new RecordingApi<IApiTrainingService>();
            // All three degrees share one plan with a maximum of 50, so each percentage is degree
            // / 50 * 100.
            var plan = new CoursePlanModel { MaxDegree = 50 };
            var degrees = new List<CoursePlanEmployeeDegreeModel>
            {
                new CoursePlanEmployeeDegreeModel { Degree = 45, CoursePlan = plan },
                new CoursePlanEmployeeDegreeModel { Degree = 29, CoursePlan = plan },
                new CoursePlanEmployeeDegreeModel { Degree = 0, CoursePlan = plan },
            };
            api.Responses["CoursePlanEmployeeDegree"] = degrees;

            await new CoursePlanEmployeeDegreeController(api.Service)
                .CoursePlanEmployeeDegree_Read(new DataSourceRequest(), new SearchCoursePlanEmployeeDegreeModel { CoursePlanCode = 3 });

            // 45 of 50 gives 90, graded "Excellent A". The 6 is the number of decimal places
            // compared.
            Assert.Equal(90, degrees[0].Percentage, 6);
            Assert.Equal("Excellent A", degrees[0].Grade);
            // 29 of 50 gives 58, graded "Failed F".
            Assert.Equal(58, degrees[1].Percentage, 6);
            Assert.Equal("Failed F", degrees[1].Grade);
            // A degree of 0 is left without a grade; its percentage is not checked.
            Assert.Null(degrees[2].Grade);
        }

        [Fact]
        public async Task GridReadWithoutAPlanAsksTheServiceNothing()
        {
            var api = new RecordingApi<IApiTrainingService>();

            var result = await new CoursePlanEmployeeDegreeController(api.Service)
                .CoursePlanEmployeeDegree_Read(new DataSourceRequest(), new SearchCoursePlanEmployeeDegreeModel());

            // Without a plan code the action returns null and records no call.
            Assert.Null(result);
            Assert.Empty(api.Calls);
        }

        [Fact]
        public async Task SavingADegreeAboveTheMaximumIsRefusedBeforeTheService()
        {
            var api = new RecordingApi<IApiTrainingService>();
            var list = new List<CoursePlanEmployeeDegreeModel>
            {
                new CoursePlanEmployeeDegreeModel { EmployeeCode = 7, Degree = 40, MaxDegree = 50 },
                new CoursePlanEmployeeDegreeModel { EmployeeCode = 8, Degree = 55, MaxDegree = 50 },
            };

            // The first entry, 40 of 50, is valid. The second, 55, is above 50, and the service is
            // not called.
            var result = await new CoursePlanEmployeeDegreeController(api.Service).Save(list);

            Assert.Equal(false, Data(result, "success"));
            // The message names the rejected degree, the maximum and the employee code, here 55,
            // 50 and 8.
            Assert.Equal("The grade 55 is outside 0 to the maximum 50 (employee 8).", Data(result, "message"));
            Assert.Empty(api.Calls);
        }

        [Fact]
        public async Task SavingDegreesWithinRangeSendsThemAll()
        {
            var api = new RecordingApi<IApiTrainingService>();
            var list = new List<CoursePlanEmployeeDegreeModel>
            {
                new CoursePlanEmployeeDegreeModel { EmployeeCode = 7, Degree = 0, MaxDegree = 50 },
                new CoursePlanEmployeeDegreeModel { EmployeeCode = 8, Degree = 50, MaxDegree = 50 },
            };

            // Both ends of the range pass: 0 and 50 with a maximum of 50.
            var result = await new CoursePlanEmployeeDegreeController(api.Service).Save(list);

            Assert.Equal(true, Data(result, "success"));
            var call = Assert.Single(api.Calls);
            Assert.Equal("AddCoursePlanEmployeeGrades", call[0]);
            // The controller hands the same list object to AddCoursePlanEmployeeGrades, not a
            // copy.
            Assert.Same(list, call[1]);
        }
    }
}
