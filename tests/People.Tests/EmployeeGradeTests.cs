/*
 * Checks that a user who holds only the grade-add privilege cannot save a change to an existing
 * grade: the controller returns the unauthorized view and never calls the personal API.
 */
using TestSupport;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.Areas.Personal.Controllers;
using ERPWeb.Areas.Personal.IServices;
using Models.Personal;
using Models.Security;
using Xunit;

namespace People.Tests
{
    /// <summary>
    /// The employee grades (EmployeeGradeController): adding and changing a grade each under its own privilege.
    /// </summary>
    public class EmployeeGradeTests
    {
        [Fact]
        public async Task Adding_a_grade_does_not_open_changing_one()
        {
            using (var site = new Site(SecurityPrivilegeEnum.EmployeeGradeAdd))
            {
                var personal = new RecordingApi<IApiPersonalService>();

                // Grade code 3 names an existing grade, so this save is a change and not an add.
                var edit = await site.Controller(new EmployeeGradeController(personal.Service)).Save(new EmployeeGradeModel { EmployeeGradeCode = 3, Name = "Senior" });

                Assert.Equal("Security/UnAuthorized", ((ViewResult)edit).ViewName);
                Assert.Empty(personal.Calls);
            }
        }
    }
}
