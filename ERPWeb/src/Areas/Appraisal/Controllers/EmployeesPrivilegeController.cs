/*
 * Edits an employee's appraisal privileges over sections and over individual employees within a
 * location. A privilege-checked index page feeds two grid reads. The first lists every section of
 * a location, flagged from the employee's stored privileges. The second lists the employees of the
 * chosen sections that lack the all-employees option. SaveUserSections receives both grids as
 * JSON, requires at least one employee for each section not marked all-employees, and passes both
 * lists to the service in one call.
 */
using AutoMapper;
using BLL.Base;
using BLL.Appraisal;
using BLL.Common;
using BLL.Personal;
using Kendo.Mvc.UI;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.Common;
using Models.Employment.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using System.Web.Mvc;
using System.Web.UI.WebControls;
using Kendo.Mvc.Extensions;
using Models.Common.Resources;
using DALTATOWeb.Helper;
using Models.Appraisal;
using Models.AdminComm;
using Models.Appraisal.Resources;

namespace ERPWeb.Areas.Appraisal.Controllers
{

    public class EmployeesPrivilegeController : BaseController
    {
        private readonly IEmployeePrivilegeAppService _employeePrivilegeAppService;

        public EmployeesPrivilegeController(IEmployeePrivilegeAppService employeePrivilegeAppService)
        {
            _employeePrivilegeAppService = employeePrivilegeAppService;
        }


        [Audit()]
        public ActionResult Index()
        {
            if (!CommonHelper.CheckAuthorization((int)AppraisalPrivileges.EmployeePrivilege))
                return View(CommonHelper.UnAuthorized);

            // The view gets the current user's location code; the section read and the save take a
            // location code parameter, while the employee read always uses the user's own
            // location.
            ViewBag.LocationCode = CurrentUser.LocationCode;
            return View();
        }

        #region Supervisor Section

        public ActionResult SupervisorPrivilegeSection_Read([DataSourceRequest] DataSourceRequest request, int? employeeCode, byte locationCode)
        {
            var sectionRepo = new SectionRepository(ConnectionString, CurrentLanguage);
            var sectionLst = sectionRepo.GetSections(locationCode);
            // Privileges are fetched before the null check, with employee code 0 when none is
            // given; in that case the result goes unused because the method returns early.
            var employeePrivilegeLst = _employeePrivilegeAppService.GetAllByLocation(employeeCode.GetValueOrDefault(), locationCode);

            var supervisorPrivilegeSectionLst = new List<SupervisorPrivilegeSectionModel>();

            // Without a selected employee the grid gets an empty result.
            if (!employeeCode.HasValue)
                return Json(supervisorPrivilegeSectionLst.ToDataSourceResult(request));

            // Every section of the location is listed, not only those with privileges. IsSelected
            // is true when any privilege row has the section's code, and AllEmployee is true when
            // any of those rows has AllEmployee set. Example: rows (S1, false) and (S1, true) give
            // S1 selected with AllEmployee true, while a section with no rows is unselected with
            // AllEmployee false.
            foreach (var section in sectionLst)
            {
                supervisorPrivilegeSectionLst.Add(new SupervisorPrivilegeSectionModel
                {
                    SectionCode = section.SectionCode,
                    IsSelected = employeePrivilegeLst.Any(p => p.SectionCode == section.SectionCode),
                    AllEmployee = employeePrivilegeLst.Where(p => p.SectionCode == section.SectionCode).Any(p => p.AllEmployee),
                    SectionName = CurrentLanguage == Languages.Arabic ? section.Arabic_Name : section.Name
                });
            }

            return Json(supervisorPrivilegeSectionLst.ToDataSourceResult(request));

        }

        #endregion Supervisor Section

        #region Supervisor Employees

