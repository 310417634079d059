/*
 * Serves department lists as JSON for client-side pickers. Each action builds a new
 * BLL.Common.DepartmentRepository from the controller's ConnectionString and CurrentLanguage, runs
 * one query and serializes the result, so no state is kept between requests. Several actions
 * narrow the query to the signed-in user through CurrentUser (location, department list, employee
 * code) rather than through request parameters. The user-department actions fall back to a lookup
 * by employee code when their first query returns no rows.
 */
using ERPWeb.Controllers;
using Models.Base;
using Models.Common;
using Models.WorkFlow;
using System.Collections.Generic;
using System.Transactions;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.BasicData.Controllers
{
    public partial class DepartmentController : BaseController
    {
        #region Common

        /// <summary>
        /// The browser may reuse this response for up to 60 seconds, so department changes can take
        /// that long to show on the client. No copy is kept on the server.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetDepartments(string divisionCode)
        {
            var repository = new BLL.Common.DepartmentRepository(ConnectionString, CurrentLanguage);
            // This action and GetDepartmentsWithCodes differ only in the DropDownTextKinds value
            // passed here.
            var departments = repository.GetDepartments(divisionCode, DropDownTextKinds.NameOnly);
            return Json(departments, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetDepartmentsWithCodes(string divisionCode)
        {
            var repository = new BLL.Common.DepartmentRepository(ConnectionString, CurrentLanguage);
            var departments = repository.GetDepartments(divisionCode, DropDownTextKinds.WithCode);
            return Json(departments, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Json is called without AllowGet here, so ASP.NET MVC refuses to return this result to a
        /// GET request. The action works only when called by POST.
        /// </summary>
        [HttpPost]
        public JsonResult GetDepartmentsWithCodeByDivisions(List<string> divisionCodes)
        {
            var repository = new BLL.Common.DepartmentRepository(ConnectionString, CurrentLanguage);
            var departments = repository.GetDepartmentsWithCodeByDivisions(divisionCodes);
            return Json(departments);
        }

        public JsonResult GetDepartmentsByLocation()
        {
            var repository = new BLL.Common.DepartmentRepository(ConnectionString, CurrentLanguage);
            // The signed-in user's location code goes into the same argument that GetDepartments
            // fills with a division code.
            var departments = repository.GetDepartments(CurrentUser.LocationCode, DropDownTextKinds.WithCode);
            return Json(departments, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetUserDepartments(string divisionCode)
        {
            var repository = new BLL.Common.DepartmentRepository(ConnectionString, CurrentLanguage);
            var departments = repository.GetUserDepartments(CurrentUser.UserDepartments, divisionCode, DropDownTextKinds.WithCode);

            // If the user's departments in this division come back empty, a second query runs by
            // employee code. That call takes no division and no text kind. When EmployeeCode is
            // null, 0 is passed instead.
            if (departments.Count == 0)
                departments = repository.GetUserDepartments(CurrentUser.EmployeeCode ?? 0);

            return Json(departments, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// This action filters by a list of divisions instead of a single one. It keeps the same
        /// employee-code fallback as GetUserDepartments when the filtered result is empty.
        /// </summary>
        public JsonResult GetUserDepartmentsByListDivision(List<string> divisionCodeList)
        {
            var repository = new BLL.Common.DepartmentRepository(ConnectionString, CurrentLanguage);
            var departments = repository.GetUserDepartments(CurrentUser.UserDepartments, divisionCodeList, DropDownTextKinds.WithCode);

            if (departments.Count == 0)
                departments = repository.GetUserDepartments(CurrentUser.EmployeeCode ?? 0);

            return Json(departments, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetUserDepartmentsNameOnly(string divisionCode)
        {
            var repository = new BLL.Common.DepartmentRepository(ConnectionString, CurrentLanguage);
            var departments = repository.GetUserDepartments(CurrentUser.UserDepartments, divisionCode, DropDownTextKinds.NameOnly);

            if (departments.Count == 0)
                departments = repository.GetUserDepartments(CurrentUser.EmployeeCode ?? 0);

            return Json(departments, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetUserDepartmentsByManagerCode(int employeeCode)
        {
            // Zero means the signed-in user. A caller that passes 0 and a user with no employee
            // code both end up querying with 0.
            if (employeeCode == 0)
                employeeCode = CurrentUser.EmployeeCode ?? 0;


            var repository = new BLL.Common.DepartmentRepository(ConnectionString, CurrentLanguage);
            var departments = repository.GetUserDepartmentsByManagerCode(CurrentUser.UserDepartments, employeeCode, DropDownTextKinds.WithCode);
            return Json(departments, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetAllDepartment()
        {
            var repository = new BLL.Common.DepartmentRepository(ConnectionString, CurrentLanguage);
            var departments = repository.GetAllDepartments();
            return Json(departments, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// The filter string goes to the repository unchanged. How it matches departments is
        /// decided there.
        /// </summary>
        public JsonResult GetFilterAllDepartment(string filter)
        {
            var repository = new BLL.Common.DepartmentRepository(ConnectionString, CurrentLanguage);

            var departments = repository.GetFilterAllDepartments(filter);
            return Json(departments, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetDepartmentByCode(string code)
        {
            var repository = new BLL.Common.DepartmentRepository(ConnectionString, CurrentLanguage);
            var department = repository.GetDepartmentByCodeForMulSelect(code);
            return Json(department, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// This query takes the user's location and department list together, unlike
        /// GetDepartmentsByLocation, which uses only the location.
        /// </summary>
        public JsonResult GetDepartmentsByLocationAndUSerDep()
        {
            var repository = new BLL.Common.DepartmentRepository(ConnectionString, CurrentLanguage);
            var departments = repository.GetDepartmentsByLocationAndUSerDep(CurrentUser.LocationCode, CurrentUser.UserDepartments, DropDownTextKinds.WithCode);
            return Json(departments, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The employee code comes from the signed-in user, or is 0 when absent, never from a
        /// request parameter.
        /// </summary>
        public JsonResult GetDepartmentEmpManger()
        {
            var repository = new BLL.Common.DepartmentRepository(ConnectionString, CurrentLanguage);
            var departments = repository.GetDepartmentEmpManger(CurrentUser.EmployeeCode ?? 0);
            return Json(departments, JsonRequestBehavior.AllowGet);

        }

        public JsonResult GetDepartmentsGroupList()
        {
            var repository = new BLL.Common.DepartmentRepository(ConnectionString, CurrentLanguage);
            var departmentsGroup = repository.GetDepartmentsGroupList();
            return Json(departmentsGroup, JsonRequestBehavior.AllowGet);

        }





        #endregion

    }
}
