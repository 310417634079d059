/*
 * Checks that the course-plan registrars controller refuses a status change that carries no
 * employee, plan or registration code, and does so without calling the training service. It also
 * checks that a valid change reaches that service in one call, with the codes copied into a
 * CoursePlanRegistrationModel. Each recorded call holds the method name first and the sent model
 * second.
 */
using TestSupport;
using System.Web.Mvc;
using ERPWeb.Areas.Training.Controllers;
using ERPWeb.Areas.Training.IServices;
using Models.Training;
using System.Threading.Tasks;
using Xunit;

namespace Academic.Tests
{
    public class RegistrationStatusTests
    {
        [Fact]
        public async Task AStatusChangeWithNoCodeAtAllIsRefused()
        {
            var api = new RecordingApi<IApiTrainingService>();

            // The arguments go in the order employee, status, plan, registration. Only the status
            // (2) is non-zero here.
            var result = (JsonResult)await new CoursePlanRegistrarsManagementController(api.Service)
                .ChangeCoursePlanRegistrationStatus(0, 2, 0, 0);

            Assert.Equal(false, result.Data.GetType().GetProperty("success").GetValue(result.Data));
            Assert.Empty(api.Calls);
        }

        [Fact]
        public async Task AStatusChangeSendsTheEmployeePlanRegistrationAndStatus()
        {
            var api = new RecordingApi<IApiTrainingService>();

            // Employee 12, status 3, plan 4 and registration 0 come back on the model's
            // EmployeeCode, RegistrationStatus, CoursePlanCode and CoursePlanRegistrationCode in
            // that order.
            await new CoursePlanRegistrarsManagementController(api.Service).ChangeCoursePlanRegistrationStatus(12, 3, 4, 0);

            var call = Assert.Single(api.Calls);
            Assert.Equal("ChangeCoursePlanRegistrationStatus", call[0]);
            var sent = (CoursePlanRegistrationModel)call[1];
            Assert.Equal(12, sent.EmployeeCode);
            Assert.Equal(3, sent.RegistrationStatus);
            Assert.Equal(4, sent.CoursePlanCode);
            Assert.Equal(0, sent.CoursePlanRegistrationCode);
        }
    }
}