        public ActionResult SupervisorPrivilegeEmployee_Read([DataSourceRequest] DataSourceRequest request, int? employeeCode, List<SupervisorPrivilegeSectionModel> selectedSections)
        {
            // Only sections without the all-employees flag are used to look up employees, matching
            // the save rule that such sections need no employee list. Example: selections A
            // (AllEmployee false) and B (true) give sectionCodes [A], and an empty selection gives
            // an empty code list.
            var sectionCodes = selectedSections != null && selectedSections.Any() ? selectedSections.Where(p => p.AllEmployee == false).Select(p => p.SectionCode).ToList() : new List<string>();


            // A null selection returns a bare empty list rather than a DataSourceResult.
            if (selectedSections == null)
                return Json(new List<SupervisorPrivilegeEmployeeModel>());


            var locationCode = CurrentUser.LocationCode;
            var employeeRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var employeeLst = employeeRepo.GetEmployeesBySectionList(locationCode, sectionCodes, CurrentCountry);
            var employeePrivilegeLst = _employeePrivilegeAppService.GetAllEmployee(employeeCode.GetValueOrDefault());


            var supervisorPrivilegeEmployeeLst = new List<SupervisorPrivilegeEmployeeModel>();
            // IsSelected is true when the stored privilege list for employeeCode contains the same
            // employee code; employeeCode falls back to 0 when absent.
            foreach (var employee in employeeLst)
            {
                supervisorPrivilegeEmployeeLst.Add(new SupervisorPrivilegeEmployeeModel
                {
                    EmployeeCode = employee.EmployeeCode,
                    IsSelected = employeePrivilegeLst.Any(p => p.EmployeeCode == employee.EmployeeCode),
                    SectionCode = employee.SectionCode,
                    EmployeeName = CurrentLanguage == Languages.Arabic ? employee.Arabic_Name : employee.Name
                });
            }

            return Json(supervisorPrivilegeEmployeeLst.ToDataSourceResult(request));

        }

        #endregion Supervisor Employees

        #region Save Supervisor Employees

        /// <summary>
        /// The JsonFilter attributes bind the two list parameters from the posted JSON body.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        [JsonFilter(Param = "supervisorPrivilegeSectionsList", JsonDataType = typeof(List<SupervisorPrivilegeSectionModel>))]
        [JsonFilter(Param = "supervisorPrivilegeEmployeesList", JsonDataType = typeof(List<SupervisorPrivilegeEmployeeModel>))]
        public ActionResult SaveUserSections(List<SupervisorPrivilegeSectionModel> supervisorPrivilegeSectionsList, List<SupervisorPrivilegeEmployeeModel> supervisorPrivilegeEmployeesList, byte locationCode)
        {
            // Unlike Index, a failed check here answers with the JSON general error rather than
            // the unauthorized view.
            if (!CommonHelper.CheckAuthorization((int)AppraisalPrivileges.EmployeePrivilege))
                return Json(new { result = false, msg = ValidationMessageRes.GeneralError });
           
            try
            {

                // Each section not marked all-employees must have at least one posted employee
                // with its section code. The first section failing this stops the save, and its
                // name is put into the message. A null list throws inside the try and ends in the
                // general error.
                foreach (var section in supervisorPrivilegeSectionsList)
                {
                    var exist = supervisorPrivilegeEmployeesList.Any(p => p.SectionCode == section.SectionCode);
                    if (!section.AllEmployee && !exist)
                    {
                        var validaationMessage = string.Format(EmployeePrivilegeRes.EmployeesRequiredForEverySection, section.SectionName);
                        return Json(new { result = false, msg = validaationMessage });
                    }
                }
                // Sections, location and employees go to the service in a single call, and a
                // positive return counts as success.
                var rowAffected = _employeePrivilegeAppService.SupervisorPrivilegeSections(supervisorPrivilegeSectionsList, locationCode, supervisorPrivilegeEmployeesList);




                var result = rowAffected > 0;
                var msg = result ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed;


                return Json(new { result = result, msg = msg });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save EmployeePrivilege Error");
            }

            return Json(new { result = false, msg = ValidationMessageRes.GeneralError });
        }

        #endregion Save Supervisor Employees
    }
}
